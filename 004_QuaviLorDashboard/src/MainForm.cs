using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Controls;
using QuaviLor.Dashboard.Installer;
using QuaviLor.Dashboard.Themer;
using QuaviLor.Dashboard.UI;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// The sidebar window: a menu button, then the Top pinned container, the scrolling None
	/// group and the Bottom pinned container, on the screen edge that prefs.xml names.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Width of the sidebar and of every component in it.
		/// </summary>
		private const int nSidebarWidth = 156;

		private SplashScreen mainSplash;
		/// <summary>
		/// AssemblyIgnoreLoad entries for components that faulted; their DLLs are not loaded.
		/// </summary>
		private ArrayList alExceptedComponents = new ArrayList();
		/// <summary>
		/// Window messages that components registered for.
		/// </summary>
		private ArrayList alWindowsMessages = new ArrayList();
		private ComponentContainer ccTop = new ComponentContainer();
		private ComponentContainer ccNone = new ComponentContainer();
		private ComponentContainer ccBottom = new ComponentContainer();
		private ComponentContainer[] aContainers;
		private OuterComponentContainer occNone;
		private ScrollerButton sbMenu = new ScrollerButton();
		private ContextMenu cmMain = new ContextMenu();
		private string strSide = "Right";
		private bool bSuspended = false;
		/// <summary>
		/// Set by message 1025 until it is known not to be Mono's mouse-enter (see WndProc).
		/// </summary>
		private bool bCloseRequested = false;

		public ArrayList ExceptedComponents
		{
			get
			{
				return alExceptedComponents;
			}
		}

		public MainForm(SplashScreen splash)
		{
			mainSplash = splash;
			aContainers = new ComponentContainer[] { ccTop, ccNone, ccBottom };
			occNone = new OuterComponentContainer(ccNone);

			// The installer finds the window by this title.
			this.Text = "Codename: Dashboard";
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.Manual;
			this.ShowInTaskbar = false;

			cmMain.MenuItems.Add("Change Theme...", new EventHandler(miChangeTheme_Click));
			cmMain.MenuItems.Add("Switch Side", new EventHandler(miSwitchSide_Click));
			cmMain.MenuItems.Add("-");
			cmMain.MenuItems.Add("Exit", new EventHandler(miExit_Click));
			this.ContextMenu = cmMain;
			sbMenu.Click += new EventHandler(sbMenu_Click);
		}

		/// <summary>
		/// Installs the default set on a first run (which restarts the program); otherwise places
		/// the sidebar and loads the three containers, then reports what could not be loaded.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			try
			{
				if (FirstRun.CreateFirstRunFiles())
				{
					mainSplash.CloseSplash();
					DefaultComponentInstall.InstallDefaultSet();
					return;
				}

				PrefsClass pc = new PrefsClass();
				PrefsSerializer.Deserialize(ref pc);
				strSide = pc.pnPrefs.strSide;
				PlaceWindow();
				// A corrupt theme fails here, on this form's load; under Mono a failure in a
				// container's OnLoad would be handled and this load would go on.
				ThemeClass tc = new ThemeClass(pc.pnPrefs.strCurrentTheme, true);

				StringCollection scIgnore = new StringCollection();
				foreach (AssemblyIgnoreLoad ail in alExceptedComponents)
					scIgnore.Add(ail.DLL);

				// The names let OuterComponentContainer find the pinned containers.
				ccTop.Name = "Top";
				ccNone.Name = "None";
				ccBottom.Name = "Bottom";
				foreach (ComponentContainer cc in aContainers)
				{
					cc.PinLocation = cc.Name;
					cc.MainSplash = mainSplash;
					cc.IgnoredComponents = scIgnore;
					cc.Width = nSidebarWidth;
				}
				occNone.Width = nSidebarWidth;

				// Adding a container runs its OnLoad, which reads the theme that LoadApp needs.
				this.Controls.Add(sbMenu);
				this.Controls.Add(ccTop);
				this.Controls.Add(occNone);
				this.Controls.Add(ccBottom);
				ThemeForm(tc);

				ArrayList alFailed = new ArrayList();
				foreach (ComponentContainer cc in aContainers)
					alFailed.AddRange(cc.LoadApp());
				ccTop.ComponentSetChanged += new ComponentContainer.ComponentSetChangedHandler(LayoutContainers);
				ccBottom.ComponentSetChanged += new ComponentContainer.ComponentSetChangedHandler(LayoutContainers);
				LayoutContainers();

				// Reported once the sidebar is up.
				BeginInvoke(new MethodInvoker(delegate { ReportFailures(alFailed); }));
			}
			finally
			{
				// Also before an exception (a corrupt theme) goes on to its dialog and restart.
				mainSplash.CloseSplash();
			}
		}

		/// <summary>
		/// Full working-area height on the side in strSide.
		/// </summary>
		private void PlaceWindow()
		{
			Rectangle rWork = Screen.PrimaryScreen.WorkingArea;
			this.Bounds = new Rectangle(strSide == "Left" ? rWork.Left : rWork.Right - nSidebarWidth, rWork.Top, nSidebarWidth, rWork.Height);
		}

		/// <summary>
		/// Top container under the menu bar, Bottom container on the bottom edge, the None group
		/// in the space between.
		/// </summary>
		private void LayoutContainers()
		{
			ccTop.Top = sbMenu.Height;
			ccBottom.Top = this.ClientSize.Height - ccBottom.Height;
			occNone.SetBounds(0, ccTop.Bottom, nSidebarWidth, Math.Max(0, ccBottom.Top - ccTop.Bottom));
		}

		/// <summary>
		/// The theme's background and menu button.
		/// </summary>
		private void ThemeForm(ThemeClass tc)
		{
			this.BackgroundImage = tc.V2MainBackground;
			sbMenu.Images = new Bitmap[] { tc.V2StartButton, tc.V2StartButtonHighlight, tc.V2StartButtonDown };
			sbMenu.SetBounds(0, 0, tc.V2StartButton.Width, tc.ControlHeight);
		}

		/// <summary>
		/// One message for all the components that could not be loaded and are still listed in
		/// prefs.xml (those whose constructor or start-up threw were reported and dropped
		/// already), with the offer to remove them.
		/// </summary>
		private void ReportFailures(ArrayList alFailed)
		{
			PrefsClass pc = new PrefsClass();
			PrefsSerializer.Deserialize(ref pc);
			StringCollection scListed = new StringCollection();
			string strList = "";

			foreach (AssemblyIgnoreLoad ail in alFailed)
			{
				string strDLL = Path.GetFileName(ail.DLL);
				if (pc.igTopPin.FindComponent(strDLL) == -1 && pc.igNonePin.FindComponent(strDLL) == -1 && pc.igBottomPin.FindComponent(strDLL) == -1)
					continue;
				scListed.Add(strDLL);
				strList += strDLL + ": " + ail.Message + "\n";
			}
			if (scListed.Count == 0)
				return;

			if (MessageBox.Show("The following components could not be loaded:\n\n" + strList + "\nDo you want to remove them from Dashboard?", "Components Not Loaded", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
			{
				foreach (string strDLL in scListed)
					RemoveSingleComponent(strDLL);
			}
		}

		/// <summary>
		/// Removes the component from every container and every group of prefs.xml.
		/// </summary>
		public void RemoveSingleComponent(string dll)
		{
			foreach (ComponentContainer cc in aContainers)
				cc.RemoveSingleComponent(dll);
		}

		/// <summary>
		/// Moves a pinned component (already taken out of its container) to the None group.
		/// </summary>
		public void UnpinComponent(object objComponent)
		{
			string strFrom = ((IComponentInterface)objComponent).Parent.Name;
			ccNone.AddComponent(objComponent, true);
			SaveFeatureGroup(((IComponentInterface)objComponent).MyFeature, strFrom, "None");
			occNone.CheckControlHeight();
		}

		/// <summary>
		/// Records in prefs.xml that a component moved between the groups ("Top", "None",
		/// "Bottom"): its stored entry (with its minimised state) leaves strFrom and goes to the
		/// end of strTo, where its new container has just put it.
		/// </summary>
		internal static void SaveFeatureGroup(InstalledFeature ifMoved, string strFrom, string strTo)
		{
			PrefsClass pc = new PrefsClass();
			PrefsSerializer.Deserialize(ref pc);
			InstalledGroup igFrom = GetGroup(pc, strFrom);
			InstalledGroup igTo = GetGroup(pc, strTo);

			int nIndex = igFrom.FindComponent(ifMoved.DLLName);
			if (nIndex != -1)
			{
				ifMoved = igFrom.ifFeature[nIndex];
				igFrom.RemoveFeature(nIndex);
			}
			igTo.AddFeature(ifMoved);
			PrefsSerializer.Serialize(ref pc);
		}

		private static InstalledGroup GetGroup(PrefsClass pc, string strLocation)
		{
			return strLocation == "Top" ? pc.igTopPin : (strLocation == "Bottom" ? pc.igBottomPin : pc.igNonePin);
		}

		public void RegisterWindowsMessageNotification(int MessageNumber)
		{
			if (!alWindowsMessages.Contains(MessageNumber))
				alWindowsMessages.Add(MessageNumber);
		}

		/// <summary>
		/// 1024 (from the installer): load the None group's feature at index wParam; lParam is 1
		/// when the component suggests a restart. 1025 (from the installer): close, so that files
		/// in use can be replaced. Registered messages go to every container's components.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if (m.Msg == 1024)
			{
				LoadInstalledComponent(m.WParam.ToInt32(), m.LParam.ToInt32() != 0);
			}
			else if (m.Msg == 1025)
			{
				// Mono also uses 1025 for its mouse-enter message, which it always follows at once
				// with a WM_MOUSEMOVE (512) to the same window; the installer's 1025 has none.
				bCloseRequested = true;
				BeginInvoke(new MethodInvoker(CloseIfRequested));
			}
			else if (m.Msg == 512)
			{
				bCloseRequested = false;
			}
			else if (alWindowsMessages.Contains(m.Msg))
			{
				foreach (ComponentContainer cc in aContainers)
					cc.BroadcastWindowsMessage(m.Msg, m.WParam.ToInt32(), m.LParam.ToInt32());
			}
			base.WndProc(ref m);
		}

		private void CloseIfRequested()
		{
			if (bCloseRequested)
				Close();
		}

		private void LoadInstalledComponent(int nFeature, bool bRestart)
		{
			PrefsClass pc = new PrefsClass();
			PrefsSerializer.Deserialize(ref pc);
			AssemblyIgnoreLoad ail = ccNone.LoadSingleComponent(Path.Combine(Path.Combine(Application.StartupPath, "Downloaded Components"), pc.igNonePin.ifFeature[nFeature].DLLName));
			occNone.CheckControlHeight();

			if (ail != null)
			{
				ReportFailures(new ArrayList(new object[] { ail }));
			}
			else if (bRestart && MessageBox.Show("The new component asks for Dashboard to be restarted. Restart now?", "Restart Suggested", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				Process.Start(Path.Combine(Application.StartupPath, "dbstart.exe"), "1500");
				Close();
			}
		}

		private void sbMenu_Click(object sender, EventArgs e)
		{
			cmMain.Show(sbMenu, new Point(0, sbMenu.Height));
		}

		private void miChangeTheme_Click(object sender, EventArgs e)
		{
			PrefsClass pc = new PrefsClass();
			PrefsSerializer.Deserialize(ref pc);

			ChangeThemeForm ctf = new ChangeThemeForm();
			ctf.CurrentTheme = pc.pnPrefs.strCurrentTheme;
			ctf.StartPosition = FormStartPosition.CenterScreen;
			ctf.ApplyTheme += new ChangeThemeForm.ApplyThemeHandler(ApplyTheme);
			ctf.ShowDialog(this);
		}

		/// <summary>
		/// Every container applies (and saves) the theme; then the sidebar itself.
		/// </summary>
		private void ApplyTheme(string strTheme)
		{
			ccTop.ChangeTheme(strTheme);
			occNone.ChangeTheme(strTheme);
			ccBottom.ChangeTheme(strTheme);
			ThemeForm(ccTop.CurrentTheme);
			LayoutContainers();
		}

		/// <summary>
		/// Moves the sidebar to the other screen edge, saves the side and tells the components.
		/// </summary>
		private void miSwitchSide_Click(object sender, EventArgs e)
		{
			strSide = strSide == "Right" ? "Left" : "Right";
			PrefsClass pc = new PrefsClass();
			PrefsSerializer.Deserialize(ref pc);
			pc.pnPrefs.strSide = strSide;
			PrefsSerializer.Serialize(ref pc);

			PlaceWindow();
			foreach (ComponentContainer cc in aContainers)
				cc.SwitchSide(strSide);
		}

		/// <summary>
		/// Closed after the menu has finished (under Mono, closing inside the menu's own loop
		/// leaves Application.Run running).
		/// </summary>
		private void miExit_Click(object sender, EventArgs e)
		{
			BeginInvoke(new MethodInvoker(Close));
		}

		/// <summary>
		/// Every way of closing (Exit, message 1025) lets the components save their state.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			foreach (ComponentContainer cc in aContainers)
				cc.ClosingAllComponents();
			base.OnClosed(e);
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (!this.Visible)
			{
				foreach (ComponentContainer cc in aContainers)
					cc.SuspendAllComponents();
				bSuspended = true;
			}
			else if (bSuspended)
			{
				foreach (ComponentContainer cc in aContainers)
					cc.ResumeAllComponents();
				bSuspended = false;
			}
		}
	}
}
