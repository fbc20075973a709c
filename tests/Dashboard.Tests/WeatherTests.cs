/*
 * Tests the weather component through a real ComponentContainer. WithComponent installs its two
 * DLLs, writes or removes the component's own prefs file, lists only it on the None pin in
 * prefs.xml and passes the loaded control to the test, then uninstalls. The tests drive its
 * preferences dialog, its context menu and its refresh timer, and WaitForPage polls the page text
 * the component produces.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Components;
using Xunit;

namespace QuaviLor.Dashboard.Tests
{
	/// <summary>
	/// The Weather Network component, loaded by the real ComponentContainer from "Downloaded Components".
	/// </summary>
	public class WeatherTests
	{
		static readonly string strDownloaded = Path.Combine(Application.StartupPath, "Downloaded Components");
		static readonly string[] astrFiles = { "QuaviLor.Dashboard.WeatherNetwork.dll", "AxSHDocVw.dll" };
		static readonly string strPrefsDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dashboard", "ComponentPrefs");
		static readonly string strWeatherXml = Path.Combine(strPrefsDir, "Weather Network.xml");
		static readonly string strPage = Path.Combine(Path.GetTempPath(), "weather.html");

		/// <summary>
		/// Installs the component, writes its prefs (when given), loads a None container in a shown form and runs the test on it.
		/// </summary>
		static void WithComponent(string strXml, Action<Control> test)
		{
			Directory.CreateDirectory(strDownloaded);
			Directory.CreateDirectory(strPrefsDir);
			foreach (string strFile in astrFiles)
				File.Copy(Path.Combine(Application.StartupPath, "..", "components", strFile), Path.Combine(strDownloaded, strFile), true);
			// A null argument leaves no Weather Network.xml, so the component starts without saved
			// preferences.
			if (strXml != null)
				File.WriteAllText(strWeatherXml, strXml);
			else
				File.Delete(strWeatherXml);
			PrefsClass pc = new PrefsClass();
			// Replaces the whole None pin, so only this component loads.
			pc.igNonePin.ifFeature = new InstalledFeature[] { new InstalledFeature(astrFiles[0], false, 100, "Weather Network") };
			PrefsSerializer.Serialize(ref pc);
			Form frm = new Form();
			try
			{
				ComponentContainer cc = new ComponentContainer();
				cc.PinLocation = "None";
				frm.Controls.Add(cc);
				frm.Show();
				// LoadApp must return an empty result for the test to go on, and Single fails
				// unless exactly one WeatherControl was loaded.
				Assert.Empty(cc.LoadApp());
				test(cc.Controls.Cast<Control>().Single(c => c.GetType().Name == "WeatherControl"));
			}
			finally
			{
				frm.Dispose();
				// Empties the feature list and deletes the DLLs, but Weather Network.xml stays for
				// the next test to overwrite or delete.
				pc.igNonePin.ifFeature = new InstalledFeature[0];
				PrefsSerializer.Serialize(ref pc);
				foreach (string strFile in astrFiles)
					File.Delete(Path.Combine(strDownloaded, strFile));
			}
		}

		static string Xml(string strType, string strCity, string strProvince)
		{
			// nTick 60000 is the interval the suspend test expects on the refresh timer.
			return "<WeatherPrefs><strType>" + strType + "</strType><strCity>" + strCity + "</strCity><strProvince>" + strProvince + "</strProvince><nTick>60000</nTick></WeatherPrefs>";
		}

		/// <summary>
		/// Pumps messages until the browser stand-in shows text holding strPart.
		/// </summary>
		static string WaitForPage(Control wc, string strPart)
		{
			// The page text is read from the single TextBox inside the AxWebBrowser control.
			Control txt = wc.Controls.Cast<Control>().Single(c => c.GetType().Name == "AxWebBrowser").Controls.OfType<TextBox>().Single();
			DateTime dtEnd = DateTime.Now.AddSeconds(10);
			// Pumps messages for up to 10 seconds and returns the last text even without a match,
			// so the caller's assertion shows what appeared.
			while (!txt.Text.Contains(strPart) && DateTime.Now < dtEnd)
				Application.DoEvents();
			return txt.Text;
		}

		[Fact]
		public void PreferencesAreSavedAndTheUsaPageIsShown()
		{
			WithComponent(null, wc =>
			{
				Timer tmr = new Timer();
				tmr.Interval = 300;
				tmr.Tick += delegate
				{
					// Keeps ticking until MainPrefsForm is open, since ShowPreferences blocks
					// while it is shown.
					Form frmPrefs = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MainPrefsForm");
					if (frmPrefs == null)
						return;
					tmr.Stop();
					// Index 1 is saved as "USA"; the text boxes, ordered by Top, take the city and
					// then the state.
					frmPrefs.Controls.OfType<ComboBox>().Single().SelectedIndex = 1;
					TextBox[] atxt = frmPrefs.Controls.OfType<TextBox>().OrderBy(t => t.Top).ToArray();
					atxt[0].Text = "New York";
					atxt[1].Text = "NY";
					// Closing the form saves it; the page then names the city "New_York_NY", with
					// spaces turned to underscores and the state appended.
					frmPrefs.Close();
				};
				tmr.Start();
				((IComponentInterface)wc).ShowPreferences();

				string strSaved = File.ReadAllText(strWeatherXml);
				Assert.Contains("<strType>USA</strType>", strSaved);
				Assert.Contains("<strCity>New York</strCity>", strSaved);
				string strShown = WaitForPage(wc, "New_York_NY");
				Assert.Contains("var city = 'New_York_NY'", strShown);
				Assert.Contains("usa.js", strShown);
			});
		}

		[Fact]
		public void RefreshWeatherWritesThePageAgainWithTheIntlCodeAsGiven()
		{
			WithComponent(Xml("Intl", "UKXX0085", ""), wc =>
			{
				// Deleted first so the later read proves the refresh wrote the page again.
				File.Delete(strPage);
				// The menu lives in a private field of the ComponentControl base class.
				ContextMenu cm = (ContextMenu)typeof(ComponentControl).GetField("thisComponentMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wc);
				cm.MenuItems.Cast<MenuItem>().Single(mi => mi.Text == "Refresh Weather").PerformClick();

				// The Intl code is used as given, and the page loads intl.js instead of usa.js.
				Assert.Contains("var city = 'UKXX0085'", WaitForPage(wc, "UKXX0085"));
				Assert.Contains("intl.js", File.ReadAllText(strPage));
			});
		}

		[Fact]
		public void SuspendStopsAndResumeStartsTheRefreshTimer()
		{
			WithComponent(Xml("Canada", "Ottawa", "ON"), wc =>
			{
				Timer tmrRefresh = (Timer)wc.GetType().GetField("timer2", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wc);
				Assert.Equal(60000, tmrRefresh.Interval);
				((IComponentInterface)wc).ResumeComponent();
				Assert.True(tmrRefresh.Enabled);
				((IComponentInterface)wc).SuspendComponent();
				Assert.False(tmrRefresh.Enabled);
				((IComponentInterface)wc).ResumeComponent();
				Assert.True(tmrRefresh.Enabled);
			});
		}
	}
}
