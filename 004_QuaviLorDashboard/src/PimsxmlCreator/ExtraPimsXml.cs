using System.Xml.Serialization;

namespace QuaviLor.Dashboard.PimsxmlCreator
{
	/// <summary>
	/// The support details a package may carry for its component, in the file "&lt;dll&gt;.extra".
	/// </summary>
	[XmlRoot("ExtraPimsXml")]
	public class ExtraPimsXml
	{
		[XmlElement("SupportURL")]
		public string SupportURL = "";

		[XmlElement("SupportEmail")]
		public string SupportEmail = "";
	}
}
