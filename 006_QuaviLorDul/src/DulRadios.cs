/*
 * Describes a radio group and its radio buttons. The group's source is the concatenated source of
 * each of its buttons followed by the base control code. Each button emits its text, its checked
 * state and an optional CheckedChanged handler.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace QuaviLor.Dul
{
	/// <summary>
	/// Summary description for Radiogroup.
	/// </summary>
	[XmlRoot("Radiogroup")]
	public class DulRadioGroup : DulControl
	{
		[XmlElement("Radio")] public DulRadioButton[] buttons = new DulRadioButton[0];
		public DulRadioGroup()
		{
		}

		public override string GetSource()
		{	
			return GetSource(Parent);
		}
		public override string GetSource(string strParent)
		{
			string temp = "";
			if(buttons != null && buttons.Length != 0)
				for(int i=0;i<buttons.Length;i++)
					temp = temp + buttons[i].GetSource(strParent);
			temp = temp + base.GetSource(strParent);
			return temp;
		}
	}
	public class DulRadioButton : DulControl
	{
		[XmlElement("Text")] public string Text2 = "";
		/// <summary>
		/// Because false is the default, the element form can only switch selection on.
		/// </summary>
		[XmlElement("Selected")] public bool Selected2 = false;
		[XmlElement("OnChecked")] public string OnChecked2 = "";
		[XmlAttribute("text")] public string Text = "";
		[XmlAttribute("selected")] public bool Selected = false;
		[XmlAttribute("onchecked")] public string OnChecked = "";
		public DulRadioButton()
		{
		}
		public override void PrepareForCreation()
		{
			base.PrepareForCreation();
			if(Text2 != "") Text = Text2;
			if(Selected2) Selected = Selected2;
			if(OnChecked2 != "") OnChecked = OnChecked2;
		}
		public override string GetSource()
		{	
			return GetSource(Parent);
		}
		public override string GetSource(string strParent)
		{
			string temp;
			temp = id + ".Text = \"" + Text + "\";" + Environment.NewLine;
			// Lowercased so that the generated code reads true or false, which are valid C#
			// literals.
			temp = temp + id + ".Checked = " + Selected.ToString().ToLower() + ";" + Environment.NewLine;
			if(OnChecked != "")
				temp = temp + id + ".CheckedChanged += new System.EventHandler(" + OnChecked + ");" + Environment.NewLine;
			temp = temp + base.GetSource(strParent);
			return temp;
		}
	}

}
