/*
 * Loads a named theme from the Themes folder beside the executable and exposes its images, colors,
 * fonts and layout flags as read-only properties. The constructor scans theme.xml for the Theme
 * element and accepts only version "3.0". It deserializes that file with ThemeSerializer_V2 and
 * passes the result to ReturnThemeV2. ReturnThemeV2 loads the sprite sheets and cuts each one into
 * fixed-size frames (normal, highlight, down), which the getters return. All state is set during
 * construction; if the file is missing or has another version, every field keeps its initializer
 * default.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

namespace QuaviLor.Dashboard.Themer
{
	public class ThemeClass
	{
		/// <summary>
		/// Stays 100 only when no version 3.0 theme loads. A loaded theme always overwrites it, and
		/// writes 24 when its XML omits ControlHeight, since that is the ThemePrefs_V2 default.
		/// </summary>
		private int nControlHeight = 100;
		/// <summary>
		/// Get control height
		/// </summary>
		public int ControlHeight
		{
			get
			{
				return this.nControlHeight;
			}
		}

		/// <summary>
		/// Both separator flags are false only when no theme loads. A loaded theme copies ShowSep
		/// and DrawSeparatorLines, and each deserializes as true when its element is absent.
		/// </summary>
		private bool bShowSep = false;
		/// <summary>
		/// Should we show separator lines?
		/// </summary>
		public bool ShowSep
		{
			get
			{
				return this.bShowSep;
			}
		}

		private bool bDrawSeparatorLines = false;
		/// <summary>
		/// Should we Draw separator lines?
		/// </summary>
		public bool V2DrawSeparatorLines
		{
			get
			{
				return this.bDrawSeparatorLines;
			}
		}

		/// <summary>
		/// Every bitmap stays null unless ReturnThemeV2 runs to its end, so callers must handle
		/// null when theme.xml is missing or is not version 3.0. The four plural fields keep whole
		/// sprite sheets; the singular ones hold 32bpp ARGB frames cut from them.
		/// </summary>
		private Bitmap bmpFormImage = null;
		private Bitmap bmpStartButton = null;
		private Bitmap bmpStartButtonHighlight = null;
		private Bitmap bmpStartButtonDown = null;
		private Bitmap bmpStartButtons = null;
		private Bitmap bmpMainBackground = null;
		private Bitmap bmpComponentButtons = null;
		private Bitmap bmpComponentBackground = null;
		private Bitmap bmpComponentTitleBar = null;
		private Bitmap bmpSystemButtons = null;
		private Bitmap bmpScrollButtons = null;
		private Bitmap bmpMinimizeButton = null;
		private Bitmap bmpMaximizeButton = null;
		private Bitmap bmpMinimizeButtonDown = null;
		private Bitmap bmpMaximizeButtonDown = null;
		private Bitmap bmpMinimizeButtonHighlight = null;
		private Bitmap bmpMaximizeButtonHighlight = null;
		private Bitmap bmpScrollButtonUp = null;
		private Bitmap bmpScrollButtonUpHighlight = null;
		private Bitmap bmpScrollButtonUpDown = null;
		private Bitmap bmpScrollButtonDown = null;
		private Bitmap bmpScrollButtonDownHighlight = null;
		private Bitmap bmpScrollButtonDownDown = null;
		private Bitmap bmpCloseButton = null;
		private Bitmap bmpCloseButtonHighlight = null;
		private Bitmap bmpCloseButtonDown = null;
		private Bitmap bmpShutdownButton = null;
		private Bitmap bmpShutdownButtonHighlight = null;
		private Bitmap bmpShutdownButtonDown = null;
		private Bitmap bmpRestartButton = null;
		private Bitmap bmpRestartButtonHighlight = null;
		private Bitmap bmpRestartButtonDown = null;
		private Bitmap bmpLogoffButton = null;
		private Bitmap bmpLogoffButtonHighlight = null;
		private Bitmap bmpLogoffButtonDown = null;
		private Bitmap bmpHibernateButton = null;
		private Bitmap bmpHibernateButtonHighlight = null;
		private Bitmap bmpHibernateButtonDown = null;

		/// <summary>
		/// Empty until a theme loads. After that they come from the text of ThemeFont and
		/// TitleFont, which is "Verdana" when the element is absent, from the ThemeFont_V2
		/// initializer.
		/// </summary>
		private string strFontName = "";
		private string strTitleFontName = "";

		/// <summary>
		/// White is the fallback for every color. A loaded theme replaces each with an opaque RGB
		/// built from the matching element's red/green/blue attributes; missing attributes default
		/// to 0, so an absent element gives black.
		/// </summary>
		private Color colFontColor = Color.White;
		private Color colTitleColor = Color.White;
		private Color colHighlight = Color.White;
		private Color colSep1 = Color.White;
		private Color colSep2 = Color.White;

		/// <summary>
		/// Return highlight color
		/// </summary>
		public Color V2HighlightColor
		{
			get
			{
				return this.colHighlight;
			}
		}

		/// <summary>
		/// Return font color
		/// </summary>
		public Color V2FontColor
		{
			get
			{
				return this.colFontColor;
			}
		}

		/// <summary>
		/// Return title color
		/// </summary>
		public Color V2TitleColor
		{
			get
			{
				return this.colTitleColor;
			}
		}

		/// <summary>
		/// Return color 1
		/// </summary>
		public Color V2Sep1
		{
			get
			{
				return this.colSep1;
			}
		}

		/// <summary>
		/// Return color 2
		/// </summary>
		public Color V2Sep2
		{
			get
			{
				return this.colSep2;
			}
		}

		/// <summary>
		/// Return themed font name
		/// </summary>
		public string V2FontName
		{
			get
			{
				return this.strFontName;
			}
		}

		/// <summary>
		/// Return themed title font name
		/// </summary>
		public string V2TitleFontName
		{
			get
			{
				return this.strTitleFontName;
			}
		}

		/// <summary>
		/// Return form image
		/// </summary>
		public Bitmap V2FormImage
		{
			get
			{
				// Can be null even after a successful load, because the form image file is
				// optional.
				return this.bmpFormImage;
			}
		}

		/// <summary>
		/// Return start button
		/// </summary>
		public Bitmap V2StartButton
		{
			get
			{
				// A separate 97x24 frame cut from the start button sheet, not the sheet itself.
				return this.bmpStartButton;
			}
		}


		/// <summary>
		/// Return start button
		/// </summary>
		public Bitmap V2StartButtonHighlight
		{
			get
			{
				return this.bmpStartButtonHighlight;
			}
		}

		/// <summary>
		/// Return start button
		/// </summary>
		public Bitmap V2StartButtonDown
		{
			get
			{
				return this.bmpStartButtonDown;
			}
		}

		/// <summary>
		/// Return main background
		/// </summary>
		public Bitmap V2MainBackground
		{
			get
			{
				return this.bmpMainBackground;
			}
		}

		/// <summary>
		/// Return component background
		/// </summary>
		public Bitmap V2ComponentBackground
		{
			get
			{
				return this.bmpComponentBackground;
			}
		}

		/// <summary>
		/// Return component title bar
		/// </summary>
		public Bitmap V2ComponentTitleBar
		{
			get
			{
				return this.bmpComponentTitleBar;
			}
		}

		/// <summary>
		/// Return component minimize button
		/// </summary>
		public Bitmap V2ComponentMinimizeButton
		{
			get
			{
				return this.bmpMinimizeButton;
			}
		}

		/// <summary>
		/// Return component minimize button
		/// </summary>
		public Bitmap V2ComponentMinimizeButtonDown
		{
			get
			{
				return this.bmpMinimizeButtonDown;
			}
		}

		/// <summary>
		/// Return component minimize button
		/// </summary>
		public Bitmap V2ComponentMinimizeButtonHighlight
		{
			get
			{
				return this.bmpMinimizeButtonHighlight;
			}
		}

		/// <summary>
		/// Return component maximize button
		/// </summary>
		public Bitmap V2ComponentMaximizeButton
		{
			get
			{
				return this.bmpMaximizeButton;
			}
		}

		/// <summary>
		/// Return component maximize button
		/// </summary>
		public Bitmap V2ComponentMaximizeButtonDown
		{
			get
			{
				return this.bmpMaximizeButtonDown;
			}
		}

		/// <summary>
		/// Return component maximize button
		/// </summary>
		public Bitmap V2ComponentMaximizeButtonHighlight
		{
			get
			{
				return this.bmpMaximizeButtonHighlight;
			}
		}

		/// <summary>
		/// Return scroll button
		/// </summary>
		public Bitmap V2ScrollButtonUp
		{
			get
			{
				return this.bmpScrollButtonUp;
			}
		}

		/// <summary>
		/// Return scroll button
		/// </summary>
		public Bitmap V2ScrollButtonUpHighlight
		{
			get
			{
				return this.bmpScrollButtonUpHighlight;
			}
		}

		/// <summary>
		/// Return scroll button
		/// </summary>
		public Bitmap V2ScrollButtonUpDown
		{
			get
			{
				return this.bmpScrollButtonUpDown;
			}
		}

		/// <summary>
		/// Return scroll button
		/// </summary>
		public Bitmap V2ScrollButtonDown
		{
			get
			{
				return this.bmpScrollButtonDown;
			}
		}

		/// <summary>
		/// Return scroll button
		/// </summary>
		public Bitmap V2ScrollButtonDownHighlight
		{
			get
			{
				return this.bmpScrollButtonDownHighlight;
			}
		}

		/// <summary>
		/// Return scroll button
		/// </summary>
		public Bitmap V2ScrollButtonDownDown
		{
			get
			{
				return this.bmpScrollButtonDownDown;
			}
		}

		/// <summary>
		/// Return component close button
		/// </summary>
		public Bitmap V2CloseButton
		{
			get
			{
				return this.bmpCloseButton;
			}
		}

		/// <summary>
		/// Return component close button
		/// </summary>
		public Bitmap V2CloseButtonHighlight
		{
			get
			{
				return this.bmpCloseButtonHighlight;
			}
		}

		/// <summary>
		/// Return component close button
		/// </summary>
		public Bitmap V2CloseButtonDown
		{
			get
			{
				return this.bmpCloseButtonDown;
			}
		}

		/// <summary>
		/// Return shutdown button
		/// </summary>
		public Bitmap V2ShutdownButton
		{
			get
			{
				return this.bmpShutdownButton;
			}
		}

		/// <summary>
		/// Return shutdown button
		/// </summary>
		public Bitmap V2ShutdownButtonHighlight
		{
			get
			{
				return this.bmpShutdownButtonHighlight;
			}
		}

		/// <summary>
		/// Return shutdown button
		/// </summary>
		public Bitmap V2ShutdownButtonDown
		{
			get
			{
				return this.bmpShutdownButtonDown;
			}
		}

		/// <summary>
		/// Return restart button
		/// </summary>
		public Bitmap V2RestartButton
		{
			get
			{
				return this.bmpRestartButton;
			}
		}

		/// <summary>
		/// Return restart button
		/// </summary>
		public Bitmap V2RestartButtonHighlight
		{
			get
			{
				return this.bmpRestartButtonHighlight;
			}
		}

		/// <summary>
		/// Return restart button
		/// </summary>
		public Bitmap V2RestartButtonDown
		{
			get
			{
				return this.bmpRestartButtonDown;
			}
		}

		/// <summary>
		/// Return logoff button
		/// </summary>
		public Bitmap V2LogoffButton
		{
			get
			{
				return this.bmpLogoffButton;
			}
		}

		/// <summary>
		/// Return logoff button
		/// </summary>
		public Bitmap V2LogoffButtonHighlight
		{
			get
			{
				return this.bmpLogoffButtonHighlight;
			}
		}

		/// <summary>
		/// Return logoff button
		/// </summary>
		public Bitmap V2LogoffButtonDown
		{
			get
			{
				return this.bmpLogoffButtonDown;
			}
		}

		/// <summary>
		/// Return standby button
		/// </summary>
		public Bitmap V2StandbyButton
		{
			get
			{
				// The Standby properties return the hibernate frames, which sit at system-sheet
				// indices 6 to 8 (x = 96, 112, 128).
				return this.bmpHibernateButton;
			}
		}

		/// <summary>
		/// Return standby button
		/// </summary>
		public Bitmap V2StandbyButtonHighlight
		{
			get
			{
				return this.bmpHibernateButtonHighlight;
			}
		}

		/// <summary>
		/// Return standby button
		/// </summary>
		public Bitmap V2StandbyButtonDown
		{
			get
			{
				return this.bmpHibernateButtonDown;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="strCurrentTheme">name of current theme</param>
		/// <param name="RethrowLoadException">param for backward compat</param>
		public ThemeClass(string strCurrentTheme, bool RethrowLoadException)
		{
			// Open current theme
			PrefsClass prefsClass = new PrefsClass();
			PrefsSerializer.Deserialize(ref prefsClass);

			// The theme path is StartupPath\Themes\<name>\theme.xml. When it does not exist the
			// constructor returns quietly and every property keeps its default, with no exception
			// or message.
			if (File.Exists(Application.StartupPath + "\\Themes\\" + strCurrentTheme + "\\theme.xml"))
			{
				XmlTextReader reader = new XmlTextReader(Application.StartupPath + "\\Themes\\" + strCurrentTheme + "\\theme.xml");
				// A null XmlResolver stops the reader from fetching external DTDs or entities that
				// the theme file references.
				reader.XmlResolver = null;
				// The scan only finds the Theme element's version. The first node named Theme is
				// its start tag, and the break below stops the scan there; if no such node exists
				// the loop reaches end of file and nothing loads.
				while (reader.Read())
				{
					if (reader.Name == "Theme")
					{
						// The version is compared as an exact string, so "3", "3.00" or a missing
						// attribute (GetAttribute returns null) all take the unsupported branch.
						if(reader.GetAttribute("version") == "3.0")
						{
							ThemePrefs_V2 tv2 = new ThemePrefs_V2();
							// The scan is done, so the reader is closed before the file is read a
							// second time by XmlSerializer. Its DashboardThemeException is not caught
							// here and reaches the caller.
							reader.Close();
							// tv2 is replaced through ref by the instance read from the file, so
							// its initial values are discarded.
							ThemeSerializer_V2.Deserialize(ref tv2, Application.StartupPath + "\\Themes\\" + strCurrentTheme + "\\theme.xml");
							// If any required image fails to load, ReturnThemeV2 throws
							// DashboardThemeException. That exception escapes this constructor, so
							// the caller receives no ThemeClass instance.
							ReturnThemeV2(strCurrentTheme, ref tv2);
						}
						else
						{
							// An older theme is reported to the user but not thrown, so the caller
							// gets an instance that holds only defaults.
							MessageBox.Show("Themer Version 1.0 and 2.0 themes are no longer supported.", "Codename: Dashboard", MessageBoxButtons.OK, MessageBoxIcon.Information);
							reader.Close();
						}
						break;
					}
				}
				// This runs even after the Close in either branch. Closing an XmlTextReader twice
				// is allowed.
				reader.Close();
			}
		}

		/// <summary>
		/// Copies a deserialized version 3.0 theme into this instance: it loads the sheet images,
		/// copies the fonts, flags and colors, then cuts the sheets into frames. Only the image
		/// loading and font copying sit inside the try, so only those failures become
		/// DashboardThemeException. Errors in the later steps surface with their own exception
		/// types.
		/// </summary>
		private void ReturnThemeV2(string strTheme, ref ThemePrefs_V2 theTheme)
		{
			// Try to load the formimage
			try
			{
				// The form image is optional: a missing file is skipped and bmpFormImage stays
				// null, and an empty FormImage gives the theme folder path, for which File.Exists
				// is false. The seven sheets below get no such check, so a missing or unreadable
				// file makes the Bitmap constructor throw.
				if (File.Exists(Application.StartupPath + "\\Themes\\" + strTheme + "\\" + theTheme.strFormImage))
					this.bmpFormImage = new Bitmap(Path.Combine(Application.StartupPath, "Themes", strTheme, theTheme.strFormImage));
				this.bmpMainBackground = new Bitmap(Path.Combine(Application.StartupPath, "Themes", strTheme, theTheme.strBackground));
				this.bmpComponentBackground = new Bitmap(Path.Combine(Application.StartupPath, "Themes", strTheme, theTheme.strComBg));
				this.bmpComponentTitleBar = new Bitmap(Path.Combine(Application.StartupPath, "Themes", strTheme, theTheme.strComTitle));
				this.bmpComponentButtons = new Bitmap(Path.Combine(Application.StartupPath, "Themes", strTheme, theTheme.strComButtons));
				this.bmpSystemButtons = new Bitmap(Path.Combine(Application.StartupPath, "Themes", strTheme, theTheme.strSysButtons));
				this.bmpScrollButtons = new Bitmap(Path.Combine(Application.StartupPath, "Themes", strTheme, theTheme.strScrollButtons));
				this.bmpStartButtons = new Bitmap(Path.Combine(Application.StartupPath, "Themes", strTheme, theTheme.strStartButton));
				this.strFontName = theTheme.tfFont.strFontName;
				this.strTitleFontName = theTheme.tfTitle.strFontName;
			}
			catch (Exception)
			{
				// The caught exception is discarded, so callers never see the file name or the
				// cause.
				throw new DashboardThemeException("The selected theme could not be loaded.");
			}

			this.bShowSep = theTheme.bShowSep;
			this.bDrawSeparatorLines = theTheme.bDrawSeparatorLines;
			this.nControlHeight = theTheme.ControlHeight;

			// Color.FromArgb(r, g, b) gives an opaque color and throws ArgumentException for any
			// component outside 0 to 255. These calls sit outside the try, so such a value is not
			// wrapped in DashboardThemeException. Example: red=255, green=128, blue=0 gives opaque
			// orange.
			this.colFontColor = Color.FromArgb(theTheme.tfFont.nColorRed, theTheme.tfFont.nColorGreen, theTheme.tfFont.nColorBlue);
			this.colTitleColor = Color.FromArgb(theTheme.tfTitle.nColorRed, theTheme.tfTitle.nColorGreen, theTheme.tfTitle.nColorBlue);
			this.colSep1 = Color.FromArgb(theTheme.tfSep1.nColorRed, theTheme.tfSep1.nColorGreen, theTheme.tfSep1.nColorBlue);
			this.colSep2 = Color.FromArgb(theTheme.tfSep2.nColorRed, theTheme.tfSep2.nColorGreen, theTheme.tfSep2.nColorBlue);
			this.colHighlight = Color.FromArgb(theTheme.tfHighlight.nColorRed, theTheme.tfHighlight.nColorGreen, theTheme.tfHighlight.nColorBlue);

			// Start button
			this.bmpStartButton = this.bmpStartButtons.Clone(new Rectangle(0, 0, 97, 24), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// The start sheet stacks three 97x24 frames vertically: normal at y=0, highlight at
			// y=24 and down at y=48, so the sheet must be at least 97x72. A smaller sheet makes
			// Clone throw, outside the try. Format32bppArgb gives each frame its own bitmap with
			// alpha.
			this.bmpStartButtonHighlight = this.bmpStartButtons.Clone(new Rectangle(0, 24, 97, 24), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpStartButtonDown = this.bmpStartButtons.Clone(new Rectangle(0, 48, 97, 24), System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			// Prepare the buttons for the component bars
			this.bmpMinimizeButton = this.bmpComponentButtons.Clone(new Rectangle(0, 0, 13, 13), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// The component sheet is one row of nine 13x13 frames at x = 13 * index: minimize,
			// maximize, then close, each as normal, highlight, down. Close-down is index 8, at x =
			// 104, so the sheet needs at least 117x13.
			this.bmpMinimizeButtonHighlight = this.bmpComponentButtons.Clone(new Rectangle(13, 0, 13, 13), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpMinimizeButtonDown = this.bmpComponentButtons.Clone(new Rectangle(26, 0, 13, 13), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpMaximizeButton = this.bmpComponentButtons.Clone(new Rectangle(39, 0, 13, 13), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpMaximizeButtonHighlight = this.bmpComponentButtons.Clone(new Rectangle(52, 0, 13, 13), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpMaximizeButtonDown = this.bmpComponentButtons.Clone(new Rectangle(65, 0, 13, 13), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpCloseButton = this.bmpComponentButtons.Clone(new Rectangle(78, 0, 13, 13), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpCloseButtonHighlight = this.bmpComponentButtons.Clone(new Rectangle(91, 0, 13, 13), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpCloseButtonDown = this.bmpComponentButtons.Clone(new Rectangle(104, 0, 13, 13), System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			// Prepare the buttons for scrolling
			this.bmpScrollButtonUp = this.bmpScrollButtons.Clone(new Rectangle(0, 0, 19, 19), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// Six 19x19 frames in one row at x = 19 * index. Scroll-up normal, highlight and down
			// sit at 0, 19 and 38, then scroll-down at 57, 76 and 95, so the sheet must be at
			// least 114 wide.
			this.bmpScrollButtonUpHighlight = this.bmpScrollButtons.Clone(new Rectangle(19, 0, 19, 19), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpScrollButtonUpDown = this.bmpScrollButtons.Clone(new Rectangle(38, 0, 19, 19), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpScrollButtonDown = this.bmpScrollButtons.Clone(new Rectangle(57, 0, 19, 19), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpScrollButtonDownHighlight = this.bmpScrollButtons.Clone(new Rectangle(76, 0, 19, 19), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpScrollButtonDownDown = this.bmpScrollButtons.Clone(new Rectangle(95, 0, 19, 19), System.Drawing.Imaging.PixelFormat.Format32bppArgb);

			// Prepare the system buttons
			this.bmpShutdownButton = this.bmpSystemButtons.Clone(new Rectangle(0, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			// Twelve 16x16 frames in one row at x = 16 * index, grouped in threes (normal,
			// highlight, down) in the order shutdown, restart, hibernate, logoff. Logoff-down is
			// index 11, at x = 176, so the sheet must be at least 192x16.
			this.bmpShutdownButtonHighlight = this.bmpSystemButtons.Clone(new Rectangle(16, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpShutdownButtonDown = this.bmpSystemButtons.Clone(new Rectangle(32, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpRestartButton = this.bmpSystemButtons.Clone(new Rectangle(48, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpRestartButtonHighlight = this.bmpSystemButtons.Clone(new Rectangle(64, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpRestartButtonDown = this.bmpSystemButtons.Clone(new Rectangle(80, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpHibernateButton = this.bmpSystemButtons.Clone(new Rectangle(96, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpHibernateButtonHighlight = this.bmpSystemButtons.Clone(new Rectangle(112, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpHibernateButtonDown = this.bmpSystemButtons.Clone(new Rectangle(128, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpLogoffButton = this.bmpSystemButtons.Clone(new Rectangle(144, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpLogoffButtonHighlight = this.bmpSystemButtons.Clone(new Rectangle(160, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			this.bmpLogoffButtonDown = this.bmpSystemButtons.Clone(new Rectangle(176, 0, 16, 16), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		}

	}
}
