namespace QuaviLor.Dashboard
{
	/// <summary>
	/// A component that could not be loaded (or faulted while running), as MainForm reports it
	/// and skips it at the next load.
	/// </summary>
	public class AssemblyIgnoreLoad
	{
		private string strMessage;
		private string strDLL;

		public string Message
		{
			get { return strMessage; }
		}

		/// <summary>
		/// The component's file as recorded in prefs.xml (a path for some single loads).
		/// </summary>
		public string DLL
		{
			get { return strDLL; }
		}

		/// <summary>
		/// exceptionType and componentFault (true when the component's own code or types failed
		/// rather than its file) describe the failure further; the report needs only the file
		/// and the message.
		/// </summary>
		public AssemblyIgnoreLoad(string exceptionType, string message, string dll, bool componentFault)
		{
			strMessage = message;
			strDLL = dll;
		}
	}
}
