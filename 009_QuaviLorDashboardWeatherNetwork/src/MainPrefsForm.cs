/*
 * Edits a WeatherPrefs object. The caller assigns FormPrefs, then InitializeForm copies it into
 * the controls. Reading FormPrefs writes the controls back into that same object and returns it.
 * The find button can switch the type to International and fill in the city code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuaviLor.Dashboard.Components;

namespace QuaviLor.Dashboard.WeatherNetwork
{
	/// <summary>
	/// Weather Network preferences: type, city, province and refresh interval.
	/// </summary>
	public class MainPrefsForm : ComponentForm
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// These defaults are what the form shows if FormPrefs is never assigned.
		/// </summary>
		private WeatherPrefs wpPrefs = new WeatherPrefs();

		/// <summary>
		/// Set before InitializeForm; the getter takes the values of the controls. Combo indexes 0
		/// to 2 are Canada, USA and International ("Intl").
		/// </summary>
		public WeatherPrefs FormPrefs
		{
			get
			{
				string[] astrTypes = { "Canada", "USA", "Intl" };
				// A SelectedIndex of -1, meaning nothing is chosen, falls back to "Canada".
				wpPrefs.strType = astrTypes[comboBox1.SelectedIndex < 0 ? 0 : comboBox1.SelectedIndex];
				wpPrefs.strCity = textBox1.Text;
				wpPrefs.strProvince = textBox2.Text;
				// Converts minutes to milliseconds, so 30 becomes 1800000.
				wpPrefs.nTick = (int)numericUpDown1.Value * 60000;
				return wpPrefs;
			}
			set
			{
				wpPrefs = value;
			}
		}

		public MainPrefsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Fills the controls from FormPrefs.
		/// </summary>
		public override void InitializeForm()
		{
			base.InitializeForm();

			// Any type other than "USA" or "Intl", including null, selects Canada.
			comboBox1.SelectedIndex = wpPrefs.strType == "USA" ? 1 : (wpPrefs.strType == "Intl" ? 2 : 0);
			textBox1.Text = wpPrefs.strCity;
			textBox2.Text = wpPrefs.strProvince;
			// Clamps to the control's 1 to 1440 range, since a value outside it would throw. The
			// integer division rounds down: 1800000 gives 30, and 59999 gives 0, which becomes 1.
			numericUpDown1.Value = Math.Max(1, Math.Min(1440, wpPrefs.nTick / 60000));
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
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.button1 = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 48);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(104, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Type:";
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.Items.AddRange(new object[] {
														   "Canada",
														   "USA",
														   "International"});
			this.comboBox1.Location = new System.Drawing.Point(128, 46);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(160, 21);
			this.comboBox1.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 74);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "City (or code):";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(128, 72);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(160, 20);
			this.textBox1.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(104, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Province / State:";
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(128, 98);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(48, 20);
			this.textBox2.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(16, 126);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(104, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Refresh (minutes):";
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(128, 124);
			this.numericUpDown1.Maximum = new decimal(new int[] {1440, 0, 0, 0});
			this.numericUpDown1.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(64, 20);
			this.numericUpDown1.TabIndex = 7;
			this.numericUpDown1.Value = new decimal(new int[] {30, 0, 0, 0});
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(16, 152);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(272, 23);
			this.button1.TabIndex = 8;
			this.button1.Text = "Find an International City...";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// MainPrefsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(304, 224);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.Name = "MainPrefsForm";
			this.Text = "MainPrefsForm";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens FindCityForm; a city code it returns becomes an International city.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			FindCityForm frmFind = new FindCityForm();
			frmFind.ShowDialog(this);
			// An empty code means no city was chosen, so the controls are left as they were.
			if (frmFind.CityCode != "")
			{
				comboBox1.SelectedIndex = 2;
				// Only the city box changes; the province box keeps its text.
				textBox1.Text = frmFind.CityCode;
			}
			frmFind.Dispose();
		}
	}
}
