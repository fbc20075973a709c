/*
 * Reads and writes ThemePrefs_V2 as XML with XmlSerializer. Serialize overwrites the target file;
 * Deserialize replaces the caller's object through ref.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;

namespace QuaviLor.Dashboard.Themer
{
	public class ThemeSerializer_V2
	{
		/// <summary>
		/// Save preferences to disk
		/// </summary>
		public static void Serialize(ref ThemePrefs_V2 tpPrefs, string strFile)
		{
			XmlSerializer x = new XmlSerializer(typeof(ThemePrefs_V2));
			StreamWriter f = new StreamWriter(strFile);
			x.Serialize(f, tpPrefs);
			f.Close();
		}

		/// <summary>
		/// Read preferences from disk
		/// </summary>
		public static void Deserialize(ref ThemePrefs_V2 tpPrefs, string strFile)
		{
			XmlSerializer x = new XmlSerializer(typeof(ThemePrefs_V2));
			StreamReader f = new StreamReader(strFile);
			try
			{
				// Malformed XML raises InvalidOperationException, which is rethrown as
				// DashboardThemeException after the stream closes. A missing file throws earlier,
				// unwrapped, from the StreamReader constructor.
				tpPrefs = (ThemePrefs_V2)x.Deserialize(f);
			}
			catch(InvalidOperationException)
			{
				f.Close();
				throw new DashboardThemeException("The theme file could not be loaded.");
			}
			f.Close();
		}

	}
}
