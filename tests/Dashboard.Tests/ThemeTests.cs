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
		[Fact]
		public void LoadsVersion3ThemeAndCutsItsSprites()
		{
			ThemeClass theme = new ThemeClass("V12", true);
			Assert.Equal(24, theme.ControlHeight);
			Assert.Equal(13, theme.V2ComponentMaximizeButton.Width);
			Assert.Equal(19, theme.V2ScrollButtonDownDown.Height);
			Assert.Equal(System.Drawing.Color.FromArgb(255, 255, 255).ToArgb(), theme.V2TitleColor.ToArgb());
		}
	}
}
