/*
 * A transparent panel hosting an InnerScrollerButton docked to fill it. Images passes straight
 * through to that button, and the Invoke methods raise this panel's own mouse and click events on
 * its behalf.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Controls
{
	public class ScrollerButton : Panel
	{
		private InnerScrollerButton button;

		/// <summary>
		/// The getter always reports Color.Empty and the setter ignores its value, so the
		/// background is always Transparent.
		/// </summary>
		public override Color BackColor
		{
			get
			{
				return Color.Empty;
			}
			set
			{
				base.BackColor = Color.Transparent;
			}
		}

		public Bitmap[] Images
		{
			get
			{
				return this.button.Images;
			}
			set
			{
				this.button.Images = value;
			}
		}

		public ScrollerButton()
		{
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.UserPaint, true);

			this.button = new InnerScrollerButton();
			this.button.Top = 0;
			this.button.Left = 0;
			this.button.Parent = this;
			this.button.Dock = DockStyle.Fill;
			this.button.Show();
		}

		public void InvokeMouseDown(MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}

		public void InvokeMouseUp(MouseEventArgs e)
		{
			this.OnMouseUp(e);
		}

		public void InvokeClick()
		{
			this.OnClick(new EventArgs());
		}
	}
}
