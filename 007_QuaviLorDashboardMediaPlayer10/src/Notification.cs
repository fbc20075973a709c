using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.MediaPlayer10
{
	/// <summary>
	/// A borderless notice shown beside the sidebar, near the bottom of the screen, that closes
	/// itself after a time.
	/// </summary>
	public class Notification : Form
	{
		private Label lblText;
		private PictureBox pbIcon;
		private Timer tmClose;
		private int nParentWidth = 0;

		public Notification()
		{
			lblText = new Label();
			lblText.Font = new Font("Verdana", 8.25F);
			lblText.ForeColor = Color.White;
			lblText.TextAlign = ContentAlignment.MiddleLeft;
			lblText.Bounds = new Rectangle(8, 4, 204, 40);
			pbIcon = new PictureBox();
			pbIcon.Bounds = new Rectangle(4, 8, 32, 32);
			pbIcon.Visible = false;
			Controls.Add(pbIcon);
			Controls.Add(lblText);
			tmClose = new Timer();
			tmClose.Tick += new EventHandler(tmClose_Tick);
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			TopMost = true;
			StartPosition = FormStartPosition.Manual;
			Size = new Size(220, 48);
		}

		/// <summary>
		/// Taken without its alpha: a window cannot be see-through.
		/// </summary>
		public Color BackgroundColor
		{
			set { BackColor = Color.FromArgb(255, value); }
		}

		/// <summary>
		/// Width of the sidebar, which the notice keeps clear of.
		/// </summary>
		public int ParentWidth
		{
			set { nParentWidth = value; }
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		/// <summary>
		/// Shows strText (with imgIcon at the left, when given) for nMilliseconds, then closes.
		/// </summary>
		public void ShowWindow(string strText, int nMilliseconds, Image imgIcon)
		{
			lblText.Text = strText;
			if (imgIcon != null)
			{
				pbIcon.Image = imgIcon;
				pbIcon.Visible = true;
				lblText.Bounds = new Rectangle(40, 4, 172, 40);
			}
			PrefsClass pcPrefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref pcPrefs);
			Rectangle rWork = Screen.PrimaryScreen.WorkingArea;
			int nLeft = pcPrefs.pnPrefs.strSide == "Left" ? rWork.Left + nParentWidth : rWork.Right - nParentWidth - Width;
			Location = new Point(nLeft, rWork.Bottom - Height - 8);
			tmClose.Interval = nMilliseconds;
			tmClose.Start();
			Show();
		}

		/// <summary>
		/// The timer runs on until the close takes (closing disposes it): under Mono a window that
		/// a modal dialog has disabled ignores the close.
		/// </summary>
		private void tmClose_Tick(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				tmClose.Dispose();
			base.Dispose(disposing);
		}
	}
}
