/*
 * Manages a single shared connection to measuring devices through the Alrinor Disto SDK. The
 * constructor registers listeners and starts SDK initialization on a background task.
 * StartScanning then reposts itself on a handler until disposal: every second while the manager is
 * not ready, and otherwise every ten seconds after starting a scan. Connect and disconnect
 * requests arrive as EventMsgDisto messages on the EventBus. SDK callbacks move a device through
 * the DeviceTryingToConnect, ConnectedDevice and DeviceTryingToDisconnect properties. Each state
 * change, and each distance reading, is published back on the EventBus. The last connected device
 * ID is kept in Preferences so the manager can reconnect to it when a scan finds it again.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Alrinor.Disto;
using Alrinor.Disto.Commands;
using Alrinor.Disto.Devices;
using Alrinor.Disto.ErrorHandling;
using Alrinor.Disto.Listeners;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Shared.IoC;
using Shared.Logging;
using static global::Android.Support.V4.Content.ContextCompat;
using static global::Android.Support.V4.App.ActivityCompat;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.Sketch.DistoUtils
{
    /// <summary>
    /// Implements the SDK listener interfaces itself, so this one object receives connection, data,
    /// error and device-found callbacks.
    /// </summary>
    public class DistoManager : Java.Lang.Object, IDistoManager, IDisposable, Device.IConnectionListener, IReceivedDataListener, IErrorListener, DeviceManager.IFoundAvailableDeviceListener
    {
        private const string Tag = "DistoManager";
        
        private const int ReportDelayInMilliseconds = 0;
        /// <summary>
        /// Time between scans when the manager is ready; StartScanning posts itself again after
        /// this delay.
        /// </summary>
        private const int ScanDelayInMilliseconds = 10 * 1000; // 10 seconds

        /// <summary>
        /// Static lock that serializes connection-state callbacks so connect and disconnect
        /// handling never interleave.
        /// </summary>
        private static readonly object _connectionLock = new object();
        
        private Context _context;
        private DeviceManager _deviceManager;
        private Handler _scanHandler = new Handler();
        private bool _disposed;
        /// <summary>
        /// Set true while the background SDK initialization runs; StartScanning defers scanning
        /// until it is cleared.
        /// </summary>
        private bool _isInitializing;
        private static DistoManager _instance;
        /// <summary>
        /// Start time of the current scan, used to decide when _availableDevices is replaced by
        /// _recentlyFoundDevices.
        /// </summary>
        private DateTime _timeScanStarted;
        /// <summary>
        /// Limits the replacement of the available list to once per scan.
        /// </summary>
        private bool _devicesSwappedThisScan;

        /// <summary>
        /// Device list exposed to callers, keyed by DeviceID. It is replaced by the recently-found
        /// dictionary during a scan, so a device not seen in the latest scan drops out.
        /// </summary>
        private ConcurrentDictionary<string, Device> _availableDevices = new ConcurrentDictionary<string, Device>();
        /// <summary>
        /// Devices seen since the current scan began, seeded with the devices that are already
        /// connected.
        /// </summary>
        private ConcurrentDictionary<string, Device> _recentlyFoundDevices = new ConcurrentDictionary<string, Device>();

        public bool IsConnectedToDevice => ConnectedDevice != null;
        public bool IsAvailable => IsBluetoothAvailable && HasRequiredPermissions;
        /// <summary>
        /// False when the device manager is null, as well as when Bluetooth itself is unavailable.
        /// </summary>
        public bool IsBluetoothAvailable => _deviceManager?.CheckBluetoothAvailability() ?? false;
        /// <summary>
        /// True exactly when GetNextRequiredPermission finds nothing missing.
        /// </summary>
        public bool HasRequiredPermissions => GetNextRequiredPermission() == null;
        public Device ConnectedDevice { get; private set; }
        public Device DeviceTryingToConnect { get; private set; }
        public Device DeviceTryingToDisconnect { get; private set; }

        public IEnumerable<Device> AvailableDevices
        {
            get
            {
                // Returns a copied array, so callers enumerate a snapshot even if the dictionary
                // is replaced or changes during a scan.
                var bonus = _availableDevices.Values.ToArray();
                return bonus;
            }
        }

        public static IDistoManager Instance
        {
            get
            {
                // Created lazily on first access, using the application context rather than an
                // activity context.
                if (_instance == null)
                {
                    _instance = new DistoManager(Android.App.Application.Context);
                }

                return _instance;
            }
        }

        private DistoManager(Context context)
        {
            _context = context;
            _deviceManager = DeviceManager.GetInstance(_context);
            _deviceManager.SetErrorListener(this);
            _deviceManager.SetFoundAvailableDeviceListener(this);
            _deviceManager.RegisterReceivers(_context);

            // Subscribes only if OnDistoEvent is not already registered, so building a new
            // instance after Release does not deliver each event twice.
            if (!EventBus.FoundSubscription(OnDistoEvent))
            {
                EventBus.Subscribe(OnDistoEvent);
            }
            
            _isInitializing = false;

            // SDK setup is skipped when the SDK is already initialized. Otherwise it runs off the
            // calling thread, and the flag is cleared by the continuation whether setup succeeded
            // or was caught and logged.
            if (!AlrinorSdk.IsInit)
            {
                _isInitializing = true;
                
                Task.Run(
                    () => 
                    {
                        var initObject = new AlrinorSdk.InitObject("disto_commands.json");

                        try
                        {
                            AlrinorSdk.Init(_context, initObject);
                            AlrinorSdk.SetLogLevel(2);
                            AlrinorSdk.SetMethodCalledLog(false);
                            AlrinorSdk.SetLicenses(new List<string> { "YOUR_DISTO_SDK_LICENSE_KEY" });
                            AlrinorSdk.SetScanConfig(false, true, true, false);
                            AlrinorSdk.ScanConfig.IsWifiAdapterOn = false;
                            AlrinorSdk.ScanConfig.IsBleAdapterOn = false;
                        }
                        catch (Exception e)
                        {
                            var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                            logger.LogException(ExceptionLevel.Handled, e);
                            Log.Error(Tag, e.Message);
                        }
                    }
                ).SafeContinueWith(() => _isInitializing = false);
            }

        }

        ~DistoManager()
        {
            Dispose();
        }

        /// <summary>
        /// Disposes the current instance and clears it, so the next Instance access builds a fresh
        /// manager.
        /// </summary>
        public static void Release()
        {
            ((IDisposable)_instance)?.Dispose();
            _instance = null;
        }

        void IDisposable.Dispose()
        {
            // Repeat calls do nothing once the instance has been disposed.
            if (_disposed)
            {
                return;
            }
            // Pending scan callbacks are removed first so StartScanning cannot restart discovery
            // while the SDK hooks are being torn down.
            _scanHandler.RemoveCallbacksAndMessages(null);
            _deviceManager.SetErrorListener(null);
            _deviceManager.SetFoundAvailableDeviceListener(null);
            _deviceManager.StopFindingDevices();
            _deviceManager.UnregisterReceivers();
            RemoveDeviceListeners(DeviceTryingToConnect);
            RemoveDeviceListeners(ConnectedDevice);

            if (ConnectedDevice != null)
            {
                Disconnect(ConnectedDevice);
            }

            if (EventBus.FoundSubscription(OnDistoEvent))
            {
                EventBus.Deregister(OnDistoEvent);
            }

            _disposed = true;
        }

        public void StartScanning()
        {
            // If a message with what value 0 is already queued on the scan handler, the call
            // returns without queueing another.
            if (_scanHandler.HasMessages(0))
            {
                return;
            }

            // While the SDK is initializing, Bluetooth or permissions are missing, or a connection
            // attempt is pending, BLE scanning is turned off and the check is retried one second
            // later.
            if (_isInitializing || !IsAvailable || DeviceTryingToConnect != null) // queue another scan so we don't scan constantly
            {
                AlrinorSdk.ScanConfig.IsBleAdapterOn = false;
                _scanHandler.PostDelayed(StartScanning, 1000); // in a second
            }
            else
            {
                AlrinorSdk.ScanConfig.IsBleAdapterOn = true;
                
                // Each scan starts a new found-list containing only the devices that are already
                // connected, so they stay listed after the swap.
                _recentlyFoundDevices.Clear();
                if (ConnectedDevice != null)
                {
                    _recentlyFoundDevices.TryAdd(ConnectedDevice.DeviceID, ConnectedDevice);
                }

                foreach (var device in _deviceManager.ConnectedDevices)
                {
                    _recentlyFoundDevices.TryAdd(device.DeviceID, device);
                }
                _timeScanStarted = DateTime.Now;
                _devicesSwappedThisScan = false;
                _deviceManager.FindAvailableDevices(_context);

                // Schedules the next scan. This keeps the loop running until Dispose removes the
                // handler's callbacks.
                _scanHandler.PostDelayed(StartScanning, ScanDelayInMilliseconds);
            }
        }

        #region IEimPermissions

        /// <summary>
        /// Checks Bluetooth, then BluetoothAdmin, then AccessFineLocation, and returns the first
        /// one not granted. Null means all three are granted.
        /// </summary>
        public string GetNextRequiredPermission()
        {
            if ((int)CheckSelfPermission(_context, Android.Manifest.Permission.Bluetooth) != (int)global::Android.Content.PM.Permission.Granted)
            {
                return Android.Manifest.Permission.Bluetooth;
            }

            if ((int)CheckSelfPermission(_context, Android.Manifest.Permission.BluetoothAdmin) != (int)global::Android.Content.PM.Permission.Granted)
            {
                return Android.Manifest.Permission.BluetoothAdmin;
            }

            if ((int)CheckSelfPermission(_context, Android.Manifest.Permission.AccessFineLocation) != (int)global::Android.Content.PM.Permission.Granted)
            {
                return Android.Manifest.Permission.AccessFineLocation;
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Handles EventBus messages: ConnectionRequest and DisconnectionRequest act on the
        /// message's Device, and other event types are ignored.
        /// </summary>
        private void OnDistoEvent(object eventMsg)
        {
            if (eventMsg is EventMsgDisto distoEvent)
            {
                switch (distoEvent.DistoEvent)
                {
                    case DistoEventType.ConnectionRequest:
                        Connect(distoEvent.Device);
                        break;
                    case DistoEventType.DisconnectionRequest:
                        Disconnect(distoEvent.Device);
                        break;
                }
            }
        }

        #region Connect
        // Events and logic flow for connection is as follows:
        // Connect -> OnConnectionStateChanged (Fires twice at odd times)
        //                                            Fire 1: If we are already connected to a device, we will first disconnect and call this method with the Disconnected state
        //                                            Fire 2: Either the Connected or Disconnected state for the device we are trying to connect to
        // OnDeviceConnected if connected to our device
        // OnDeviceDisconnected if unable to connect to our device
        private void Connect(Device device)
        {
            // Only one connection attempt runs at a time; a request made while another is pending,
            // or with no device, is dropped.
            if (device == null || DeviceTryingToConnect != null)
            {
                return;
            }

            // Discovery is stopped before connecting. The next StartScanning call restarts it once
            // DeviceTryingToConnect is cleared.
            _deviceManager.StopFindingDevices();

            if (ConnectedDevice != null)
            {
                Disconnect(ConnectedDevice);
            }

            DeviceTryingToConnect = device;
            DeviceTryingToConnect.SetConnectionListener(this);
            DeviceTryingToConnect.SetErrorListener(this);
            // Published after DeviceTryingToConnect is set, so listeners that re-read the list see
            // the pending device.
            EventBus.Publish(new EventMsgDisto(DistoEventType.DeviceListChanged));
            DeviceTryingToConnect.Connect();
        }

        private void Disconnect(Device device)
        {
            // Ignores a request for a device that is already being disconnected, so repeated
            // requests do not call Disconnect twice.
            if (device == null || DeviceTryingToDisconnect?.DeviceID == device.DeviceID)
            {
                return;
            }

            try
            {
                DeviceTryingToDisconnect = device;
                DeviceTryingToDisconnect.Disconnect();
            }
            catch (Java.Lang.RuntimeException e) when (e.Message.Contains("getGattStatus()")) // no device found
            {
                DeviceTryingToDisconnect = null;
                OnDeviceDisconnected(device);
            }
        }

        public void OnAvailableDeviceFound(Device device)
        {
            _recentlyFoundDevices.TryAdd(device.DeviceID, device);
            _availableDevices.TryAdd(device.DeviceID, device);
            // The first device found five or more seconds into a scan replaces the available list
            // with the devices seen so far in that scan.
            if (!_devicesSwappedThisScan && (DateTime.Now - _timeScanStarted).Seconds >= 5)
            {
                _devicesSwappedThisScan = true;
                _availableDevices = _recentlyFoundDevices;
                _recentlyFoundDevices = new ConcurrentDictionary<string, Device>();
            }
            EventBus.Publish(new EventMsgDisto(DistoEventType.DeviceListChanged));

            var defaultDisto = Preferences.Instance.DefaultDisto;
            // Automatically connects when the found device matches the stored default and nothing
            // is connected. Connect itself drops the request if an attempt is already pending.
            if (!string.IsNullOrEmpty(defaultDisto) && device.DeviceID == defaultDisto && ConnectedDevice == null)
            {
                Connect(device);
            }
        }

        private void OnDeviceConnected(Device device)
        {
            // Remembers this device as the default, so OnAvailableDeviceFound can reconnect to it
            // later.
            Preferences.Instance.DefaultDisto = device.DeviceID;
            
            DeviceTryingToConnect = null;
            ConnectedDevice = device;
            // Data listening is attached only once a device is connected, so OnAsyncDataReceived
            // gets readings only from that device.
            ConnectedDevice.SetReceiveDataListener(this);
            EventBus.Publish(new EventMsgDisto(DistoEventType.Connected));
        }

        private void OnDeviceDisconnected(Device device)
        {
            // The default is cleared for every disconnect and restored below only when a connected
            // device drops without a disconnect request.
            Preferences.Instance.DefaultDisto = null;

            RemoveDeviceListeners(device);

            var wasConnectedDevice = false;
            if (device.DeviceID == ConnectedDevice?.DeviceID)
            {
                wasConnectedDevice = true;
                ConnectedDevice = null;
            }

            if (device.DeviceID == DeviceTryingToConnect?.DeviceID)
            {
                DeviceTryingToConnect = null;
            }

            // A null DeviceTryingToDisconnect means nothing asked for this disconnect. A drop of
            // the connected device is reported as Disconnected, and a failed connection attempt as
            // UnableToConnect.
            if (DeviceTryingToDisconnect == null)
            {
                if (wasConnectedDevice)
                {
                    // reset default on unexpected disconnect to try to connect back to it
                    Preferences.Instance.DefaultDisto = device.DeviceID;
                    EventBus.Publish(new EventMsgDisto(DistoEventType.Disconnected));
                }
                else
                {
                    EventBus.Publish(new EventMsgDisto(DistoEventType.UnableToConnect));
                }
            }
            else
            {
                // A requested disconnect clears the pending marker and is always reported as
                // Disconnected.
                DeviceTryingToDisconnect = null;
                EventBus.Publish(new EventMsgDisto(DistoEventType.Disconnected));
            }
        }

        private void RemoveDeviceListeners(Device device)
        {
            device?.SetErrorListener(null);
            device?.SetConnectionListener(null);
            device?.SetReceiveDataListener(null);
        }
        #endregion

        #region DistoListeners

        public void OnConnectionStateChanged(Device device, Device.ConnectionState connectionState)
        {
            lock (_connectionLock)
            {
                // Any state other than Connected goes through the disconnect path, including a
                // failed connection attempt.
                if (connectionState == Device.ConnectionState.Connected)
                {
                    OnDeviceConnected(device);
                }
                else
                {
                    OnDeviceDisconnected(device);
                }
            }
        }

        public void OnAsyncDataReceived(ReceivedData data)
        {
            // Only packets with the DS_DISTANCE or IMU_BASIC_MEASUREMENTS data IDs are handled;
            // packet types other than the two below are also dropped.
            if (data.DataPacket.DataId != "DS_DISTANCE" && data.DataPacket.DataId != "IMU_BASIC_MEASUREMENTS")
            {
                return;
            }

            float measurementInMeters;

            if (data.DataPacket is ReceivedYetiDataPacket yetiDataPacket)
            {
                measurementInMeters = yetiDataPacket.BasicMeasurements.Distance;
            }
            else if (data.DataPacket is ReceivedBleDataPacket bleDataPacket)
            {
                measurementInMeters = bleDataPacket.Distance;
            }
            else
            {
                return;
            }

            // The distance is multiplied by 5000, so a 2.0 m reading is published as 10000.
            EventBus.Publish(new EventMsgDisto(DistoEventType.DistoMeasurement)
            {
                MeasurementInSKU = 5000d * measurementInMeters
            });
        }

        public void OnError(ErrorObject error, Device device)
        {
            // An error for the device being connected ends that attempt and clears the default, so
            // a new Connect call is accepted. Errors for any other device are only logged.
            if (device != null && DeviceTryingToConnect != null && device.DeviceID == DeviceTryingToConnect.DeviceID)
            {
                // just clear it out, so if there is an error we can attempt again
                Preferences.Instance.DefaultDisto = null;
                DeviceTryingToConnect = null;
                EventBus.Publish(new EventMsgDisto(DistoEventType.UnableToConnect));
            }
            else
            {
                var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                var logMessage = $"{Tag}.{nameof(OnError)}: {error.ErrorCode} - {error.ErrorMessage}";
                var exception = new Exception(logMessage);
                logger?.LogException(ExceptionLevel.Unhandled, exception);
                logger?.Log(MessageLevel.Error, MessageSensitivity.None, logMessage);
            }
        }
        #endregion
    }
}
