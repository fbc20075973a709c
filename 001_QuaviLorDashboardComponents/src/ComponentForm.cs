/*
 * Gives a borderless form, kept out of the taskbar, a themed look. The constructor reads the saved
 * preferences and builds a theme from the stored theme name. From that theme it takes a background
 * bitmap, a text color and three close-button images. OnPaint stretches the bitmap into 34-pixel
 * bands at the top and bottom, outlines the form in black and draws the title in the header. The
 * close button closes the form and is put back near the top-right corner on load and on every size
 * change.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using QuaviLor.Dashboard.Themer;
using QuaviLor.Dashboard.Components.Controls;

namespace QuaviLor.Dashboard.Components
{
	/// <summary>
	/// Summary description for ComponentForm.
	/// </summary>
	public class ComponentForm : System.Windows.Forms.Form
	{
		#region Declarations

		/// <summary>
		/// This stays null if building the theme throws, because the constructor's catch swallows
		/// the error; OnLoad and OnSizeChanged test for null before moving it.
		/// </summary>
		private ComponentButton closeButton;
		[DllImport("user32.dll")]
		private static extern bool AnimateWindow(IntPtr hwnd,int dwTime, AnimateWindowFlags dwFlags);
		private Bitmap bmpGradient;
		private string strTitle;
		private Color ComponentTextColor; //Color of the prefs form's text.

		#region Interop-Defines

		[Flags()]
			private enum AnimateWindowFlags
		{
			AW_HOR_POSITIVE = 0x0001,
			AW_HOR_NEGATIVE = 0x0002,
			AW_VER_POSITIVE = 0x0004,
			AW_VER_NEGATIVE = 0x0008,
			AW_CENTER = 0x0010,
			AW_HIDE = 0x10000,
			AW_ACTIVATE = 0x20000,
			AW_SLIDE = 0x40000,
			AW_BLEND = 0x80000
		}

		#endregion
		#endregion

		#region Constructors
		public string Title
		{
			get
			{
				return strTitle;
			}
			set
			{
				strTitle = value;
			}
		}
		
		/// <summary>
		/// Starts at -1 and is only written through ParentLeft; being protected, derived forms can
		/// read it.
		/// </summary>
		protected int nParentLeft = -1;
		public int ParentLeft
		{
			set
			{
				nParentLeft = value;
			}
		}
		public ComponentForm()
		{
			//
			// This constructor creates the form and sets it up.  It takes no parameters
			//
			InitializeComponent();
			PrefsClass pcGeneral = new PrefsClass(); 
			PrefsSerializer.Deserialize(ref pcGeneral); 

			// Any theme failure is ignored, leaving bmpGradient null and the text color at its
			// default, so the form still opens without a close button.
			try
			{
				ThemeClass themer = new ThemeClass(pcGeneral.pnPrefs.strCurrentTheme,false);
				bmpGradient = themer.V2MainBackground;
				ComponentTextColor = themer.V2FontColor;
				closeButton = new ComponentButton();
				closeButton.Images = new Bitmap[3] 
													{
														themer.V2CloseButton,
														themer.V2CloseButtonHighlight,
														themer.V2CloseButtonDown
													};
				// Example: at the designer width of 304, X is 278, so the 13-pixel-wide button
				// ends 13 pixels short of the right edge.
				closeButton.Location = new Point(Width - 26,13);
				closeButton.Size = new Size(13, 13);
				closeButton.Anchor = AnchorStyles.Left | AnchorStyles.Top;

				closeButton.Click += new EventHandler(closeButton_Click);
				Controls.Add(closeButton);
			}
			catch (Exception) { }

			//do not remove
			BackColor = Color.White;
		}
		#endregion
		#region Methods

		public virtual void InitializeForm() { }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			
			try
			{
				// Auto-scaling to the font (before OnLoad) also scales the button's position, which
				// can put it past the right edge; put it back in its corner.
				if (closeButton != null)
					closeButton.Location = new Point(Width - 26,13);
			}
			catch {} // s'fine.
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed (e);
			
			try
			{
			}
			catch {} // s'fine.
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// ComponentForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(304, 150);
			this.ControlBox = false;
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ComponentForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ComponentPrefsForm";
		}
		#endregion


		protected override void OnPaint(PaintEventArgs e)
		{
			base .OnPaint (e);

			int intControlBoxHeight = ClientRectangle.Height;

			Pen p = new Pen(Color.Black,1);
			SolidBrush sb = new SolidBrush(Color.FromArgb(98,119,181));
			Font sf;
			try
			{
				sf = new System.Drawing.Font("Verdana", System.Convert.ToSingle(7.5), System.Drawing.FontStyle.Bold);
			}
			catch (System.ArithmeticException ae)
			{
				sf = this.Font;
			}

			SolidBrush sb2 = new SolidBrush(ComponentTextColor);
			try
			{
				// A null or bad bitmap throws here and is caught, so the border lines below are
				// still drawn.
				e.Graphics.DrawImage(bmpGradient,0,0,Width,34);
				e.Graphics.DrawImage(bmpGradient,0,Height-34,Width,34);
			}
			catch (Exception) {}

			e.Graphics.DrawLine(p,0,0,Width,0);
			e.Graphics.DrawLine(p,0,0,0,Height);
			e.Graphics.DrawLine(p,Width-1,0,Width-1,Height);
			e.Graphics.DrawLine(p,0,Height-1,Width,Height-1);
			// These two lines separate the header and footer bands from the body; for a height of
			// 150 the footer band starts at 116 and its line sits at 115.
			e.Graphics.DrawLine(p,0,34,Width,34);
			e.Graphics.DrawLine(p,0,Height-35,Width,Height-35);

			try
			{
				e.Graphics.DrawString(strTitle,sf,sb2,new Point(10,13));
			}
			catch (NullReferenceException) {}
			catch (ExternalException) {}
			p.Dispose();
			sb.Dispose();
			sb2.Dispose();
			// The fallback font belongs to the form, so only a font created in this method is
			// disposed.
			if (sf != this.Font)
				sf.Dispose();
		}
		#endregion

		private void closeButton_Click(object sender,EventArgs e)
		{			
			Close ( );
		}

		protected override void OnSizeChanged (EventArgs e)
		{
			base.OnSizeChanged(e);

			if (closeButton != null)
				closeButton.Location = new Point(Width - 26,13);
		}
	}
	#region PrefForm dependants
	// Setting up the horizontal menu items
	public class DummyMenu
	{
		/// <summary>
		/// Untyped list, so callers must cast the items they read back.
		/// </summary>
		public ArrayList MenuItems = new ArrayList();
		public DummyMenu()
		{
		}
	}
	#endregion

	#region Kuri language implimentation
	[StructLayout(LayoutKind.Sequential)]
	public struct RECT 
	{ 
		public int left;                 
		public int right;
		public int top;
		public int bottom; 
	}
      
	enum MovingDirectionEnum 
	{
		Minimize, 
		Maximize,
		None
	}
	#endregion
}
