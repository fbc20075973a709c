/*
 * Describes a combo box with list items, a selected index, a drop-down style, and selection and
 * key handlers. PrepareForCreation merges the element forms into their attributes and replaces the
 * default control background with white. GetSource writes the item additions, the selected index,
 * the style and the handler wiring, then appends DulControl's colour, font and position lines.
 */
using System;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	[System.Xml.Serialization.XmlRootAttribute("Combobox")]
	public class DulCombobox : DulControl
	{
		[System.Xml.Serialization.XmlElementAttribute("OnSelectedItemChanged")]
		public string OnSelectedItemChanged2 = "";
		[System.Xml.Serialization.XmlElementAttribute("OnKeyDown")]
		public string OnKeyDown2 = "";
		[System.Xml.Serialization.XmlElementAttribute("OnKeyUp")]
		public string OnKeyUp2 = "";
		[System.Xml.Serialization.XmlElementAttribute("OnKeyPress")]
		public string OnKeyPress2 = "";
		[System.Xml.Serialization.XmlElementAttribute("SelectedItem")]
		public int SelectedItem2 = 0;
		[System.Xml.Serialization.XmlElementAttribute("DropDownStyle")]
		public string DropDownStyle2 = "";

		[System.Xml.Serialization.XmlElementAttribute("Listitem")]
		public DulListitem[] Listitem = new DulListitem[0];
		[System.Xml.Serialization.XmlAttributeAttribute("selecteditem")]
		public int SelectedItem = 0;
		[System.Xml.Serialization.XmlAttributeAttribute("dropdownstyle")]
		public string DropDownStyle = "DropDown";
		[System.Xml.Serialization.XmlAttributeAttribute("onselecteditemchanged")]
		public string OnSelectedItemChanged = "";
		[System.Xml.Serialization.XmlAttributeAttribute("onkeydown")]
		public string OnKeyDown = "";
		[System.Xml.Serialization.XmlAttributeAttribute("onkeyup")]
		public string OnKeyUp = "";
		[System.Xml.Serialization.XmlAttributeAttribute("onkeypress")]
		public string OnKeyPress = "";

		public DulCombobox() { }

		public override void PrepareForCreation()
		{			
			base.PrepareForCreation();	
			// Zero is the not-given marker, so an element cannot reset a non-zero attribute back
			// to index 0.
			if(SelectedItem2 != 0) SelectedItem = SelectedItem2;
			if(OnSelectedItemChanged2 !="")OnSelectedItemChanged = OnSelectedItemChanged2;
			if(OnKeyDown2 != "") OnKeyDown = OnKeyDown2;
			if(OnKeyUp2 != "") OnKeyUp = OnKeyUp2;
			if(OnKeyPress2 != "") OnKeyPress = OnKeyPress2;
			if(DropDownStyle2 != "") DropDownStyle = DropDownStyle2;
			// Runs after the base merge, so a BackColor of "SystemColors.Control", whether it is
			// the default or given explicitly, also becomes "Color.White".
			if(BackColor == "SystemColors.Control")
				BackColor = "Color.White";
		}

		public override string GetSource()
		{
			string strOut = GetSource(Parent);
			return strOut;
		}
		
		/// <summary>
		/// With id "cbo", items "A" and "B" and SelectedItem 1, the output begins
		/// cbo.Items.Add("A"); cbo.Items.Add("B"); cbo.SelectedIndex = 1; cbo.DropDownStyle =
		/// ComboBoxStyle.DropDown;.
		/// </summary>
		public override string GetSource(string strParent)
		{
			string strOut="";		

			// Items are added before SelectedIndex is set, since the index must refer to an
			// existing item. With no items no index is set.
			if(Listitem !=null && Listitem.Length !=0 )
			{
				for(int x=0;x<Listitem.Length;x++)
				{
					strOut += id +".Items.Add(\""+Listitem[x].Text+"\");"+ Environment.NewLine;
				}
			}

			if(Listitem !=null && Listitem.Length !=0 )
				strOut += id +".SelectedIndex = "+ SelectedItem +";"+ Environment.NewLine;
			// DropDownStyle names a ComboBoxStyle member and is always written; the default is
			// DropDown.
			strOut += id +".DropDownStyle = ComboBoxStyle."+ DropDownStyle +";"+ Environment.NewLine;
			if(OnSelectedItemChanged != "")
				strOut += id+".SelectedIndexChanged += new System.EventHandler("+OnSelectedItemChanged+");"+ Environment.NewLine;
			// Key down and key up use KeyEventHandler and key press uses KeyPressEventHandler,
			// matching the Windows Forms event signatures.
			if(OnKeyDown != "")
				strOut += id+".KeyDown += new System.Windows.Forms.KeyEventHandler("+OnKeyDown+");"+ Environment.NewLine;
			if(OnKeyUp != "")
				strOut += id+".KeyUp += new System.Windows.Forms.KeyEventHandler("+OnKeyUp+");"+ Environment.NewLine;
			if(OnKeyPress != "")
				strOut += id+".KeyPress += new System.Windows.Forms.KeyPressEventHandler("+OnKeyPress+");"+ Environment.NewLine;
			strOut += base.GetSource(strParent);
			return strOut;		
		}
	}
}
