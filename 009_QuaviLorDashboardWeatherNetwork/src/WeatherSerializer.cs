/*
 * Saves and loads WeatherPrefs as XML in one fixed file under the user's roaming application data
 * folder. Both methods build the same path, so Deserialize reads back what Serialize wrote.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using System.Xml;
using System.Xml.Serialization;


namespace QuaviLor.Dashboard.WeatherNetwork
{
	public sealed class WeatherSerializer
	{
		public static void Serialize(ref WeatherPrefs pcPrefs)
		{
			string filePathLocal = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			filePathLocal = filePathLocal + "\\Dashboard\\ComponentPrefs\\Weather Network.xml";

			XmlSerializer xmlSerializer  = new XmlSerializer(typeof(WeatherPrefs));
			// StreamWriter overwrites any existing file, and the ComponentPrefs folder must
			// already exist.
			StreamWriter sw = new StreamWriter(filePathLocal);

			xmlSerializer.Serialize(sw, pcPrefs);
			sw.Close();
		}

		public static void Deserialize(ref WeatherPrefs pcPrefs)
		{
			string filePathLocal = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
			filePathLocal = filePathLocal + "\\Dashboard\\ComponentPrefs\\Weather Network.xml";

			XmlSerializer xmlSerializer  = new XmlSerializer(typeof(WeatherPrefs));
			StreamReader sw = new StreamReader(filePathLocal);

			XmlReaderSettings readerSettings = new XmlReaderSettings();
			// A file containing a DTD makes the read throw instead of being parsed, and with no
			// resolver no external resources are fetched.
			readerSettings.DtdProcessing = DtdProcessing.Prohibit;
			readerSettings.XmlResolver = null;
			XmlReader xmlReader = XmlReader.Create(sw, readerSettings);

			try
			{
				// Through ref, the caller's variable now points to a newly built object.
				pcPrefs = (WeatherPrefs)(xmlSerializer.Deserialize(xmlReader));
			}
			finally
			{
				sw.Close();
			}
		}
	}
}
