using System;
using System.Windows.Forms;
using System.Drawing;


namespace QuaviLor.Dashboard.Components
{
	/// <summary>
	/// Standard interface for 1.1.518.942-era dashboard component.  Only here to load those components that were originally compiled against it.
	/// </summary>
	public interface IComponentInterface_1_1_518_942
	{
		/// <summary>
		/// Gets or sets the hosting panel control.
		/// </summary>
		Control Parent { get; set; }

		/// <summary>
		/// Top point of the Component.
		/// </summary>
		int Top { get; set;}
	
		/// <summary>
		/// Left point of the Component.
		/// </summary>
		int Left {get; set;}

		/// <summary>
		/// Height property of the Component.
		/// </summary>
		int Height {get; set;}

		/// <summary>
		/// Width of the Component.
		/// </summary>
		int Width {get; set;}

		/// <summary>
		/// Feature tag assigned by main Dashboard class.
		/// </summary>
		int Tag {get;set;}

		/// <summary>
		/// Sets the theme version.
		/// </summary>
		int ThemeVersion { set; }

		/// <summary>
		/// Assigns window's last-known height.  Used by minimize process.
		/// </summary>
		int LastHeight { get; set;}

		/// <summary>
		/// Gets or sets whether the Component has been closed.
		/// </summary>
		bool Closed {get; set;}

		/// <summary>
		/// Gets or sets whether the Component is visible.
		/// </summary>
		bool Visible {get; set;}

		/// <summary>
		/// Used to determine if the Component has a Preferences button.
		/// </summary>
		bool HasPrefs {get; set;}

		/// <summary>
		/// Sets / returns the component's color for window text.
		/// </summary>
		Color ComponentTextColor { get; set;}

		/// <summary>
		/// Sets / gathers the component's font for purposes of rendering text.
		/// </summary>
		Font ComponentFont { get; set;}

		/// <summary>
		/// Sets/ gets the component's title.
		/// </summary>
		string ComponentTitle { get; set;}

		/// <summary>
		/// Gets name of Component's class.
		/// </summary>
		string ClassName { get;}

		/// <summary>
		/// Tells the component where the applications' Browser component is located on the host machine.
		/// </summary>
		string BrowserLocation {get;set;}

		/// <summary>
		/// Tells the component which side of the screen the Dashboard is on.
		/// </summary>
		string ScreenSide { get;set;}

		/// <summary>
		/// Tells the component to create its context menu.
		/// </summary>
		void CreateComponentMenu();

		/// <summary>
		/// Called when Component to Close itself.
		/// </summary>
		void ClosingComponent();

		/// <summary>
		/// Called by the Dashboard to tell the loaded component that all of its' basic configuration elements have been  loaded, including the container and prefs button.
		/// </summary>
		void InitializeControl();

		/// <summary>
		/// Called to show the Component's Preferences dialog.
		/// </summary>
		void ShowPreferences();

		/// <summary>
		/// Called when the dashboard is switching sides of the screen.
		/// </summary>
		void SwitchingSide();

		/// <summary>
		/// Allows the component to prevent the Dashboard from refreshing its' components. 
		/// </summary>
		bool RefreshingComponent();

		/// <summary>
		/// Allows the component to prevent the Dashboard from refreshing its' components because the theme is changing.
		/// </summary>
		bool ThemeChanging();

		/// <summary>
		///  OBSOLETE!  Called upon message receipt from another Component.
		/// </summary>
		/// <param name="ComponentClass">The name of the sending Component's class.</param>
		/// <param name="Message">Identifies the code of the message being sent to the Component.</param>
		/// <param name="Handled">[Output] Variable to return - Boolean flag telling the dashboard if the message was handled or not.</param>
		/// <param name="Reason">[Output] Reason the message was rejected.</param>
		void ReceiveMessage(string ComponentClass, int Message, ref bool Handled, ref int Reason);

		/// <summary>
		///  OBSOLETE!  Called upon message receipt from another Component.
		/// </summary>
		/// <param name="ComponentClass">The name of the sending Component's class.</param>
		/// <param name="Message">Identifies the code of the message being sent to the Component.</param>
		/// <param name="Handled">[Output] Variable to return - Boolean flag telling the dashboard if the message was handled or not.</param>
		/// <param name="Reason">[Output] Reason the message was rejected.</param>
		void ReceiveMessage(string ComponentClass, string Message, ref bool Handled, ref int Reason);

		/// <summary>
		/// Tells the component the dashboard is hidden, so all we do is hold on to the Instance that we've got.  Do not run idle routines.
		/// </summary>
		void SuspendComponent();

		/// <summary>
		/// Tells the component to resume background processing.
		/// </summary>
		void ResumeComponent();

		/// <summary>
		/// Tells the component to recheck Theme elements.
		/// </summary>
		void CheckThemeElements();

		/// <summary>
		/// Tells the Components that the dashboard is being minimized.
		/// </summary>
		void ComponentMinimized();

		/// <summary>
		/// Tells the components that the dashboard is being maximized.
		/// </summary>
		void ComponentMaximized();

		/// <summary>
		/// Tells the component to Show itself.
		/// </summary>
		void Show();

		/// <summary>
		/// Tells the component to hide itself.
		/// </summary>
		void Hide();

		/// <summary>
		/// Tells the component to Destroy itself.
		/// </summary>
		void Dispose();

		/// <summary>
		/// Tells the component to Paint itself.
		/// </summary>
		void Invalidate();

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
		/// Sets the Bitmap graphic for the "preferences" button left state
		/// </summary>
		Bitmap V2BmpPrefsButtonLeft { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "preferences" button right state
		/// </summary>
		Bitmap V2BmpPrefsButtonRight { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "preferences" button left down state
		/// </summary>
		Bitmap V2BmpPrefsButtonLeftDown { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "preferences" button right down state
		/// </summary>
		Bitmap V2BmpPrefsButtonRightDown { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "shutdown" button
		/// </summary>
		Bitmap V2BmpShutdownButton { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "restart" button
		/// </summary>
		Bitmap V2BmpRestartButton { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "logoff" button
		/// </summary>
		Bitmap V2BmpLogoffButton { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "hibernate" button
		/// </summary>
		Bitmap V2BmpHibernateButton { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "folder" button light state
		/// </summary>
		Bitmap V2BmpFolderButtonLight { set; }

		/// <summary>
		/// Sets the Bitmap graphic for the "folder" button dark state
		/// </summary>
		Bitmap V2BmpFolderButtonDark { set; }
	}
}
