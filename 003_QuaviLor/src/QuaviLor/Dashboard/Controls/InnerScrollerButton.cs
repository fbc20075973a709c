/*
 * A borderless image button that fills a ScrollerButton. It paints one of three bitmaps for the
 * normal, hover and pressed states, with fuchsia keyed out as transparent. It also forwards mouse
 * down, mouse up and click to its parent, so handlers attached to the ScrollerButton receive them.
 * The parent must be a ScrollerButton, or the casts in the mouse handlers throw.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Controls
{
	internal class InnerScrollerButton : Control
	{
		/// <summary>
		/// The getter returns a new array in the order normal, hover, down. The setter needs at
		/// least three non-null bitmaps, ignores any beyond the third, and otherwise throws
		/// DashboardThemeException.
		/// </summary>
		public Bitmap[] Images
		{
			get
			{
				Bitmap[] bmp = new Bitmap[3];
				bmp[0] = bmpNormalImage;
				bmp[1] = bmpHoverImage;
				bmp[2] = bmpDownImage;
				return bmp;
			}
			set
			{
				if (value == null) throw new DashboardThemeException("No images were passed to the ScrollButton");
				if (value.Length < 3) throw new DashboardThemeException("Not enough images were passed to the ScrollButton");
				if (value[0] == null || value[1] == null || value[2] == null) throw new DashboardThemeException("A null image was passed to the ScrollButton");

				bmpNormalImage = value[0];
				bmpHoverImage = value[1];
				bmpDownImage = value[2];

				Invalidate();
			}
		}

		private Bitmap bmpNormalImage;
		private Bitmap bmpHoverImage;
		private Bitmap bmpDownImage;

		private bool bMouseOver = false;
		private bool bMouseDown = false;

		public InnerScrollerButton()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			ImageAttributes Attr = new ImageAttributes();
			Attr.SetColorKey(Color.Fuchsia, Color.Fuchsia);

			// If the normal image is null, just exit
			if (this.bmpNormalImage == null) return; 

			// The chosen image is drawn centred using integer division: a 16x10 image in a 20x20
			// control goes at (10-8, 10-5) = (2, 5), and a larger image gets negative offsets and
			// is clipped.
			Bitmap bmpDrawingImage = this.bmpNormalImage;

			// Pressed takes priority over hover, so the down image stays while the button is held
			// with the pointer over it.
			if (this.bMouseDown)
				bmpDrawingImage = this.bmpDownImage;
			else if (this.bMouseOver)
				bmpDrawingImage = this.bmpHoverImage;

			// Draw the current image centred
			e.Graphics.DrawImage(
				bmpDrawingImage, 
				new Rectangle(
					this.Width / 2 - bmpDrawingImage.Width / 2,
					this.Height / 2 - bmpDrawingImage.Height / 2,
					bmpDrawingImage.Width,
					bmpDrawingImage.Height
				),
				0,
				0,
				bmpDrawingImage.Width,
				bmpDrawingImage.Height,
				GraphicsUnit.Pixel,
				Attr
			);
			Attr.Dispose();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			this.bMouseOver = true;
			base.OnMouseEnter (e);
			this.Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			this.bMouseOver = false;
			base.OnMouseLeave (e);
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.bMouseDown = true;
			base.OnMouseDown (e);
			((ScrollerButton)this.Parent).InvokeMouseDown(e);
			this.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.bMouseDown = false;
			base.OnMouseUp (e);
			((ScrollerButton)this.Parent).InvokeMouseUp(e);
			this.Invalidate();
		}

		/// <summary>
		/// Raises Click on the parent instead of calling base.OnClick, so this inner control's own
		/// Click event is not raised.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
			((ScrollerButton)this.Parent).InvokeClick();
		}
	}
}
