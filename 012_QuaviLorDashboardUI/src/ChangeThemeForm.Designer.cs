using System;

namespace QuaviLor.Dashboard.UI
{
  partial class ChangeThemeForm 
  {
    private System.ComponentModel.Container components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() 
    {
      label1 = new System.Windows.Forms.Label();
      listBox1 = new System.Windows.Forms.ListBox();
      button1 = new System.Windows.Forms.Button();
      button2 = new System.Windows.Forms.Button();
      button3 = new System.Windows.Forms.Button();
      SuspendLayout();

      label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      label1.Location = new System.Drawing.Point(8, 8);
      label1.Name = "label1";
      label1.Size = new System.Drawing.Size(352, 32);
      label1.TabIndex = 0;
      label1.Text = "Below is a list of all themes currently installed on the system. Select the theme you want, and click OK.";

      listBox1.Location = new System.Drawing.Point(8, 48);
      listBox1.Name = "listBox1";
      listBox1.Size = new System.Drawing.Size(176, 121);
      listBox1.TabIndex = 1;
      listBox1.SelectedIndexChanged += new System.EventHandler(listBox1_SelectedIndexChanged);

      button1.DialogResult = System.Windows.Forms.DialogResult.OK;
      button1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      button1.Location = new System.Drawing.Point(128, 184);
      button1.Name = "button1";
      button1.TabIndex = 3;
      button1.Text = "OK";
      button1.Click += new System.EventHandler(button1_Click);

      button2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      button2.Location = new System.Drawing.Point(208, 184);
      button2.Name = "button2";
      button2.TabIndex = 4;
      button2.Text = "Cancel";
      button2.Click += new System.EventHandler(button2_Click);

      button3.FlatStyle = System.Windows.Forms.FlatStyle.System;
      button3.Location = new System.Drawing.Point(288, 184);
      button3.Name = "button3";
      button3.TabIndex = 5;
      button3.Text = "Preview";
      button3.Click += new System.EventHandler(button3_Click);

      AutoScaleBaseSize = new System.Drawing.Size(5, 14);
      ClientSize = new System.Drawing.Size(368, 218);
      Controls.Add(button3);
      Controls.Add(button2);
      Controls.Add(button1);
      Controls.Add(listBox1);
      Controls.Add(label1);
      Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "ChangeThemeForm";
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = "Change Displayed Theme";
      Load += new System.EventHandler(ChangeThemeForm_Load);
      ResumeLayout(false);
    }

    #endregion
  }
}
