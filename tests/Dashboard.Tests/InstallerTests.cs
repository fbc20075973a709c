/*
 * Tests the installer: packages built here or shipped in ../packages are installed from file or
 * downloaded from a local HTTP listener, and the results are checked in prefs.xml, the startup
 * folders and a loaded sidebar. Tests that change prefs.xml or the startup folders delete the
 * files they installed in finally. They also save an empty PrefsClass, so the next test starts
 * from empty prefs.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Installer;
using QuaviLor.Dashboard.PimsxmlCreator;
using Xunit;

namespace QuaviLor.Dashboard.Tests
{
	public class InstallerTests
	{
		const string strDll = "InstallerTestComponent.dll";

		/// <summary>
		/// A package holding a small DLL, an icon and the DLL's .extra file.
		/// </summary>
		private static string MakePackage()
		{
			// A fixed folder, so every call overwrites the same DLL and package.
			string strDir = Path.Combine(Path.GetTempPath(), "installertest");
			Directory.CreateDirectory(strDir);
			// Save access lets the dynamic assembly be written to strDir as a real DLL file.
			AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("InstallerTestComponent"), AssemblyBuilderAccess.Save, strDir);
			ab.DefineDynamicModule(strDll, strDll).DefineType("Empty").CreateType();
			ab.Save(strDll);
			string strExtra = "<ExtraPimsXml><SupportURL>http://support.example/</SupportURL><SupportEmail>help@example.org</SupportEmail></ExtraPimsXml>";
			string strPackage = Path.Combine(strDir, "test.pimsxml");
			// The root names the main DLL. Each File element carries a target folder, a file name
			// and base64 content: the DLL, a two-byte image body and the .extra XML.
			File.WriteAllText(strPackage, "<?xml version=\"1.0\"?>\n<InstallComponent ComponentName=\"Installer Test\" Publisher=\"Tests\" MainFile=\"" + strDll + "\">"
				+ "<File Folder=\"Components\" Name=\"" + strDll + "\">" + Convert.ToBase64String(File.ReadAllBytes(Path.Combine(strDir, strDll))) + "</File>"
				+ "<File Folder=\"Images\" Name=\"installertest.bmp\">" + Convert.ToBase64String(new byte[] { 66, 77 }) + "</File>"
				+ "<File Folder=\"Components\" Name=\"" + strDll + ".extra\">" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strExtra)) + "</File>"
				+ "</InstallComponent>");
			return strPackage;
		}

		/// <summary>
		/// Runs a call that shows modal message boxes, closing each one as it appears.
		/// </summary>
		internal static void CloseDialogsDuring(ThreadStart call)
		{
			// A Windows Forms timer ticks on the UI thread whenever messages are pumped, which a
			// modal message box does. So it can close the boxes while call is blocked in them.
			System.Windows.Forms.Timer tmClose = new System.Windows.Forms.Timer();
			tmClose.Interval = 300;
			tmClose.Tick += delegate
			{
				// Copied first, because closing a form changes Application.OpenForms during the
				// loop.
				foreach (Form f in new ArrayList(Application.OpenForms))
					f.Close();
			};
			tmClose.Start();
			try
			{
				call();
			}
			finally
			{
				tmClose.Dispose();
			}
		}

		[Fact]
		public void EachComponentPackageInstallsFromFileAndLoadsInTheSidebar()
		{
			FileRegistryChecks.CheckDirectories();
			PrefsClass pc = new PrefsClass();
			// Empty prefs are saved first, so after the installs they hold only what the packages
			// added.
			PrefsSerializer.Serialize(ref pc);
			Form frm = new Form();
			try
			{
				// Every shipped package is installed, each with its message boxes closed as they
				// appear.
				foreach (string strPackage in Directory.GetFiles(Path.Combine(Application.StartupPath, "..", "packages"), "*.pimsxml"))
					CloseDialogsDuring(delegate { ComponentInstall.InstallFromFile(strPackage); });
				PrefsSerializer.Deserialize(ref pc);
				// Installing the media component must record AxWMPLib.dll as its dependency.
				Assert.Contains(pc.dcDepends.dDepends, d => d.strFile == "AxWMPLib.dll" && d.strComponent == "QuaviLor.Dashboard.MediaPlayer10.dll");
				Assert.True(File.Exists(Path.Combine(Application.StartupPath, "Images", "weather.bmp")));

				ComponentContainer cc = new ComponentContainer();
				cc.PinLocation = "None";
				cc.MainSplash = new QuaviLor.Dashboard.UI.SplashScreen();
				frm.Controls.Add(cc);
				frm.Show();
				Assert.Empty(cc.LoadApp());
				// Titles are sorted, so the order the container loads them in does not matter.
				Assert.Equal(new[] { "Media Player 10", "Note Manager 3", "Weather Network" }, cc.Controls.Cast<IComponentInterface>().Select(c => c.ComponentTitle).OrderBy(t => t));
			}
			finally
			{
				frm.Dispose();
				// Each dependency file is tried in both folders. File.Delete does nothing when a
				// file does not exist there.
				foreach (Dependency d in pc.dcDepends.dDepends)
				{
					File.Delete(Path.Combine(Application.StartupPath, "Downloaded Components", d.strFile));
					File.Delete(Path.Combine(Application.StartupPath, "Images", d.strFile));
				}
				pc = new PrefsClass();
				PrefsSerializer.Serialize(ref pc);
			}
		}

		/// <summary>
		/// Serves the package at /x.pimsxml on 127.0.0.1 (anything else is not found) and fetches
		/// strPath through ComponentDownloadForm; returns what it wrote.
		/// </summary>
		private static string Download(string strPath)
		{
			byte[] aPackage = File.ReadAllBytes(MakePackage());
			// Port 0 makes the OS pick a free port. The listener is stopped right away so
			// HttpListener can bind that port.
			TcpListener tlFree = new TcpListener(IPAddress.Loopback, 0);
			tlFree.Start();
			int nPort = ((IPEndPoint)tlFree.LocalEndpoint).Port;
			tlFree.Stop();
			HttpListener hl = new HttpListener();
			hl.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
			hl.Start();
			// Answers one request only: the package for /x.pimsxml, and 404 for anything else.
			Thread thServe = new Thread(delegate()
			{
				try
				{
					HttpListenerContext ctx = hl.GetContext();
					if (ctx.Request.Url.AbsolutePath == "/x.pimsxml")
						ctx.Response.OutputStream.Write(aPackage, 0, aPackage.Length);
					else
						ctx.Response.StatusCode = 404;
					ctx.Response.Close();
				}
				catch (Exception)
				{
					// No request came: the listener was closed.
				}
			});
			thServe.Start();
			string strFile = Path.Combine(Path.GetTempPath(), "installertest-download.pimsxml");
			try
			{
				ComponentDownloadForm cdf = new ComponentDownloadForm();
				// The test relies on the download form reaching this HTTP listener from a pims
				// address with the same host and port.
				cdf.ComponentUrl = "pims://127.0.0.1:" + nPort + strPath;
				cdf.Filename = strFile;
				cdf.ShowDialog();
				// Capped at 5 seconds, so a request that never comes cannot hang the test.
				thServe.Join(5000);
				// Whatever the form wrote, so the failure test can check that no package content
				// is in it.
				return File.ReadAllText(strFile);
			}
			finally
			{
				hl.Close();
				File.Delete(strFile);
			}
		}

		[Fact]
		public void DownloadsPackageFromPimsAddress()
		{
			string strXml = Download("/x.pimsxml");
			Assert.Contains("<InstallComponent ", strXml);
			Assert.Contains(strDll, strXml);
		}

		[Fact]
		public void FailedDownloadLeavesNoPackage()
		{
			Assert.DoesNotContain("<InstallComponent ", Download("/missing.pimsxml"));
		}

		/// <summary>
		/// An overwrite of a pinned component while a sidebar window is open: the files are
		/// written, and nothing is added to the Installed group or sent to load.
		/// </summary>
		[Fact]
		public void OverwriteWithTheSidebarRunningAddsNothing()
		{
			FileRegistryChecks.CheckDirectories();
			PrefsClass pc = new PrefsClass();
			// The DLL is already pinned to the top before the install runs.
			pc.igTopPin.AddFeature(strDll, 100, "");
			PrefsSerializer.Serialize(ref pc);
			Form frm = new Form();
			// The title FindWindow looks for. With this form shown, the install sees the sidebar
			// as running.
			frm.Text = "Codename: Dashboard";
			frm.Show();
			try
			{
				// Checks the window can be found before the test relies on it.
				Assert.NotEqual(0u, ComponentInstall.FindWindow(null, "Codename: Dashboard"));
				CloseDialogsDuring(delegate { ComponentInstall.InstallFromFile(MakePackage(), true); });
				PrefsSerializer.Deserialize(ref pc);
				// ifFeature may be null when the group is empty.
				Assert.Empty(pc.igNonePin.ifFeature ?? new InstalledFeature[0]);
				Assert.True(File.Exists(Path.Combine(Application.StartupPath, "Images", "installertest.bmp")));
			}
			finally
			{
				frm.Dispose();
				// Path.Combine keeps the forward slash, which Windows paths accept.
				foreach (string s in new[] { "Downloaded Components/" + strDll, "Downloaded Components/" + strDll + ".extra", "Images/installertest.bmp" })
					File.Delete(Path.Combine(Application.StartupPath, s));
				pc = new PrefsClass();
				PrefsSerializer.Serialize(ref pc);
			}
		}

		[Fact]
		public void RefusesFileThatIsNoPackage()
		{
			string strFile = Path.Combine(Path.GetTempPath(), "installertest-notapackage.pimsxml");
			File.WriteAllText(strFile, "<html>not a package</html>");
			try
			{
				// An HTML root is not an InstallComponent, so reading it as a package must throw.
				Assert.Throws<InvalidOperationException>(delegate { new Pimsxml().Deserialize(strFile); });
			}
			finally
			{
				File.Delete(strFile);
			}
		}
	}
}
