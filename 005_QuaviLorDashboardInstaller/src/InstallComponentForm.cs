/*
 * Is a confirmation dialog. The caller fills the four write-only properties, then shows the dialog
 * modally and reads its DialogResult. Enter selects Install and Escape selects Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Installer
{
	/// <summary>
	/// Shows a package's details and asks whether to install it: Install gives DialogResult.OK.
	/// </summary>
	public class InstallComponentForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblQuestion;
		private System.Windows.Forms.Label lblComponentName;
		private System.Windows.Forms.Label lblPublisher;
		private System.Windows.Forms.Label lblSupportURL;
		private System.Windows.Forms.TextBox txtDescription;
		private System.Windows.Forms.Button btnInstall;
		private System.Windows.Forms.Button btnCancel;

		/// <summary>
		/// Each setter replaces the whole label text with its fixed prefix, so only the last value
		/// assigned is shown.
		/// </summary>
		public string ComponentName
		{
			set { lblComponentName.Text = "Component: " + value; }
		}

		public string Publisher
		{
			set { lblPublisher.Text = "Publisher: " + value; }
		}

		public string SupportURL
		{
			set { lblSupportURL.Text = "Support: " + value; }
		}

		public string Description
		{
			set { txtDescription.Text = value; }
		}

		public InstallComponentForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblQuestion = new System.Windows.Forms.Label();
			this.lblComponentName = new System.Windows.Forms.Label();
			this.lblPublisher = new System.Windows.Forms.Label();
			this.lblSupportURL = new System.Windows.Forms.Label();
			this.txtDescription = new System.Windows.Forms.TextBox();
			this.btnInstall = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblQuestion
			// 
			this.lblQuestion.Location = new System.Drawing.Point(8, 8);
			this.lblQuestion.Name = "lblQuestion";
			this.lblQuestion.Size = new System.Drawing.Size(376, 16);
			this.lblQuestion.TabIndex = 0;
			this.lblQuestion.Text = "Do you want to install this component into Dashboard?";
			// 
			// lblComponentName
			// 
			this.lblComponentName.Location = new System.Drawing.Point(8, 32);
			this.lblComponentName.Name = "lblComponentName";
			this.lblComponentName.Size = new System.Drawing.Size(376, 16);
			this.lblComponentName.TabIndex = 1;
			this.lblComponentName.Text = "Component: ";
			// 
			// lblPublisher
			// 
			this.lblPublisher.Location = new System.Drawing.Point(8, 48);
			this.lblPublisher.Name = "lblPublisher";
			this.lblPublisher.Size = new System.Drawing.Size(376, 16);
			this.lblPublisher.TabIndex = 2;
			this.lblPublisher.Text = "Publisher: ";
			// 
			// lblSupportURL
			// 
			this.lblSupportURL.Location = new System.Drawing.Point(8, 64);
			this.lblSupportURL.Name = "lblSupportURL";
			this.lblSupportURL.Size = new System.Drawing.Size(376, 16);
			this.lblSupportURL.TabIndex = 3;
			this.lblSupportURL.Text = "Support: ";
			// 
			// txtDescription
			// 
			this.txtDescription.Location = new System.Drawing.Point(8, 88);
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.ReadOnly = true;
			this.txtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(376, 72);
			this.txtDescription.TabIndex = 4;
			// 
			// btnInstall
			// 
			this.btnInstall.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnInstall.Location = new System.Drawing.Point(224, 168);
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.TabIndex = 5;
			this.btnInstall.Text = "Install";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(309, 168);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 6;
			this.btnCancel.Text = "Cancel";
			// 
			// InstallComponentForm
			// 
			this.AcceptButton = this.btnInstall;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(392, 200);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnInstall);
			this.Controls.Add(this.txtDescription);
			this.Controls.Add(this.lblSupportURL);
			this.Controls.Add(this.lblPublisher);
			this.Controls.Add(this.lblComponentName);
			this.Controls.Add(this.lblQuestion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InstallComponentForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Install Component";
			this.ResumeLayout(false);

		}
	}
}
