using System;
using System.IO;
using System.Windows.Forms;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// Tells from an assembly's CodeBase (a file:// URI) whether it is a component or one of the
	/// program's own modules.
	/// </summary>
	public class ErrorHandler
	{
		/// <summary>
		/// True for an assembly under "Downloaded Components" (name = its file name) or in the DUL
		/// cache, %APPDATA%\Dashboard\DulComponents\&lt;x.dul&gt;\&lt;hash&gt;\x.dll (name = x.dul).
		/// </summary>
		public bool IsThisFromAComponent(string codeBase, ref string name)
		{
			string strPath = new Uri(codeBase).LocalPath;
			string strDulCache = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dashboard"), "DulComponents");

			if (IsUnder(strPath, Path.Combine(Application.StartupPath, "Downloaded Components")))
			{
				name = Path.GetFileName(strPath);
				return true;
			}
			if (IsUnder(strPath, strDulCache))
			{
				name = Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(strPath)));
				return true;
			}
			return false;
		}

		/// <summary>
		/// True for the program's own files: under the program folder, but not a downloaded
		/// component. name = the file name.
		/// </summary>
		public bool IsThisAProgramModule(string codeBase, ref string name)
		{
			string strPath = new Uri(codeBase).LocalPath;

			if (IsUnder(strPath, Application.StartupPath) && !IsUnder(strPath, Path.Combine(Application.StartupPath, "Downloaded Components")))
			{
				name = Path.GetFileName(strPath);
				return true;
			}
			return false;
		}

		private static bool IsUnder(string strPath, string strFolder)
		{
			string strFull = Path.GetFullPath(strFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
			return Path.GetFullPath(strPath).StartsWith(strFull, StringComparison.OrdinalIgnoreCase);
		}
	}
}
