using System.Xml.Serialization;

namespace QuaviLor.Dashboard.PimsxmlCreator
{
	/// <summary>
	/// One file of a package: its folder, its name and its contents in base64.
	/// </summary>
	public class PimsxmlFile
	{
		[XmlAttribute("Folder")]
		public string Folder = "";

		[XmlAttribute("Name")]
		public string Name = "";

		[XmlText]
		public string Contents = "";
	}
}
