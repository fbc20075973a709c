/*
 * Prepares per-user storage and a registry marker for the dashboard. CheckDirectories makes sure
 * the Dashboard folder under the roaming application-data folder and its ComponentPrefs subfolder
 * exist, and has PrefsSerializer write a default PrefsClass when prefs.xml is absent there.
 * CheckRegistry creates the current-user key only when it is missing, seeding FirstRun with
 * "true".
 */
using System;
using Microsoft.Win32;
using System.IO;

namespace QuaviLor.Dashboard
{
    public class FileRegistryChecks
    {
        public static void CheckDirectories()
        {
            string strAppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string strDashboardData = strAppData + "\\Dashboard";
            if (!Directory.Exists(strDashboardData))
                Directory.CreateDirectory(strDashboardData);
            if (!File.Exists(strDashboardData + "\\prefs.xml"))
            {
                PrefsClass prefs = new PrefsClass();
                PrefsSerializer.Serialize(ref prefs);
            }
            if (!Directory.Exists(strDashboardData + "\\ComponentPrefs"))
                Directory.CreateDirectory(strDashboardData + "\\ComponentPrefs");
        }
        public static void CheckRegistry()
        {
            RegistryKey rkQuaviLor = Registry.CurrentUser.OpenSubKey(@"Software\STOP Network Productions\Dashboard", true);
            // An existing key is left as it is, so FirstRun keeps the value
            // FirstRun.CreateFirstRunFiles last stored there.
            if (rkQuaviLor == null)
            {
                rkQuaviLor = Registry.CurrentUser.CreateSubKey(@"Software\STOP Network Productions\Dashboard");
                rkQuaviLor.SetValue("FirstRun", "true");
                rkQuaviLor.Close();
            }
            else
                rkQuaviLor.Close();
        }
    }
}
