/*
 * Shows a small progress window for one download. OnShown starts an asynchronous WebClient
 * download, its progress event drives the bar, and its completion event closes the form. Set
 * ComponentUrl and Filename before showing the form, because the download begins as soon as it
 * appears.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Installer
{
	/// <summary>
	/// Downloads a package while it is shown, then closes itself. ComponentUrl is a
	/// pims://host[:port]/path address, fetched over HTTP from that host into Filename. A failed
	/// download leaves an empty file there, which the caller then reports as no package.
	/// </summary>
	public class ComponentDownloadForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.ProgressBar pbProgress;
		private string strUrl = "";
		/// <summary>
		/// This temp-folder path is used unless Filename is set before the form is shown.
		/// </summary>
		private string strFilename = Path.GetTempPath() + "newcomponent.pimsxml";
		private WebClient wcDownload;

		public string ComponentUrl
		{
			set
			{
				strUrl = value;
				lblStatus.Text = "Downloading " + value;
			}
		}

		public string Filename
		{
			set { strFilename = value; }
		}

		public ComponentDownloadForm()
		{
			InitializeComponent();
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			wcDownload = new WebClient();
			wcDownload.DownloadProgressChanged += new DownloadProgressChangedEventHandler(wcDownload_DownloadProgressChanged);
			wcDownload.DownloadFileCompleted += new AsyncCompletedEventHandler(wcDownload_DownloadFileCompleted);
			try
			{
				wcDownload.DownloadFileAsync(new Uri("http://" + strUrl.Substring(strUrl.IndexOf("pims://") + 7)), strFilename);
			}
			catch (UriFormatException)
			{
				// A malformed address never starts a download, so the empty file is written and
				// the form closed here, not in the completion handler.
				File.WriteAllText(strFilename, "");
				this.Close();
			}
		}

		private void wcDownload_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			pbProgress.Value = e.ProgressPercentage;
		}

		private void wcDownload_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			// Any failed download replaces whatever reached the file with empty content, so the
			// caller sees the same result as for a bad address.
			if (e.Error != null)
				File.WriteAllText(strFilename, "");
			this.Close();
		}

		private void InitializeComponent()
		{
			this.lblStatus = new System.Windows.Forms.Label();
			this.pbProgress = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(8, 8);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(376, 32);
			this.lblStatus.TabIndex = 0;
			this.lblStatus.Text = "Downloading component";
			// 
			// pbProgress
			// 
			this.pbProgress.Location = new System.Drawing.Point(8, 48);
			this.pbProgress.Name = "pbProgress";
			this.pbProgress.Size = new System.Drawing.Size(376, 16);
			this.pbProgress.TabIndex = 1;
			// 
			// ComponentDownloadForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 72);
			this.ControlBox = false;
			this.Controls.Add(this.pbProgress);
			this.Controls.Add(this.lblStatus);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ComponentDownloadForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Downloading Component";
			this.ResumeLayout(false);

		}
	}
}
