/*
 * Draws a menu item by hand, taking font, colours and highlight bitmap from an ISNPMenuBase host.
 * Windows Forms asks OnMeasureItem for a size, then calls OnDrawItem with state flags; both pick
 * one of three layouts: a separator when the text is "-", a menu-bar entry when bTopLevel is set,
 * or a drop-down entry with an optional 16-pixel image. The shown text comes from strText, and
 * clicks may be passed on to a wrapped MenuItem.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace QuaviLor.Dashboard.UI.Controls.Menus
{
	public class MELLANOMenuItem : System.Windows.Forms.MenuItem
	{

		/// <summary>
		/// Host that supplies colours, font and gradient; OnDrawItem dereferences it without a null
		/// check, while OnMeasureItem falls back to Tahoma 8.5 when it is null.
		/// </summary>
		private ISNPMenuBase menuParent;
    private bool bTopLevel = false;
    private System.Drawing.Bitmap bmpImage = null;
		private System.Drawing.Icon icoIcon = null;
		/// <summary>
		/// Text that is measured and drawn; the exact value "-" turns the item into a separator.
		/// </summary>
		private string strText = "";
		/// <summary>
		/// When set, clicks on this item are handed to it instead of raising this item's own Click.
		/// </summary>
		private System.Windows.Forms.MenuItem baseItem = null;

		public MELLANOMenuItem()
		{
			base.OwnerDraw = true;
			// Mono sizes an owner-drawn item through OnMeasureItem only while a MeasureItem handler
			// is attached; every constructor comes through here.
			base.MeasureItem += delegate { };
		}
    /// <summary>
    /// The text is copied once here, so later changes to baseItem.Text are not shown; a null
    /// baseItem throws at that copy.
    /// </summary>
    public MELLANOMenuItem(ISNPMenuBase parent, System.Windows.Forms.MenuItem baseItem) : this()
    {
      this.baseItem = baseItem;
      menuParent = parent;
      base.OwnerDraw = true;
      strText = baseItem.Text;
    }
		public MELLANOMenuItem(ISNPMenuBase parent, string Text, System.Drawing.Image Img) : this()
		{
			menuParent = parent;
			base.OwnerDraw = true;
			strText = Text;
			// The cast throws InvalidCastException for an Image that is not a Bitmap; null passes
			// through and means no image.
			bmpImage = (System.Drawing.Bitmap)Img;
		}
		public MELLANOMenuItem(ISNPMenuBase parent, string Text, System.Drawing.Image Img, System.EventHandler e) : this()
		{
			menuParent = parent;
			base.OwnerDraw = true;
			strText = Text;
			bmpImage = (System.Drawing.Bitmap)Img;
			base.Click += e;
		}
		public MELLANOMenuItem(ISNPMenuBase parent, string Text, System.Drawing.Icon Ico) : this()
		{
			menuParent = parent;
			base.OwnerDraw = true;
			strText = Text;
			icoIcon = Ico;
		}
		public MELLANOMenuItem(ISNPMenuBase parent, string Text, System.Drawing.Icon Ico, System.EventHandler e) : this()
		{
			menuParent = parent;
			base.OwnerDraw = true;
			strText = Text;
			icoIcon = Ico;
			base.Click += e;
		}
		public MELLANOMenuItem(ISNPMenuBase parent, string Text, System.EventHandler e) : this()
		{
			menuParent = parent;
			base.OwnerDraw = true;
			strText = Text;
			base.Click += e;
		}
		public MELLANOMenuItem(ISNPMenuBase parent, string Text) : this()
		{
			menuParent = parent;
			base.OwnerDraw = true;
			strText = Text;
		}
		public MELLANOMenuItem(ISNPMenuBase parent, string Text, bool TopLevel) : this(parent, Text)
		{
			bTopLevel = TopLevel;
		}

    /// <summary>
    /// Hides MenuItem.Parent with the host menu; code holding a plain MenuItem reference still gets
    /// the base property.
    /// </summary>
    public ISNPMenuBase Parent
    {
      get { return menuParent; }
      set { menuParent = value; }
    }
    /// <summary>
    /// Hides MenuItem.Text and touches only strText, so the base Text is never set from here.
    /// </summary>
    public string Text
    {
      get { return strText; }
      set { strText = value; }
    }

    /// <summary>
    /// PerformClick raises the wrapped item's Click; this item's own Click handlers run only when
    /// no baseItem is set.
    /// </summary>
    protected override void OnClick(System.EventArgs e)
    {
      if (baseItem != null)
        baseItem.PerformClick();
      else
        base.OnClick (e);
    }
    protected override void OnMeasureItem(System.Windows.Forms.MeasureItemEventArgs e)
		{
			System.Drawing.SizeF sfSize;
			// Without a host font, a temporary Tahoma 8.5 font is used for measuring and disposed
			// at once.
			if(Parent == null || Parent.Font == null)
				using (System.Drawing.Font fonMeasure = new System.Drawing.Font("Tahoma", Convert.ToSingle(8.5)))
					sfSize = e.Graphics.MeasureString(strText, fonMeasure);
			else
				sfSize = e.Graphics.MeasureString(strText, Parent.Font);
			
			// Height 20 matches the gradient bitmap the hosts build in their constructors.
			e.ItemHeight = 20;
      
			// Separators are 3 pixels high and keep the width passed in. Example: text measuring
			// 60.4 pixels gives width 85 as a drop-down entry and 70 on the menu bar.
			if(strText == "-")
				e.ItemHeight = 3;
			else if(!bTopLevel)
				e.ItemWidth = Convert.ToInt32(sfSize.Width+25);
			else
				e.ItemWidth = Convert.ToInt32(sfSize.Width+10);

    }

		protected override void OnDrawItem(System.Windows.Forms.DrawItemEventArgs e)
		{
			Rectangle oBounds = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
			StringFormat oSFormat = new StringFormat();
			// Text is centred vertically and starts at the left, except on the menu bar where it
			// is centred both ways.
			oSFormat.LineAlignment = System.Drawing.StringAlignment.Center;
			oSFormat.Alignment = System.Drawing.StringAlignment.Near;

			if(strText == "-")
			{
				e.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
				// The width argument is Left+13, so with bounds starting at x = 0 the side strip
				// is 13 pixels wide.
				e.Graphics.FillRectangle(new System.Drawing.SolidBrush(Parent.SideColor), e.Bounds.Left, e.Bounds.Top, e.Bounds.Left+13, e.Bounds.Height);

				e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.DarkGray), oBounds.Left+15, oBounds.Top+1, oBounds.Width-2, oBounds.Top+1);
			}
			else if(bTopLevel)
			{
				oSFormat.Alignment = System.Drawing.StringAlignment.Center;
				// These tests look at single flags, so other flags (NoAccelerator, which is left out
				// when the keyboard cues are shown) make no difference.
				if((e.State & System.Windows.Forms.DrawItemState.Selected) != 0 | (e.State & System.Windows.Forms.DrawItemState.HotLight) != 0)
				{
					if((e.State & System.Windows.Forms.DrawItemState.Selected) != 0)
					{
						// Five strips shaded from ControlDark to Control, each ending one pixel
						// short of Right: one-pixel rows at Top+5 to Top+8 narrowing from 13 to 7
						// pixels, then a 5 by 10 block from Top+9.
						e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(e.Bounds.Right-6, e.Bounds.Top+9, 5, 10),
							System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDark),
							System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control),System.Drawing.Drawing2D.LinearGradientMode.Horizontal),
							new System.Drawing.Rectangle(e.Bounds.Right-6, e.Bounds.Top+9, 5, 10));
       
						e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(e.Bounds.Right-8, e.Bounds.Top+8, 7, 1),
							System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDark),
							System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control),System.Drawing.Drawing2D.LinearGradientMode.Horizontal),
							new System.Drawing.Rectangle(e.Bounds.Right-8, e.Bounds.Top+8, 7, 1));
       
						e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(e.Bounds.Right-10, e.Bounds.Top+7, 9, 1),
							System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDark),
							System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control),System.Drawing.Drawing2D.LinearGradientMode.Horizontal),
							new System.Drawing.Rectangle(e.Bounds.Right-10, e.Bounds.Top+7, 9, 1));
       
						e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(e.Bounds.Right-12, e.Bounds.Top+6, 11, 1),
							System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDark),
							System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control),System.Drawing.Drawing2D.LinearGradientMode.Horizontal),
							new System.Drawing.Rectangle(e.Bounds.Right-12, e.Bounds.Top+6, 11, 1));
       
						e.Graphics.FillRectangle(new System.Drawing.Drawing2D.LinearGradientBrush(new System.Drawing.Rectangle(e.Bounds.Right-14, e.Bounds.Top+5, 13, 1),
							System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDark),
							System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control),System.Drawing.Drawing2D.LinearGradientMode.Horizontal),
							new System.Drawing.Rectangle(e.Bounds.Right-14, e.Bounds.Top+5, 13, 1));

					}

					// Painted after the strips and stopping 6 pixels short of Right, so only their
					// columns from Right-6 onward stay visible.
					e.Graphics.FillRectangle(new System.Drawing.SolidBrush(Parent.EndColor), e.Bounds.Left, e.Bounds.Top, e.Bounds.Width-6, e.Bounds.Height);

					// A selected entry's outline reaches Top+Height, one row below its bounds,
					// while a hot-lit one stops at the last row inside.
					if((e.State & System.Windows.Forms.DrawItemState.Selected) != 0)
						e.Graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDark)), e.Bounds.Left, e.Bounds.Top, e.Bounds.Width-6, e.Bounds.Height);
					else
						e.Graphics.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlDark)), e.Bounds.Left, e.Bounds.Top, e.Bounds.Width-6, e.Bounds.Height-1);

					e.Graphics.DrawString(strText, Parent.Font, new System.Drawing.SolidBrush(Parent.FontColor), oBounds, oSFormat);
				}
				else
				{
					// Idle menu-bar entries take the host control's background, so Parent.Parent
					// must be non-null by now.
					e.Graphics.FillRectangle(new System.Drawing.SolidBrush(Parent.Parent.BackColor), oBounds);
					e.Graphics.DrawString(strText, Parent.Font, System.Drawing.Brushes.Black, oBounds, oSFormat);
				}
			}
			else
			{
				// Flag tests again; the checked branch draws the same as the selected branch, so no
				// check mark appears.
				if((e.State & (System.Windows.Forms.DrawItemState.Checked | System.Windows.Forms.DrawItemState.Selected)) == (System.Windows.Forms.DrawItemState.Checked | System.Windows.Forms.DrawItemState.Selected)) 
				{
          // The 500-pixel gradient is stretched to the item's width and height; at the usual
          // height of 20 only the width changes.
          e.Graphics.DrawImage(Parent.bmpActiveBackground, oBounds.Left, oBounds.Top, e.Bounds.Width, e.Bounds.Height);
					e.Graphics.DrawRectangle(System.Drawing.Pens.Silver, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width-1, e.Bounds.Height-1);
					e.Graphics.DrawString("       "+strText, Parent.Font, new System.Drawing.SolidBrush(Parent.FontColor), oBounds, oSFormat);
				}
				else if((e.State & System.Windows.Forms.DrawItemState.Selected) != 0)
				{
					e.Graphics.DrawImage(Parent.bmpActiveBackground, oBounds.Left, oBounds.Top, e.Bounds.Width, e.Bounds.Height);
					e.Graphics.DrawRectangle(System.Drawing.Pens.Silver, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width-1, e.Bounds.Height-1);
					e.Graphics.DrawString("       "+strText, Parent.Font, new System.Drawing.SolidBrush(Parent.FontColor), oBounds, oSFormat);
				}
				else
				{
					e.Graphics.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.White), oBounds.Left, oBounds.Top,  oBounds.Width, oBounds.Height);
					e.Graphics.FillRectangle(new System.Drawing.SolidBrush(Parent.SideColor), oBounds.Left, oBounds.Top,  oBounds.Left+13, oBounds.Height);

					e.Graphics.DrawString("       "+strText, Parent.Font, System.Drawing.Brushes.Black, oBounds, oSFormat);
				}
				// With neither image set, drawing ends here; a bitmap, when present, wins over an
				// icon.
				if(bmpImage == null & icoIcon == null)
					return;

				if(bmpImage == null)
					e.Graphics.DrawIcon(icoIcon, oBounds.Left+2, oBounds.Top+2);
				else
				{
					ImageAttributes imgAttribs = new ImageAttributes();
					// Pixels of exactly Fuchsia are left undrawn, acting as the transparent
					// colour.
					imgAttribs.SetColorKey(System.Drawing.Color.Fuchsia, System.Drawing.Color.Fuchsia);
					// Only the top-left 16 by 16 pixels of the bitmap are copied, unscaled, 2
					// pixels in from the corner; with height 20 that leaves 2 pixels below as
					// well.
					e.Graphics.DrawImage(bmpImage, new Rectangle(oBounds.Left+2, oBounds.Top+2, 16, 16), 0, 0, 16, 16, System.Drawing.GraphicsUnit.Pixel, imgAttribs);
				}
			}
		}
	}
}
