namespace QuaviLor.Dashboard
{
	/// <summary>
	/// A component that could not be loaded (or faulted while running): which file, and why.
	/// </summary>
	public class AssemblyIgnoreLoad
	{
		private string strExceptionType;
		private string strMessage;
		private string strDLL;
		/// <summary>
		/// True when the component's own code or types failed, false when its file could not be
		/// found or read.
		/// </summary>
		private bool bComponentFault;

		public string ExceptionType
		{
			get { return strExceptionType; }
		}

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

		public bool ComponentFault
		{
			get { return bComponentFault; }
		}

		public AssemblyIgnoreLoad(string exceptionType, string message, string dll, bool componentFault)
		{
			strExceptionType = exceptionType;
			strMessage = message;
			strDLL = dll;
			bComponentFault = componentFault;
		}
	}
}
