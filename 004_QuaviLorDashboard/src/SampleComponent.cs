using System.Drawing;
using System.Windows.Forms;
using QuaviLor.Dashboard.Components;

namespace QuaviLor.Dashboard.UI
{
	/// <summary>
	/// The component that ChangeThemeForm themes to preview a theme: a title bar and a line of
	/// text in the theme's font and text colour.
	/// </summary>
	public class SampleComponent : ComponentControl
	{
		public SampleComponent()
		{
			this.Size = new Size(156, 100);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (v2fonComponentFont != null)
				e.Graphics.DrawString("Sample component text", v2fonComponentFont, new SolidBrush(v2colTextColor), 4, 25);
		}
	}
}
