using System;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	/// <summary>
	/// A text box; the element's own text is its default content, e.g.
	/// &lt;Textbox id="x"&gt;Default Content&lt;/Textbox&gt;.
	/// </summary>
	[XmlRoot("Textbox")]
	public class DulTextbox : DulControl
	{
		[XmlText] public string Text = "";
		public DulTextbox()
		{
		}
		public override string GetSource()
		{
			return GetSource(Parent);
		}
		public override string GetSource(string strParent)
		{
			string temp;
			temp = id + ".Text = \"" + Text + "\";" + Environment.NewLine;
			temp = temp + base.GetSource(strParent);
			return temp;
		}
	}
}
