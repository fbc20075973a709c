using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace QuaviLor.Dashboard
{
	/// <summary>
	/// The starter (dbstart.exe [delay ms]): waits, starts dashboard.exe /waitforit from its own
	/// folder and waits for it to end, so an installer can tell when Dashboard has closed.
	/// </summary>
	public class DbStart
	{
		static void Main(string[] args)
		{
			if (args.Length > 0)
				Thread.Sleep(Convert.ToInt32(args[0]));
			string strDashboard = Path.Combine(Path.GetDirectoryName(typeof(DbStart).Assembly.Location), "dashboard.exe");
			Process proc = Process.Start(strDashboard, "/waitforit");
			proc.WaitForExit();
		}
	}
}
