namespace Core.Busi {

	public interface INetworkState {
		/// <summary>
		/// Returns whether we currently have a connection which is sufficient for general purpose communications and
		/// downloads.
		/// </summary>
		bool HasPreferredConnection {get; set;}
		bool HasConnectionWithInterface(NetworkInterface networkInterface);
		/// <summary>
		/// Raised on transitions, so subscribers react to changes rather than polling.
		/// </summary>
		event System.Action ConnectionEstablished;
		event System.Action ConnectionLost;
	}

	public enum NetworkInterface {
		Wifi,
		/// <summary>
		/// Accepts either Wi-Fi or mobile wide-area data.
		/// </summary>
		WifiOrWWAN
	}
}
