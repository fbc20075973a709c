using System;
using System.IO;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard.PimsxmlCreator
{
	/// <summary>
	/// A component install package (.pimsxml): the component's details as attributes of the
	/// InstallComponent element, and its files, each with its folder and its contents in base64.
	/// </summary>
	[XmlRoot("InstallComponent")]
	public class Pimsxml
	{
		[XmlAttribute("ComponentName")]
		public string ComponentName = "";

		[XmlAttribute("Publisher")]
		public string Publisher = "";

		[XmlAttribute("SupportURL")]
		public string SupportURL = "";

		[XmlAttribute("Description")]
		public string Description = "";

		/// <summary>
		/// The component's DLL, as it is recorded in prefs.xml.
		/// </summary>
		[XmlAttribute("MainFile")]
		public string MainFile = "";

		[XmlAttribute("RestartRequired")]
		public bool RestartRequired = false;

		[XmlElement("File")]
		public PimsxmlFile[] pfFiles = new PimsxmlFile[0];

		[XmlIgnore]
		public int NumberOfFiles
		{
			get { return pfFiles == null ? 0 : pfFiles.Length; }
		}

		/// <summary>
		/// Reads the package at strPath into this object. A file that is no package throws
		/// InvalidOperationException; a missing one FileNotFoundException.
		/// </summary>
		public void Deserialize(string strPath)
		{
			XmlSerializer x = new XmlSerializer(typeof(Pimsxml));
			Pimsxml pxRead;
			using (StreamReader f = new StreamReader(strPath))
			{
				pxRead = (Pimsxml)x.Deserialize(f);
			}
			ComponentName = pxRead.ComponentName;
			Publisher = pxRead.Publisher;
			SupportURL = pxRead.SupportURL;
			Description = pxRead.Description;
			MainFile = pxRead.MainFile;
			RestartRequired = pxRead.RestartRequired;
			pfFiles = pxRead.pfFiles;
		}

		/// <summary>
		/// The folder a file belongs in: "Components" or "Images".
		/// </summary>
		public string GetFileFolder(int nIndex)
		{
			return pfFiles[nIndex].Folder;
		}

		public string GetFileName(int nIndex)
		{
			return pfFiles[nIndex].Name;
		}

		/// <summary>
		/// Writes file nIndex to strPath, creating its folder. An existing file is deleted first,
		/// so a file still mapped by a running program is replaced rather than changed under it.
		/// </summary>
		public void SaveFile(string strPath, int nIndex)
		{
			string strFile = strPath.Replace('\\', Path.DirectorySeparatorChar);
			Directory.CreateDirectory(Path.GetDirectoryName(strFile));
			if (File.Exists(strFile))
				File.Delete(strFile);
			File.WriteAllBytes(strFile, Convert.FromBase64String(pfFiles[nIndex].Contents));
		}
	}
}
