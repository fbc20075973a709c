/*
 * Fixed dialog shown when high-security mode refuses a component's call. The DLL, Website and
 * SupportEmail setters each rewrite one label's text, and OK or Enter closes it with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// Tells the user that a component was refused in high-security mode and will be unloaded,
	/// with the component's support details.
	/// </summary>
	public class ApplicationSecurityExceptionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Label lblWebsite;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.Button btnOK;

		public string DLL
		{
			// Replaces the whole placeholder message, so only the last value set is shown.
			set { lblMessage.Text = "Dashboard is running in high-security mode, and the component " + value + " is not signed or has been altered. Its call was refused, and it will be unloaded."; }
		}

		public string Website
		{
			// The prefix is written again on each set, so a second value replaces the first rather
			// than appending.
			set { lblWebsite.Text = "Support website: " + value; }
		}

		public string SupportEmail
		{
			set { lblEmail.Text = "Support e-mail: " + value; }
		}

		public ApplicationSecurityExceptionForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.lblWebsite = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(8, 8);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(376, 48);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "A component was refused in high-security mode and will be unloaded.";
			// 
			// lblWebsite
			// 
			this.lblWebsite.Location = new System.Drawing.Point(8, 64);
			this.lblWebsite.Name = "lblWebsite";
			this.lblWebsite.Size = new System.Drawing.Size(376, 16);
			this.lblWebsite.TabIndex = 1;
			this.lblWebsite.Text = "Support website: ";
			// 
			// lblEmail
			// 
			this.lblEmail.Location = new System.Drawing.Point(8, 80);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(376, 16);
			this.lblEmail.TabIndex = 2;
			this.lblEmail.Text = "Support e-mail: ";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(309, 104);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			// 
			// ApplicationSecurityExceptionForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 136);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.lblWebsite);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApplicationSecurityExceptionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Component Refused";
			this.ResumeLayout(false);

		}
	}
}
