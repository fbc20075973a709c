using System;
using System.Xml.Serialization;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// One installed component as it is kept in prefs.xml: its file, its minimised state, its height and title.
	/// </summary>
	[Serializable()]
	public class InstalledFeature
	{
		[XmlAttribute("DLL")]
		public string DLLName = "";

		[XmlAttribute("Minimized")]
		public bool Minimized = false;

		[XmlAttribute("Height")]
		public int Height = 100;

		[XmlAttribute("Title")]
		public string Title = "";

		public InstalledFeature()
		{
		}

		public InstalledFeature(string dll, bool minimized, int height, string title)
		{
			DLLName = dll;
			Minimized = minimized;
			Height = height;
			Title = title;
		}
	}
}
