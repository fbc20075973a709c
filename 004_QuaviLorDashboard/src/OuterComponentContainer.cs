using System;
using System.Drawing;
using System.Windows.Forms;
using QuaviLor.Dashboard.Components;
using QuaviLor.Dashboard.Controls;
using QuaviLor.Dashboard.Themer;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// The scrolling middle of the sidebar: hosts the None container, which is moved up and down
	/// by the scroller buttons and the mouse wheel when it is taller than this control.
	/// </summary>
	public class OuterComponentContainer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Pixels moved by one scroller click or one wheel notch.
		/// </summary>
		private const int nScrollStep = 20;

		private ComponentContainer ccInner;
		private ScrollerButton sbUp = new ScrollerButton();
		private ScrollerButton sbDown = new ScrollerButton();

		public OuterComponentContainer(ComponentContainer ccNone)
		{
			ccInner = ccNone;
			ccInner.Location = new Point(0, 0);
			ccInner.ComponentSetChanged += new ComponentContainer.ComponentSetChangedHandler(CheckControlHeight);
			ccInner.ScrollWheel += new ComponentContainer.ScrollWheelHandler(ccInner_ScrollWheel);

			sbUp.Height = 19;
			sbDown.Height = 19;
			sbUp.Click += new EventHandler(sbUp_Click);
			sbDown.Click += new EventHandler(sbDown_Click);

			this.Controls.Add(ccInner);
			this.Controls.Add(sbUp);
			this.Controls.Add(sbDown);
		}

		/// <summary>
		/// The inner container is loaded (and has read the theme) by now.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ThemeButtons();
			CheckControlHeight();
		}

		/// <summary>
		/// Applies a theme to the inner container (which saves it) and to the scroller buttons.
		/// </summary>
		public void ChangeTheme(string strTheme)
		{
			ccInner.ChangeTheme(strTheme);
			ThemeButtons();
		}

		private void ThemeButtons()
		{
			ThemeClass tc = ccInner.CurrentTheme;
			sbUp.Images = new Bitmap[] { tc.V2ScrollButtonUp, tc.V2ScrollButtonUpHighlight, tc.V2ScrollButtonUpDown };
			sbDown.Images = new Bitmap[] { tc.V2ScrollButtonDown, tc.V2ScrollButtonDownHighlight, tc.V2ScrollButtonDownDown };
			this.BackgroundImage = tc.V2MainBackground;
		}

		/// <summary>
		/// Keeps the inner container as wide as this control and scrolled within range, and shows
		/// each scroller button only while there is more to see in its direction.
		/// </summary>
		public void CheckControlHeight()
		{
			ccInner.Width = this.Width;
			ScrollBy(0);
			sbUp.SetBounds(0, 0, this.Width, 19);
			sbDown.SetBounds(0, this.Height - 19, this.Width, 19);
			sbUp.Visible = ccInner.Top < 0;
			sbDown.Visible = ccInner.Top + ccInner.Height > this.Height;
			sbUp.BringToFront();
			sbDown.BringToFront();
		}

		/// <summary>
		/// Moves the inner container down by nPixels (up when negative), no further than its ends.
		/// </summary>
		private void ScrollBy(int nPixels)
		{
			int nTop = Math.Max(Math.Min(0, this.Height - ccInner.Height), Math.Min(0, ccInner.Top + nPixels));
			if (nTop != ccInner.Top)
				ccInner.Top = nTop;
		}

		private void sbUp_Click(object sender, EventArgs e)
		{
			ScrollBy(nScrollStep);
			CheckControlHeight();
		}

		private void sbDown_Click(object sender, EventArgs e)
		{
			ScrollBy(-nScrollStep);
			CheckControlHeight();
		}

		private void ccInner_ScrollWheel(int nDelta)
		{
			ScrollBy(nDelta / 120 * nScrollStep);
			CheckControlHeight();
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			CheckControlHeight();
		}

		/// <summary>
		/// Moves a component from the None group to the Top or Bottom container (the sibling
		/// named strLocation) and records the move in prefs.xml.
		/// </summary>
		public void PinComponent(object objComponent, string strLocation)
		{
			((ComponentContainer)this.Parent.Controls[strLocation]).AddComponent(objComponent, true);
			MainForm.SaveFeatureGroup(((IComponentInterface)objComponent).MyFeature, "None", strLocation);
			CheckControlHeight();
		}

		public void RegisterWindowsMessageNotification(int MessageNumber)
		{
			((MainForm)this.Parent).RegisterWindowsMessageNotification(MessageNumber);
		}
	}
}
