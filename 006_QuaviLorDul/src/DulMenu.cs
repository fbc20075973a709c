/*
 * Data classes for a menu tree read from XML: a main menu holds popups, and each popup holds
 * items. The popup and item classes copy non-empty element values over their attributes in
 * PrepareForCreation. Nothing in these classes generates code.
 */
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	/// <summary>
	/// Root menu class
	/// </summary>
	[XmlRoot("Mainmenu")]
	public class DulMainMenu
	{
		[XmlAttribute("id")] public string id = "";
		/// <summary>
		/// When nested, popups are read from Menupopup elements; the XmlRoot name on DulMenuPopup
		/// applies only when a popup is the document root.
		/// </summary>
		[XmlElement("Menupopup")] public DulMenuPopup[] menupopup = new DulMenuPopup[0];
		public DulMainMenu()
		{
		}
	}
	[XmlRoot("Popupmenu")]
	public class DulMenuPopup
	{
		[XmlElement("Text")] public string Text2 = "";
		[XmlElement("Menuitem")] public DulMenuitem[] menuitems = new DulMenuitem[0];
		[XmlAttribute("id")] public string id = "";
		[XmlAttribute("text")] public string Text = "";
		public DulMenuPopup()
		{
		}
		public void PrepareForCreation()
		{
			if(Text2 != "") Text = Text2;
		}
	}
	public class DulMenuitem
	{
		[XmlElement("Label")] public string Label2 = "";
		[XmlElement("OnClick")] public string OnClick2 = "";
		[XmlAttribute("id")] public string id = "";
		[XmlAttribute("label")] public string Label = "";
		[XmlAttribute("onclick")] public string OnClick = "";
		public DulMenuitem()
		{
		}
		public void PrepareForCreation()
		{
			if(Label2 != "") Label = Label2;
			if(OnClick2 != "") OnClick = OnClick2;
		}
	}
}
