using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// The index of compiled DUL components (DulComponents\dulcomponents.xml).
	/// </summary>
	[XmlRoot("DulComponents")]
	public class InnerDulComponents
	{
		/// <summary>
		/// Null while the index is empty.
		/// </summary>
		[XmlElement("Component")]
		public DulComponentClass[] Components = null;

		public void AddComponent(DulComponentClass component)
		{
			ArrayList alComponents = new ArrayList(Components == null ? new DulComponentClass[0] : Components);
			alComponents.Add(component);
			Components = (DulComponentClass[])alComponents.ToArray(typeof(DulComponentClass));
		}
	}

	/// <summary>
	/// One compiled DUL component: the binary built from a .dul file with this hash.
	/// </summary>
	public class DulComponentClass
	{
		[XmlAttribute("Binary")]
		public string ComponentBinary = "";

		[XmlAttribute("Hash")]
		public string Hash = "";
	}

	public sealed class DulComponentsSerializer
	{
		public static void Serialize(ref InnerDulComponents data, string strFile)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(InnerDulComponents));
			StreamWriter sw = new StreamWriter(strFile);
			xmlSerializer.Serialize(sw, data);
			sw.Close();
		}

		public static void Deserialize(ref InnerDulComponents data, string strFile)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(InnerDulComponents));
			StreamReader sr = new StreamReader(strFile);

			XmlReaderSettings readerSettings = new XmlReaderSettings();
			// No DTDs and no resolver, as in the other serializers.
			readerSettings.DtdProcessing = DtdProcessing.Prohibit;
			readerSettings.XmlResolver = null;
			XmlReader xmlReader = XmlReader.Create(sr, readerSettings);

			data = (InnerDulComponents)xmlSerializer.Deserialize(xmlReader);
			sr.Close();
		}
	}
}
