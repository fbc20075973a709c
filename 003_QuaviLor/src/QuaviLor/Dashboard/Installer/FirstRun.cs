/*
 * Builds the folders and the default preference file the dashboard needs on a first launch.
 * CreateFirstRunFiles creates the per-user and program-directory folders. It then reads FirstRun
 * from the current-user registry key and calls CreatePrefsFileOnly when prefs.xml is missing or
 * FirstRun is "true", storing "false" afterwards. The key is opened without a null check, so it
 * must already exist, as FileRegistryChecks.CheckRegistry arranges.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace QuaviLor.Dashboard.Installer
{
    public sealed class FirstRun
    {
        /*
         * This class is responsible for the building of all of the files and registry keys
         * that allow the Dashboard program to run properly.
         */

        public static void CreatePrefsFileOnly()
        {
            string strUserData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            strUserData += @"\Dashboard\prefs.xml";
            // StreamWriter replaces any existing prefs.xml and throws if the Dashboard folder does
            // not yet exist, so callers create that folder first.
            StreamWriter swInstallDirectory = new StreamWriter(strUserData);
            swInstallDirectory.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            swInstallDirectory.WriteLine("<Dashboard>");
            swInstallDirectory.WriteLine("\t<Prefs>");
            swInstallDirectory.WriteLine("\t\t<Side>Right</Side>");
            swInstallDirectory.WriteLine("\t\t<CloseWarning>true</CloseWarning>");
            swInstallDirectory.WriteLine("\t\t<CurrentTheme>V12</CurrentTheme>");
            swInstallDirectory.WriteLine("\t\t<WorkingScreen>0</WorkingScreen>");
            swInstallDirectory.WriteLine("\t\t<ShowSplash>true</ShowSplash>");
            swInstallDirectory.WriteLine("\t\t<BrowserLocation>iexplore.exe</BrowserLocation>");
            swInstallDirectory.WriteLine("\t\t<AutoHide>false</AutoHide>");
            swInstallDirectory.WriteLine("\t\t<DoFading>true</DoFading>");
            swInstallDirectory.WriteLine("\t\t<UpdateNextStart>false</UpdateNextStart>");
            swInstallDirectory.WriteLine("\t\t<CheckForUpdates>true</CheckForUpdates>");
            swInstallDirectory.WriteLine("\t</Prefs>");
            // The Installed element is written empty, with no child entries.
            swInstallDirectory.WriteLine("\t<Installed>");
            swInstallDirectory.WriteLine("\t</Installed>");
            swInstallDirectory.WriteLine("</Dashboard>");
            swInstallDirectory.Close();
        }
        public static bool CreateFirstRunFiles() // Bool return indicates whether new files were created or not. (If old files indicate false).
        {
            bool blnFilesCreated = false;
            string strAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string strDashboardData = strAppData + @"\Dashboard";
            string strDBInstallData = strAppData + @"\Dashboard\ComponentPrefs";
            string strUserData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            strUserData = strUserData + @"\Dashboard\prefs.xml";
            string strFeatureData = Path.GetTempPath();

            //CREATE DIRECTORIES IF THEY DO NOT EXIST
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dashboard")) // appdata
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dashboard"); //appdata
            if (!Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dashboard\\ComponentPrefs")) // appdata
                Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dashboard\\ComponentPrefs"); //appdata
            // Application.StartupPath is the executable's folder, so these two folders are shared
            // by every user of that installation rather than kept per user.
            if (!Directory.Exists(Application.StartupPath + "\\Features"))
                Directory.CreateDirectory(Application.StartupPath + "\\Features"); // program directory
            if (!Directory.Exists(Application.StartupPath + "\\Downloaded Components"))
                Directory.CreateDirectory(Application.StartupPath + "\\Downloaded Components"); // program directory
            if (!Directory.Exists(strDashboardData))
                Directory.CreateDirectory(strDashboardData);
            if (!Directory.Exists(strDBInstallData))
                Directory.CreateDirectory(strDBInstallData);

            //CHECK FOR THE EXISTANCE OF THE USER PREFS

            RegistryKey rkQuaviLor = Registry.CurrentUser.OpenSubKey(@"Software\STOP Network Productions\Dashboard", true);
            // GetValue returns null when FirstRun is absent, and the cast keeps that null, so only
            // a missing file then triggers the rewrite.
            string strFirstRun = (string)rkQuaviLor.GetValue("FirstRun");
            // The non-short-circuit | evaluates both tests, and either one rewrites the defaults.
            // Example: prefs.xml exists and FirstRun is "true", so the file is overwritten and
            // true is returned; on the next call FirstRun is "false" and the file exists, so
            // nothing changes and false is returned.
            if (!File.Exists(strUserData) | strFirstRun == "true")
            {
                CreatePrefsFileOnly();

                // Storing "false" keeps later calls from overwriting preferences the user has
                // since changed, as long as prefs.xml still exists.
                rkQuaviLor.SetValue("FirstRun", "false");
                blnFilesCreated = true;
            }
            rkQuaviLor.Close();
            return blnFilesCreated;
        }
    }
}
