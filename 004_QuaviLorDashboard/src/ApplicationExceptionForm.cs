/*
 * Fixed dialog reporting a failure that ends the program. Setting ModuleName rewrites the message,
 * setting StackTrace fills the read-only details box, and OK or Enter closes it with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// Tells the user that the program itself failed and will exit, with the error details.
	/// </summary>
	public class ApplicationExceptionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.TextBox txtDetails;
		private System.Windows.Forms.Button btnOK;

		public string ModuleName
		{
			// An empty name reads as "Dashboard"; the whole sentence replaces the label's initial
			// text.
			set { lblMessage.Text = "An error has occurred in " + (value == "" ? "Dashboard" : value) + ". Dashboard must now close. The details of the error are below."; }
		}

		public string StackTrace
		{
			set { txtDetails.Text = value; }
		}

		public ApplicationExceptionForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.txtDetails = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(8, 8);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(416, 32);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "An error has occurred in Dashboard. Dashboard must now close.";
			// 
			// txtDetails
			// 
			this.txtDetails.Location = new System.Drawing.Point(8, 48);
			this.txtDetails.Multiline = true;
			this.txtDetails.Name = "txtDetails";
			this.txtDetails.ReadOnly = true;
			this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtDetails.Size = new System.Drawing.Size(416, 176);
			this.txtDetails.TabIndex = 1;
			this.txtDetails.WordWrap = false;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(349, 232);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// ApplicationExceptionForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 264);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtDetails);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApplicationExceptionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Dashboard Error";
			this.ResumeLayout(false);

		}
	}
}
