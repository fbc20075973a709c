using System;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	public partial class DulPositionedControl
	{		

		/// <summary>
		/// Copies each child-element value over its attribute counterpart, but only when it differs
		/// from the field's default, so an element that repeats the default (e.g.
		/// &lt;Top&gt;-1&lt;/Top&gt;) never overrides an attribute such as top="20". Must run after
		/// deserialization and before GetSource, since GetSource reads only the attribute fields.
		/// </summary>
		public virtual void PrepareForCreation()
		{	
			if(Parent2 !="this") Parent=Parent2;
			if(Top2 !="-1") Top = Top2;
			if(Left2 !="-1") Left = Left2;
			if(Height2 !=-1) Height = Height2;
			if(Width2 !=-1) Width = Width2;
			if(Cursor2 !="") Cursor = Cursor2;
			if(OnClick2 !="") OnClick = OnClick2;
			if(Contextmenu2 !="") Contextmenu = Contextmenu2;
			if(OnDoubleClick2 !="") OnDoubleClick = OnDoubleClick2;
			if(OnMouseDown2 !="") OnMouseDown= OnMouseDown2;
			if(OnMouseUp2 !="") OnMouseUp= OnMouseUp2;
			if(OnMouseEnter2 !="") OnMouseEnter= OnMouseEnter2;
			if(OnMouseLeave2 !="") OnMouseLeave= OnMouseLeave2;
			if(OnMouseHover2 !="") OnMouseHover= OnMouseHover2;
			if(OnMouseMove2 !="") OnMouseMove= OnMouseMove2;
			// Dock uses "None" as its unset marker, matching the default of both Dock fields.
			if(Dock2 != "None") Dock=Dock2;
			// Only true is copied, so an AllowDrop element can switch dropping on but never off
			// over an allowdrop="true" attribute.
			if(AllowDrop2) AllowDrop=AllowDrop2;
			if(OnDragEnter2 !="") OnDragEnter=OnDragEnter2;
			if(OnDragLeave2 !="") OnDragLeave=OnDragLeave2;
			if(OnDragOver2 !="") OnDragOver=OnDragOver2;
			if(OnDragDrop2 !="") OnDragDrop=OnDragDrop2;
		}

		public virtual string GetSource()
		{
			return GetSource(Parent);
		}

		/// <summary>
		/// Emits one C# statement per line for the shared position, docking, cursor and event
		/// wiring. Values are inserted verbatim, so Top and Left may be expressions, and handler
		/// names must resolve in the generated code.
		/// </summary>
		public virtual string GetSource(string strParent)
		{
			string strOut;
			
			// With the default parent the line reads, for id "btnOk", "btnOk.Parent = this;".
			strOut =  id+ ".Parent = " + strParent + ";"+ Environment.NewLine;
			strOut += id+ ".Top = " + Top+ ";"+ Environment.NewLine;
			strOut += id+ ".Left = " + Left+ ";"+ Environment.NewLine;	
			strOut += id+ ".Height = " + Height+ ";"+ Environment.NewLine;
			strOut += id+ ".Width = " + Width+ ";"+ Environment.NewLine;
			strOut += id+ ".Dock = DockStyle."+ Dock + ";"+ Environment.NewLine;
			// bool.ToString gives "True"/"False"; lowering it yields the C# literals true/false.
			strOut += id+ ".AllowDrop = " + AllowDrop.ToString().ToLower() + ";"+ Environment.NewLine;
			if(Cursor != "")
				strOut += id + ".Cursor = " + Cursor +";"+ Environment.NewLine;
			// A BringToFront call is emitted for every value except "Yes", including when the
			// element is absent, because the field's default is "Yes".
			if(BringToFront != "Yes")
				strOut += id +".BringToFront();"+ Environment.NewLine;
			if(Contextmenu != "")
				strOut += id +".ContextMenu = "+ Contextmenu + ";"+ Environment.NewLine;

			if(OnClick != "")
				strOut += id+".Click += new System.EventHandler("+OnClick+");"+ Environment.NewLine;		
			if(OnDoubleClick != "")
				strOut += id+".DoubleClick += new System.EventHandler("+OnDoubleClick+");"+ Environment.NewLine;	
			if(OnMouseDown != "")
				strOut += id+".MouseDown += new System.Windows.Forms.MouseEventHandler("+OnMouseDown+");"+ Environment.NewLine;	
			if(OnMouseUp != "")
				strOut += id+".MouseUp += new System.Windows.Forms.MouseEventHandler("+OnMouseUp+");"+ Environment.NewLine;	
			if(OnMouseEnter != "")
				strOut += id+".MouseEnter += new System.EventHandler("+OnMouseEnter+");"+ Environment.NewLine;
			if(OnMouseLeave != "")
				strOut += id+".MouseLeave += new System.EventHandler("+OnMouseLeave+");"+ Environment.NewLine;
			if(OnMouseMove != "")	
				strOut += id+".MouseMove += new System.Windows.Forms.MouseEventHandler("+OnMouseMove+");"+ Environment.NewLine;	
			if(OnMouseHover != "")
				strOut += id+".MouseHover += new System.EventHandler("+OnMouseHover+");"+ Environment.NewLine;	
			// Drag handlers are written as bare DragEventHandler, so the generated file must
			// import System.Windows.Forms.
			if(OnDragEnter != "")
				strOut += id+".DragEnter += new DragEventHandler("+OnDragEnter+");"+ Environment.NewLine;
			if(OnDragLeave != "")
				strOut += id+".DragLeave += new System.EventHandler("+OnDragLeave+");"+ Environment.NewLine;
			if(OnDragOver != "")
				strOut += id+".DragOver += new DragEventHandler("+OnDragOver+");"+ Environment.NewLine;	
			if(OnDragDrop != "")
				strOut += id+".DragDrop += new DragEventHandler("+OnDragDrop+");"+ Environment.NewLine;	

			return strOut;
		}	
	}

	/// <summary>
	/// Adds colour and font on top of the positioned base. Colour values are emitted as C#
	/// expressions, so the defaults name SystemColors members.
	/// </summary>
	public class DulControl : DulPositionedControl
	{
		[System.Xml.Serialization.XmlElementAttribute("Font")]
		public FontClass font2;

		[System.Xml.Serialization.XmlElementAttribute("BackColor")]
		public string BackColor2 = "";

		[System.Xml.Serialization.XmlElementAttribute("ForeColor")]
		public string ForeColor2 = "";

		[System.Xml.Serialization.XmlAttributeAttribute("backcolor")]
		public string BackColor = "SystemColors.Control";
		[System.Xml.Serialization.XmlAttributeAttribute("forecolor")]
		public string ForeColor = "SystemColors.ControlText";
		[System.Xml.Serialization.XmlAttributeAttribute("font")]
		public string font = "Tahoma";
		[System.Xml.Serialization.XmlAttributeAttribute("fontsize")]
		public int fontsize = 8;
		[System.Xml.Serialization.XmlAttributeAttribute("fontstyle")]
		public string fontstyle = "Regular";

		public override void PrepareForCreation()
		{			
			base.PrepareForCreation();	
			if(BackColor2 != "") BackColor=BackColor2;
			if(ForeColor2 != "") ForeColor=ForeColor2;
			// A Font element replaces all three font attributes together, including size and
			// style, even those the element does not set.
			if(font2 != null)
			{				
				font = font2.font;
				fontsize = font2.fontsize;
				fontstyle = font2.fontstyle;
			}
		}
		
		public override string GetSource()
		{
			string strOut = GetSource(Parent);
			return strOut;
		}
		
		/// <summary>
		/// Colour and font lines come before the base lines, so they are set before Parent is
		/// assigned.
		/// </summary>
		public override string GetSource(string strParent)
		{
			string strOut;			
			strOut = id + ".BackColor = " + BackColor + ";"+ Environment.NewLine;
			strOut += id + ".ForeColor = "+ ForeColor + ";"+ Environment.NewLine;	
			// Defaults give: new Font("Tahoma",8,FontStyle.Regular);
			strOut += id + ".Font = new Font(\"" + font + "\"," + fontsize.ToString() + ",FontStyle." + fontstyle + ");"+ Environment.NewLine;	
			strOut += base.GetSource(strParent);
			return strOut;		
		}
	}
}
