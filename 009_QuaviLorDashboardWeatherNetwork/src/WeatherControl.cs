/*
 * Hosts a weather widget as a dashboard component: an embedded browser shows a locally generated
 * HTML page that loads a remote weather script for the city in the preferences. InitializeControl
 * loads the WeatherPrefs, writing defaults first if the file is missing, and starts timer1. After
 * 5 seconds timer1 hands off to timer2, which rebuilds the page every pcPrefs.nTick milliseconds.
 * Preference edits, the Refresh Weather menu item and both timers all queue CreateHTML through
 * BeginInvoke. Suspend and resume stop and start timer2, and both tick handlers also skip work
 * while bSuspend is set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Components.Attributes;

namespace QuaviLor.Dashboard.WeatherNetwork {
	[HasPrefsAttribute]
	[CanSuspendAttribute]
	[InstallCategoryAttribute("News and Weather")]
    [ComponentTitle("Weather Network")]
	[ComponentIconAttribute("weather.bmp")]
	[InitialHeightAttribute(98)]
	public class WeatherControl : ComponentControl {
		private AxSHDocVw.AxWebBrowser webBrowser1;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Timer timer2;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// One panel per browser edge, as placed in WeatherControl_Resize: 0 top, 1 left, 2 bottom,
		/// 3 right.
		/// </summary>
		private Panel[] borderPanel = new Panel[4];

		/// <summary>
		/// These defaults are replaced by the saved file in InitializeControl, and ShowPreferences
		/// swaps in the edited object.
		/// </summary>
		private WeatherPrefs pcPrefs = new WeatherPrefs();

		public WeatherControl() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The four border lines around the browser.
			for (int i = 0; i < this.borderPanel.Length; i++) {
				this.borderPanel[i] = new Panel();
				// Setting Parent adds the panel to this control, so BringToFront can later draw it
				// over the browser.
				this.borderPanel[i].Parent = this;
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Code
		public override void InitializeControl() {
			base.InitializeControl ();

			string prefsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
				+ @"\Dashboard\ComponentPrefs\Weather Network.xml";
			// On first run the current defaults are serialized before being read back below.
			if (!File.Exists(prefsFilePath)) { 
				WeatherSerializer.Serialize(ref pcPrefs);
			} 
			WeatherSerializer.Deserialize(ref pcPrefs);
			
			// Start the timer.
			timer1.Enabled = true;
			// The refresh period is in milliseconds; timer2 stays disabled until timer1_Tick
			// enables it.
			timer2.Interval = pcPrefs.nTick;
			
			// If the component was closed, disable the graphical display.
			if (this.Closed) {
				this.webBrowser1.Visible = false;
				this.borderPanel[0].Visible = false;
				this.borderPanel[1].Visible = false;
			}
			this.LastHeight = 98;
			// Both arguments are ignored by the handler, so nulls are enough to lay out the
			// browser for the current size.
			this.WeatherControl_Resize(null, null);
		}

		public override void CreateComponentMenu() {
			base.CreateComponentMenu ();
			// Both items are inserted at index 0, so Refresh Weather ends up first and the
			// separator second, above the base menu items.
			thisComponentMenu.MenuItems.Add (0, new MenuItem("-"));
			thisComponentMenu.MenuItems.Add (0, new MenuItem("Refresh Weather", new System.EventHandler(this.RefreshWeather)));
		}

		public override void ClosingComponent() {
			try {
				// Save errors are swallowed so that closing continues.
				WeatherSerializer.Serialize(ref pcPrefs);
			} catch (Exception) {}
		}

		public override void ShowPreferences() {
			// Halt autohide.
			this.HaltAutoHide();
			
			MainPrefsForm frmPrefsForm = new MainPrefsForm();
			frmPrefsForm.Location = CalculateFormLocation(frmPrefsForm.Width, frmPrefsForm.Height);
			frmPrefsForm.FormPrefs = this.pcPrefs;
			frmPrefsForm.Title = "Weather Network Preferences";
			frmPrefsForm.InitializeForm();
			
			// ShowDialog blocks until the dialog closes, so the prefs read back below hold the
			// user's edits.
			frmPrefsForm.ShowDialog(this);
			
			this.pcPrefs = frmPrefsForm.FormPrefs;
			WeatherSerializer.Serialize (ref this.pcPrefs);

			// Create new HTML document.
			BeginInvoke (new ThreadStart (CreateHTML));

			// Resume autohide.
			this.ResumeAutoHide();
		}

		public override void SuspendComponent() {
			timer2.Stop ();
			base.SuspendComponent();
		}

		public override void ResumeComponent() {
			timer2.Start ();
			base.ResumeComponent();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent() { 
            this.components = new System.ComponentModel.Container ();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager (typeof(WeatherControl));
            this.webBrowser1 = new AxSHDocVw.AxWebBrowser ();
            this.timer1 = new System.Windows.Forms.Timer (this.components);
            this.timer2 = new System.Windows.Forms.Timer (this.components);
            ((System.ComponentModel.ISupportInitialize)(this.webBrowser1)).BeginInit ();
            this.SuspendLayout ();
			// 
			// webBrowser1
			// 
            this.webBrowser1.Enabled = true;
            this.webBrowser1.Location = new System.Drawing.Point (16, 8);
            this.webBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject ("webBrowser1.OcxState")));
            this.webBrowser1.Size = new System.Drawing.Size (128, 150);
            this.webBrowser1.TabIndex = 0;
			// 
			// timer1
			// 
            this.timer1.Interval = 5000;
            this.timer1.Tick += new System.EventHandler (this.timer1_Tick);
			// 
			// timer2
			// 
            this.timer2.Tick += new System.EventHandler (this.timer2_Tick);
			// 
			// WeatherControl
			// 
            this.Controls.Add (this.webBrowser1);
            this.Name = "WeatherControl";
            this.Size = new System.Drawing.Size (156, 150);
            this.Resize += new System.EventHandler (this.WeatherControl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.webBrowser1)).EndInit ();
            this.ResumeLayout (false);
		}
		#endregion

	/// <summary>
	/// Rewrites weather.html in the temp folder on every call, then points the browser at it.
	/// Callers queue it on the UI thread with BeginInvoke, since it drives the browser control.
	/// </summary>
	private void CreateHTML() {
		// Create a new HTML document.
		StreamWriter txtWriter = new StreamWriter(System.IO.Path.GetTempPath() + @"weather.html");

		string strCode, strURL = "";

		txtWriter.WriteLine("<HTML><head>");
		txtWriter.WriteLine("<body onLoad=\"document.body.style.overflow='hidden'\">");
		txtWriter.WriteLine("<div style=\"position:absolute; top:0; left:0;\">");

		// For Intl the city is used as is. Otherwise spaces become underscores and the province is
		// appended, so city "New York" with province "NY" gives "New_York_NY".
		if (this.pcPrefs.strType == "Intl")
			strCode = pcPrefs.strCity;
		else {
			string strAdd = pcPrefs.strCity;
			strAdd = strAdd.Replace(' ', '_');
			strCode = strAdd + "_" + pcPrefs.strProvince;
		}

		// Any type other than these three leaves strURL empty.
		if (pcPrefs.strType == "Canada")
			strURL = "test.js";
		else if (pcPrefs.strType == "USA")
			strURL = "usa.js";
		else if (pcPrefs.strType == "Intl")
			strURL = "intl.js";

		// Backslashes are escaped first so the ones added for quotes are not doubled, and "<"
		// becomes \x3C so the value cannot close the script tag; O'Hare becomes O\'Hare.
		if (strCode != null)
			strCode = strCode.Replace("\\", "\\\\").Replace("'", "\\'").Replace("<", "\\x3C");
	
		txtWriter.WriteLine("<script language=javascript>var city = '" + strCode + "';</script>");
		txtWriter.WriteLine("<script language=javascript src='http://www.theweathernetwork.com/weatherbutton/" + strURL + "'></script>");
		txtWriter.WriteLine("</div>");


		txtWriter.WriteLine("</body></HTML>");
		
		// The writer is closed before navigating so that the whole page is on disk when the
		// browser reads it.
		txtWriter.Close();

		// Redirect the web browser.
		object objEmpty = null;
		webBrowser1.Navigate(System.IO.Path.GetTempPath() + @"weather.html",
						ref objEmpty, ref objEmpty, ref objEmpty, ref objEmpty);
	}

	private void RefreshWeather(object sender, EventArgs e) {
		BeginInvoke(new ThreadStart(CreateHTML));
	}

	#region Control Code
	private void WeatherControl_Resize(object sender, EventArgs e) {
		this.webBrowser1.Top = 17;
		this.webBrowser1.Left = 1;
		this.webBrowser1.Width = this.Width - 2;
		// With Top at 17, a control 150 high gives a browser 132 high, ending at 149.
		this.webBrowser1.Height = this.Height - ( 2 * 9 );

		// The browser is placed first; the border lines follow it.
		try {
			this.borderPanel[0].Top = this.webBrowser1.Top;
			this.borderPanel[0].Left = this.webBrowser1.Left;
			this.borderPanel[0].Height = 2;
			this.borderPanel[0].BringToFront ();
			this.borderPanel[1].Top = this.webBrowser1.Top;
			this.borderPanel[1].Left = this.webBrowser1.Left;
			this.borderPanel[1].Width = 2;
			this.borderPanel[1].Height = this.webBrowser1.Height;
			this.borderPanel[1].BringToFront ();
			this.borderPanel[2].Top = this.webBrowser1.Bottom - 2;
			this.borderPanel[2].Left = this.webBrowser1.Left;
			this.borderPanel[2].Height = 2;
			this.borderPanel[2].BringToFront ();
			this.borderPanel[3].Top = this.webBrowser1.Top;
			this.borderPanel[3].Left = this.webBrowser1.Right - 2;
			this.borderPanel[3].Width = 2;
			this.borderPanel[3].Height = this.webBrowser1.Height;
			this.borderPanel[3].BringToFront ();
		} catch (NullReferenceException) {}
	}

	private void timer1_Tick(object sender, EventArgs e) {
		if (!this.bSuspend) {
			// timer1 acts as a one-shot start delay, handing periodic refresh to timer2.
			timer1.Enabled = false;
			timer2.Enabled = true;

			BeginInvoke (new ThreadStart (this.CreateHTML));
		}
	}

	private void timer2_Tick(object sender, EventArgs e) {
		// While suspended, the tick is skipped but the timer keeps running.
		if (!this.bSuspend)
		BeginInvoke(new ThreadStart(CreateHTML));
	}
	#endregion
}
}
