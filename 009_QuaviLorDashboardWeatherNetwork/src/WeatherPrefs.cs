using System;

namespace QuaviLor.Dashboard.WeatherNetwork
{
	/// <summary>
	/// The Weather Network preferences, kept in Weather Network.xml by WeatherSerializer.
	/// </summary>
	public class WeatherPrefs
	{
		/// <summary>
		/// "Canada", "USA" or "Intl".
		/// </summary>
		public string strType = "Canada";

		/// <summary>
		/// City name, or the city code for "Intl".
		/// </summary>
		public string strCity = "Toronto";

		/// <summary>
		/// Province or state abbreviation; not used for "Intl".
		/// </summary>
		public string strProvince = "ON";

		/// <summary>
		/// Refresh interval in milliseconds, above 0.
		/// </summary>
		public int nTick = 1800000;
	}
}
