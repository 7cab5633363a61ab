/*
 * Exposes one lazily created, shared connection-state object whose answers all come from
 * InternetConnection.Current.HasPreferredConnection, read fresh on each property access. Instance
 * uses double-checked locking on _padlock, so concurrent first callers still get a single object.
 */
using Core.Busi;
using Shared.Abstracts;

namespace Ixrerio.MP.Proj.Model
{
    public class NetworkConnectionState : NetworkConnectionStateBase
    {
        #region Singleton

        private static NetworkConnectionState _instance;
        private static readonly object _padlock = new object();

        private NetworkConnectionState()
        {
        }

        public static NetworkConnectionState Instance
        {
            get
            {
                if (_instance == null) // Prevents unnecessary locking
                {
                    lock (_padlock) // Lock before checking again
                    {
                        if (_instance == null)
                            _instance = new NetworkConnectionState();
                    }
                }

                return _instance;
            }
        }

        #endregion Singleton

        public override bool HasWifiDataConnection => InternetConnection.Current.HasPreferredConnection;

        protected override bool HasNoDataConnection => !InternetConnection.Current.HasPreferredConnection;

        /// <summary>
        /// HasWifiDataConnection is the exact negation of HasNoDataConnection, so this is true only
        /// when no preferred connection exists and WifiSyncOnly is set.
        /// </summary>
        protected override bool IsWifiOnlyOnAndNoWifi => !HasWifiDataConnection && _preferences.WifiSyncOnly;
    }
}
