/*
 * Describes a list box with fixed items and an optional selection-changed handler, and emits code
 * that adds each item and attaches the handler. DulListitem holds one item, whose id and text can
 * also be given as elements.
 */
using System;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	/// <summary>
	/// Summary description for Listbox.
	/// </summary>
	[XmlRoot("Listbox")]
	public class DulListbox : DulControl
	{
		[XmlElement("OnSelectedItemChanged")] public string OnSelectedItemChanged2 = "";
		/// <summary>
		/// Starts as an empty array, so a listbox with no Listitem elements emits no Add calls.
		/// </summary>
		[XmlElement("Listitem")] public DulListitem[] items = new DulListitem[0];
		[XmlAttribute("onselecteditemchanged")] public string OnSelectedItemChanged = "";
		public DulListbox()
		{
		}
		public override void PrepareForCreation()
		{
			base.PrepareForCreation();
			if(OnSelectedItemChanged2 != "") OnSelectedItemChanged = OnSelectedItemChanged2;
		}

		public override string GetSource()
		{
			return GetSource(Parent);
		}
		public override string GetSource(string strParent)
		{
			string temp = "";
			if(items != null && items.Length != 0)
				for(int i=0;i<items.Length;i++)
					temp = temp + id + ".Items.Add(\"" + items[i].Text + "\");" + Environment.NewLine;
			if(OnSelectedItemChanged != "")
				temp = temp + id + ".SelectedIndexChanged += new System.EventHandler(" + OnSelectedItemChanged + ");" + Environment.NewLine;
			temp = temp + base.GetSource(strParent);
			return temp;
		}
	}
	[XmlRoot("Listitem")]
	public class DulListitem
	{
		[XmlElement("Id")] public string Id2 = "";
		[XmlElement("Text")] public string Text2 = "";
		[XmlAttribute("id")] public string id = "";
		[XmlAttribute("text")] public string Text = "";
		public DulListitem()
		{
		}
		public void PrepareForCreation()
		{
			if(Id2 != "") id = Id2;
			if(Text2 != "") Text = Text2;
		}
	}
}
