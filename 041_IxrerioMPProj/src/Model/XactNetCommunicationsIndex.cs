namespace Ixrerio.MP.Proj.Model
{
	/// <summary>
	/// Enum for the XactNet communications indexes.
	/// </summary>
	internal enum XactNetCommunicationsIndex
	{
		/// <summary>
		/// The Inbox index.
		/// </summary>
		Inbox = 0,
		/// <summary>
		/// The Outbox index.
		/// </summary>
		Outbox = 1,
		/// <summary>
		/// The Sent Items index.
		/// </summary>
		SentItems = 2,
		/// <summary>
		/// The Messages index.
		/// </summary>
		Messages = 3
	}
}
