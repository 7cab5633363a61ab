/*
 * Tracks device connectivity through one shared instance built on the application context,
 * answering queries from ConnectivityManager and raising events on changes. BeginMonitoring
 * registers a broadcast receiver; its handler raises ConnectionLost, ConnectionEstablished and,
 * only after a recorded loss, ConnectionReestablished. BeginMonitoringSignalStrength attaches
 * either a Wi-Fi RSSI receiver or a telephony listener, both reporting a level through
 * SignalStrengthChanged, and later network changes swap between them while monitoring is on. The
 * Wi-Fi-only sync preference narrows which connection counts as preferred, and PromptForWifiBypass
 * asks the user whether to sync without Wi-Fi.
 */
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Android.OS;
using Android.Provider;
using Android.Support.V4.App;
using Android.Telephony;
using Core.Busi;
using Shared;
using Shared.Abstracts;
using Shared.Res;
using System;
using System.Linq;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.AndroidShared.Networking
{
    public class NetworkConnectionState : NetworkConnectionStateBase, INetworkState
    {
        /// <summary>
        /// Receives the user's bypass answer together with the bundle that was passed to
        /// PromptForWifiBypass.
        /// </summary>
        public delegate void CompleteHandler(bool canBypassWifiOnly, Bundle callbackData = null);

        private const string NETCONNSTATE_CLASS = "com.fendanex.jalterel.NetworkConnectionState";
        /// <summary>
        /// Used as the dialog fragment tag, so an already shown bypass dialog is found and not
        /// shown twice.
        /// </summary>
        private const string OK2BYPASS_KEY = "com.fendanex.jalterel.NetworkConnectionState.OK2Bypass";

        private readonly Context _context;
        private readonly ConnectivityManager _connectivityManager;

        private BroadcastReceiverDelegator _networkStateChangeReceiver;
        private BroadcastReceiverDelegator _wifiSignalStrengthReceiver;
        private PhoneSignalListener _phoneSignalListener;
        /// <summary>
        /// Set when connectivity drops and cleared after the next Wi-Fi or cellular connection.
        /// Because it starts false, the first connection raises only ConnectionEstablished.
        /// </summary>
        private bool _wasConnectionLost = false;
        /// <summary>
        /// Remembers whether signal monitoring was requested, so HandleNetworkStateChange can
        /// reattach the matching monitor after a network change.
        /// </summary>
        private bool _isMonitoringSignalStrength = false;

        /// <summary>
        /// The constructor is private, so this property holds the only instance.
        /// </summary>
        public static NetworkConnectionState Instance { get; } = new NetworkConnectionState();

        public event Action ConnectionEstablished;
        public event Action ConnectionReestablished;
        public event Action ConnectionLost;
        public event Action<int> SignalStrengthChanged;
        /// <summary>
        /// Consulted by HasPreferredConnection only while the Wi-Fi-only sync preference is off.
        /// </summary>
        public NetworkInterface PreferredConnection { get; set; } = NetworkInterface.WifiOrWWAN;

        NetworkConnectionState()
        {
            _context = Android.App.Application.Context;
            _connectivityManager = (ConnectivityManager)_context.GetSystemService(Context.ConnectivityService);
        }

        public bool IsNetworkAvailable
        {
            get
            {
                var info = _connectivityManager.ActiveNetworkInfo;
                return info != null && info.IsConnected;
            }
        }

        public bool HasPreferredConnection
        {
            // The Wi-Fi-only preference overrides PreferredConnection and demands Wi-Fi.
            get { return Preferences.Instance.WifiSyncOnly ? HasConnectionWithInterface(NetworkInterface.Wifi) : HasConnectionWithInterface(PreferredConnection); }
            // Assigned values are discarded; the getter always recomputes.
            set { }
        }

        public bool IsNetworkConnectivityAvailable => HasPreferredConnection;

        public bool HasInternetConnection => HasDataConnection == ConnectionFailure.None;

        private bool InAirplaneMode
        {
            get
            {
                // The setting reads as 0 when absent, and any non-zero value counts as airplane
                // mode.
                var nothing = 0;
                return Settings.Global.GetInt(_context.ContentResolver, Settings.Global.AirplaneModeOn, nothing) != nothing;
            }
        }

        public override bool HasWifiDataConnection
        {
            get { return IsActiveNetworkConnectedByType(ConnectivityType.Wifi); }
        }

        // Any connected active network that is not Wi-Fi (mobile data, ethernet, ...).
        private bool HasAlternativeDataConnection => IsNetworkAvailable && !HasWifiDataConnection;

        protected override bool HasNoDataConnection
        {
            // Airplane mode reports no data connection even if a network is still connected.
            get { return InAirplaneMode || (!HasWifiDataConnection && !HasAlternativeDataConnection); }
        }

        protected override bool IsWifiOnlyOnAndNoWifi => Preferences.Instance.WifiSyncOnly && !HasWifiDataConnection;

        #region Public Methods

        /// <summary>
        /// True when sync is Wi-Fi-only and Wi-Fi is down, except in airplane mode, where it is
        /// false.
        /// </summary>
        public bool WifiBypassNeeded()
        {
            return IsWifiOnlyOnAndNoWifi && !InAirplaneMode;
        }
        /// <summary>
        /// Shows an OK/Cancel dialog. OK sets CanBypassWifiOnly true and Cancel sets it false, and
        /// each then calls onComplete with that answer and callbackData.
        /// </summary>
        public void PromptForWifiBypass(FragmentManager fragmentManager, CompleteHandler onComplete = null, Bundle callbackData = null)
        {
            var fragment = fragmentManager?.FindFragmentByTag(OK2BYPASS_KEY) as XactMessageDialogFragment;
            // A dialog with this tag is already showing, so nothing is added.
            if (fragment != null) { return; }

            var message = RS.WIFI_SYNC_ONLY_IS_ON_BYPASS_QUESTION;
            DialogGate.Instance.RegisterDialogMessage(message);
            // The message is registered with DialogGate first, and the prompt is skipped when the
            // gate refuses it.
            if (!DialogGate.Instance.OKToDisplay(message)) { return; }

            var dialog = XactMessageDialogFragment.CreateDismissing(RS.NETWORK, message, RS.OK, RS.CANCEL, callbackData, null, true);
            dialog.OnPositiveButton = (bundle) =>
            {
                CanBypassWifiOnly = true;
                onComplete?.Invoke(true, callbackData);
            };
            dialog.OnNegativeButton = (bundle) =>
            {
                CanBypassWifiOnly = false;
                onComplete?.Invoke(false, callbackData);
            };
            dialog.Show(fragmentManager, OK2BYPASS_KEY);
        }

        public bool IsConnectedToWifi()
        {
            var info = _connectivityManager.ActiveNetworkInfo;
            bool isConnected = info?.IsConnected ?? false;
            if (!isConnected)
            {
                return false;
            }

            // From Android M (API 23) the active network's transport is checked; older versions
            // fall back to the deprecated NetworkInfo type.
            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.M)
            {
                return _connectivityManager.GetNetworkCapabilities(_connectivityManager.ActiveNetwork).HasTransport(TransportType.Wifi);
            }
            else
            {
                return info.Type == ConnectivityType.Wifi;
            }
        }

        public bool IsConnectedToCellularData()
        {
            var info = _connectivityManager.ActiveNetworkInfo;
            bool isConnected = info?.IsConnected ?? false;
            if (!isConnected)
            {
                return false;
            }

            if ((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.M)
            {
                // Same version split as IsConnectedToWifi, but for the cellular transport.
                return _connectivityManager.GetNetworkCapabilities(_connectivityManager.ActiveNetwork).HasTransport(TransportType.Cellular);
            }
            else
            {
                return info.Type == ConnectivityType.Mobile;
            }
        }
        #endregion


        /// <summary>
        /// Wifi needs an active Wi-Fi network; WifiOrWWAN accepts any connected network. Any other
        /// value, or no connection, gives false.
        /// </summary>
        public bool HasConnectionWithInterface(NetworkInterface networkInterface)
        {
            var info = _connectivityManager.ActiveNetworkInfo;
            var hasNetworkConnected = info?.IsConnected ?? false;
            if (hasNetworkConnected)
            {
                switch (networkInterface)
                {
                    case NetworkInterface.Wifi:
                        return info.Type == ConnectivityType.Wifi;
                    case NetworkInterface.WifiOrWWAN:
                        return hasNetworkConnected;
                }
            }
            return false;
        }

        public void BeginMonitoring()
        {
            // Only one receiver field is kept, so calling this twice without EndMonitoring
            // replaces the reference to the first registered receiver.
            // The system's connectivity broadcast is not the app's to remove (removeSticky: false).
            _networkStateChangeReceiver = new BroadcastReceiverDelegator(HandleNetworkStateChange, removeSticky: false);
            // Every connectivity broadcast matching this filter runs HandleNetworkStateChange.
            _context.RegisterReceiver(_networkStateChangeReceiver, BroadcastUtil.CreateNetworkStateChangeFilter());
        }

        public void EndMonitoring()
        {
            BroadcastUtil.ClearReceiver(_context, ref _networkStateChangeReceiver);
        }

        /// <summary>
        /// The flag is set even when nobody has subscribed yet, so a later network change can still
        /// attach a monitor. Wi-Fi is chosen over cellular when both checks could pass.
        /// </summary>
        public void BeginMonitoringSignalStrength()
        {
            _isMonitoringSignalStrength = true;

            // if no one is interested, don't sniff
            if (SignalStrengthChanged != null)
            {
                if (IsConnectedToWifi())
                {
                    BeginMonitoringWifiSignalStrength();
                }
                else if (IsConnectedToCellularData())
                {
                    BeginMonitoringCellularSignalStrength();
                }
            }
        }

        public void EndMonitoringSignalStrength()
        {
            // Clears the flag and stops both monitors for this shared instance, whoever else is
            // subscribed.
            _isMonitoringSignalStrength = false;
            StopMonitoringWifiSignalStrength();
            StopMonitoringCellularSignalStrength();
        }

        private bool IsActiveNetworkConnectedByType(params ConnectivityType[] types)
        {
            var info = _connectivityManager.ActiveNetworkInfo;
            return info != null && info.IsConnected && types.Contains(info.Type);
        }

        /// <summary>
        /// Example: a drop sets _wasConnectionLost and raises ConnectionLost. When Wi-Fi returns,
        /// ConnectionReestablished fires, then ConnectionEstablished, and the flag is cleared. A
        /// connected network that is neither Wi-Fi nor cellular raises nothing and keeps the flag.
        /// </summary>
        private void HandleNetworkStateChange(Intent intent)
        {
            var info = _connectivityManager.ActiveNetworkInfo;
            if (info == null || !info.IsConnected)
            {
                _wasConnectionLost = true;

                ConnectionLost?.Invoke();
                // Both signal monitors are stopped while offline; the next connection reattaches
                // one through UpdateSignalStrengthMonitor.
                StopMonitoringWifiSignalStrength();
                StopMonitoringCellularSignalStrength();
                return;
            }

            if (IsConnectedToWifi() || IsConnectedToCellularData())
            {
                if (_wasConnectionLost)
                {
                    ConnectionReestablished?.Invoke();
                }

                ConnectionEstablished?.Invoke();

                if (_isMonitoringSignalStrength && SignalStrengthChanged != null)
                {
                    UpdateSignalStrengthMonitor();
                }

                _wasConnectionLost = false;
            }
        }

        private void BeginMonitoringWifiSignalStrength()
        {
            // The null check keeps the RSSI receiver from being registered twice.
            if (_wifiSignalStrengthReceiver == null)
            {
                // The system's signal broadcast is not the app's to remove (removeSticky: false).
                _wifiSignalStrengthReceiver = new BroadcastReceiverDelegator(OnWifiSignalStrengthChanged, removeSticky: false);
                // This is the system Wi-Fi RSSI-changed broadcast.
                _context.RegisterReceiver(_wifiSignalStrengthReceiver, new IntentFilter("android.net.wifi.RSSI_CHANGED"));
            }
        }

        private void StopMonitoringWifiSignalStrength()
        {
            if (_wifiSignalStrengthReceiver != null)
            {
                BroadcastUtil.ClearReceiver(_context, ref _wifiSignalStrengthReceiver);
            }
        }

        private void BeginMonitoringCellularSignalStrength()
        {
            var telephonyManager = TelephonyManager.FromContext(_context);

            // A fresh listener is created on each call and replaces the field.
            _phoneSignalListener = new PhoneSignalListener();
            _phoneSignalListener.OnStrengthChanged = OnCellularSignalStrengthChanged;

            telephonyManager.Listen(_phoneSignalListener, PhoneStateListenerFlags.SignalStrengths);
        }

        private void StopMonitoringCellularSignalStrength()
        {
            if (_phoneSignalListener != null)
            {
                var telephonyManager = TelephonyManager.FromContext(_context);
                // Listening with no flags detaches the listener; clearing the field marks cellular
                // monitoring as stopped.
                telephonyManager.Listen(_phoneSignalListener, PhoneStateListenerFlags.None);
                _phoneSignalListener = null;
            }
        }

        /// <summary>
        /// Switches to the monitor that matches the current transport and stops the other one.
        /// </summary>
        private void UpdateSignalStrengthMonitor()
        {
            if (IsConnectedToWifi())
            {
                StopMonitoringCellularSignalStrength();
                BeginMonitoringWifiSignalStrength();
            }
            else if (IsConnectedToCellularData())
            {
                StopMonitoringWifiSignalStrength();
                BeginMonitoringCellularSignalStrength();
            }
        }

        private void OnWifiSignalStrengthChanged(Intent intent)
        {
            var wifi = (WifiManager)_context.GetSystemService(Context.WifiService);
            // CalculateSignalLevel with 5 levels maps RSSI to 0–4, the same range as the cellular
            // SignalStrength.Level.
            var level = WifiManager.CalculateSignalLevel(wifi.ConnectionInfo.Rssi, 5);
            SignalStrengthChanged?.Invoke(level);
        }

        private void OnCellularSignalStrengthChanged(SignalStrength signalStrength)
        {
            SignalStrengthChanged?.Invoke(signalStrength.Level);
        }
    }
}
