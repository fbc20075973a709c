using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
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
			string strDir = Path.Combine(Path.GetTempPath(), "installertest");
			Directory.CreateDirectory(strDir);
			AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("InstallerTestComponent"), AssemblyBuilderAccess.Save, strDir);
			ab.DefineDynamicModule(strDll, strDll).DefineType("Empty").CreateType();
			ab.Save(strDll);
			string strExtra = "<ExtraPimsXml><SupportURL>http://support.example/</SupportURL><SupportEmail>help@example.org</SupportEmail></ExtraPimsXml>";
			string strPackage = Path.Combine(strDir, "test.pimsxml");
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
			System.Windows.Forms.Timer tmClose = new System.Windows.Forms.Timer();
			tmClose.Interval = 300;
			tmClose.Tick += delegate
			{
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
		public void InstallsPackageFromFileWithNoDashboardRunning()
		{
			FileRegistryChecks.CheckDirectories();
			string strPackage = MakePackage();
			string strComponents = Path.Combine(Application.StartupPath, "Downloaded Components");
			try
			{
				CloseDialogsDuring(delegate { ComponentInstall.InstallFromFile(strPackage); });

				Assert.True(File.Exists(Path.Combine(strComponents, strDll)));
				Assert.True(File.Exists(Path.Combine(Path.Combine(Application.StartupPath, "Images"), "installertest.bmp")));
				PrefsClass pc = new PrefsClass();
				PrefsSerializer.Deserialize(ref pc);
				Assert.NotEqual(-1, pc.igNonePin.FindComponent(strDll));
				Assert.Contains(pc.dcDepends.dDepends, d => d.strFile == "installertest.bmp" && d.strComponent == strDll);
				ExtraPimsXml epx = new ExtraPimsXml();
				ExtraSerializer.Deserialize(ref epx, Path.Combine(strComponents, strDll + ".extra"));
				Assert.Equal("help@example.org", epx.SupportEmail);
			}
			finally
			{
				PrefsClass pc = new PrefsClass();
				PrefsSerializer.Deserialize(ref pc);
				pc.igNonePin.RemoveFeature(strDll);
				pc.dcDepends.RemoveDependenciesForComponent(strDll);
				PrefsSerializer.Serialize(ref pc);
				File.Delete(Path.Combine(strComponents, strDll));
				File.Delete(Path.Combine(strComponents, strDll + ".extra"));
				File.Delete(Path.Combine(Path.Combine(Application.StartupPath, "Images"), "installertest.bmp"));
			}
		}

		/// <summary>
		/// Serves the package at /x.pimsxml on 127.0.0.1 (anything else is not found) and fetches
		/// strPath through ComponentDownloadForm; returns what it wrote.
		/// </summary>
		private static string Download(string strPath)
		{
			byte[] aPackage = File.ReadAllBytes(MakePackage());
			TcpListener tlFree = new TcpListener(IPAddress.Loopback, 0);
			tlFree.Start();
			int nPort = ((IPEndPoint)tlFree.LocalEndpoint).Port;
			tlFree.Stop();
			HttpListener hl = new HttpListener();
			hl.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
			hl.Start();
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
				cdf.ComponentUrl = "pims://127.0.0.1:" + nPort + strPath;
				cdf.Filename = strFile;
				cdf.ShowDialog();
				thServe.Join(5000);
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

		[Fact]
		public void RefusesFileThatIsNoPackage()
		{
			string strFile = Path.Combine(Path.GetTempPath(), "installertest-notapackage.pimsxml");
			File.WriteAllText(strFile, "<html>not a package</html>");
			try
			{
				Assert.Throws<InvalidOperationException>(delegate { new Pimsxml().Deserialize(strFile); });
			}
			finally
			{
				File.Delete(strFile);
			}
		}
	}
}
