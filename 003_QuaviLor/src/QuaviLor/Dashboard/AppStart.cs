using System;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using QuaviLor.Dashboard.UI;
using QuaviLor.Dashboard.Installer;
using QuaviLor.Dashboard.PimsxmlCreator;
using QuaviLor.Dashboard.Installer.Security;

namespace QuaviLor.Dashboard
{
    public class AppStart
    {
        /// <summary>
        /// Created when the class is initialised, so the same splash instance is both shown by
        /// ShowSplashScreen on its own thread and passed to MainForm.
        /// </summary>
        static SplashScreen mainSplash = new SplashScreen();
        /// <summary>
        /// Shared with Application_ThreadException, which adds excepted components to it and asks
        /// it to remove failing ones.
        /// </summary>
        static MainForm mainForm;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
			// Registered before anything else runs: exceptions raised on the Windows Forms message
			// loop go to Application_ThreadException, and any left unhandled go to
			// CurrentDomain_UnhandledException.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            
            FileRegistryChecks.CheckDirectories();
            FileRegistryChecks.CheckRegistry();

            try
            {
                // With no arguments, args[0] throws IndexOutOfRangeException and the catch below
                // runs the single-instance start-up, so that path is chosen by exception rather
                // than by testing args.Length.
                if (args[0] == "/install")
                {
                    try
                    {
                        // No file named: reported like a missing file.
                        if (args.Length < 2)
                            throw new FileNotFoundException();
                        if (args[1].IndexOf("pims://") != -1)
                        {
                            ComponentInstall.InstallFromInternet(args[1]);
                        }
                        else
                        {
                            ComponentInstall.InstallFromFileWithDialog(args[1]);
                        }
                    }
                    catch (FileNotFoundException)
                    {
                        MessageBox.Show("The installation for the component file could not be found. The file may not have been downloaded properly. Installation cannot continue.", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Install mode ends here in either case, and the main window is never started.
                    return;
                }

                // Polls in a tight loop with no delay until no more than one process named
                // 'dashboard' is listed, then carries on with the normal start-up below.
                if (args[0] == "/waitforit")
                {
                    Process[] processes;

                    do
                    {
                        processes = Process.GetProcessesByName("dashboard");
                    } while (processes != null && processes.Length > 1);
                }

                // This path, reached with any first argument other than '/install', takes no
                // single-instance mutex.
                PrefsClass prefs = new PrefsClass();
                PrefsSerializer.Deserialize(ref prefs);

                // A legacy "Default" theme setting is migrated: the folder, if it is still there, is
                // deleted and the setting is rewritten to V12.
                if (prefs.pnPrefs.strCurrentTheme == "Default")
                {
                    if (Directory.Exists(Application.StartupPath + @"\Themes\Default"))
                        Directory.Delete(Application.StartupPath + @"\Themes\Default", true);
                    prefs.pnPrefs.strCurrentTheme = "V12";
                    PrefsSerializer.Serialize(ref prefs);
                }

                // The splash runs its modal loop on a separate thread, so MainForm can be built
                // and run on this thread at the same time.
                if (prefs.pnPrefs.ShowSplash)
                {
                    new Thread(new ThreadStart(ShowSplashScreen)).Start();
                }

                if (mainForm == null)
                {
                    mainForm = new MainForm(mainSplash);
                }

                Application.Run(mainForm);
            }
            catch(IndexOutOfRangeException) //no args passed
            {
                bool wantsToRun;
                // initiallyOwned is true, so wantsToRun comes back false when another process
                // already holds this named mutex, meaning another instance is running.
                Mutex runningMutex = new Mutex(true, "Codename: Dashboard {0DDA0766-1717-405f-8727-9D9A74C2CCE2}", out wantsToRun);

                if (!wantsToRun)
                {
                    MessageBox.Show("Codename: Dashboard is already running. You cannot run more than one instance of Codename: Dashboard", "Already Running", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                PrefsClass prefs = new PrefsClass();
                PrefsSerializer.Deserialize(ref prefs);

                if (prefs.pnPrefs.strCurrentTheme == "Default")
                {
                    if (Directory.Exists(Application.StartupPath + @"\Themes\Default"))
                        Directory.Delete(Application.StartupPath + @"\Themes\Default", true);
                    prefs.pnPrefs.strCurrentTheme = "V12";
                    PrefsSerializer.Serialize(ref prefs);
                }

                if (prefs.pnPrefs.ShowSplash)
                {
                    new Thread(new ThreadStart(ShowSplashScreen)).Start();
                }

                mainForm = new MainForm(mainSplash);
                Application.Run(mainForm);
                // Keeps the mutex reachable until Application.Run returns, so the garbage
                // collector cannot reclaim it during the run, release the name and let a second
                // instance start.
                GC.KeepAlive(runningMutex);
            }
        }

        private static void RunApplication()
        {}

        private static void ShowSplashScreen()
        {
            mainSplash.ShowDialog();
        }

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
            // A DashboardThemeException, such as the one InnerScrollerButton.Images throws for
            // missing bitmaps, is treated as a corrupt theme and passed to ThemeExceptionHandler,
            // with no component or module scan.
            if (e.Exception is DashboardThemeException)
            {
                MessageBox.Show("The selected theme is corrupt, and cannot be loaded. Dashboard will now restart with the default theme.", "Corrupt Theme", MessageBoxButtons.OK, MessageBoxIcon.Information);
                ThemeExceptionHandler.HandleThemeException();
            }
            else
            {
                // name is filled by ref by the ErrorHandler checks and is then used as the failing
                // component's name.
                bool inComponent = false;
                string name = "";
                ErrorHandler eh = new ErrorHandler();
                StackTrace stackTrace;

                if (e.Exception.InnerException != null)
                {
                    // The inner exception is scanned first; the outer scan runs only when it names
                    // no component. Under Mono a wrapper frame has no method; such frames are
                    // skipped.
                    stackTrace = new StackTrace(e.Exception.InnerException);
				
                    for (int i=0;i<stackTrace.FrameCount;i++)
                    {
                        if (stackTrace.GetFrame(i).GetMethod() != null && eh.IsThisFromAComponent(stackTrace.GetFrame(i).GetMethod().DeclaringType.Assembly.CodeBase, ref name))
                        {
                            AssemblyIgnoreLoad ail = new AssemblyIgnoreLoad(e.Exception.InnerException.GetType().FullName, e.Exception.InnerException.Message, name, true);
                            mainForm.ExceptedComponents.Add(ail);
                
                            inComponent = true;
                            break;
                        }
                    }   
                }
				
                stackTrace = new StackTrace(e.Exception);
			
                // Skipped entirely when the inner scan already matched, because !inComponent is
                // part of the loop condition; the first matching frame wins.
                for (int i=0;!inComponent && i<stackTrace.FrameCount;i++)
                {
                    if (stackTrace.GetFrame(i).GetMethod() != null && eh.IsThisFromAComponent(stackTrace.GetFrame(i).GetMethod().DeclaringType.Assembly.CodeBase, ref name))
                    {
                        AssemblyIgnoreLoad ail = new AssemblyIgnoreLoad(e.Exception.GetType().FullName, e.Exception.Message, name, true);
                        mainForm.ExceptedComponents.Add(ail);

                        inComponent = true;
                        break;
                    }
                }
			
                // A component fault keeps the application running: the user sees support details,
                // and the component is then removed through RemoveSingleComponent.
                if (inComponent)
                {
                    PrefsClass prefs = new PrefsClass();
                    PrefsSerializer.Deserialize(ref prefs);

                    ExtraPimsXml extra = new ExtraPimsXml();

                    // Support details come from '<name>.extra' in the Downloaded Components
                    // folder; when that file is absent, both fields are blank.
                    if (!File.Exists(Application.StartupPath + @"\Downloaded Components\" + name + ".extra"))
                    {
                        extra.SupportURL = "";
                        extra.SupportEmail = "";
                    }
                    else
                    {
                        ExtraSerializer.Deserialize(ref extra, Application.StartupPath + @"\Downloaded Components\" + name + ".extra");
                    }

                    // A DashboardSecurityException gets the security form, which shows no
                    // exception text; any other exception shows its full ToString() output.
                    if (e.Exception is DashboardSecurityException)
                    {
                        ApplicationSecurityExceptionForm tf = new ApplicationSecurityExceptionForm();
                        tf.DLL = name;
                        tf.Website = extra.SupportURL;
                        tf.SupportEmail = extra.SupportEmail;
                        tf.ShowDialog();
                    }
                    else
                    {
                        ComponentExceptionForm tf = new ComponentExceptionForm();
                        tf.ExceptionText = e.Exception.ToString();
                        tf.DLL = name;
                        tf.Website = extra.SupportURL;
                        tf.SupportEmail = extra.SupportEmail;
                        tf.ShowDialog();
                    }

                    mainForm.RemoveSingleComponent(name);
                }
                else
                {
                    // The module scan uses the outer exception's stack trace, which stackTrace
                    // holds at this point, and stops at the first frame whose assembly
                    // IsThisAProgramModule accepts.
                    name = "";
                    int i;
				
                    for (i=0;i<stackTrace.FrameCount;i++)
                    {
                        if (stackTrace.GetFrame(i).GetMethod() != null && eh.IsThisAProgramModule(stackTrace.GetFrame(i).GetMethod().DeclaringType.Assembly.CodeBase, ref name))
                        {
                            break;
                        }
                    }

				
                    ApplicationExceptionForm tf2 = new ApplicationExceptionForm();
                    tf2.StackTrace = e.Exception.ToString();
                    tf2.ModuleName = name;
                    tf2.ShowDialog();
				
                    // An exception outside any component is treated as fatal, so the application
                    // exits once the form is closed.
                    Application.Exit();
                }
            }
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
            Exception ex = (Exception)e.ExceptionObject;
            // Only shows the full exception text; no component or module analysis is done here.
            MessageBox.Show(ex.ToString());
		}
   }
}
