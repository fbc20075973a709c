using System;
using System.Reflection;

namespace QuaviLor.Dashboard.Installer.Security
{
	/// <summary>
	/// An exception specific to security that occurs when running in high-security mode
	/// and the loaded assembly is unsigned or has been altered.
	/// </summary>
	public class DashboardSecurityException : System.ApplicationException
	{
		/// <summary>
		/// Holds whatever the constructor received, which may be null.
		/// </summary>
		private Assembly asmInvoking;
		/// <summary>
		/// Gets the assembly that seemed to be responsible for the exception
		/// </summary>
		public Assembly InvokingAssembly
		{
			get { return this.asmInvoking; }
		}

		/// <summary>
		/// Initializes a new instance of the DashboardSecurityException class with a specific message.
		/// </summary>
		/// <param name="Message">Exception message.</param>
		/// <param name="InvokingModule">Module that appears to have caused this exeption</param>
		public DashboardSecurityException(string Message, Assembly InvokingModule) : base(Message)
		{
			asmInvoking = InvokingModule;
		}

		/// <summary>
		/// Initializes a new instance of the DashboardSecurityException class with a specific message
		/// and a reference to the inner exception that was thrown.
		/// </summary>
		/// <param name="Message">Exception message.</param>
		/// <param name="innerException">Inner exception.</param>
		/// <param name="InvokingModule">Module that appears to have caused this exeption</param>
		public DashboardSecurityException(string Message, System.Exception innerException, Assembly InvokingModule) : base(Message, innerException)
		{
			asmInvoking = InvokingModule;
		}
	}
}
