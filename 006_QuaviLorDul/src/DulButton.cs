/*
 * Describes a button whose text and enabled state can be given as attributes or elements.
 * PrepareForCreation merges these after the base settings, and GetSource writes the text and
 * enabled lines ahead of DulControl's colour, font and position lines.
 */
using System;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	[System.Xml.Serialization.XmlRootAttribute("Button")]
	public class DulButton : DulControl
	{
		[System.Xml.Serialization.XmlElementAttribute("Text")]
		public string Text2 = "";
		[System.Xml.Serialization.XmlElementAttribute("Enabled")]
		public bool Enabled2 = true;

		[System.Xml.Serialization.XmlAttributeAttribute("text")]
		public string Text = "";
		[System.Xml.Serialization.XmlAttributeAttribute("enabled")]
		public bool Enabled = true;

		public DulButton()
		{
		}

		public override void PrepareForCreation()
		{			
			base.PrepareForCreation();	
			if(Text2 != "") Text = Text2;
			// Enabled2 defaults to true, so only a false element overrides the attribute.
			if(!Enabled2) Enabled = Enabled2;				
		}

		public override string GetSource()
		{
			string strOut = GetSource(Parent);
			return strOut;
		}
		
		public override string GetSource(string strParent)
		{
			string strOut;			
			strOut =  id + ".Text = \""+ Text + "\";"+ Environment.NewLine;
			strOut +=  id + ".Enabled = "+ Enabled.ToString().ToLower() + ";"+ Environment.NewLine;
			strOut += base.GetSource(strParent);
			return strOut;		
		}
	}
}
