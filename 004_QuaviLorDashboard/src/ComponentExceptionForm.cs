/*
 * Fixed dialog reporting a component failure that unloads the component. DLL rewrites the message,
 * ExceptionText fills the read-only details box, Website and SupportEmail fill the support labels,
 * and OK or Enter closes it with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// Tells the user that a component failed and will be unloaded, with the error details and
	/// the component's support details.
	/// </summary>
	public class ComponentExceptionForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.TextBox txtDetails;
		private System.Windows.Forms.Label lblWebsite;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.Button btnOK;

		public string DLL
		{
			// Rebuilds the whole message from the name, replacing the placeholder text set in
			// InitializeComponent.
			set { lblMessage.Text = "The component " + value + " has caused an error and will be unloaded. The details of the error are below."; }
		}

		public string ExceptionText
		{
			// WordWrap is off, so long stack-trace lines scroll sideways instead of breaking.
			set { txtDetails.Text = value; }
		}

		public string Website
		{
			set { lblWebsite.Text = "Support website: " + value; }
		}

		public string SupportEmail
		{
			set { lblEmail.Text = "Support e-mail: " + value; }
		}

		public ComponentExceptionForm()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblMessage = new System.Windows.Forms.Label();
			this.txtDetails = new System.Windows.Forms.TextBox();
			this.lblWebsite = new System.Windows.Forms.Label();
			this.lblEmail = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new System.Drawing.Point(8, 8);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(416, 32);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "A component has caused an error and will be unloaded.";
			// 
			// txtDetails
			// 
			this.txtDetails.Location = new System.Drawing.Point(8, 48);
			this.txtDetails.Multiline = true;
			this.txtDetails.Name = "txtDetails";
			this.txtDetails.ReadOnly = true;
			this.txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtDetails.Size = new System.Drawing.Size(416, 144);
			this.txtDetails.TabIndex = 1;
			this.txtDetails.WordWrap = false;
			// 
			// lblWebsite
			// 
			this.lblWebsite.Location = new System.Drawing.Point(8, 200);
			this.lblWebsite.Name = "lblWebsite";
			this.lblWebsite.Size = new System.Drawing.Size(416, 16);
			this.lblWebsite.TabIndex = 2;
			this.lblWebsite.Text = "Support website: ";
			// 
			// lblEmail
			// 
			this.lblEmail.Location = new System.Drawing.Point(8, 216);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(416, 16);
			this.lblEmail.TabIndex = 3;
			this.lblEmail.Text = "Support e-mail: ";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(349, 240);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			// 
			// ComponentExceptionForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 272);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.lblWebsite);
			this.Controls.Add(this.txtDetails);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ComponentExceptionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Component Error";
			this.ResumeLayout(false);

		}
	}
}
