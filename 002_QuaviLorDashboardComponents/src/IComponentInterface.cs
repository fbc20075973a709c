using System;
using System.Drawing;
using System.Windows.Forms;


namespace QuaviLor.Dashboard.Components
{
	/// <summary>
	/// Standard interface for a Dashboard component.
	/// </summary>
	public interface IComponentInterface
	{
		/// <summary>
		///  Returns the parent to this control, which is a panel in the main dashboard form.
		/// </summary>
		Control Parent { get; set; }

		/// <summary>
		/// Returns <b>true</b> if shutdown has been called for this component.
		/// </summary>
		bool Closed { get; set; }

		/// <summary>
		/// Tells the component to not call the main form functions.
		/// </summary>
		bool SuppressContainerCalls { set; }

		/// <summary>
		/// Tells the component that the Designer is active, so anything that would hang the component does not do so.
		/// </summary>
		bool IsDesigning { set; }

		/// <summary>
		/// Tells the component that we allow pinning (if set to false, on "Unpin" the Component is automatically removed).
		/// </summary>
		bool AllowPinning { set; }

		/// <summary>
		/// Tells if we are being dragged around the screen.
		/// </summary>
		bool BeingDragged { get; }

		/// <summary>
		/// Settable by the host, so a component must read it at move time rather than cache it at
		/// load.
		/// </summary>
		bool CanMove { get; set; }

		/// <summary>
		/// The Window handle for this object.
		/// </summary>
		IntPtr Handle {get;}

		/// <summary>
		/// Top property of the windows object.
		/// </summary>
		int Top { get; set;}
	
		/// <summary>
		/// Left property of the windows object.
		/// </summary>
		int Left {get; set;}

		/// <summary>
		/// Height property of the windows object.
		/// </summary>
		int Height {get; set;}

		/// <summary>
		/// Width property of the window object.
		/// </summary>
		int Width {get; set;}

		/// <summary>
		/// Object Tag property, which is used for this program to differentiate multiple instances.
		/// </summary>
		int Tag {get;set;}

		/// <summary>
		/// Used to assign a window's last height, for purposes of minimize/maximize
		/// </summary>
		int LastHeight { get; set;}

		/// <summary>
		/// Sets / returns the component's color for window text.
		/// </summary>
		System.Drawing.Color ComponentTextColor { get; set;}

		/// <summary>
		/// Gets / sets the component title bar color.
		/// </summary>
		Color ComponentTitleColor {get; set;}

		/// <summary>
		///  Gets / sets the component's text highlight color.
		/// </summary>
		System.Drawing.Color ComponentTextHighlight { get; set;}

		/// <summary>
		/// Sets / gathers the component's font for purposes of rendering text.
		/// </summary>
		System.Drawing.Font ComponentFont { get; set;}

		/// <summary>
		/// Sets/ gets the component's title (for display in the title bar of the dashboard)
		/// </summary>
		string ComponentTitle { get; set;}
	
		/// <summary>
		/// Tells the component where the applications' Browser component is located on the host machine.
		/// </summary>
		string BrowserLocation{get;set;}

		/// <summary>
		/// Tells the component which side of the screen the Dashboard is on.
		/// </summary>
		string ScreenSide { get;set;}

		/// <summary>
		/// Assigns the location of the pin button (Top/Bottom)
		/// </summary>
		string PinLocation { set; }

		/// <summary>
		/// Gets a reference to the component's Feature entry in the Components Dialog.
		/// </summary>
		InstalledFeature MyFeature { get; set;}

		/// <summary>
		/// Tells the component to create it's' context menu.
		/// </summary>
		void CreateComponentMenu();

		/// <summary>
		///  Tells the component that we are closing.
		/// </summary>
		void ClosingComponent();

		/// <summary>
		/// Called by the Dashboard to tell the loaded component that all of its' basic configuraton elements have been  loaded, including the container and prefs button, as well as PictureBox.
		/// </summary>
		void InitializeControl();

		/// <summary>
		///  Called by the Dashboard when the Components Dashboard finishes loading the component for the first time.  This is used to start long-running tasks. 
		/// </summary>
		void ComponentInstalled();

		/// <summary>
		/// Tells the component to show the component's preferences dialog.
		/// </summary>
		void ShowPreferences();

		/// <summary>
		/// Tells the component that the Dashboard is switching sides and the Component should do the same.
		/// </summary>
		void SwitchingSide();

		/// <summary>
		/// Tells the component to suspend background processing due to the hosting Windows form being hidden.
		/// </summary>
		void SuspendComponent();

		/// <summary>
		/// Tells the component to resume background processing due to the hosting Windows form restored/made visible.
		/// </summary>
		void ResumeComponent();

		/// <summary>
		/// Tells the component to do whatever is needed to correctly sync up all artwork and visual elements.
		/// </summary>
		void CheckThemeElements();

		/// <summary>
		/// Called without a tag; the component reports back through
		/// IMainForm.ComponentMinimized(Tag) so the host can redraw the stack.
		/// </summary>
		void ComponentMinimized();

		/// <summary>
		/// Paired with ComponentMinimized; the host's redraw treats both the same, so only the
		/// resulting Height matters to it.
		/// </summary>
		void ComponentMaximized();

		/// <summary>
		///  Renders the component visible on screen
		/// </summary>
		void Show();

		/// <summary>
		/// Hides the component from view
		/// </summary>
		void Hide();

		/// <summary>
		///  Releases the component's resources
		/// </summary>
		void Dispose();

		/// <summary>
		///  Tells the component's display control to redraw.
		/// </summary>
		void Invalidate();

		/// <summary>
		/// Draws the drag location on the dashboard 
		/// </summary>
		/// <param name="nPosition">The horizontal line to draw on</param>
		void DrawDragLocation(int nPosition);

		/// <summary>
		/// Tells the component drag hotspot control to clear itself of any drag-locations.  
		/// </summary>
		void ClearDragLocation();

		/// <summary>
		/// Calls the dashboard to display the large Component.
		/// </summary>
		void FullComponentShowing();

		/// <summary>
		///  Calls the dashboard to hide the large Component.
		/// </summary>
		void FullComponentHiding();

		/// <summary>
		/// Tells the component to merge it's older context menu with the full dashboard menu.
		/// </summary>
		void MergeOldMenu();

		/// <summary>
		/// Sends a message to the host component and runs it's' ReceiveMessage
		/// </summary>
		/// <param name="ComponentClass">Name to use to identify this component.</param>
		/// <param name="message">The message that is to be sent.</param>
		/// <returns>The result of the send.</returns>
		ComponentMessageResult ReceiveMessage(string ComponentClass, ComponentMessage message);

		/// <summary>
		/// Sets the Bitmap graphic for the main component background
		/// </summary>
		Bitmap V2BmpMainBackground { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the component background
		/// </summary>
		Bitmap V2BmpComponentBackground { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the component title bar background
		/// </summary>
		Bitmap V2BmpComponentTitleBar { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "minimize" button
		/// </summary>
		Bitmap V2BmpMinimizeButton { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "maximize" button
		/// </summary>
		Bitmap V2BmpMaximizeButton { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "minimize" button down state
		/// </summary>
		Bitmap V2BmpMinimizeButtonDown { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "maximize" button down state
		/// </summary>
		Bitmap V2BmpMaximizeButtonDown { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "minimize" button highlight state
		/// </summary>
		Bitmap V2BmpMinimizeButtonHighlight { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "maximize" button highlight state
		/// </summary>
		Bitmap V2BmpMaximizeButtonHighlight { set; }
	}
}
