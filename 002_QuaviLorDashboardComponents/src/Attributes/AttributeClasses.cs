using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;


namespace QuaviLor.Dashboard.Components.Attributes
{
	/// <summary>
	/// This class simply sets a flag to allow the inheriting class to be loaded multiple times.
	/// </summary>
	public class AllowMultipleAttribute: Attribute
	{
		/// <summary>
		/// Using the attribute at all sets this to true, so Value is true whenever the attribute is
		/// found; absence of the attribute is what means false.
		/// </summary>
		private bool bAllow = false;

		/// <summary>
		/// Tells the main container whether to allow more than one instance of this type to be loaded at a time.
		/// </summary>
		public AllowMultipleAttribute()
		{
			bAllow = true;
		}

		/// <summary>
		/// Returns the status of the AllowMultiple flag.
		/// </summary>
		public bool Value
		{
			get
			{
				return bAllow;
			}
		}
	}


	/// <summary>
	///  This class is used to specify if a component is able to be suspended when the parent control is hidden.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)] 
	public class CanSuspendAttribute: System.Attribute
	{
		/// <summary>
		/// Marks the class to be suspended when the parent control is hidden.
		/// </summary>
		public CanSuspendAttribute()
		{
		}
	}
	
	
	/// <summary>
	/// This class allows the inheriting class to load an Icon file for its' title bar.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)] 
	public class ComponentIconAttribute: System.Attribute
	{
		/// <summary>
		/// Pointer to store the Bitmap-type icon (if specified)
		/// </summary>
		Bitmap bmpIcon = null;

		/// <summary>
		/// Pointer to store the ICO-type icon (if specified)
		/// </summary>
		Icon icoIcon = null;

		/// <summary>
		/// Pointer to store the image format of the loaded icon.
		/// </summary>
		ImageFormat format;

		/// <summary>
		///  Tells the host container to load an image file as the title bar icon for this Component
		/// </summary>
		/// <param name="strIconFile">The name of the icon file (must reside in the Applications' Images subdir).</param>
		public ComponentIconAttribute(string strIconFile)
		{
			// If the file is missing the constructor returns quietly, leaving both images null and
			// Format null; Value then returns null, so a missing icon never throws here but
			// callers must handle null.
			if (!File.Exists( Application.StartupPath + "\\Images\\" + strIconFile )) return;

			// load the right file
			if (Path.GetExtension(strIconFile) == ".bmp")
			{
				bmpIcon = new Bitmap(Path.Combine(Application.StartupPath, "Images", strIconFile));
				format = ImageFormat.Bmp;
			}

			else if (Path.GetExtension(strIconFile) == ".ico")
			{
				// Only .ico files go into icoIcon; every other accepted format is held as a
				// Bitmap, which is why Value can return either type.
				icoIcon = new Icon(Application.StartupPath + "\\Images\\" + strIconFile);
				format = ImageFormat.Icon;
			}

			else if (Path.GetExtension(strIconFile) == ".png")
			{
				bmpIcon = new Bitmap(Path.Combine(Application.StartupPath, "Images", strIconFile));
				format = ImageFormat.Png;
			}

			else if (Path.GetExtension(strIconFile) == ".gif")
			{
				bmpIcon = new Bitmap(Path.Combine(Application.StartupPath, "Images", strIconFile));
				format = ImageFormat.Gif;
			}
			
			else if ((Path.GetExtension(strIconFile) == ".jpg") | (Path.GetExtension(strIconFile) == ".jpeg"))
			{
				bmpIcon = new Bitmap(Path.Combine(Application.StartupPath, "Images", strIconFile));
				format = ImageFormat.Jpeg;
			}
		}

		/// <summary>
		/// This reports the format of the loaded icon.
		/// </summary>
		public ImageFormat Format
		{
			get
			{
				return format;
			}
		}

		/// <summary>
		/// This returns the Title icon object (will be Bitmap or Icon class instance)
		/// </summary>
		public object Value
		{
			get
			{
				// The Bitmap wins when set; otherwise the Icon is returned, which is itself null
				// when nothing was loaded.
				if (bmpIcon == null) return (object)icoIcon;
				else return (object)bmpIcon;
			}
		}
	}


	/// <summary>
	/// This attribute class lets the inheriting class specify a custom title bar text, if needed.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)] 
	public class ComponentTitleAttribute: System.Attribute
	{
		string strComponentTitle = "";

		/// <summary>
		/// Assign a custom title to the inheriting class.
		/// </summary>
		/// <param name="Value">The title to assign this Component.</param>
		public ComponentTitleAttribute(string Value)
		{
			strComponentTitle = Value;
		}

		/// <summary>
		/// This returns the title to use in this Component.
		/// </summary>
		public string Value
		{
			get
			{
				return strComponentTitle;
			}
		}
	}


	/// <summary>
	/// This class specifies that the Component will only be placed on the specified screen location
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)] 
	public class FixedLocationAttribute: System.Attribute
	{
		/// <summary>
		/// The parameterless constructor keeps "Top"; the string constructor stores whatever it is
		/// given with no check against Top or Bottom, so callers comparing Data must expect other
		/// text.
		/// </summary>
		string strLocation = "Top";

		/// <summary>
		/// Constructs the class, explicitly saying where it should go.
		/// </summary>
		/// <param name="Location">Valid values include: Top or Bottom.</param>
		public FixedLocationAttribute(string Location)
		{
			strLocation = Location;
		}

		/// <summary>
		/// Constructs the class
		/// </summary>
		public FixedLocationAttribute()
		{
		}

		/// <summary>
		/// This is the raw location value grabbed from the constructor
		/// </summary>
		public string Data
		{
			get
			{
				return strLocation;
			}
		}
	}


	/// <summary>
	/// This attribute class tells the host container that the inheriting class has a Preferences button in its' title bar.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)] 
	public class HasPrefsAttribute : System.Attribute
	{
		/// <summary>
		/// As with the other flag attributes, the value is true whenever the attribute is applied.
		/// </summary>
		private bool bValue = false;

		/// <summary>
		/// Tells the main form that we have the Preferences button to render.
		/// </summary>
		public HasPrefsAttribute()
		{
			bValue = true;
		}

		/// <summary>
		/// Read-only accessor to get the "Have Preferences" value.
		/// </summary>
		public bool Value
		{
			get
			{
				return bValue;
			}
		}
	}


	/// <summary>
	/// Lets the Component specify an initial height, other than 100px.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)] 
	public class InitialHeightAttribute: System.Attribute
	{
		/// <summary>
		/// Defaults to 100 only if the field were read before the constructor runs; the only
		/// constructor always overwrites it, and no range check is made, so zero or negative
		/// heights pass through.
		/// </summary>
		int nInitialHeight = 100;

		/// <summary>
		/// Lets the inheriting class specify an initial height.
		/// <param name="Value">The initial height value, in pixels.</param>
		/// </summary>
		public InitialHeightAttribute(int Value)
		{
			nInitialHeight = Value;
		}

		/// <summary>
		/// This returns the value specified in the Attribute class constructor.
		/// </summary>
		public int Value
		{
			get
			{
				return nInitialHeight;
			}
		}
	}


	/// <summary>
	/// This class stores the installCategory required for the inheriting Component.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)] 
	public class InstallCategoryAttribute: System.Attribute
	{
		/// <summary>
		/// The category text is stored as given; nothing here checks it against the listed values,
		/// so a misspelt category reaches the Components dialog unchanged.
		/// </summary>
		private string strCategory = "";

		/// <summary>
		///  Tells the Components dialog which category to place this component in.
		/// </summary>
		/// <param name="Category">
		/// 	Valid values include:
		///	<list type="bullet">
		///		<item>Applications</item>
		///		<item>Personal Information</item>
		///		<item>Services</item>
		///		<item>Technical</item>
		///		<item>System</item>
		///		<item>Time</item>
		///		<item>Weather</item>
		///		<item>Unknown</item>
		///	</list>
		/// </param>
		public InstallCategoryAttribute(string Category)
		{
			strCategory = Category;
		}

		/// <summary>
		/// Read-only accessor to get the category from the Component's Attribute class.
		/// </summary>
		public string Value
		{
			get
			{
				return strCategory;
			}
		}
	}


	/// <summary>
	/// Flags the Dashboard to suggest a restart on installation.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)] 
	public class RestartRequiredOnInstallAttribute : System.Attribute
	{
		private bool bValue = false;

		/// <summary>
		/// Tells the Feature installer that a restart is required on Feature install.
		/// </summary>
		public RestartRequiredOnInstallAttribute()
		{
			bValue = true;
		}

		/// <summary>
		/// Read-only accessor to get the flagged status of this component.
		/// </summary>
		public bool Value
		{
			get
			{
				return bValue;
			}
		}
	}
}
