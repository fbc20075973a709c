using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// The user's preferences file (prefs.xml): general settings, the three pin groups of
	/// installed components and the files each component depends on.
	/// </summary>
	[XmlRoot("Dashboard")]
	public class PrefsClass
	{
		[XmlElement("Prefs")]
		public PrefsNode pnPrefs = new PrefsNode();

		[XmlElement("TopPinned")]
		public InstalledGroup igTopPin = new InstalledGroup();

		[XmlElement("Installed")]
		public InstalledGroup igNonePin = new InstalledGroup();

		[XmlElement("BottomPinned")]
		public InstalledGroup igBottomPin = new InstalledGroup();

		[XmlElement("Dependencies")]
		public DependencyCollection dcDepends = new DependencyCollection();
	}

	/// <summary>
	/// General settings, with the defaults that FirstRun writes.
	/// </summary>
	public class PrefsNode
	{
		[XmlElement("Side")]
		public string strSide = "Right";

		[XmlElement("CurrentTheme")]
		public string strCurrentTheme = "V12";

		[XmlElement("ShowSplash")]
		public bool ShowSplash = true;

		[XmlElement("BrowserLocation")]
		public string BrowserLocation = "iexplore.exe";

		/// <summary>
		/// High-security mode: unsigned components may not call into their container.
		/// </summary>
		[XmlElement("HighSecurity")]
		public bool HighSecurity = false;
	}

	/// <summary>
	/// The components of one pin group, in stacking order.
	/// </summary>
	public class InstalledGroup
	{
		[XmlElement("Feature")]
		public InstalledFeature[] ifFeature = new InstalledFeature[0];

		public void AddFeature(string strDLL, int nHeight, string strTitle)
		{
			AddFeature(new InstalledFeature(strDLL, false, nHeight, strTitle));
		}

		/// <summary>
		/// Appends an entry as it is (a component moved from another group keeps its state).
		/// </summary>
		public void AddFeature(InstalledFeature ifNew)
		{
			ArrayList alFeatures = new ArrayList(ifFeature == null ? new InstalledFeature[0] : ifFeature);
			alFeatures.Add(ifNew);
			ifFeature = (InstalledFeature[])alFeatures.ToArray(typeof(InstalledFeature));
		}

		public void RemoveFeature(int nIndex)
		{
			if (ifFeature == null || nIndex < 0 || nIndex >= ifFeature.Length)
				return;
			ArrayList alFeatures = new ArrayList(ifFeature);
			alFeatures.RemoveAt(nIndex);
			ifFeature = (InstalledFeature[])alFeatures.ToArray(typeof(InstalledFeature));
		}

		public void RemoveFeature(string strDLL)
		{
			int nIndex;
			while ((nIndex = FindComponent(strDLL)) != -1)
				RemoveFeature(nIndex);
		}

		/// <summary>
		/// Returns the index of the feature with this DLL name (case ignored), or -1.
		/// </summary>
		public int FindComponent(string strDLL)
		{
			if (ifFeature == null)
				return -1;
			for (int i = 0; i < ifFeature.Length; i++)
			{
				if (string.Compare(ifFeature[i].DLLName, strDLL, true) == 0)
					return i;
			}
			return -1;
		}
	}

	/// <summary>
	/// A file that an installed component brought with it.
	/// </summary>
	public class Dependency
	{
		[XmlAttribute("File")]
		public string strFile = "";

		[XmlAttribute("Component")]
		public string strComponent = "";
	}

	public class DependencyCollection
	{
		[XmlElement("Dependency")]
		public Dependency[] dDepends = new Dependency[0];

		public void AddDependency(string strFile, string strComponent)
		{
			ArrayList alDepends = new ArrayList(dDepends == null ? new Dependency[0] : dDepends);
			Dependency d = new Dependency();
			d.strFile = strFile;
			d.strComponent = strComponent;
			alDepends.Add(d);
			dDepends = (Dependency[])alDepends.ToArray(typeof(Dependency));
		}

		/// <summary>
		/// The installer records a component by its file name ("X.dll") and the container removes
		/// it by assembly name ("X"): either form matches.
		/// </summary>
		public void RemoveDependenciesForComponent(string strComponent)
		{
			if (dDepends == null)
				return;
			ArrayList alDepends = new ArrayList();
			foreach (Dependency d in dDepends)
			{
				if (string.Compare(d.strComponent, strComponent, true) != 0 && string.Compare(Path.GetFileNameWithoutExtension(d.strComponent), strComponent, true) != 0)
					alDepends.Add(d);
			}
			dDepends = (Dependency[])alDepends.ToArray(typeof(Dependency));
		}
	}

	/// <summary>
	/// Reads and writes %APPDATA%\Dashboard\prefs.xml.
	/// </summary>
	public class PrefsSerializer
	{
		public static string PrefsFile
		{
			get
			{
				return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dashboard"), "prefs.xml");
			}
		}

		public static void Serialize(ref PrefsClass pcPrefs)
		{
			XmlSerializer x = new XmlSerializer(typeof(PrefsClass));
			using (StreamWriter f = new StreamWriter(PrefsFile))
			{
				x.Serialize(f, pcPrefs);
			}
		}

		/// <summary>
		/// Leaves the defaults in place when there is no file yet.
		/// </summary>
		public static void Deserialize(ref PrefsClass pcPrefs)
		{
			if (!File.Exists(PrefsFile))
				return;
			XmlSerializer x = new XmlSerializer(typeof(PrefsClass));
			using (StreamReader f = new StreamReader(PrefsFile))
			{
				pcPrefs = (PrefsClass)x.Deserialize(f);
			}
		}
	}
}
