using System.Reflection;
using QuaviLor.Dashboard.Installer.Security;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// The high-security check on the assembly that calls into a container; most container calls
	/// that a component can reach make it first.
	/// </summary>
	public class IMainFormCred
	{
		/// <summary>
		/// In high-security mode, refuses a caller that is neither one of the program's own modules
		/// nor signed with a strong name. Otherwise does nothing.
		/// </summary>
		public static void CheckCredentials(Assembly calling, Assembly executing)
		{
			string strName = "";
			if (calling == executing || new ErrorHandler().IsThisAProgramModule(calling.CodeBase, ref strName))
				return;

			PrefsClass prefs = new PrefsClass();
			PrefsSerializer.Deserialize(ref prefs);
			if (!prefs.pnPrefs.HighSecurity)
				return;

			byte[] aKey = calling.GetName().GetPublicKey();
			if (aKey == null || aKey.Length == 0)
				throw new DashboardSecurityException("High-security mode: the unsigned assembly " + calling.GetName().Name + " may not call into Dashboard.", calling);
		}
	}
}
