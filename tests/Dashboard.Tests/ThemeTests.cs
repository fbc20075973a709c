/*
 * Loads ThemeClass from folders under Themes: the shipped V12 theme with sprites cut from it, a
 * theme.xml that declares another version and whose values are ignored, and a copy of V12 missing
 * one image, which makes loading throw.
 */
using System.IO;
using System.Windows.Forms;
using QuaviLor.Dashboard;
using QuaviLor.Dashboard.Themer;
using Xunit;

// The tests share one prefs.xml (under HOME), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuaviLor.Dashboard.Tests
{
	public class ThemeTests
	{
		private static string ThemeFolder(string strName)
		{
			return Path.Combine(Path.Combine(Application.StartupPath, "Themes"), strName);
		}

		[Fact]
		public void LoadsVersion3ThemeAndCutsItsSprites()
		{
			ThemeClass theme = new ThemeClass("V12", true);
			Assert.Equal(24, theme.ControlHeight);
			Assert.Equal(13, theme.V2ComponentMaximizeButton.Width);
			Assert.Equal(19, theme.V2ScrollButtonDownDown.Height);
			// Compared through ToArgb, since Color equality also compares how a colour was
			// created, not only its channels.
			Assert.Equal(System.Drawing.Color.FromArgb(255, 255, 255).ToArgb(), theme.V2TitleColor.ToArgb());
		}

		[Fact]
		public void ThemeOfAnotherVersionKeepsTheDefaults()
		{
			Directory.CreateDirectory(ThemeFolder("Old"));
			File.WriteAllText(Path.Combine(ThemeFolder("Old"), "theme.xml"), "<Theme version=\"2.0\"><ControlHeight>30</ControlHeight></Theme>");
			try
			{
				ThemeClass theme = null;
				// Any dialogs raised while loading are closed by the helper so the constructor can
				// return.
				InstallerTests.CloseDialogsDuring(delegate { theme = new ThemeClass("Old", true); });
				// ControlHeight stays 100 despite the file's 30, and no background image is
				// loaded.
				Assert.Equal(100, theme.ControlHeight);
				Assert.Null(theme.V2ComponentBackground);
			}
			finally
			{
				Directory.Delete(ThemeFolder("Old"), true);
			}
		}

		[Fact]
		public void ThemeWithAMissingImageRaisesDashboardThemeException()
		{
			Directory.CreateDirectory(ThemeFolder("Broken"));
			foreach (string strFile in Directory.GetFiles(ThemeFolder("V12")))
				if (Path.GetFileName(strFile) != "componentbuttons.png")
					File.Copy(strFile, Path.Combine(ThemeFolder("Broken"), Path.GetFileName(strFile)));
			try
			{
				Assert.Throws<DashboardThemeException>(() => new ThemeClass("Broken", true));
			}
			finally
			{
				Directory.Delete(ThemeFolder("Broken"), true);
			}
		}
	}
}
