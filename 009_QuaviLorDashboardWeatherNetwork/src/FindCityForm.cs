/*
 * Shows a fixed-size, top-most dialog holding an embedded web browser, which the constructor
 * points at a weather page once the designer code has built the control. CityCode exposes
 * strCityCode, which starts as an empty string.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuaviLor.Dashboard.Components.Attributes;
	
namespace QuaviLor.Dashboard.WeatherNetwork {
	public class FindCityForm : System.Windows.Forms.Form {
	private System.ComponentModel.Container components = null;
	private AxSHDocVw.AxWebBrowser webBrowser1;
	private string strCityCode = "";
	public string CityCode {
		get {
			return strCityCode;
		}
	}
	private bool bInitialized = false;
	
    public FindCityForm() {
        InitializeComponent();
		
		// Initiate the weather web browser.
		object objEmpty = null;
		// This must follow InitializeComponent, because webBrowser1 is only created there. The
		// four null arguments leave flags, target frame, post data and headers unset.
		webBrowser1.Navigate("http://www.weatherpage.example/Components/newsevents/weather.html",
			ref objEmpty, ref objEmpty, ref objEmpty, ref objEmpty);
	
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		// Only a disposing call releases the designer container; the base call runs either way.
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	
	#region Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FindCityForm));
		this.webBrowser1 = new AxSHDocVw.AxWebBrowser();
		((System.ComponentModel.ISupportInitialize)(this.webBrowser1)).BeginInit();
		this.SuspendLayout();
		// 
		// webBrowser1
		// 
		this.webBrowser1.Enabled = true;
		this.webBrowser1.Location = new System.Drawing.Point(8, 8);
		this.webBrowser1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("webBrowser1.OcxState")));
		this.webBrowser1.Size = new System.Drawing.Size(504, 296);
		this.webBrowser1.TabIndex = 0;
		// 
		// FindCityForm
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(522, 312);
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.webBrowser1});
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FindCityForm";
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Find an International City";
		this.TopMost = true;
		((System.ComponentModel.ISupportInitialize)(this.webBrowser1)).EndInit();
		this.ResumeLayout(false);

	}
		#endregion
	}
}
