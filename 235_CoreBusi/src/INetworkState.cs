/*
 * Declares the contract for tracking network connectivity: a preferred-connection flag,
 * per-interface checks, and events raised when connections are established or lost.
 */
using System;

namespace Core.Busi
{
	public enum NetworkInterface
	{
		Wifi,
		WifiOrWWAN,
	}

	public interface INetworkState
	{
		bool HasPreferredConnection { get; set; }

		bool HasConnectionWithInterface(NetworkInterface networkInterface);

		event Action ConnectionEstablished;

		event Action ConnectionLost;
	}
}
