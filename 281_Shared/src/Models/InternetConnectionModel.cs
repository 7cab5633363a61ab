using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Busi;
using Core.Sys;
using Shared.Interfaces;
using NetworkInterface = Core.Busi.NetworkInterface;
using Shared.Util;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;

namespace Shared.Models
{
    /// <summary>
    /// Polls a connection service on a background thread and raises ConnectionEstablished,
    /// ConnectionLost or ProxyAuthenticationRequired when the state changes or a proxy sign-in is
    /// detected.
    /// </summary>
    public class InternetConnectionModel : BaseNetworkModel, IInternetConnection
    {
        private const int DefaultInterval = 15;
        /// <summary>
        /// Starts true, so the first successful poll is treated as redundant and raises no
        /// ConnectionEstablished event.
        /// </summary>
        private volatile bool _hasConnection = true;
        private Thread _workerThread;
        private bool _workerThreadExit;
        /// <summary>
        /// Static, so an interval returned by the service in one instance also becomes the default
        /// interval for every other instance.
        /// </summary>
        private static volatile int _connectedInterval = DefaultInterval;
        private TimeSpan _remainingCheckInterval = TimeSpan.FromSeconds(_connectedInterval);
        private readonly object _remainingLock = new object();
        private volatile bool _proxyRequired;

        public bool IsDisposed { get; set; }

        public Func<bool> GetIsForcedOffline { get; set; }

        /// <summary>
        /// This event is fired when a request for proxy authentication is detected.
        /// </summary>
        public event Action ProxyAuthenticationRequired;

        private Func<bool> HasInternetConnection { get; set; }

        public bool HasPreferredConnection
        {
            // When an override is set, this getter reports the override's answer, while the setter
            // below still tracks and signals the polled state.
            get { return HasInternetConnection != null ? HasInternetConnection() : _hasConnection; }
            set
            {
                // Every assignment restarts the wait, so the next poll comes a full interval after
                // this result.
                ResetInterval();
                // Ignore redundant triggers.
                if ((_hasConnection == value) && (!_proxyRequired))
                {
                    return;
                }
                var changed = _hasConnection != value;
                _hasConnection = value;
                if (changed)
                {
                    StatusChanged?.Invoke(value);
                }
                if (_hasConnection)
                {
                    if (ConnectionEstablished != null)
                    {
                        ConnectionEstablished();
                    }
                }
                else
                {
                    if (ConnectionLost != null)
                    {
                        ConnectionLost();
                    }
                }
                if (_proxyRequired)
                {
                    // If the web request fails (potentially due to the lost connection) and it does so with a 407
                    // make sure to throw an event where we can handle the proxy authorization later.
                    if (ProxyAuthenticationRequired != null)
                    {
                        ProxyAuthenticationRequired();
                    }
                }
                // Cleared after every assignment, so the proxy flag applies to one result only.
                _proxyRequired = false;
            }
        }

        public InternetConnectionModel(IPreferences preferences) : base(preferences)
        {
        }

        /// <summary>
        /// Reset the polling interval.
        /// </summary>
        private bool ResetInterval(int interval = 0)
        {
            // Zero means "use the last interval from the service"; for example ResetInterval()
            // with a stored 15 sets the countdown to 15 seconds.
            return UpdateAndGetHasRemaining(TimeSpan.FromSeconds((interval == 0)? _connectedInterval:interval));
        }

        /// <summary>
        /// Update the interval and determine if there is time remaining.
        /// </summary>
        private bool UpdateAndGetHasRemaining(TimeSpan timeSpan)
        {
            lock (_remainingLock)
            {
                _remainingCheckInterval = timeSpan;
                // False once the countdown has gone below zero, which ends the sleep loop in the
                // polling thread.
                return _remainingCheckInterval.TotalMilliseconds >= 0;
            }
        }

        /// <summary>
        /// Update the polling interval.
        /// </summary>
        private void UpdateInterval(int interval)
        {
            // Takes the server value as given; a zero or negative value makes the thread poll
            // again after one quarter-second slice.
            _connectedInterval = interval;
            UpdateAndGetHasRemaining(TimeSpan.FromSeconds(interval));
        }

        /// <summary>
        /// Set an optional, user supplied, override mechanism so the Model uses the
        /// users logic that indicates a network connection is available instead of
        /// calling CheckInternetConnection() to determine if a connection is present.
        /// </summary>
        /// <param name="callbackFunc">Callback that returns true if there is a connection, false otherwise.</param>
        public void SetHasConnectionOverride(Func<bool> callbackFunc)
        {
            if (callbackFunc == null)
            {
                // Null is rejected so that clearing stays an explicit call to
                // ClearHasConnectionOverride.
                throw new ArgumentNullException("callbackFunc", "Use ClearHasConnectionOverride");
            }
            HasInternetConnection = callbackFunc;
        }

        /// <summary>
        /// Clear a previously set override so the Model uses its logic (CheckInternetConnection()) to determine
        /// if there is a connection.
        /// </summary>
        public void ClearHasConnectionOverride()
        {
            HasInternetConnection = null;
        }

        /// <summary>
        /// Start connection polling.
        /// </summary>
        public void StartChecking()
        {
            // Reuses the existing thread, so a second call while polling is running starts nothing
            // new.
            CreateWorkerThread();
            if (!_workerThread.IsAlive)
            {
                _workerThread.Start();
                // Give the thread a head start.
                Thread.Yield();
            }
        }

        /// <summary>
        /// Stop connection polling.
        /// </summary>
        public void StopChecking()
        {
            // Only raises a flag; the thread notices it within about a quarter second, after its
            // current poll has finished.
            _workerThreadExit = true;
        }

        /// <summary>
        /// Create the polling thread.
        /// </summary>
        private void CreateWorkerThread()
        {
            // If the worker thread hasn't been created or has finished, make one.
            if (_workerThread == null || (_workerThread.ThreadState & ThreadState.Stopped) != 0)
            {
                _workerThread = CoreThread.Create("InternetConnectionModel background", CheckInternetConnectionThread);
                // This must be set before Start, because the apartment state cannot be changed
                // once the thread is running.
                _workerThread.SetApartmentState(ApartmentState.STA);
                // A background thread does not keep the process alive at shutdown.
                _workerThread.IsBackground = true;
            }
            IsDisposed = false;
        }

        /// <summary>
        /// Polling thread implementation.
        /// </summary>
        private void CheckInternetConnectionThread()
        {
            // Reset here, so a StopChecking call made before the thread begins running is
            // overwritten and has no effect.
            _workerThreadExit = false;
            // Sleeping in quarter-second slices lets StopChecking and interval changes take effect
            // quickly; a 15-second interval is 60 slices.
            var partInterval = TimeSpan.FromSeconds(0.25);
            do
            {
                // Call async method on thread and see if there is a connection.
                CheckInternetConnection().GetAwaiter().GetResult();
                // Sleep for the remaining time and see if we need to do another poll.
                do
                {
                    // Each slice subtracts 0.25 s under the lock; the loop exits when the
                    // remainder goes negative or exit is requested.
                    Thread.Sleep(partInterval);
                }
                while (!_workerThreadExit && UpdateAndGetHasRemaining(_remainingCheckInterval - partInterval));
            }
            while (!_workerThreadExit);
        }

        #region IInternetConnection Members

        /// <summary>
        /// Fire either ConnectionEstablished if there is a connection or ConnectionLost if there is no connection.
        /// </summary>
        public async Task CheckInternetConnection()
        {
            var connection = NetworkApi.Resolve<IConnectionApi>();
            try
            {
                //If a request has successfully run, then there is a connetionion UNLESS the http status code = 407 (Proxy Auth Requred)
                int interval = await connection.Execute(api => api.GetConnectionInterval());
                UpdateInterval(interval);
                HasPreferredConnection = true;
            }
            catch (NetworkTaskException e) when (e.Error == NetworkTaskException.ErrorType.Network || e.Error == NetworkTaskException.ErrorType.AuthenticationRequired)
            {
                // A 407 result is reported as lost, and also raises ProxyAuthenticationRequired
                // through the setter.
                _proxyRequired = e.Error == NetworkTaskException.ErrorType.AuthenticationRequired;
                HasPreferredConnection = false;
            }
            catch (Exception) //Catch all here to prevent crash
            {
                //If there is no connection, then it must be a network exception 99% of the time
                HasPreferredConnection = false;
            }
        }



        #endregion IInternetConnection Members

        public void Dispose()
        {
            if (IsDisposed || _workerThread == null)
            {
                return;
            }
            IsDisposed = true;
            // The thread is nulled after aborting, so a later StartChecking creates a fresh
            // thread.
            _workerThread.Abort();
            _workerThread = null;
            _workerThreadExit = true;
        }

        public event Action ConnectionEstablished;

        /// <summary>
        /// IInternetConnection's flip of the polled state, raised with the new value (beside
        /// ConnectionEstablished / ConnectionLost).
        /// </summary>
        public event Action<bool> StatusChanged;

        /// <summary>
        /// IInternetConnection's connection state: the polled state (or the override's answer).
        /// </summary>
        public bool HasConnection
        {
            get { return HasPreferredConnection; }
            set { HasPreferredConnection = value; }
        }

        public event Action ConnectionLost;

        #region INetworkState Members

        public bool HasConnectionWithInterface(NetworkInterface networkInterface)
        {
            // The interface argument is ignored; every interface reports the same state.
            return HasPreferredConnection;
        }
        
        #endregion INetworkState Members
    }
}
