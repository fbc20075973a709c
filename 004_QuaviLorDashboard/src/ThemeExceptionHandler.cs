using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// Recovers from a corrupt theme: the default theme is saved and the program restarted.
	/// </summary>
	public class ThemeExceptionHandler
	{
		public static void HandleThemeException()
		{
			PrefsClass prefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref prefs);
			prefs.pnPrefs.strCurrentTheme = "V12";
			PrefsSerializer.Serialize(ref prefs);

			// The starter waits for this process to end, then starts the program again. The process
			// ends here: under Mono, Application.Exit inside a load or a click leaves
			// Application.Run running (or waits on the splash screen's thread), and the rest of a
			// failing load would raise the theme failure, and start the starter, again.
			Process.Start(Path.Combine(Application.StartupPath, "dbstart.exe"), "1500");
			Environment.Exit(0);
		}
	}
}
