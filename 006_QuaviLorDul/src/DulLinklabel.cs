/*
 * Describes a link label and emits code for its text, its optional colours and a click handler,
 * then appends the base control output. Each setting can be an attribute or a child element.
 * PrepareForCreation copies non-empty element values over the attribute values, so it must run
 * before GetSource for element-form values to appear.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace QuaviLor.Dul
{
	/// <summary>
	/// Summary description for Linklabel.
	/// </summary>
	[XmlRoot("Linklabel")]
	public class DulLinklabel : DulControl
	{
		public override void PrepareForCreation()
		{
			base.PrepareForCreation();
			if(Text2 != "") Text = Text2;
			if(OnLabelClick2 != "") OnLabelClick = OnLabelClick2;
			if(LinkColor2 != "") LinkColor = LinkColor2;
			if(ActiveLinkColor2 != "") ActiveLinkColor = ActiveLinkColor2;
			if(VisitedLinkColor2 != "") VisitedLinkColor = VisitedLinkColor2;
		}
		public override string GetSource()
		{
			return GetSource(Parent);
		}
		public override string GetSource(string strParent)
		{
			string temp;
			// Text is placed between quotes as given, with no line-break handling of the kind
			// DulLabel applies.
			temp = id + ".Text = \"" + Text + "\";" + Environment.NewLine;
			// Colour values are inserted as C# expressions, and each assignment is emitted only
			// when a colour is set.
			if(LinkColor != "") temp = temp + id + ".LinkColor = " + LinkColor + ";" + Environment.NewLine;
			if(ActiveLinkColor != "") temp = temp + id + ".ActiveLinkColor = " + ActiveLinkColor + ";" + Environment.NewLine;
			if(VisitedLinkColor != "") temp = temp + id + ".VisitedLinkColor = " + VisitedLinkColor + ";" + Environment.NewLine;
			// OnLabelClick names the method that is attached to the LinkClicked event.
			if(OnLabelClick != "") temp = temp + id + ".LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(" + OnLabelClick + ");" + Environment.NewLine;
			temp = temp + base.GetSource(strParent);
			return temp;
		}
		[XmlElement("Text")] public string Text2 = "";
		[XmlElement("OnLabelClick")] public string OnLabelClick2 = "";
		[XmlElement("LinkColor")] public string LinkColor2 = "";
		[XmlElement("ActiveLinkColor")] public string ActiveLinkColor2 = "";
		[XmlElement("VisitedLinkColor")] public string VisitedLinkColor2 = "";
		[XmlAttribute("text")] public string Text = "";
		[XmlAttribute("linkcolor")] public string LinkColor = "";
		[XmlAttribute("activelinkcolor")] public string ActiveLinkColor = "";
		[XmlAttribute("visitedlinkcolor")] public string VisitedLinkColor = "";
		[XmlAttribute("onlabelclick")] public string OnLabelClick = "";
		public DulLinklabel()
		{
		}
	}
}
