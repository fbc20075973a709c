/*
 * Runs MainForm in-process against a prefs.xml that each test writes with Prefs. Small
 * ComponentControl subclasses are compiled once per run into a temporary folder and copied into
 * "Downloaded Components" for each test. Start and the other actions go through Run, which pumps
 * the message loop while a timer passes each newly visible form to the test's answer and records
 * it in alDialogs, so tests can count and name the dialogs shown. Component finds what a named pin
 * container loaded, and Dispose closes the main window and deletes the PtComp* copies. Further
 * tests cover the error handler, the .dul cache and a first run in a child process.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using Microsoft.Win32;
using QuaviLor.Dashboard.Installer.Security;
using QuaviLor.Dashboard.UI;
using Xunit;

namespace QuaviLor.Dashboard.Tests
{
	/// <summary>
	/// The main window on prefs.xml, with components compiled into "Downloaded Components";
	/// dialogs that open meanwhile are answered from a timer.
	/// </summary>
	public class ProgramTests : IDisposable
	{
		/// <summary>
		/// Static so the compile happens only once: xUnit builds a new instance per test, and only
		/// the first instance finds this null.
		/// </summary>
		private static string strBuildDir;
		private static string strComponentDir = Path.Combine(Application.StartupPath, "Downloaded Components");
		private MainForm mf;
		/// <summary>
		/// Every form handed to an answer during this test, in the order seen.
		/// </summary>
		private ArrayList alDialogs = new ArrayList();

		public ProgramTests()
		{
			FileRegistryChecks.CheckDirectories();
			FileRegistryChecks.CheckRegistry();
			RegistryKey rk = Registry.CurrentUser.OpenSubKey(@"Software\STOP Network Productions\Dashboard", true);
			// Marked false here; the first-run test gets the opposite by giving a child process a
			// fresh HOME.
			rk.SetValue("FirstRun", "false");
			rk.Close();
			if (strBuildDir == null)
			{
				strBuildDir = Path.Combine(Path.GetTempPath(), "pttest-" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(strBuildDir);
				// A calls FindComponent on its parent through IMainForm, which the security test
				// relies on; both Bad classes throw from their constructors, and B is empty.
				Compile("PtCompA", "public int Ask() { return ((IMainForm)Parent).FindComponent(\"X\"); }");
				Compile("PtCompB", "");
				Compile("PtCompBad", "public PtCompBad() { throw new Exception(); }");
				Compile("PtCompBad2", "public PtCompBad2() { throw new Exception(); }");
			}
			Directory.CreateDirectory(strComponentDir);
			// Overwrites, so copies left by an earlier test are replaced.
			foreach (string s in Directory.GetFiles(strBuildDir))
				File.Copy(s, Path.Combine(strComponentDir, Path.GetFileName(s)), true);
		}

		public void Dispose()
		{
			if (mf != null)
				mf.Dispose();
			foreach (string s in Directory.GetFiles(strComponentDir, "PtComp*"))
				File.Delete(s);
		}

		private static void Compile(string strClass, string strBody)
		{
			CompilerParameters cp = new CompilerParameters(new string[] { "System.dll", "System.Windows.Forms.dll", "System.Drawing.dll",
				Path.Combine(Application.StartupPath, "ComponentControl.dll"), Path.Combine(Application.StartupPath, "ComponentInterface.dll") },
				Path.Combine(strBuildDir, strClass + ".dll"));
			// For PtCompB this yields "using System; using QuaviLor.Dashboard.Components; public
			// class PtCompB : ComponentControl {  }".
			string strCode = "using System; using QuaviLor.Dashboard.Components; public class " + strClass + " : ComponentControl { " + strBody + " }";
			// Any compile error fails the test whose constructor triggered the build.
			Assert.False(new CSharpCodeProvider().CompileAssemblyFromSource(cp, strCode).Errors.HasErrors);
		}

		/// <summary>
		/// Writes prefs.xml with the side and features ("T:x.dll" Top, "N:x.dll" None); with no
		/// side, reads it.
		/// </summary>
		private static PrefsClass Prefs(string strSide, params string[] aFeatures)
		{
			PrefsClass pc = new PrefsClass();
			// A fresh PrefsClass is written, so each call replaces the whole file rather than
			// adding to it.
			if (strSide == null)
			{
				PrefsSerializer.Deserialize(ref pc);
				return pc;
			}
			pc.pnPrefs.strSide = strSide;
			foreach (string s in aFeatures)
				(s.StartsWith("T:") ? pc.igTopPin : pc.igNonePin).AddFeature(s.Substring(2), 100, "");
			PrefsSerializer.Serialize(ref pc);
			return pc;
		}

		/// <summary>
		/// Runs call and the message loop a moment, handing each new dialog to answer.
		/// </summary>
		private void Run(ThreadStart call, Action<Form> answer)
		{
			// Forms already open before the call are never treated as its dialogs.
			ArrayList alBefore = new ArrayList(Application.OpenForms);
			System.Windows.Forms.Timer tm = new System.Windows.Forms.Timer();
			tm.Interval = 200;
			tm.Tick += delegate
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					// Skips the main window, hidden forms and dialogs already answered, so each
					// dialog reaches answer once; tests pass a null answer where they expect no
					// dialog.
					if (f != mf && f.Visible && !alBefore.Contains(f) && !alDialogs.Contains(f))
					{
						alDialogs.Add(f);
						answer(f);
					}
				}
			};
			tm.Start();
			// A modal dialog opened by call blocks here while the timer keeps ticking in its
			// message loop; afterwards fifteen rounds of 40 ms, about 0.6 s, leave time for
			// dialogs that open later.
			call();
			for (int i = 0; i < 15; i++)
			{
				Application.DoEvents();
				Thread.Sleep(40);
			}
			tm.Dispose();
		}

		private void Start(Action<Form> answer)
		{
			Run(delegate { mf = new MainForm(new SplashScreen()); mf.Show(); }, answer);
		}

		private static void Click(Form f, string strText)
		{
			// Ignores "&" mnemonic markers, so "&Yes" matches "Yes"; First throws when no button
			// has the text.
			f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == strText).PerformClick();
		}

		private Control Component(string strContainer)
		{
			// Looks the container up by name among the main window's controls first, then inside
			// the first OuterComponentContainer.
			Control c = mf.Controls[strContainer] ?? mf.Controls.OfType<OuterComponentContainer>().First().Controls[strContainer];
			// Null unless the container holds exactly one control.
			return c.Controls.Count == 1 ? c.Controls[0] : null;
		}

		/// <summary>
		/// Opens Change Theme from the main menu, selects PtTheme, then lets then end the dialog.
		/// </summary>
		private void ChooseTheme(Action<Form> then)
		{
			Run(delegate { mf.ContextMenu.MenuItems[0].PerformClick(); }, delegate(Form f)
			{
				// Sets the dialog's first ListBox by item value, so the PtTheme folder must exist
				// before the dialog opens.
				f.Controls.OfType<ListBox>().First().SelectedItem = "PtTheme";
				then(f);
			});
		}

		[Fact]
		public void StartShowsComponentsInTheirContainersAndReportsMissingOnesOnce()
		{
			Prefs("Left", "T:PtCompA.dll", "N:PtCompB.dll", "N:PtMissing1.dll", "N:PtMissing2.dll");
			// Four features, two of which are absent from the folder.
			Start(delegate(Form f) { Click(f, "Yes"); });

			// The two missing DLLs bring one dialog between them; answering Yes drops both from
			// the None pin and leaves B.
			Assert.Equal(1, alDialogs.Count);
			Assert.Equal(new[] { "PtCompB.dll" }, Prefs(null).igNonePin.ifFeature.Select(x => x.DLLName).ToArray());
			Assert.Equal("PtCompA", Component("Top").GetType().Name);
			Assert.Equal("PtCompB", Component("None").GetType().Name);
			// With side Left, the window sits at the working area's left edge and takes its full
			// height.
			Assert.Equal(Screen.PrimaryScreen.WorkingArea.Left, mf.Left);
			Assert.Equal(Screen.PrimaryScreen.WorkingArea.Height, mf.Height);
		}

		[Fact]
		public void ComponentsWhoseConstructorsThrowAreReportedAndOnlyTheyAreDropped()
		{
			Prefs("Right", "N:PtCompBad.dll", "N:PtCompBad2.dll", "N:PtCompB.dll");
			Start(delegate(Form f) { f.Close(); });

			// Each throwing constructor brings its own ComponentExceptionForm; both are closed,
			// and only their entries leave the prefs.
			Assert.Equal(new[] { "ComponentExceptionForm", "ComponentExceptionForm" }, alDialogs.Cast<Form>().Select(f => f.GetType().Name).ToArray());
			Assert.Equal(new[] { "PtCompB.dll" }, Prefs(null).igNonePin.ifFeature.Select(x => x.DLLName).ToArray());
			Assert.Equal("PtCompB", Component("None").GetType().Name);
		}

		[Fact]
		public void ChangeThemePreviewThenCancelRestoresAndOkSaves()
		{
			string strThemes = Path.Combine(Application.StartupPath, "Themes");
			// PtTheme is a copy of V12, so selecting it changes only the name.
			Directory.CreateDirectory(Path.Combine(strThemes, "PtTheme"));
			foreach (string s in Directory.GetFiles(Path.Combine(strThemes, "V12")))
				File.Copy(s, Path.Combine(Path.Combine(strThemes, "PtTheme"), Path.GetFileName(s)), true);
			try
			{
				Prefs("Right");
				Start(null);
				string strPreviewed = null;
				ChooseTheme(delegate(Form f)
				{
					Click(f, "Preview");
					// Read while the dialog is still open, because Preview already writes the
					// theme to prefs.xml and Cancel then puts V12 back.
					strPreviewed = Prefs(null).pnPrefs.strCurrentTheme;
					Click(f, "Cancel");
				});
				Assert.Equal("PtTheme", strPreviewed);
				Assert.Equal("V12", Prefs(null).pnPrefs.strCurrentTheme);

				ChooseTheme(delegate(Form f) { Click(f, "OK"); });
				Assert.Equal("PtTheme", Prefs(null).pnPrefs.strCurrentTheme);
			}
			finally
			{
				Directory.Delete(Path.Combine(strThemes, "PtTheme"), true);
			}
		}

		[Fact]
		public void SwitchSideMovesTheSidebarSavesTheSideAndTellsComponents()
		{
			Prefs("Right", "N:PtCompB.dll");
			Start(null);
			Assert.Equal(Screen.PrimaryScreen.WorkingArea.Right, mf.Right);

			// The second main-menu item switches from Right to Left without a dialog, so it is
			// clicked directly.
			mf.ContextMenu.MenuItems[1].PerformClick();
			Assert.Equal("Left", Prefs(null).pnPrefs.strSide);
			Assert.Equal(Screen.PrimaryScreen.WorkingArea.Left, mf.Left);
			// The loaded component learns the new side through IComponentInterface.ScreenSide.
			Assert.Equal("Left", ((QuaviLor.Dashboard.Components.IComponentInterface)Component("None")).ScreenSide);
		}

		[Fact]
		public void HighSecurityRefusesAnUnsignedComponentsCallIntoItsContainer()
		{
			PrefsClass pc = Prefs("Right", "T:PtCompA.dll");
			Start(null);
			MethodInfo miAsk = Component("Top").GetType().GetMethod("Ask");
			// With default prefs the call goes through and returns -1, as no component X is
			// listed.
			Assert.Equal(-1, miAsk.Invoke(Component("Top"), null));

			// Written to prefs.xml while the window runs; the next call into the container is
			// refused without a restart.
			pc.pnPrefs.HighSecurity = true;
			PrefsSerializer.Serialize(ref pc);
			// Invoke wraps the exception thrown inside Ask, so the DashboardSecurityException
			// arrives as its InnerException.
			Exception ex = Assert.Throws<TargetInvocationException>(() => miAsk.Invoke(Component("Top"), null));
			Assert.IsType<DashboardSecurityException>(ex.InnerException);
			// The program's own modules are not refused.
			IMainFormCred.CheckCredentials(typeof(QuaviLor.Dashboard.Components.ComponentControl).Assembly, typeof(MainForm).Assembly);
		}

		[Fact]
		public void ErrorHandlerNamesComponentsAndDulComponentsApartFromProgramModules()
		{
			ErrorHandler eh = new ErrorHandler();
			string strName = "";
			string strDul = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dashboard/DulComponents/Hi.dul/abc/Hi.dll");

			// Paths are passed as file URIs; a DLL in "Downloaded Components" is named by its file
			// name, and one under a DulComponents ".dul" folder by that folder's name.
			Assert.True(eh.IsThisFromAComponent(new Uri(Path.Combine(strComponentDir, "X.dll")).AbsoluteUri, ref strName) && strName == "X.dll");
			Assert.True(eh.IsThisFromAComponent(new Uri(strDul).AbsoluteUri, ref strName) && strName == "Hi.dul");
			Assert.False(eh.IsThisAProgramModule(new Uri(Path.Combine(strComponentDir, "X.dll")).AbsoluteUri, ref strName));
			Assert.False(eh.IsThisFromAComponent(typeof(MainForm).Assembly.CodeBase, ref strName));
			// The program's own assembly counts as a module named dashboard.exe, not as a
			// component.
			Assert.True(eh.IsThisAProgramModule(typeof(MainForm).Assembly.CodeBase, ref strName) && strName == "dashboard.exe");
		}

		[Fact]
		public void DulComponentIsCompiledOnceThenTakenFromTheCache()
		{
			string strDul = Path.Combine(Path.GetTempPath(), "Pt" + Guid.NewGuid().ToString("N") + ".dul");
			// A minimal .dul with a namespace, a DLL target, version data and one component class.
			File.WriteAllText(strDul, "<Assembly xmlns=\"http://www.schemas.example/xml/schema/dul.xsd\"><Namespace>PtDul</Namespace><Target>DLL</Target>"
				+ "<Version><AssemblyTitle>Pt \u2013 cached</AssemblyTitle><AssemblyVersion>1.0.0.0</AssemblyVersion></Version>"
				+ "<DashboardComponent><Class>PtDulComponent</Class></DashboardComponent></Assembly>");

			string strBinary = new DulComponents().GetComponentBinary(strDul);
			DateTime dtBuilt = File.GetLastWriteTimeUtc(strBinary);
			// A new index object reads dulcomponents.xml back.
			Assert.Equal(strBinary, new DulComponents().GetComponentBinary(strDul));
			// The unchanged write time shows that the second call reused the cached binary instead
			// of building it again.
			Assert.Equal(dtBuilt, File.GetLastWriteTimeUtc(strBinary));
			File.Delete(strDul);
		}

		/// <summary>
		/// In a child process with a fresh HOME (so a fresh Mono registry); the restart it hands
		/// to dbstart.exe is ended here.
		/// </summary>
		[Fact]
		public void FirstRunWritesTheDefaultSetAndRestartsThroughDbstart()
		{
			// The child gets its own HOME, so its settings and registry stay apart from the test
			// process.
			string strHome = Path.Combine(Path.GetTempPath(), "ptfirstrun-" + Guid.NewGuid().ToString("N"));
			// A prefs.xml left from an old version, whose theme folder is gone.
			Directory.CreateDirectory(Path.Combine(strHome, ".config/Dashboard"));
			File.WriteAllText(Path.Combine(strHome, ".config/Dashboard/prefs.xml"), "<Dashboard><Prefs><CurrentTheme>Default</CurrentTheme></Prefs></Dashboard>");
			ProcessStartInfo psi = new ProcessStartInfo("mono", "dashboard.exe");
			psi.WorkingDirectory = Application.StartupPath;
			psi.UseShellExecute = false;
			psi.EnvironmentVariables["HOME"] = strHome;
			// Removed so the child's configuration goes under HOME/.config, where the prefs file
			// was placed.
			psi.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
			Process pChild = Process.Start(psi);
			// Allows up to 60 seconds for the first instance to exit after handing over.
			Assert.True(pChild.WaitForExit(60000));

			bool bRestarted = false;
			foreach (string strProc in Directory.GetDirectories("/proc"))
			{
				int nPid;
				// Only numeric /proc entries are processes, and only those with a pid at or above
				// the child's are examined.
				if (!int.TryParse(Path.GetFileName(strProc), out nPid) || nPid < pChild.Id)
					continue;
				try
				{
					// Entries in environ end in NUL, so the trailing "\0" matches HOME exactly and
					// not a longer path that begins with it.
					if (!File.ReadAllText(strProc + "/environ").Contains("HOME=" + strHome + "\0"))
						continue;
					// Every process running under the test's HOME is killed, and the test passes
					// only if one of them was started with dbstart.exe.
					bRestarted |= File.ReadAllText(strProc + "/cmdline").Contains("dbstart.exe");
					Process.GetProcessById(nPid).Kill();
				}
				catch (Exception)
				{
					// A process that has ended, or one whose environment may not be read.
				}
			}
			Assert.True(bRestarted);
			// The first run replaced the old prefs.xml with its default set.
			Assert.Contains("PELLELIX.DigitalClock.dll", File.ReadAllText(Path.Combine(strHome, ".config/Dashboard/prefs.xml")));
		}
	}
}
