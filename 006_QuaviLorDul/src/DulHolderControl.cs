/*
 * Gives container descriptions, such as forms, user controls and dashboard components, one array
 * per child control kind, each bound to repeated elements of the matching name. The arrays start
 * empty when an object is constructed. The holder itself keeps DulControl's colour, font and
 * position settings.
 */
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	public class DulHolderControl : DulControl
	{
		[XmlElement("Button")]
		public DulButton[] buttons= new DulButton[0];
		[XmlElement("Label")]
		public DulLabel[] labels= new DulLabel[0];
		[XmlElement("Image")]
		public DulImage[] images = new DulImage[0];
		[XmlElement("Textbox")]
		public DulTextbox[] textboxes = new DulTextbox[0];
		[XmlElement("Radiogroup")]
		public DulRadioGroup[] radioGroups = new DulRadioGroup[0];
		[XmlElement("Checkbox")]
		public DulCheckbox[] checkboxes = new DulCheckbox[0];
		[XmlElement("Listbox")]
		public DulListbox[] listboxes = new DulListbox[0];
		[XmlElement("Progressbar")]
		public DulProgressbar[] progressbars = new DulProgressbar[0];
		[XmlElement("Combobox")]
		public DulCombobox[] comboboxes = new DulCombobox[0];
		[XmlElement("Popupmenu")]
		public DulMenuPopup[] popupmenus = new DulMenuPopup[0];
		[XmlElement("Linklabel")]
		public DulLinklabel[] linklabels = new DulLinklabel[0];
		[XmlElement("ImageList")]
		public DulImageList[] imageLists = new DulImageList[0];
	}
}
