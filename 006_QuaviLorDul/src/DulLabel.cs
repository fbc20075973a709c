/*
 * Describes a label and emits the code for its text and autosize setting, followed by the base
 * control code. A non-empty Text element replaces the attribute. The AutoSize element can only
 * switch autosize on.
 */
using System;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	/// <summary>
	/// Summary description for Label.
	/// </summary>
	[XmlRoot("Label")]
	public class DulLabel : DulControl
	{
		[XmlElement("Text")] public string Text2 = "";
		[XmlElement("Autosize")] public bool AutoSize2 = false;
		[XmlAttribute("text")] public string Text = "";
		[XmlAttribute("autosize")] public bool AutoSize = false;
		public DulLabel()
		{
		}
		public override void PrepareForCreation()
		{
			base.PrepareForCreation();
			if(Text2 != "") Text = Text2;
			if(AutoSize2) AutoSize = AutoSize2;
		}
		public override string GetSource()
		{
			string r = GetSource(Parent);
			return r;
		}
		public override string GetSource(string strParent)
		{
			string temp;
			// Real line breaks become spaces. A literal backslash-n becomes a code break: the text
			// a\nb yields "a" + Environment.NewLine + "b".
			temp = id + ".Text = \"" + Text.Replace(Environment.NewLine," ").Replace("\\n","\" + Environment.NewLine + \"") + "\";" + Environment.NewLine;
			// Lowercased because bool.ToString gives True/False, which are not C# literals.
			temp = temp + id + ".AutoSize = " + AutoSize.ToString().ToLower() + ";" + Environment.NewLine;
			temp = temp + base.GetSource(strParent);
			return temp;
		}
	}
}
