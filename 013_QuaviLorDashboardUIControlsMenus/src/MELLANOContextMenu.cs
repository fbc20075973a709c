/*
 * Holds the colours, font, owning control and a pre-painted gradient bitmap that MELLANOMenuItem
 * objects read through ISNPMenuBase while they measure and draw. The colour setters only store
 * values, so bmpBg keeps the gradient it was painted with until CreateActiveBackground runs again.
 */
namespace QuaviLor.Dashboard.UI.Controls.Menus
{
	/// <summary>
	/// Context-menu host for MELLANOMenuItem: holds the colours, font and gradient bitmap the items
	/// read while drawing.
	/// </summary>
	public class MELLANOContextMenu : System.Windows.Forms.ContextMenu, ISNPMenuBase
	{
		private System.Drawing.Bitmap bmpBg = null;
    private System.Windows.Forms.Control conParent = null;
    
    private System.Drawing.Font fonMyFont;
    private System.Drawing.Color startColor = System.Drawing.Color.Empty;
    private System.Drawing.Color endColor = System.Drawing.Color.Empty;
    private System.Drawing.Color sideColor = System.Drawing.Color.Empty;
    private System.Drawing.Color fontColor = System.Drawing.Color.Empty;

    public MELLANOContextMenu(System.Windows.Forms.Control cParent, System.Drawing.Color StartColor, System.Drawing.Color EndColor, System.Drawing.Color SideColor, System.Drawing.Color FontColor, System.Drawing.Font Font)
		{
			startColor = StartColor;
			endColor = EndColor;
      sideColor = SideColor;
      fontColor = FontColor;
			fonMyFont = Font;
			// Runs after the colours are stored, since the gradient reads startColor and endColor;
			// 20 matches the item height OnMeasureItem reports, so the bitmap is drawn close to
			// its own height.
			CreateActiveBackground(20);

      conParent = cParent;
		}
		#region ISNPMenuBase Members

		public System.Drawing.Bitmap bmpActiveBackground
		{
			get{ return bmpBg; }
		}
    public System.Windows.Forms.Control Parent
    {
      get { return conParent; }
      set { conParent = value; }
    }
    public System.Drawing.Color StartColor
    {
      get { return startColor; }
      set { startColor = value; }
    }
    public System.Drawing.Color EndColor
    {
      get { return endColor; }
      set { endColor = value; }
    }
    public System.Drawing.Color SideColor
    {
      get { return sideColor; }
      set { sideColor = value; }
    }
    public System.Drawing.Color FontColor
    {
      get { return fontColor; }
      set { fontColor = value; }
    }
    public System.Drawing.Font Font
    {
      get { return fonMyFont; }
      set { fonMyFont = value; }
    }

		/// <summary>
		/// Fixed 500 pixels wide; items stretch it to their bounds when drawing. Each call replaces
		/// bmpBg and disposes the old bitmap.
		/// </summary>
		public void CreateActiveBackground(int nItemHeight)
		{
			if (bmpBg != null)
				bmpBg.Dispose();
			// A height of zero or less makes the Bitmap constructor throw.
			bmpBg = new System.Drawing.Bitmap(500, nItemHeight);
			System.Drawing.Graphics grfxBg = System.Drawing.Graphics.FromImage(bmpBg);
			// Vertical mode puts startColor along the top row and endColor along the bottom,
			// across the full 500 by nItemHeight area.
			System.Drawing.Drawing2D.LinearGradientBrush lgbBg = new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(0, 0, 500, nItemHeight), startColor, endColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical);

			grfxBg.FillRectangle(lgbBg, 0, 0, 500, nItemHeight);
			lgbBg.Dispose();
			grfxBg.Dispose();
		}
		#endregion
	}
}
