using System;


namespace QuaviLor.Dashboard.Components
{
	/// <summary>
	/// This class encapsulates interchange objects through Dashboard Compents.
	/// </summary>
	public class ComponentMessage
	{
		/// <summary>
		/// Starts empty rather than null, so a receiver can compare Title without a null check
		/// unless a sender sets it to null.
		/// </summary>
		string strMessageTitle = "";
		/// <summary>
		/// The payload is untyped; a receiver must check its runtime type before casting, and it
		/// may be null.
		/// </summary>
		object objMessagePayload = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public ComponentMessage()
		{
		}

		/// <summary>
		/// Title to identify the message
		/// </summary>
		public string Title
		{
			get
			{
				return strMessageTitle;
			}

			set
			{
				strMessageTitle = value;
			}
		}

		/// <summary>
		/// Object to be sent to the recipient
		/// </summary>
		public object Payload
		{
			get
			{
				return objMessagePayload;
			}

			set
			{
				objMessagePayload = value;
			}
		}
	}
}
