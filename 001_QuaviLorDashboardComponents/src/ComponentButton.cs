namespace QuaviLor.Dashboard.Components.Controls
{
	/// <summary>
	/// The themed three-image button of components and component forms.
	/// </summary>
	public class ComponentButton : QuaviLor.Dashboard.Controls.ScrollerButton
	{
	}
}
