/*
 * Builds a new ExtraPimsXml from the XML file and hands it back through the ref parameter, so the
 * caller's reference is replaced rather than filled in.
 */
using System.IO;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard.PimsxmlCreator
{
	/// <summary>
	/// Reads a component's ".extra" file.
	/// </summary>
	public class ExtraSerializer
	{
		public static void Deserialize(ref ExtraPimsXml epxExtra, string strPath)
		{
			XmlSerializer x = new XmlSerializer(typeof(ExtraPimsXml));
			// The using block closes the file even when Deserialize throws on XML that does not
			// match.
			using (StreamReader f = new StreamReader(strPath))
			{
				epxExtra = (ExtraPimsXml)x.Deserialize(f);
			}
		}
	}
}
