namespace Ixrerio.MP.EW.Presenter.Messages
{
	/// <summary>
	/// Tells whether the internet connection is available.
	/// </summary>
	public class InternetConnectionMessage
	{
		/// <summary>
		/// Message is kept as given and may be null.
		/// </summary>
		public InternetConnectionMessage(bool isConnected, string message)
		{
			IsConnected = isConnected;
			Message = message;
		}

		public string Message { get; private set; }

		public bool IsConnected { get; private set; }
	}
}
