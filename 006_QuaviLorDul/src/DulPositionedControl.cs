/*
 * Declares the serialized fields behind every positioned control. Most settings have an
 * element-bound field with a 2 suffix and an attribute-bound twin, and their defaults double as
 * not-given markers for PrepareForCreation: "-1" or -1 for position and size, "this" for the
 * parent, "None" for dock, and "" for text settings. GetSource writes the attribute fields as they
 * stand into generated C#, so each holds a source fragment. Top and Left are strings copied
 * verbatim, handler fields hold method names, and Cursor and Contextmenu hold expressions.
 */
namespace QuaviLor.Dul
{
	public partial class DulPositionedControl
	{
		[System.Xml.Serialization.XmlElementAttribute("Top")]
		public string Top2 = "-1";

		[System.Xml.Serialization.XmlElementAttribute("Left")]
		public string Left2 = "-1";

		/// <summary>
		/// Width and Height are ints, unlike Top and Left, so their -1 marker is compared as a
		/// number.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("Width")]
		public int Width2 = -1;

		[System.Xml.Serialization.XmlElementAttribute("Height")]
		public int Height2 = -1;

		[System.Xml.Serialization.XmlElementAttribute("Parent")]
		public string Parent2 = "this";

		[System.Xml.Serialization.XmlElementAttribute("Dock")]
		public string Dock2 = "None";

		/// <summary>
		/// Has no attribute twin and no merge step; any value other than "Yes" suppresses the call.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("BringToFront")]
		public string BringToFront = "Yes";

		[System.Xml.Serialization.XmlElementAttribute("AllowDrop")]
		public bool AllowDrop2 = false;

		[System.Xml.Serialization.XmlElementAttribute("Cursor")]
		public string Cursor2 = "";
		
		[System.Xml.Serialization.XmlElementAttribute("OnClick")]
		public string OnClick2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnDoubleClick")]
		public string OnDoubleClick2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnMouseDown")]
		public string OnMouseDown2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnMouseUp")]
		public string OnMouseUp2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnMouseEnter")]
		public string OnMouseEnter2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnMouseLeave")]
		public string OnMouseLeave2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnMouseHover")]
		public string OnMouseHover2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnMouseMove")]
		public string OnMouseMove2 = "";
		
		[System.Xml.Serialization.XmlElementAttribute("OnDragEnter")]
		public string OnDragEnter2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnDragLeave")]
		public string OnDragLeave2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnDragOver")]
		public string OnDragOver2 = "";

		[System.Xml.Serialization.XmlElementAttribute("OnDragDrop")]
		public string OnDragDrop2 = "";

		/// <summary>
		/// An expression naming the container variable in the generated code; "this" means the
		/// generated class instance itself.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute("parent")]
		public string Parent = "this";

		[System.Xml.Serialization.XmlElementAttribute("Contextmenu")]
		public string Contextmenu2 = "";

		/// <summary>
		/// The variable name that every generated statement starts with; it has no element form.
		/// </summary>
		[System.Xml.Serialization.XmlAttributeAttribute("id")]
		public string id = "";

		[System.Xml.Serialization.XmlAttributeAttribute("top")]
		public string Top = "-1";

		[System.Xml.Serialization.XmlAttributeAttribute("left")]
		public string Left = "-1";

		[System.Xml.Serialization.XmlAttributeAttribute("height")]
		public int Height = -1;

		[System.Xml.Serialization.XmlAttributeAttribute("width")]
		public int Width = -1;

		[System.Xml.Serialization.XmlAttributeAttribute("dock")]
		public string Dock = "None";

		[System.Xml.Serialization.XmlAttributeAttribute("cursor")]
		public string Cursor = "";

		[System.Xml.Serialization.XmlAttributeAttribute("contextmenu")]
		public string Contextmenu = "";
		
		[System.Xml.Serialization.XmlAttributeAttribute("onclick")]
		public string OnClick = "";

		[System.Xml.Serialization.XmlAttributeAttribute("ondoubleclick")]
		public string OnDoubleClick = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onmousedown")]
		public string OnMouseDown = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onmouseup")]
		public string OnMouseUp = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onmouseenter")]
		public string OnMouseEnter = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onmouseleave")]
		public string OnMouseLeave = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onmousehover")]
		public string OnMouseHover = "";

		[System.Xml.Serialization.XmlAttributeAttribute("onmousemove")]
		public string OnMouseMove = "";

		[System.Xml.Serialization.XmlAttributeAttribute("ondragenter")]
		public string OnDragEnter = "";

		[System.Xml.Serialization.XmlAttributeAttribute("ondragleave")]
		public string OnDragLeave = "";

		[System.Xml.Serialization.XmlAttributeAttribute("ondragover")]
		public string OnDragOver = "";

		[System.Xml.Serialization.XmlAttributeAttribute("ondragdrop")]
		public string OnDragDrop = "";

		[System.Xml.Serialization.XmlAttributeAttribute("allowdrop")]
		public bool AllowDrop = false;
	}
}
