namespace Shared.Abstracts
{
    using Res;
    using Interfaces;
    using IoC;
    using Managers;
    using Logging;
    
    /// <summary>
    /// Network connection state is responsible for determining if there is network connectivity based on measuring internet, data, and data over wifi only.
    /// Our applications have a setting in preferences called DATA_OVER_WIFI_ONLY. If this is turned on, network data
    /// calls are not made unless wifi is turned on.
    /// </summary>
    public abstract class NetworkConnectionStateBase
    {
        /// <summary>
        /// The kinds of connection failure.
        /// 
        /// </summary>
        public enum ConnectionFailure
        {
            None,
            NoInternet,
            WifiOnly,
            WebServiceUnreachable
        }

        /// <summary>
        /// The last known connection state.
        /// </summary>
        ConnectionFailure _lastKnownConnectionState;

        /// <summary>
        /// To be implemented by the derived class - Determines if there is a wifi connection.
        /// 
        /// </summary>
        /// <value>True if has wifi data connection; otherwise, false.</value>
        public abstract bool HasWifiDataConnection {get;}

        /// <summary>
        /// To be implemented by the derived class - This should determine if there is no data connection of any type.
        /// 
        /// </summary>
        /// <value><c>True</c> if there is no data connection; otherwise, <c>false</c>.</value>
        protected abstract bool HasNoDataConnection { get; }

        /// <summary>
        /// To be implemented by the derived class - This should determine if wifi only is turned on and there is no wifi
        /// connection.
        /// 
        /// </summary>
        /// <value><c>True</c> if is wifi only and no wifi connection; otherwise, <c>false</c>.</value>
        protected abstract bool IsWifiOnlyOnAndNoWifi { get; }

        protected NetworkConnectionStateBase()
        {
            _preferences = FactoryManager.PreferenceFactory.Create();
            _lastKnownConnectionState = ConnectionFailure.None;
        }

        bool _canBypassWifiOnly;

        /// <summary>
        /// This most likely means that the user has turned on wifi only and they are using cellular
        /// data. They might want to bypass this so that they can sync using cellular data.
        /// 
        /// </summary>
        /// <value><c>true</c> if this instance is wifi only on with no wifi; otherwise, <c>false</c>.</value>
        public bool IsWifiOnlyOnWithNoWifi
        {
            get
            {
                return HasDataConnection == ConnectionFailure.WifiOnly;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has data connection.
        /// 
        /// </summary>
        /// <value><c>true</c> if this instance has data connection; otherwise, <c>false</c>.</value>
        public ConnectionFailure HasDataConnection
        {
            // Each read re-evaluates the connection and records the result as the last known
            // state. A missing data connection takes priority over the wifi-only restriction.
            get
            {
                var result = ConnectionFailure.None;

                // check internet connection
                if (HasNoDataConnection)
                {
                    result = ConnectionFailure.NoInternet;
                }
                // check wifi connection
                else if (IsWifiOnlyOnAndNoWifi && !CanBypassWifiOnly)
                {
                    result = ConnectionFailure.WifiOnly;
                }

                _lastKnownConnectionState = result;
                return result;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can bypass the wifi only setting in settings.
        /// Can be set from the derived class if the derived class needs to bypass it for some reason.
        /// 
        /// </summary>
        /// <value><c>true</c> if this instance can bypass wifi only setting; otherwise, <c>false</c>.</value>
        public bool CanBypassWifiOnly
        {
            get
            {
                return _canBypassWifiOnly;
            }
            set
            {
                _canBypassWifiOnly = value;
            }
        }

        /// <summary>
        /// Sometimes a network communication error is encountered when trying to communicate with the service.
        /// This method is used to return a message based on the network error that occurred.
        /// 
        /// </summary>
        /// <param name="failureType">The type of failure that occurred.</param>
        /// <returns>A message based on the kind of failure that occurred.</returns>
        public string GetConnectionFailureMessage(ConnectionFailure failureType)
        {
            switch (failureType)
            {
                case ConnectionFailure.NoInternet:
                    {
                        return RS.SERVER_COMMUNICATION_ERROR_NO_INTERNET;
                    }
                case ConnectionFailure.WifiOnly:
                    {
                        return RS.WIFI_SYNC_ONLY_CHANGE_IN_SETTINGS;
                    }
                // An unreachable service shows the same text as having no internet, and is also
                // logged as an error.
                case ConnectionFailure.WebServiceUnreachable:
                    {
                        var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
						string messageString = string.Format ("NetworkConnectionStateBase GetConnectionFailureMessage: {0}", RS.SERVER_COMMUNICATION_ERROR_NO_INTERNET);
                        logger.Log(MessageLevel.Error, MessageSensitivity.None, messageString);

                        return RS.SERVER_COMMUNICATION_ERROR_NO_INTERNET;
                    }
            }
            // None, and any unlisted value, gives an empty message.
            return string.Empty;
        }

        /// <summary>
        /// Gets the connection failure message for last known connection state.
        /// 
        /// </summary>
        /// <returns>The connection failure message for last known connection state.</returns>
        public string GetConnectionFailureMessageForLastKnownState()
        {
            return GetConnectionFailureMessage(_lastKnownConnectionState);
        }

        /// <summary>
        /// The preferences.
        /// 
        /// </summary>
        protected readonly IPreferences _preferences;
    }
}
