using System.Diagnostics;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Installer
{
	/// <summary>
	/// Abstracts the process of installing the default components for Dashboard.
	/// </summary>
	public class DefaultComponentInstall
	{
		/// <summary>
		/// Installs the default set of components and writes their information to preferences.
		/// </summary>
		public static void InstallDefaultSet()
		{
			// Stored preferences are not read first; the saved set holds only the nine components
			// added below.
			PrefsClass pc = new PrefsClass();
			pc.igTopPin.AddFeature("PELLELIX.SystemUptime.dll", 100, "System Uptime");
			pc.igTopPin.AddFeature("PELLELIX.DigitalClock.dll", 100, "Digital Clock");
			pc.igNonePin.AddFeature("SystemMonitor2.dll", 100, "System Monitor");
			pc.igNonePin.AddFeature("DriveWatcher2.dll", 100, "Drive Watcher");
			pc.igNonePin.AddFeature("Bandwidth.dll", 100, "Bandwith Monitor");
			pc.igNonePin.AddFeature("QuaviLor.Dashboard.Notepad.dll", 100, "Notepad");
			pc.igNonePin.AddFeature("QuaviLor.Dashboard.SlideShow.dll", 100, "Slideshow");
			pc.igBottomPin.AddFeature("VolumeControl.dll", 100, "Volume Control");
			pc.igBottomPin.AddFeature("QuaviLor.Dashboard.RecycleBin.dll", 100, "Recycle Bin");
			PrefsSerializer.Serialize(ref pc);
			// Preferences are serialized before the starter launches, because this application
			// exits right after starting it.
			System.Diagnostics.Process.Start(Application.StartupPath + "\\dbstart.exe", "1500");
			Application.Exit();
		}
	}
}
