/*
 * Describes a checkbox whose text, checked state and change handler can be given as attributes or
 * elements. GetSource writes them before DulControl's lines and wires the handler to
 * CheckedChanged.
 */
using System;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	[System.Xml.Serialization.XmlRootAttribute("Checkbox")]
	public class DulCheckbox : DulControl
	{		
		[System.Xml.Serialization.XmlElementAttribute("Checked")]
		public bool Checked2 = false;
		[System.Xml.Serialization.XmlElementAttribute("Text")]
		public string Text2 = "";
		[System.Xml.Serialization.XmlElementAttribute("OnChecked")]
		public string OnChecked2 = "";

		[System.Xml.Serialization.XmlAttributeAttribute("checked")]
		public bool Checked = false;
		[System.Xml.Serialization.XmlAttributeAttribute("text")]
		public string Text = "";
		[System.Xml.Serialization.XmlAttributeAttribute("onchecked")]
		public string OnChecked = "";

		public DulCheckbox()
		{
		}

		public override void PrepareForCreation()
		{			
			base.PrepareForCreation();	
			// Checked2 defaults to false, so only a true element overrides; an element cannot
			// uncheck a checked attribute.
			if(Checked2) Checked = Checked2;
			if(Text2 !="") Text = Text2;
			if(OnChecked2 !="") OnChecked = OnChecked2;
		}

		public override string GetSource()
		{
			string strOut = GetSource(Parent);
			return strOut;
		}
		
		public override string GetSource(string strParent)
		{
			string strOut;			
			// The text goes inside double quotes; with id "chk" and Text "Save", this writes
			// chk.Text = "Save";.
			strOut =  id + ".Text = \""+ Text + "\";"+ Environment.NewLine;
			strOut += id + ".Checked = " + Checked.ToString().ToLower() + ";"+ Environment.NewLine;
			if(OnChecked != "")
				strOut += id + ".CheckedChanged += new System.EventHandler("+OnChecked+");"+ Environment.NewLine;
			strOut += base.GetSource(strParent);
			return strOut;		
		}		
	}
}
