/*
 * Installs a Dashboard component from a PimsXml package and records it in the saved preferences.
 * InstallFromFile parses the package and checks all three pin groups for the main file. It then
 * writes each packaged file into the Downloaded Components or Images folder, restarting
 * dbstart.exe when a file is locked, and adds a feature and its dependencies before saving
 * preferences. Finally it either runs the component's install hook directly or sends message 1024
 * to the open Dashboard window. The dialog and internet entry points end by calling
 * InstallFromFile.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.PimsxmlCreator;

namespace QuaviLor.Dashboard.Installer
{
	[Serializable()]
	public class ComponentInstall
	{
		public ComponentInstall(){}
		/// <summary>
		/// FindWindow returns 0 when no top-level window has the given title; SendMessage delivers
		/// a numbered message with two integer arguments to a window handle.
		/// </summary>
		[DllImport("user32.dll")]
		public static extern int SendMessage(int _WindowHandler,int _WM_USER,int _data,int _id);
		[DllImport("user32.dll")]
		public static extern uint FindWindow(string ClassName,string WindowName);
		public static void InstallFromFile(string Filepath)
		{
			InstallFromFile(Filepath, false, false);
		}
		public static void InstallFromFile(string Filepath, bool bIgnoreExists)
		{
			InstallFromFile(Filepath, bIgnoreExists, false);
		}
		/// <summary>
		/// Passing bIgnoreExists true skips the duplicate check; bFirstRun true forces the feature
		/// to be added to preferences even when the component is treated as existing.
		/// </summary>
		public static void InstallFromFile(string Filepath, bool bIgnoreExists, bool bFirstRun)
		{
			bool bForcedOverwrite = false;
			bool bAlreadyExists = bIgnoreExists;
			
			// A result of 0 means no Dashboard window is open, which decides how the install is
			// completed at the end.
			uint lhwnd = FindWindow(null,"Codename: Dashboard");;
			Pimsxml pimsxml = new Pimsxml();
			try
			{
				// Only InvalidOperationException is treated as an invalid package; any other
				// exception from parsing propagates to the caller.
				pimsxml.Deserialize(Filepath);
			}
			catch(InvalidOperationException)
			{
				MessageBox.Show("The file you are attempting to install does not appear to be a valid PimsXml file. Dashboard cannot install this file.", "Invalid PimsXml file", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			if(pimsxml.NumberOfFiles == 0)
			{
				MessageBox.Show("There are no files in that installation package. There is nothing to install.", "Nothing to install", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			PrefsClass pcSettings = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcSettings);
			// FindComponent returns -1 when the main file is absent from a group, so any other
			// value in any of the three groups counts as installed.
			int iFeatNum1 = pcSettings.igTopPin.FindComponent(pimsxml.MainFile);
			int iFeatNum2 = pcSettings.igNonePin.FindComponent(pimsxml.MainFile);
			int iFeatNum3 = pcSettings.igBottomPin.FindComponent(pimsxml.MainFile);
			if(!bAlreadyExists)
			{
				bool bInstalled = false;
				if(iFeatNum1 != -1)
					bInstalled = true;
				if(iFeatNum2 != -1)
					bInstalled = true;
				if(iFeatNum3 != -1)
					bInstalled = true;
				if(bInstalled)
				{
					DialogResult drResult = MessageBox.Show("This component is already installed. You cannot install the same component twice through a Pimsxml link. Would you like to overwrite the existing component with this copy?", "Cannot Install Multiple", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
					if(drResult == DialogResult.Yes)
					{
						bAlreadyExists = true;
						bForcedOverwrite = true;
					}
					else
					{
						return;
					}
				}
			}
			bool bRestartRequired = false;
			// Only an overwrite the user agreed to checks for a running dbstart process; after
			// message 1025 is sent, the method blocks until the first such process exits.
			if(bForcedOverwrite)
			{
				Process[] procs = Process.GetProcessesByName("dbstart");
				if(procs != null && procs.Length != 0)
				{
					bRestartRequired = true;
					MessageBox.Show("The component you are attempting to install is currently in use. Dashboard must restart to install this component.", "Restart Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
					SendMessage(Convert.ToInt32(lhwnd),1025,0,0);
					// wait for the starter process to close
					procs[0].WaitForExit();
				}
			}
			for(int index = 0; index < pimsxml.NumberOfFiles; index++)
			{
				// Only the file name is kept, so a path inside the package cannot place a file
				// outside the target folder.
				string _fld = pimsxml.GetFileFolder(index);
				// The name alone, so a file is written only into its install folder.
				string _name = Path.GetFileName(pimsxml.GetFileName(index).Replace('\\', Path.DirectorySeparatorChar));
				// The match is exact and case-sensitive; every other folder value, such as
				// "images", is written to the Images folder.
				if(_fld == "Components")
				{
					try
					{
						pimsxml.SaveFile(Application.StartupPath + @"\Downloaded Components\" + _name, index);
					}
					catch(IOException)
					{
						// A locked file gets one retry after message 1025 is sent and the first
						// dbstart process, if any, has exited. A second failure returns before
						// preferences are saved or dbstart is started again.
						bRestartRequired = true;
						MessageBox.Show("The component you are attempting to install is currently in use. Dashboard must restart to install this component.", "Restart Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
						Process[] procs = Process.GetProcessesByName("dbstart");
						SendMessage(Convert.ToInt32(lhwnd),1025,0,0);
						// wait for the starter process to close, if it runs
						if(procs.Length != 0)
							procs[0].WaitForExit();						
						try
						{
							pimsxml.SaveFile(Application.StartupPath + @"\Downloaded Components\" + _name, index);
						}
						catch(IOException)
						{
							MessageBox.Show("Dashboard could not install this component. One of the component's files appears to be in use.", "Cannot Install", MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
						
					}
				}
				else
				{

					try
					{
						pimsxml.SaveFile(Application.StartupPath + @"\Images\" + _name, index);
					}
					catch(IOException)
					{
						// The same single retry as for component files; a second failure ends the
						// install.
						bRestartRequired = true;
						MessageBox.Show("The component you are attempting to install is currently in use. Dashboard must restart to install this component.", "Restart Required", MessageBoxButtons.OK, MessageBoxIcon.Information);
						Process[] procs = Process.GetProcessesByName("dbstart");
						SendMessage(Convert.ToInt32(lhwnd),1025,0,0);
						// wait for the starter process to close, if it runs
						if(procs.Length != 0)
							procs[0].WaitForExit();	
						try
						{
							pimsxml.SaveFile(Application.StartupPath + @"\Images\" + _name, index);
						}
						catch(IOException)
						{
							MessageBox.Show("Dashboard could not install this component. One of the component's files appears to be in use.", "Cannot Install", MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
					}
				}	
			}
			// Set when a running process or a locked file forced a restart. The method waits until
			// the new dbstart process is idle before continuing.
			if(bRestartRequired)
			{
				System.Diagnostics.Process proc = new Process();
				System.Diagnostics.ProcessStartInfo info = new ProcessStartInfo(Application.StartupPath + "\\dbstart.exe");
				proc.StartInfo = info;
				proc.Start();
				proc.WaitForInputIdle();
			}
			// For example, InstallFromFile(path, true, false) adds nothing to preferences, while
			// InstallFromFile(path, true, true) adds the feature and its dependencies.
			if(!bFirstRun)
			{
				if(!bAlreadyExists)
				{
					pcSettings.igNonePin.AddFeature(pimsxml.MainFile, 100, "Dashboard Component");
					// Every packaged file, including the main file, is recorded as a dependency of
					// the main file under its name as given in the package.
					for(int batch = 0; batch < pimsxml.NumberOfFiles; batch++)
						pcSettings.dcDepends.AddDependency(pimsxml.GetFileName(batch), pimsxml.MainFile);
				}
			}
			else
			{
				pcSettings.igNonePin.AddFeature(pimsxml.MainFile, 100, "Dashboard Component");
				for(int batch = 0; batch < pimsxml.NumberOfFiles; batch++)
					pcSettings.dcDepends.AddDependency(pimsxml.GetFileName(batch), pimsxml.MainFile);
			}
			PrefsSerializer.Serialize(ref pcSettings);
			int iRestartRequired = 0;
			if(pimsxml.RestartRequired)
				iRestartRequired = 1;
			// With no window, the component's install hook runs here and a type-load failure is
			// ignored. Otherwise, only a new component sends message 1024 with the last index in
			// igNonePin's feature array and 1 or 0 for the package's restart flag.
			if(lhwnd == 0)
			{
				try
				{
					CompleteComponentInstall(Path.Combine(Path.Combine(Application.StartupPath, "Downloaded Components"), pimsxml.MainFile), Application.StartupPath);
				}
				catch(ReflectionTypeLoadException)
				{
				}
				MessageBox.Show("Component installation is complete.", "Install Done", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if(!bAlreadyExists)
				SendMessage(Convert.ToInt32(lhwnd),1024,pcSettings.igNonePin.ifFeature.Length - 1,iRestartRequired);
		}
		/// <summary>
		/// Loads the assembly from its path and looks for a type that implements the component
		/// interface, matched by full name. Only the first such type is created through its
		/// parameterless constructor, and its ComponentInstalled is called.
		/// </summary>
		private static void CompleteComponentInstall(string strAssembly, string strDBPath)
		{
			Assembly asm = Assembly.LoadFrom(strAssembly);
			Type[] types = asm.GetTypes();
			if(types == null)
				return;
			bool bPerform = false;
			foreach(Type type in types)
			{
				Type[] thisint = type.GetInterfaces();
				if(thisint == null)
					continue;
				foreach(Type interf in thisint)
				{
					if(interf.FullName == "QuaviLor.Dashboard.Components.IComponentInterface")
					{
						bPerform = true;
						break;
					}
				}
				if(!bPerform)
					continue;
				object obj = Activator.CreateInstance(type);
				
				((IComponentInterface)obj).ComponentInstalled();
				break;
			}
		}
		/// <summary>
		/// The package is parsed here only to fill the confirmation form, and InstallFromFile
		/// parses it again after the user confirms.
		/// </summary>
		public static void InstallFromFileWithDialog(string Filepath)
		{
			Pimsxml pimsxml = new Pimsxml();
			try
			{
				pimsxml.Deserialize(Filepath);
			}
			catch(InvalidOperationException)
			{
				MessageBox.Show("The file you are attempting to install does not appear to be a valid PimsXml file. Dashboard cannot install this file.", "Invalid PimsXml file", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			InstallComponentForm installform = new InstallComponentForm();
			installform.ComponentName = pimsxml.ComponentName;
			installform.Publisher = pimsxml.Publisher;
			installform.SupportURL = pimsxml.SupportURL;
			installform.Description = pimsxml.Description;
			if(installform.ShowDialog() == DialogResult.OK)
			{
				InstallFromFile(Filepath);
			}
		}
		/// <summary>
		/// OK downloads and installs, Retry only saves the package to a chosen file, and any other
		/// result does nothing.
		/// </summary>
		public static void InstallFromInternet(string URL)
		{
			InternetInstallForm iif = new InternetInstallForm();
			DialogResult action = iif.ShowDialog();
			switch(action)
			{
				case DialogResult.OK:
					ComponentDownloadForm cdf = new ComponentDownloadForm();
					cdf.ComponentUrl = URL;
					cdf.ShowDialog();
					// The download form is expected to leave the package at this fixed temporary
					// path, which is read after the form closes.
					StreamReader sr = new StreamReader(System.IO.Path.GetTempPath() + "newcomponent.pimsxml");
					string xml = sr.ReadToEnd();
					sr.Close();
					// A package is accepted only if its text contains the opening tag
					// "<InstallComponent "; otherwise the file is deleted.
					if(xml.IndexOf("<InstallComponent ") == -1)
					{
						MessageBox.Show("The component you are trying to install does not exist at the location specified.", "Invalid Pimsxml URL", MessageBoxButtons.OK, MessageBoxIcon.Information);
						System.IO.File.Delete(System.IO.Path.GetTempPath() + "newcomponent.pimsxml");
					}
					else
					{
						InstallFromFileWithDialog(System.IO.Path.GetTempPath() + "newcomponent.pimsxml");
					}
					break;
				// The saved package is checked the same way and deleted if the tag is missing, but
				// it is never installed.
				case DialogResult.Retry:
					SaveFileDialog dialog = new SaveFileDialog();
					dialog.DefaultExt = ".pimsxml";
					dialog.Filter = "Component Install Packages|*.pimsxml";
					dialog.OverwritePrompt = true;
					dialog.Title = "Save Package";
					if(dialog.ShowDialog() == DialogResult.OK)
					{
						ComponentDownloadForm cdf1 = new ComponentDownloadForm();
						cdf1.ComponentUrl = URL;
						cdf1.Filename = dialog.FileName;
						cdf1.ShowDialog();
						StreamReader sr1 = new StreamReader(dialog.FileName);
						string xml1 = sr1.ReadToEnd();
						sr1.Close();
						if(xml1.IndexOf("<InstallComponent ") == -1)
						{
							MessageBox.Show("The component you are trying to save does not exist at the location specified.", "Invalid Pimsxml URL", MessageBoxButtons.OK, MessageBoxIcon.Information);
							System.IO.File.Delete(dialog.FileName);
						}
					}
					break;
			}
		}
	}
}
