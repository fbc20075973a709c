// A stand-in for AxSHDocVw.AxWebBrowser (the ActiveX web browser control), because that COM
// control cannot run here (no ActiveX under Mono; Mono's AxHost throws on CreateHandle). It is a
// renderer stand-in: Navigate shows the address and, for a local file, the file's text. No script
// runs and nothing is fetched.
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AxSHDocVw
{
	/// <summary>
	/// Plain control with the members the components use: OcxState, Navigate.
	/// </summary>
	public class AxWebBrowser : Control, ISupportInitialize
	{
		private Label lblAddress = new Label();
		private TextBox txtPage = new TextBox();
		private AxHost.State stOcxState;

		public AxWebBrowser()
		{
			lblAddress.Dock = DockStyle.Top;
			lblAddress.Height = 16;
			txtPage.Dock = DockStyle.Fill;
			txtPage.Multiline = true;
			txtPage.ReadOnly = true;
			txtPage.ScrollBars = ScrollBars.Vertical;
			Controls.Add(txtPage);
			Controls.Add(lblAddress);
		}

		/// <summary>
		/// Kept only; null is accepted.
		/// </summary>
		public AxHost.State OcxState
		{
			get { return stOcxState; }
			set { stOcxState = value; }
		}

		public void BeginInit() { }

		public void EndInit() { }

		/// <summary>
		/// Shows the address and, for a local file (path or file:// URL), its text.
		/// </summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			string strPath = null;
			Uri uri;
			if (Uri.TryCreate(URL, UriKind.Absolute, out uri) && uri.IsFile)
				strPath = uri.LocalPath;
			else if (!Uri.TryCreate(URL, UriKind.Absolute, out uri))
				strPath = URL;
			string strText = (strPath != null && File.Exists(strPath)) ? File.ReadAllText(strPath) : "";
			lblAddress.Text = URL;
			txtPage.Text = strText.Replace("\r\n", "\n").Replace("\n", "\r\n");
		}
	}
}
