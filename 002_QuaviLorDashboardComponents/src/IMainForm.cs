using System;
using System.Drawing;


namespace QuaviLor.Dashboard.Components
{
	/// <summary>
	/// Interface used by Components to talk to the host container
	/// </summary>
	public interface IMainForm
	{
		/// <summary>
		/// Tells the host container that the specified Component wishes to be resized.
		/// </summary>
		/// <param name="nComponent">Tag that identifies the component that needs resized.</param>
		void ComponentResize(int nComponent);
		
		/// <summary>
		/// Tells the host container that the specified Component wishes to have the Preferences button called.
		/// </summary>
		/// <param name="nComponent">Tag that identifies the component to display preferences for.</param>
		void ComponentPrefs(int nComponent);

		/// <summary>
		/// Removes a Component entirely.
		/// </summary>
		/// <param name="Tag">The identification tag to remove from memory and from the dashboard display.</param>
		void RemoveSingleComponent(int Tag);

		/// <summary>
		/// A Component has stopped dragging; redraw all of them to fix ordering.
		/// </summary>
		/// <param name="MyTag">Unique identification of the moving component.</param>
		/// <param name="ComponentTag">Unique ID of the Component that the drag ended over.</param>
		/// <param name="nTop">The offset of the destination component that the drag ended on.</param>
		void ComponentDragged(int MyTag, int ComponentTag, int nTop);

		/// <summary>
		/// Tells the dashboard that we are changing themes.
		/// </summary>
		void ChangeTheme();

		/// <summary>
		/// called from a Component when it wishes for the dashboard to toggle sides.
		/// </summary>
		/// <param name="ScreenSide">The side that the component wishes to renavigate to.</param>
		void SwitchSide(string ScreenSide);

		/// <summary>
		/// called when the Context Menu on a Component's title bar wishes to restore our window from auto-hidden mode.
		/// </summary>
		void RestoreWindow();

		/// <summary>
		/// called from a Component when it needs to relay a message to another component.
		/// </summary>
		/// <param name="nSender">Message Sender's tag</param>
		/// <param name="nTag">Message Recipient's tag</param>
		/// <param name="message">Message to be sent</param>
		/// <returns>Whether or not the message was received.  If rejected, will contain a reason code.</returns>
		ComponentMessageResult RelayMessage(int nSender, int nTag, ComponentMessage message);

		/// <summary>
		/// Called from the Components to find out if there are active instances of the program 	
		/// </summary>
		/// <param name="ComponentClass">String representation of the tag</param>
		int FindComponent(string ComponentClass);

		/// <summary>
		/// Tells the dashboard to not auto-hide because someone is moving the mouse around.
		/// </summary>
		void HaltAutoHide();

		/// <summary>
		/// Tells the dashboard to resume auto-hide.
		///  </summary>
		void ResumeAutoHide();

		/// <summary>
		/// Called to allow the various message senders to talk to each other.
		/// </summary>
		/// <param name="Message">Main message to be sent</param>
		/// <param name="Param1">First Parameter</param>
		/// <param name="Param2">Second Parameter</param>
		/// <param name="Param3">Third Parameter</param>
		void ContainerMessage(string Message, string Param1, string Param2, string Param3);

		/// <summary>
		/// Called to allow the various message senders to talk to each other.
		/// </summary>
		/// <param name="Message">Main message to be sent</param>
		/// <param name="Param1">First Parameter</param>
		/// <param name="Param2">Second Parameter</param>
		void ContainerMessage(string Message, string Param1, string Param2);

		/// <summary>
		/// Called to allow the various message senders to talk to each other.
		/// </summary>
		/// <param name="Message">Main message to be sent</param>
		/// <param name="Param1">First Parameter</param>
		void ContainerMessage(string Message, string Param1);

		/// <summary>
		/// Called to allow the various message senders to talk to each other.
		/// </summary>
		/// <param name="Message">Main message to be sent</param>
		void ContainerMessage(string Message);

		/// <summary>
		/// Tells the dashboard that the resize of a component happened.
		/// </summary>
		void ComponentResizeDone();

		/// <summary>
		/// Sent by a component to inform that the user's scrollwheel has changed (all sorts of fun scroll situations)
		/// </summary>
		void ScrollWheelMoved(int nDelta);

		/// <summary>
		/// Pins a component to a specific point.
		/// </summary>
		/// <param name="objComponent">Component called that needs to be pinned.</param>
		/// <param name="strLocation">Location to pin the component to.</param>
		void PinComponent(object objComponent, string strLocation);

		/// <summary>
		/// Unpins a component.
		/// </summary>
		/// <param name="objComponent">The Component Object (generic at the component manager level)</param>
		void UnpinComponent(object objComponent);

		/// <summary>
		/// Called from the components to tell the class that they've resized.  Whether it was to minimize or maximize, don't really care - just want to redraw everything.
		/// </summary>
		/// <param name="Tag">Tag that identifies us.</param>
		void ComponentMaximized(int Tag);

		/// <summary>
		/// Called from the components to tell the class that they've resized.  Whether it was to minimize or maximize, don't really care - just want to redraw everything.
		/// </summary>
		/// <param name="Tag">Tag that identifies us.</param>
		void ComponentMinimized(int Tag);

		/// <summary>
		/// Called by a specific component who wishes to confirm that it hasn't repainted to the right location
		/// </summary>
		/// <param name="Tag">Message sender's tag</param>
		/// <param name="Left">Message sender's Left co-ordinate</param>
		/// <param name="Top">Message sender's Top co-ordinate</param>
		bool ComponentStoppedMoving(string Tag, int Left, int Top);
		
		/// <summary>
		/// Called to tell the main dashboard that its' sub-windows are being moved around.
		/// </summary>
		/// <param name="Tag">Tag of the moving window.</param>
		void ComponentDragging(int Tag);

		/// <summary>
		/// Gets a location clicked on the main dashboard app and relays it to a component.
		/// </summary>
		/// <param name="ScreenLocation">A point where the mouse is.</param>
		void ComponentDragCheck(Point ScreenLocation);

		/// <summary>
		/// The component calls this when it wants to know what the feature locations are in the main dashboard.
		/// </summary>
		/// <param name="Tag">Message sender's tag</param>
		/// <returns>The tag of the window that's directly above our window.</returns>
		int GetMyLocation(int Tag);

		/// <summary>
		/// Stops dragging on all components, such as when we reveal a new component.
		/// </summary>
		void StopAllMovement();

		/// <summary>
		/// Tells all components to stop dragging.  Same as StopAllMovement, except they do an ResumeWindow after it.  Used when stopping the dragging process and not showing the new context menu for the component.
		/// </summary>
		void ResumeAllMovement();

		/// <summary>
		/// Repopulates all components' basic interface elements from defaults.
		/// </summary>
		void RefreshComponents();

		/// <summary>
		/// Called by a Component to tell the container that it wishes to receive a message sent along the Windows message pump.
		/// </summary>
		/// <param name="MessageNumber">Identifies the Windows message that a component wishes to be notified of.</param>
		void RegisterWindowsMessageNotification(int MessageNumber);
	}
}
