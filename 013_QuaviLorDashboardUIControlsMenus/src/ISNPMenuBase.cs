using System.Drawing;

namespace QuaviLor.Dashboard.UI.Controls.Menus
{
	/// <summary>
	/// What an MELLANOMenuItem reads from its host menu while measuring and drawing.
	/// </summary>
	public interface ISNPMenuBase
	{
		System.Drawing.Bitmap bmpActiveBackground
		{
			get;
		}

    /// <summary>
    /// The control whose BackColor fills unselected top-level items.
    /// </summary>
    System.Windows.Forms.Control Parent
    {
      get;
      set;
    }
    System.Drawing.Font Font
    {
      get;
      set;
    }

    System.Drawing.Color StartColor
    {
      get;
      set;
    }
    System.Drawing.Color EndColor
    {
      get;
      set;
    }
    System.Drawing.Color SideColor
    {
      get;
      set;
    }
    System.Drawing.Color FontColor
    {
      get;
      set;
    }

		/// <summary>
		/// Rebuilds bmpActiveBackground from the current StartColor and EndColor.
		/// </summary>
		void CreateActiveBackground(int nItemHeight);
	}
}
