using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;

using QuaviLor.Dashboard.Components.Attributes;
using QuaviLor.Dashboard.Components.Controls;
using QuaviLor.Dashboard.UI.Controls.Menus;

namespace QuaviLor.Dashboard.Components
{
	/// <summary>
	/// Base of every Dashboard component: a themed panel with a 19-pixel title bar, a
	/// minimise/restore button and a title-bar menu. It talks to its container through IMainForm
	/// on its Parent.
	/// </summary>
	public class ComponentControl : System.Windows.Forms.UserControl, IComponentInterface
	{
		#region Declarations

		/// <summary>
		/// Height of the title bar; a component of exactly this height is minimised.
		/// </summary>
		private const int nTitleHeight = 19;

		protected Bitmap v2bmpComponentBackground = null;
		protected Color v2colTextColor = Color.Black;
		protected Color v2colTitleColor = Color.White;
		protected Font v2fonComponentFont = null;
		/// <summary>
		/// The plain title-bar menu built by CreateComponentMenu; component items come before the
		/// standard ones.
		/// </summary>
		protected ContextMenu thisComponentMenu = null;
		/// <summary>
		/// True between SuspendComponent and ResumeComponent.
		/// </summary>
		protected bool bSuspend = false;

		private Bitmap v2bmpMainBackground = null;
		private Bitmap v2bmpComponentTitleBar = null;
		private Bitmap v2bmpMinimizeButton = null;
		private Bitmap v2bmpMaximizeButton = null;
		private Bitmap v2bmpMinimizeButtonDown = null;
		private Bitmap v2bmpMaximizeButtonDown = null;
		private Bitmap v2bmpMinimizeButtonHighlight = null;
		private Bitmap v2bmpMaximizeButtonHighlight = null;
		private Color v2colTextHighlight = Color.Navy;

		private ComponentButton minMaxButton;
		private MELLANOContextMenu mcmTitleMenu = null;
		/// <summary>
		/// Items added through AddContextMenuItem, kept so CreateComponentMenu can add them again.
		/// </summary>
		private StringCollection slMenuText = new StringCollection();
		private ArrayList alMenuHandlers = new ArrayList();
		/// <summary>
		/// How many standard items end thisComponentMenu.
		/// </summary>
		private int nStandardItems = 0;

		private bool bClosed = false;
		private bool bSuppressContainerCalls = false;
		private bool bIsDesigning = false;
		private bool bAllowPinning = true;
		private bool bBeingDragged = false;
		private bool bCanMove = true;
		private bool bMouseDown = false;
		private Point pMouseDown = Point.Empty;
		/// <summary>
		/// -1 for no drop mark, 0 for the top edge, 1 for the bottom edge.
		/// </summary>
		private int nDragLocation = -1;
		private int nTag = 0;
		private int nLastHeight = 0;
		private string strComponentTitle = "";
		private string strBrowserLocation = "";
		private string strScreenSide = "Right";
		private string strPinLocation = "None";
		private InstalledFeature ifMyFeature = null;

		#endregion

		#region Constructor

		public ComponentControl()
		{
			// No DoubleBuffer: under Mono a double-buffered control shrunk to its title bar stops
			// showing what it paints.
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);

			minMaxButton = new ComponentButton();
			minMaxButton.Size = new Size(13, 13);
			minMaxButton.Location = new Point(this.Width - 16, 3);
			minMaxButton.Click += new EventHandler(minMaxButton_Click);
			this.Controls.Add(minMaxButton);
		}

		#endregion

		#region IComponentInterface properties

		public bool Closed
		{
			get { return bClosed; }
			set { bClosed = value; }
		}

		public bool SuppressContainerCalls
		{
			set { bSuppressContainerCalls = value; }
		}

		public bool IsDesigning
		{
			set { bIsDesigning = value; }
		}

		public bool AllowPinning
		{
			set { bAllowPinning = value; }
		}

		public bool BeingDragged
		{
			get { return bBeingDragged; }
		}

		public bool CanMove
		{
			get { return bCanMove; }
			set { bCanMove = value; }
		}

		/// <summary>
		/// Hides Control.Tag: the container tells its components apart by this number.
		/// </summary>
		public new int Tag
		{
			get { return nTag; }
			set { nTag = value; }
		}

		public int LastHeight
		{
			get { return nLastHeight; }
			set { nLastHeight = value; }
		}

		public Color ComponentTextColor
		{
			get { return v2colTextColor; }
			set { v2colTextColor = value; }
		}

		public Color ComponentTitleColor
		{
			get { return v2colTitleColor; }
			set { v2colTitleColor = value; }
		}

		public Color ComponentTextHighlight
		{
			get { return v2colTextHighlight; }
			set { v2colTextHighlight = value; }
		}

		public Font ComponentFont
		{
			get { return v2fonComponentFont; }
			set { v2fonComponentFont = value; }
		}

		public string ComponentTitle
		{
			get { return strComponentTitle; }
			set
			{
				strComponentTitle = value;
				Invalidate(new Rectangle(0, 0, Width, nTitleHeight));
			}
		}

		public string BrowserLocation
		{
			get { return strBrowserLocation; }
			set { strBrowserLocation = value; }
		}

		public string ScreenSide
		{
			get { return strScreenSide; }
			set { strScreenSide = value; }
		}

		/// <summary>
		/// Once the menu exists, a new location rebuilds it so the pin items match.
		/// </summary>
		public string PinLocation
		{
			set
			{
				strPinLocation = value;
				if (thisComponentMenu != null)
				{
					CreateComponentMenu();
					MergeOldMenu();
				}
			}
		}

		public InstalledFeature MyFeature
		{
			get { return ifMyFeature; }
			set { ifMyFeature = value; }
		}

		public Bitmap V2BmpMainBackground
		{
			set { v2bmpMainBackground = value; }
		}

		public Bitmap V2BmpComponentBackground
		{
			set { v2bmpComponentBackground = value; }
		}

		public Bitmap V2BmpComponentTitleBar
		{
			set { v2bmpComponentTitleBar = value; }
		}

		public Bitmap V2BmpMinimizeButton
		{
			set { v2bmpMinimizeButton = value; }
		}

		public Bitmap V2BmpMaximizeButton
		{
			set { v2bmpMaximizeButton = value; }
		}

		public Bitmap V2BmpMinimizeButtonDown
		{
			set { v2bmpMinimizeButtonDown = value; }
		}

		public Bitmap V2BmpMaximizeButtonDown
		{
			set { v2bmpMaximizeButtonDown = value; }
		}

		public Bitmap V2BmpMinimizeButtonHighlight
		{
			set { v2bmpMinimizeButtonHighlight = value; }
		}

		public Bitmap V2BmpMaximizeButtonHighlight
		{
			set { v2bmpMaximizeButtonHighlight = value; }
		}

		#endregion

		#region IComponentInterface methods

		/// <summary>
		/// Builds the plain title-bar menu: the component's own items, then Preferences (with
		/// [HasPrefs]), Remove and the pin items.
		/// </summary>
		public virtual void CreateComponentMenu()
		{
			thisComponentMenu = new ContextMenu();
			for (int i = 0; i < slMenuText.Count; i++)
				thisComponentMenu.MenuItems.Add(new MenuItem(slMenuText[i], (EventHandler)alMenuHandlers[i]));

			int nComponentItems = thisComponentMenu.MenuItems.Count;
			if (Attribute.IsDefined(GetType(), typeof(HasPrefsAttribute)))
				thisComponentMenu.MenuItems.Add(new MenuItem("Preferences", new EventHandler(menuPreferences_Click)));
			thisComponentMenu.MenuItems.Add(new MenuItem("Remove", new EventHandler(menuRemove_Click)));
			if (strPinLocation == "None")
			{
				thisComponentMenu.MenuItems.Add(new MenuItem("Pin to Top", new EventHandler(menuPinTop_Click)));
				thisComponentMenu.MenuItems.Add(new MenuItem("Pin to Bottom", new EventHandler(menuPinBottom_Click)));
			}
			else
			{
				thisComponentMenu.MenuItems.Add(new MenuItem("Unpin", new EventHandler(menuUnpin_Click)));
			}
			nStandardItems = thisComponentMenu.MenuItems.Count - nComponentItems;
		}

		/// <summary>
		/// Shows thisComponentMenu as owner-drawn items coloured from the theme, as this control's
		/// right-click menu (without one, the click would open the main window's menu).
		/// </summary>
		public void MergeOldMenu()
		{
			if (thisComponentMenu == null)
				return;
			Color colContext = v2colTextHighlight;
			if (v2bmpComponentBackground != null)
				colContext = v2bmpComponentBackground.GetPixel(v2bmpComponentBackground.Width / 2, 0);
			mcmTitleMenu = new MELLANOContextMenu(this, colContext, SystemColors.ControlLightLight, colContext, v2colTextColor, v2fonComponentFont);
			foreach (MenuItem miItem in thisComponentMenu.MenuItems)
				mcmTitleMenu.MenuItems.Add(new MELLANOMenuItem(mcmTitleMenu, miItem));
			this.ContextMenu = mcmTitleMenu;
		}

		public virtual void ClosingComponent()
		{
		}

		public virtual void InitializeControl()
		{
		}

		public virtual void ComponentInstalled()
		{
		}

		public virtual void ShowPreferences()
		{
		}

		public virtual void SwitchingSide()
		{
		}

		public virtual void SuspendComponent()
		{
			bSuspend = true;
		}

		public virtual void ResumeComponent()
		{
			bSuspend = false;
		}

		/// <summary>
		/// Puts the theme's minimise or maximise images on the button and repaints.
		/// </summary>
		public virtual void CheckThemeElements()
		{
			SetButtonImages();
			Invalidate();
		}

		/// <summary>
		/// Shrinks to the title bar and reports it to the container.
		/// </summary>
		public virtual void ComponentMinimized()
		{
			if (Height != nTitleHeight && Height > 0)
				nLastHeight = Height;
			Height = nTitleHeight;
			if (ifMyFeature != null)
				ifMyFeature.Minimized = true;
			SetButtonImages();
			IMainForm mfContainer = GetContainer();
			if (mfContainer != null)
			{
				mfContainer.ComponentMinimized(Tag);
				mfContainer.ComponentResize(Tag);
			}
		}

		/// <summary>
		/// Restores LastHeight and reports it to the container.
		/// </summary>
		public virtual void ComponentMaximized()
		{
			if (nLastHeight > nTitleHeight)
				Height = nLastHeight;
			if (ifMyFeature != null)
				ifMyFeature.Minimized = false;
			SetButtonImages();
			IMainForm mfContainer = GetContainer();
			if (mfContainer != null)
			{
				mfContainer.ComponentMaximized(Tag);
				mfContainer.ComponentResize(Tag);
			}
		}

		public void DrawDragLocation(int nPosition)
		{
			if (bBeingDragged || nDragLocation == nPosition)
				return;
			nDragLocation = nPosition;
			Invalidate();
		}

		public void ClearDragLocation()
		{
			if (nDragLocation == -1)
				return;
			nDragLocation = -1;
			Invalidate();
		}

		public virtual void FullComponentShowing()
		{
		}

		public virtual void FullComponentHiding()
		{
		}

		public virtual ComponentMessageResult ReceiveMessage(string ComponentClass, ComponentMessage message)
		{
			return ComponentMessageResult.NotAcceptedUnknownMessage;
		}

		#endregion

		#region Methods for components

		/// <summary>
		/// Adds an item above the standard title-bar items, after those added before it.
		/// </summary>
		protected void AddContextMenuItem(string strText, EventHandler ehClick)
		{
			slMenuText.Add(strText);
			alMenuHandlers.Add(ehClick);
			if (thisComponentMenu == null)
				return;
			thisComponentMenu.MenuItems.Add(thisComponentMenu.MenuItems.Count - nStandardItems, new MenuItem(strText, ehClick));
			if (mcmTitleMenu != null)
				MergeOldMenu();
		}

		/// <summary>
		/// Grows or shrinks to nHeight in a few steps. A minimised component only keeps the height
		/// for its restore.
		/// </summary>
		protected void ResizeComponentTo(int nHeight)
		{
			nLastHeight = nHeight;
			if (Height == nTitleHeight)
				return;
			int nStart = Height;
			for (int i = 1; i <= 4; i++)
			{
				Height = nStart + (nHeight - nStart) * i / 4;
				TellContainerResized();
				if (Parent != null)
					Parent.Update();
				System.Threading.Thread.Sleep(15);
			}
		}

		/// <summary>
		/// Sets the height at once. A minimised component only keeps the height for its restore.
		/// </summary>
		protected void ResizeComponentToNoAnim(int nHeight)
		{
			nLastHeight = nHeight;
			if (Height == nTitleHeight)
				return;
			Height = nHeight;
			TellContainerResized();
		}

		/// <summary>
		/// A screen point for a nWidth x nHeight form beside the sidebar, on the side away from
		/// the screen edge, level with this component.
		/// </summary>
		protected Point CalculateFormLocation(int nWidth, int nHeight)
		{
			Form frmSidebar = FindForm();
			Rectangle rSidebar = frmSidebar != null ? frmSidebar.Bounds : RectangleToScreen(ClientRectangle);
			int nX = strScreenSide == "Right" ? rSidebar.Left - nWidth : rSidebar.Right;
			Rectangle rScreen = Screen.FromControl(this).WorkingArea;
			int nY = Math.Max(rScreen.Top, Math.Min(PointToScreen(Point.Empty).Y, rScreen.Bottom - nHeight));
			return new Point(nX, nY);
		}

		protected void HaltAutoHide()
		{
			IMainForm mfContainer = GetContainer();
			if (mfContainer != null)
				mfContainer.HaltAutoHide();
		}

		protected void ResumeAutoHide()
		{
			IMainForm mfContainer = GetContainer();
			if (mfContainer != null)
				mfContainer.ResumeAutoHide();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// The container, or null when container calls are suppressed or the parent is not one.
		/// </summary>
		private IMainForm GetContainer()
		{
			if (bSuppressContainerCalls)
				return null;
			return Parent as IMainForm;
		}

		private void TellContainerResized()
		{
			IMainForm mfContainer = GetContainer();
			if (mfContainer != null)
				mfContainer.ComponentResize(Tag);
		}

		/// <summary>
		/// Minimise images while open, maximise images while minimised; skipped until the theme
		/// has given all three.
		/// </summary>
		private void SetButtonImages()
		{
			Bitmap[] bmpImages;
			if (Height == nTitleHeight)
				bmpImages = new Bitmap[3] { v2bmpMaximizeButton, v2bmpMaximizeButtonHighlight, v2bmpMaximizeButtonDown };
			else
				bmpImages = new Bitmap[3] { v2bmpMinimizeButton, v2bmpMinimizeButtonHighlight, v2bmpMinimizeButtonDown };
			if (bmpImages[0] != null && bmpImages[1] != null && bmpImages[2] != null)
				minMaxButton.Images = bmpImages;
		}

		private void minMaxButton_Click(object sender, EventArgs e)
		{
			if (Height == nTitleHeight)
				ComponentMaximized();
			else
				ComponentMinimized();
		}

		private void menuPreferences_Click(object sender, EventArgs e)
		{
			ShowPreferences();
		}

		private void menuRemove_Click(object sender, EventArgs e)
		{
			IMainForm mfContainer = GetContainer();
			if (mfContainer != null)
				mfContainer.RemoveSingleComponent(Tag);
		}

		private void menuPinTop_Click(object sender, EventArgs e)
		{
			IMainForm mfContainer = GetContainer();
			if (mfContainer != null)
				mfContainer.PinComponent(this, "Top");
		}

		private void menuPinBottom_Click(object sender, EventArgs e)
		{
			IMainForm mfContainer = GetContainer();
			if (mfContainer != null)
				mfContainer.PinComponent(this, "Bottom");
		}

		/// <summary>
		/// Where pinning is not allowed, Unpin removes the component.
		/// </summary>
		private void menuUnpin_Click(object sender, EventArgs e)
		{
			IMainForm mfContainer = GetContainer();
			if (mfContainer == null)
				return;
			if (bAllowPinning)
				mfContainer.UnpinComponent(this);
			else
				mfContainer.RemoveSingleComponent(Tag);
		}

		#endregion

		#region Painting and mouse

		/// <summary>
		/// The component background tiled down from the title bar, stretched to the width, and
		/// the title bar over the top 19 pixels.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			if (v2bmpComponentBackground != null)
			{
				for (int i = nTitleHeight; i < Height; i += v2bmpComponentBackground.Height)
					e.Graphics.DrawImage(v2bmpComponentBackground, 0, i, Width, v2bmpComponentBackground.Height);
			}
			if (v2bmpComponentTitleBar != null)
				e.Graphics.DrawImage(v2bmpComponentTitleBar, 0, 0, Width, nTitleHeight);
		}

		/// <summary>
		/// The title in the title colour and font, and the drop mark while a drag is over us.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			if (v2fonComponentFont != null && strComponentTitle != null)
			{
				RectangleF rfTitle = new RectangleF(4, 0, Width - 24, nTitleHeight);
				StringFormat sfTitle = new StringFormat();
				sfTitle.LineAlignment = StringAlignment.Center;
				sfTitle.Trimming = StringTrimming.EllipsisCharacter;
				sfTitle.FormatFlags = StringFormatFlags.NoWrap;
				e.Graphics.DrawString(strComponentTitle, v2fonComponentFont, new SolidBrush(v2colTitleColor), rfTitle, sfTitle);
			}
			if (nDragLocation == 0)
				e.Graphics.FillRectangle(new SolidBrush(v2colTextHighlight), 0, 0, Width, 3);
			else if (nDragLocation == 1)
				e.Graphics.FillRectangle(new SolidBrush(v2colTextHighlight), 0, Height - 3, Width, 3);
			base.OnPaint(e);
		}

		/// <summary>
		/// Keeps the title-bar button at the right end, whatever size a subclass sets.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			minMaxButton.Left = this.Width - 16;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button == MouseButtons.Left && e.Y < nTitleHeight)
			{
				bMouseDown = true;
				pMouseDown = new Point(e.X, e.Y);
			}
		}

		/// <summary>
		/// Past a 3-pixel threshold a title-bar press becomes a drag: the component follows the
		/// mouse and the container marks the drop place.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!bMouseDown)
				return;
			IMainForm mfContainer = GetContainer();
			if (mfContainer == null)
				return;
			if (!bBeingDragged)
			{
				if (!bCanMove || (Math.Abs(e.X - pMouseDown.X) <= 3 && Math.Abs(e.Y - pMouseDown.Y) <= 3))
					return;
				bBeingDragged = true;
				SendToBack();
				mfContainer.ComponentDragging(Tag);
			}
			Top = Parent.PointToClient(Cursor.Position).Y - pMouseDown.Y;
			mfContainer.ComponentDragCheck(PointToScreen(new Point(e.X, e.Y)));
		}

		/// <summary>
		/// Ends a drag at the mouse.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			bMouseDown = false;
			if (bBeingDragged)
			{
				bBeingDragged = false;
				Point pScreen = PointToScreen(new Point(e.X, e.Y));
				IMainForm mfContainer = GetContainer();
				if (mfContainer != null)
					mfContainer.ComponentStoppedMoving(Tag.ToString(), pScreen.X, pScreen.Y);
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			IMainForm mfContainer = GetContainer();
			if (mfContainer != null)
				mfContainer.ScrollWheelMoved(e.Delta);
		}

		#endregion
	}
}
