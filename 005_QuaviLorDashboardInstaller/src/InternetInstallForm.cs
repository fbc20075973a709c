/*
 * Is a layout-only dialog. The caller reads the DialogResult that each button sets, and Enter and
 * Escape map to Install and Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Installer
{
	/// <summary>
	/// Asks what to do with a component from the Internet: Install gives DialogResult.OK, Save
	/// gives DialogResult.Retry, Cancel gives DialogResult.Cancel.
	/// </summary>
	public class InternetInstallForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblQuestion;
		private System.Windows.Forms.Button btnInstall;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;

		public InternetInstallForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblQuestion = new System.Windows.Forms.Label();
			this.btnInstall = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblQuestion
			// 
			this.lblQuestion.Location = new System.Drawing.Point(8, 8);
			this.lblQuestion.Name = "lblQuestion";
			this.lblQuestion.Size = new System.Drawing.Size(328, 48);
			this.lblQuestion.TabIndex = 0;
			this.lblQuestion.Text = "A Dashboard component is about to be downloaded from the Internet. Do you want to install it now, or save the package to install later?";
			// 
			// btnInstall
			// 
			this.btnInstall.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnInstall.Location = new System.Drawing.Point(96, 64);
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.TabIndex = 1;
			this.btnInstall.Text = "Install";
			// 
			// btnSave
			// 
			this.btnSave.DialogResult = System.Windows.Forms.DialogResult.Retry;
			this.btnSave.Location = new System.Drawing.Point(176, 64);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 2;
			this.btnSave.Text = "Save";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(256, 64);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// InternetInstallForm
			// 
			this.AcceptButton = this.btnInstall;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 96);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnInstall);
			this.Controls.Add(this.lblQuestion);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InternetInstallForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Install Component from the Internet";
			this.ResumeLayout(false);

		}
	}
}
