using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.UI
{
	/// <summary>
	/// The start-up window. AppStart shows it modally on its own thread while MainForm loads;
	/// the loading thread adds each component's icon and closes it.
	/// </summary>
	public class SplashScreen : System.Windows.Forms.Form
	{
		private ArrayList alIcons = new ArrayList();
		private object objLock = new object();
		/// <summary>
		/// Set by CloseSplash and AddIcon on the loading thread, acted on by tmrCheck on the
		/// splash's own thread (Mono's X11 windows must be changed from the thread that owns them).
		/// </summary>
		private bool bClose = false;
		private bool bNewIcon = false;
		/// <summary>
		/// True from OnLoad to OnClosed.
		/// </summary>
		private volatile bool bOpen = false;
		private Timer tmrCheck = new Timer();

		public SplashScreen()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ClientSize = new Size(320, 110);
			this.BackColor = Color.FromArgb(32, 48, 80);
			this.ForeColor = Color.White;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Text = "Loading";
			tmrCheck.Interval = 100;
			tmrCheck.Tick += new System.EventHandler(tmrCheck_Tick);
		}

		public void AddIcon(Icon icon)
		{
			AddIcon(icon.ToBitmap());
		}

		public void AddIcon(Bitmap bmp)
		{
			lock (objLock)
			{
				alIcons.Add(bmp);
				bNewIcon = true;
			}
		}

		/// <summary>
		/// Closes the splash from any thread; one that is not up yet closes as soon as it is.
		/// Waits (up to 2 s) for an open splash to close: under Mono, a splash still open on its
		/// thread deadlocks Application.Exit and dialogs shown meanwhile.
		/// </summary>
		public void CloseSplash()
		{
			lock (objLock)
			{
				bClose = true;
			}
			for (int i = 0; bOpen && i < 100; i++)
				System.Threading.Thread.Sleep(20);
		}

		/// <summary>
		/// Started here so that the timer runs on the splash's thread. That thread must not keep
		/// the program alive when it exits early (first run, restart).
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			System.Threading.Thread.CurrentThread.IsBackground = true;
			bOpen = true;
			tmrCheck.Start();
		}

		protected override void OnClosed(System.EventArgs e)
		{
			bOpen = false;
			base.OnClosed(e);
		}

		private void tmrCheck_Tick(object sender, System.EventArgs e)
		{
			lock (objLock)
			{
				if (bNewIcon)
					Invalidate();
				bNewIcon = false;
				if (!bClose)
					return;
			}
			tmrCheck.Stop();
			Close();
		}

		/// <summary>
		/// The title, then the icons loaded so far in a row (32 pixels each).
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawString("Dashboard", new Font(this.Font.FontFamily, 14), Brushes.White, 12, 10);
			e.Graphics.DrawString("Loading components...", this.Font, Brushes.White, 14, 40);
			lock (objLock)
			{
				for (int i = 0; i < alIcons.Count; i++)
					e.Graphics.DrawImage((Bitmap)alIcons[i], 14 + i * 36, 64, 32, 32);
			}
		}
	}
}
