using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard.Themer
{
	/// <summary>
	/// The XmlRoot name "Theme" must match the element name that ThemeClass looks for before it
	/// deserializes the file.
	/// </summary>
	[XmlRoot("Theme")]
	public class ThemePrefs_V2
	{
		/// <summary>
		/// Theme's file name
		/// </summary>
		[XmlAttribute("Name")]
		public string strThemeName = "";

		/// <summary>
		/// Theme's background
		/// </summary>
		[XmlElement("Background")]
		public string strBackground = "";

		/// <summary>
		/// Theme's component background
		/// </summary>
		[XmlElement("ComponentBackground")]
		public string strComBg = "";

		/// <summary>
		/// Theme's component title bar
		/// </summary>
		[XmlElement("ComponentTitleBar")]
		public string strComTitle = "";

		/// <summary>
		/// Theme's component maximize/minimize buttons
		/// </summary>
		[XmlElement("ComponentButtons")]
		public string strComButtons = "";

		/// <summary>
		/// Theme's system buttons
		/// </summary>
		[XmlElement("SysButtons")]
		public string strSysButtons = "";

		/// <summary>
		/// Theme's scroll buttons
		/// </summary>
		[XmlElement("ScrollButtons")]
		public string strScrollButtons = "";

		/// <summary>
		/// Theme's start button
		/// </summary>
		[XmlElement("StartButton")]
		public string strStartButton = "";

		/// <summary>
		/// Theme's form image
		/// </summary>
		[XmlElement("FormImage")]
		public string strFormImage = "";

		/// <summary>
		/// Should we show separators lines?
		/// </summary>
		[XmlElement("ShowSep")]
		public bool bShowSep = true;

		/// <summary>
		/// Theme's first separator color
		/// </summary>
		[XmlElement("Separator1")]
		public ThemeFont_V2 tfSep1 = new ThemeFont_V2();

		/// <summary>
		/// Theme's second separator color
		/// </summary>
		[XmlElement("Separator2")]
		public ThemeFont_V2 tfSep2 = new ThemeFont_V2();

		/// <summary>
		/// Theme's default font
		/// </summary>
		[XmlElement("ThemeFont")]
		public ThemeFont_V2 tfFont = new ThemeFont_V2();

		/// <summary>
		/// Theme's title font
		/// </summary>
		[XmlElement("TitleFont")]
		public ThemeFont_V2 tfTitle = new ThemeFont_V2();

		/// <summary>
		/// Theme's highlight color
		/// </summary>
		[XmlElement("Highlight")]
		public ThemeFont_V2 tfHighlight = new ThemeFont_V2();

		/// <summary>
		/// Theme information
		/// </summary>
		[XmlElement("ThemeAbout")]
		public ThemeAbout_V2 taAbout = new ThemeAbout_V2();

		/// <summary>
		/// Should we draw separator lines?
		/// </summary>
		[XmlElement("DrawSeparatorLines")]
		public bool bDrawSeparatorLines = true;

		/// <summary>
		/// Theme's control height
		/// </summary>
		[XmlElement("ControlHeight")]
		public int ControlHeight = 24;

		/// <summary>
		/// Constructor
		/// </summary>
		public ThemePrefs_V2()
		{
		}

	}

	/// <summary>
	/// Descriptive data only. ThemeClass never reads it.
	/// </summary>
	public class ThemeAbout_V2
	{
		/// <summary>
		/// Who created this theme?
		/// </summary>
		[XmlElement("Publisher")]
		public string strPublisher = "";

		/// <summary>
		/// Who designed the artwork in the theme
		/// </summary>
		[XmlElement("Designer")]
		public string strDesigner = "";

		/// <summary>
		/// Website of publisher
		/// </summary>
		[XmlElement("Website")]
		public string strWebsite = "";

		/// <summary>
		/// Theme description
		/// </summary>
		[XmlElement("Description")]
		public string strDescription = "";

		/// <summary>
		/// Constructor
		/// </summary>
		public ThemeAbout_V2()
		{
		}
	}

	/// <summary>
	/// Serves both as a font and as a bare colour. For the Separator and Highlight elements, only
	/// the red, green and blue attributes are used.
	/// </summary>
	public class ThemeFont_V2
	{
		/// <summary>
		/// Red component of color
		/// </summary>
		[XmlAttribute("red")]
		public int nColorRed = 0;

		/// <summary>
		/// Green component of color
		/// </summary>
		[XmlAttribute("green")]
		public int nColorGreen = 0;

		/// <summary>
		/// Blue component of color
		/// </summary>
		[XmlAttribute("blue")]
		public int nColorBlue = 0;

		/// <summary>
		/// Name of font
		/// </summary>
		[XmlText]
		public string strFontName = "Verdana";
	}
}
