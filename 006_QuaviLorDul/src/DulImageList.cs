/*
 * Emits setup code for an image list: its size, transparent colour, a fixed 32-bit colour depth,
 * and one Images.Add call for each Add entry. Values given as elements replace attribute values in
 * PrepareForCreation. This class overrides only the parameterless GetSource and does not append
 * base output.
 */
using System;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	/// <summary>
	/// Summary description for DulImageList.
	/// </summary>
	public class DulImageList : DulControl
	{
		[XmlElement("Add")]public string[] Add;
		[XmlElement("TransparentColor")] public string TransColor2 = "";
		[XmlElement("SizeX")] public string SizeX2 = "";
		[XmlElement("SizeY")] public string SizeY2 = "";
		[XmlAttribute("transparentcolor")] public string TransColor = "";
		[XmlAttribute("sizex")] public string SizeX = "";
		[XmlAttribute("sizey")] public string SizeY = "";
		public DulImageList()
		{
		}
		public override void PrepareForCreation()
		{
			if(TransColor2 != "") TransColor = TransColor2;
			if(SizeX2 != "") SizeX = SizeX2;
			if(SizeY2 != "") SizeY = SizeY2;
		}
		public override string GetSource()
		{
			string temp = "";
			// ImageSize is set only when both dimensions are given.
			if(SizeX != "" && SizeY != "")
				temp = temp + id + ".ImageSize = new Size(" + SizeX + "," + SizeY + ");" + Environment.NewLine;
			if(TransColor != "")
				temp = temp + id + ".TransparentColor = " + TransColor + ";" + Environment.NewLine;
			temp = temp + id + ".ColorDepth = ColorDepth.Depth32Bit;" + Environment.NewLine;
			if(Add != null)
				foreach(string s in Add)
					temp = temp + id + ".Images.Add(" + s + ");" + Environment.NewLine;
			return temp;
		}
	}
}
