/*
 * Describes an image control whose picture comes from one of three sources, and emits the code
 * that assigns that picture and its size mode. Each setting can be given either as an attribute or
 * as a child element. PrepareForCreation lets a non-empty element value replace the attribute
 * value.
 */
using System;
using System.Xml.Serialization;

namespace QuaviLor.Dul
{
	/// <summary>
	/// Summary description for ImageControl.
	/// </summary>
	[XmlRoot("Image")]
	public class DulImage :DulControl
	{
		[XmlElement("Src")] public string Src2 = "";
		[XmlElement("SrcDyn")] public string SrcDyn2 = "";
		[XmlElement("ImgRef")] public string ImgRef2 = "";
		[XmlElement("SizeMode")] public string SizeMode2 = "";
		[XmlAttribute("src")] public string Src = "";
		[XmlAttribute("srcdyn")] public string SrcDyn = "";
		[XmlAttribute("imgref")] public string ImgRef = "";
		/// <summary>
		/// The default is inserted into the generated code as an expression.
		/// </summary>
		[XmlAttribute("sizemode")] public string SizeMode = "PictureBoxSizeMode.Normal";
		public DulImage()
		{
		}
		public override void PrepareForCreation()
		{
			base.PrepareForCreation();
			if(Src2 != "") Src = Src2;
			if(SrcDyn2 != "") SrcDyn = SrcDyn2;
			if(ImgRef2 != "") ImgRef = ImgRef2;
			if(SizeMode2 != "") SizeMode = SizeMode2;
		}
		
		public override string GetSource()
		{
			string r = GetSource(Parent);
			return r;
		}
		public override string GetSource(string strParent)
		{
			string temp = "";
			// Only one source is used, in the order ImgRef, then Src, then SrcDyn. If none is set,
			// no Image line is emitted.
			if(ImgRef != "")
				temp = temp + id + ".Image = " + ImgRef + ";" + Environment.NewLine;
			else if(Src != "")
				temp = temp + id + ".Image = new Bitmap(@\"" + Src + "\");" + Environment.NewLine;
			else if(SrcDyn != "")
				temp = temp + id + ".Image = new Bitmap(" + SrcDyn + ");" + Environment.NewLine;
			temp = temp + id + ".SizeMode = " + SizeMode + ";" + Environment.NewLine;
			temp = temp + base.GetSource(strParent);
			return temp;
		}
	}
}
