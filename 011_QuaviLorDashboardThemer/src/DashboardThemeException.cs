using System;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// A theme that cannot be read or cut into its images.
	/// </summary>
	public class DashboardThemeException : System.ApplicationException
	{
		public DashboardThemeException(string Message) : base(Message)
		{
		}
	}
}
