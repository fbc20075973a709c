/*
 * Lets the user pick a theme from the folders under the application's Themes directory and
 * previews each choice on a SampleComponent placed on the form. Setting CurrentTheme records both
 * the starting theme and the working one. Selecting a list item loads that theme into the sample
 * and, if it loads, makes it the working theme. OK and Preview raise ApplyTheme with the working
 * theme, while Cancel raises it with the starting theme so a previewed theme can be undone.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuaviLor.Dashboard.Themer;
using System.IO;

namespace QuaviLor.Dashboard.UI
{
  public partial class ChangeThemeForm : System.Windows.Forms.Form
  {
    public delegate void ApplyThemeHandler(string strTheme);
    public event ApplyThemeHandler ApplyTheme;
    
    private SampleComponent sampleComp;
    private string strOriginalTheme;
    private string strCurrentTheme;

    /// <summary>
    /// The setter also overwrites the original theme, so it belongs before the dialog is shown;
    /// later selections change only strCurrentTheme.
    /// </summary>
    public string CurrentTheme
    {
      get
      {
        return strCurrentTheme;
      }
      set
      {
        strOriginalTheme = value;
        strCurrentTheme = value;
      }
    }
    		
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.ListBox listBox1;
    private System.Windows.Forms.Button button1;
    private System.Windows.Forms.Button button2;
    private System.Windows.Forms.Button button3;

    #region Constructor

    public ChangeThemeForm()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    #endregion

    private void ChangeThemeForm_Load(object sender, System.EventArgs e)
    {

      // Each subdirectory is one theme, and only its folder name goes into the list, e.g. "Blue"
      // from "...\Themes\Blue".
      string[] themeDirectories = Directory.GetDirectories(Application.StartupPath + "\\Themes");
      if(themeDirectories == null)
        return;
      foreach(string s in themeDirectories)
        listBox1.Items.Add(Path.GetFileName(s));

      // The sample is built after the list is filled and starts with the theme passed in through
      // CurrentTheme.
      InitializeSampleComponent();
    }

    private void InitializeSampleComponent()
    {

      sampleComp = new SampleComponent();
      sampleComp.Parent = this;
      sampleComp.Left = 200;
      sampleComp.Top = 48;
      sampleComp.Visible = true;            
      sampleComp.SuppressContainerCalls = true;
      sampleComp.ComponentTitle = "Sample Component";
      GiveComponentTheme(ref strCurrentTheme);      
      sampleComp.IsDesigning = false;
      sampleComp.InitializeControl();      
      sampleComp.CheckThemeElements();
    }

    /// <summary>
    /// Loads strTheme and copies its images, font and colours onto the sample. A null font name is
    /// treated as a broken theme: a message is shown and strTheme is reset to strCurrentTheme, so
    /// the caller keeps the previous theme.
    /// </summary>
    private void GiveComponentTheme(ref string strTheme)
    {
      ThemeClass tc = new ThemeClass(strTheme, true);
      if(tc.V2FontName == null)
      {
        MessageBox.Show("The theme could not be loaded. There appears to be an error in the theme file. Error: Null Font", "Could Not Load Theme", MessageBoxButtons.OK, MessageBoxIcon.Information);
        strTheme = strCurrentTheme;
        return;
      }        
     
      sampleComp.V2BmpComponentBackground = tc.V2ComponentBackground;

      sampleComp.V2BmpComponentTitleBar = tc.V2ComponentTitleBar;

      sampleComp.V2BmpMaximizeButton = tc.V2ComponentMaximizeButton;
      sampleComp.V2BmpMaximizeButtonHighlight = tc.V2ComponentMaximizeButtonHighlight;
      sampleComp.V2BmpMaximizeButtonDown = tc.V2ComponentMaximizeButtonDown;

      sampleComp.V2BmpMinimizeButton = tc.V2ComponentMinimizeButton;
      sampleComp.V2BmpMinimizeButtonHighlight = tc.V2ComponentMinimizeButtonHighlight;
      sampleComp.V2BmpMinimizeButtonDown = tc.V2ComponentMinimizeButtonDown;

     try 
     {
       // If the named font cannot be created, the sample falls back to 8-point Times New Roman.
       sampleComp.ComponentFont = new Font(tc.V2FontName, Convert.ToSingle(7.5));
        }
     catch(System.Exception)
     {       
       sampleComp.ComponentFont = new Font("Times New Roman", Convert.ToSingle(8));       
        }

      sampleComp.ComponentTextColor = tc.V2FontColor;
      sampleComp.ComponentTitleColor = tc.V2TitleColor;
      sampleComp.Invalidate();              
    }


    private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if(listBox1.SelectedItem == null)
        return;
      string strTheme = listBox1.SelectedItem.ToString();
      GiveComponentTheme(ref strTheme);

      sampleComp.CheckThemeElements();
      sampleComp.Invalidate();
      // After a failed load, strTheme was reset by GiveComponentTheme, so this leaves the working
      // theme unchanged.
      strCurrentTheme = strTheme;
    }
    
    private void button2_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      if(ApplyTheme != null)
        ApplyTheme(strOriginalTheme);
    }

    private void button1_Click(object sender, System.EventArgs e)
    {
      this.DialogResult = DialogResult.OK;
      if(ApplyTheme != null)
        ApplyTheme(strCurrentTheme);
    }

    /// <summary>
    /// Applies the working theme without closing the dialog.
    /// </summary>
    private void button3_Click(object sender, System.EventArgs e)
    {
      if(ApplyTheme != null)
        ApplyTheme(strCurrentTheme);
    }
  }
}
