/*
 * Dialog for editing a note's text and priority. The Note property converts in both directions
 * between a Note and the form's text box and four-entry priority list. The list order Urgent,
 * High, Normal, Low matches the NotePriority values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuaviLor.Dashboard.Components;

namespace QuaviLor.Dashboard.NoteManager2
{
	/// <summary>
	/// Summary description for NoteForm.
	/// </summary>
	internal class NoteForm : ComponentForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public Note Note
		{
			get
			{
				// Each read builds a fresh Note, so callers get a new object rather than the one
				// passed to the setter.
				Note ret = new Note();
				ret.Data = textBox1.Text;
				// With nothing selected (index -1), no case matches and the new Note keeps its
				// default Normal priority.
				switch(comboBox1.SelectedIndex)
				{
					case 0:
						ret.Priority = NotePriority.Urgent;
						break;
					case 1:
						ret.Priority = NotePriority.High;
						break;
					case 2:
						ret.Priority = NotePriority.Normal;
						break;
					case 3:
						ret.Priority = NotePriority.Low;
						break;
				}
				return ret;
			}
			set
			{
				// This overwrites the designer's placeholder text, so the setter should run before
				// the form is shown.
				textBox1.Text = value.Data;
				// A priority outside these four leaves the list unselected, and reading the
				// property back then gives Normal.
				switch(value.Priority)
				{
					case NotePriority.Urgent:
						comboBox1.SelectedIndex = 0;
						break;
					case NotePriority.High:
						comboBox1.SelectedIndex = 1;
						break;
					case NotePriority.Normal:
						comboBox1.SelectedIndex = 2;
						break;
					case NotePriority.Low:
						comboBox1.SelectedIndex = 3;
						break;
				}
			}
		}
		
		public NoteForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Title = "Edit Note";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Priority:";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] {
														   "Urgent",
														   "High",
														   "Normal",
														   "Low"});
			this.comboBox1.Location = new System.Drawing.Point(64, 46);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(121, 21);
			this.comboBox1.TabIndex = 1;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(16, 72);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(232, 96);
			this.textBox1.TabIndex = 2;
			this.textBox1.Text = "textBox1";
			// 
			// NoteForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(264, 216);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.Name = "NoteForm";
			this.Text = "NoteForm";
			this.Load += new System.EventHandler(this.NoteForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void NoteForm_Load(object sender, EventArgs e)
		{
		
		}
	}
}
