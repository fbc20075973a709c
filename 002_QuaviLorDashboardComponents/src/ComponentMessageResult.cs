namespace QuaviLor.Dashboard.Components
{
	/// <summary>
	/// Valid responses from the recipient component.
	/// </summary>
	public enum ComponentMessageResult
	{
		/// <summary>
		/// Message was sent to valid sender, and recipient accepted it.
		/// </summary>
		Accepted,

		/// <summary>
		/// Message was sent to a valid component, and the component didn't specify that it knew the message.
		/// </summary>
		NotAcceptedUnknownMessage,

		/// <summary>
		/// Message was sent from a component which didn't have a trusted sender class.
		/// </summary>
		NotAcceptedUnknownSender,

		/// <summary>
		/// Message recipient doesn't like the message it was sent.
		/// </summary>
		NotAcceptedInvalidMessage,

		/// <summary>
		/// Message could have been sent from a criminal program, and recipient doesn't hang out with them.
		/// </summary>
		NotAcceptedMaliciousSender,

		/// <summary>
		/// Recipient component for Message is in disabled state.
		/// </summary>
		NotAcceptedNotAcceptingMessages,
		
		/// <summary>
		/// Message never made it to the recipient.  Typically indicates that the target recipient didn't have a tag.
		/// </summary>
		NotDeliveredCouldNotFindDestination,

		/// <summary>
		/// No messages are allowed in the dashboard right now.
		/// </summary>
		NotDeliveredMessagingDisallowed,

		/// <summary>
		/// Specific message type is disallowed right now.
		/// </summary>
		NotDeliveredMessagingDisallowedYourComponent,

		/// <summary>
		/// The sender or the recipient could not be found, so no component gave a result.
		/// </summary>
		NoResult,
	}
}
