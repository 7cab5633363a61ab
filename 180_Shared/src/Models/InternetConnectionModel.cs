using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Busi;
using Core.Sys;
using Shared.Interfaces;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Errors;

namespace Shared.Models
{
    /// <summary>
    /// Maintains the connection to the internet. By default, if the HasInternetConnection
    /// is not overridden, this object will start a background thread to check the connection
    /// to the server.
    /// </summary>
    public class InternetConnectionModel : BaseNetworkModel, IInternetConnection
    {
        #region Fields
        /// <summary>
        /// Seconds between checks until the server supplies its own interval.
        /// </summary>
        private const int DefaultInterval = 15;

        /// <summary>
        /// Static, so an interval from the server applies to every instance of this model.
        /// </summary>
        private static volatile int _connectedInterval = DefaultInterval;
        private volatile bool _hasConnection = true;
        private TimeSpan _remainingCheckInterval = TimeSpan.FromSeconds(_connectedInterval);
        private Thread _workerThread;

        private bool _workerThreadExit;

        // Lock object for any updates to the remaining time member.
        private readonly object _remainingLock = new object();

        // Set to true when check fails due to a missing to proxy authentication
        private volatile bool _proxyRequired;
        #endregion Fields

        #region Constructor
        public InternetConnectionModel(IPreferences preferences) :
            base(preferences)
        {

        }
        #endregion Constructor

        #region Public Properties
        public bool IsDisposed { get; set; }
        public Func<bool> GetIsForcedOffline { get; set; }
        public event Action ProxyAuthenticationRequired;
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Reset the check internal back to the inital interval.
        /// </summary>
        private bool ResetInterval(int interval = 0)
        {
            // Internal is in seconds
            return UpdateAndGetHasRemaining(TimeSpan.FromSeconds(interval == 0 ? _connectedInterval : interval));
        }

        /// <summary>
        /// Update the reamining time on the check operation.
        /// </summary>
        /// <param name="timeSpan">The new time remaining</param>
        /// <returns>Time remaining is not exhausted (zero or less), else false.</returns>
        private bool UpdateAndGetHasRemaining(TimeSpan timeSpan)
        {
            lock (_remainingLock)
            {
                _remainingCheckInterval = timeSpan;
                // True while time remains, which keeps the worker's inner sleep loop running.
                return _remainingCheckInterval.TotalMilliseconds >= 0;
            }
        }

        /// <summary>
        /// Stores the server interval for later resets and restarts the countdown with it.
        /// </summary>
        private void UpdateInterval(int interval)
        {
            _connectedInterval = interval;
            UpdateAndGetHasRemaining(TimeSpan.FromSeconds(interval));
        }

        /// <summary>
        /// Allow callers to specify their own way of checking if there is an internet connection.
        /// </summary>
        /// <param name="callbackFunc"></param>
        public void SetHasConnectionOverride(Func<bool> callbackFunc)
        {
            if (callbackFunc == null)
            {
                // Null is refused here so that clearing is done only through
                // ClearHasConnectionOverride.
                throw new ArgumentNullException("callbackFunc", "Use ClearHasConnectionOverride");
            }
            HasInternetConnection = callbackFunc;
        }

        /// <summary>
        /// Clears the connection check override and allows the InternetConnectionModel to
        /// perform a pull check with the server.
        /// </summary>
        public void ClearHasConnectionOverride()
        {
            HasInternetConnection = null;
        }

        public void StartChecking()
        {
            // Reuses an existing thread; Start runs only when it is not alive.
            CreateWorkerThread();

            if (!_workerThread.IsAlive)
            {
                _workerThread.Start();
                Thread.Yield();
            }
        }

        public void StopChecking()
        {
            // The worker sees this within one quarter-second sleep and leaves both loops.
            _workerThreadExit = true;
        }

        private void CreateWorkerThread()
        {
            if (_workerThread == null || (_workerThread.ThreadState & ThreadState.Stopped) != 0)
            {
                _workerThread = CoreThread.Create("InternetConnectionModel background", CheckInternetConnectionThread);
                _workerThread.SetApartmentState(ApartmentState.STA);
                _workerThread.IsBackground = true;
            }
            IsDisposed = false;
        }

        /// <summary>
        /// Runs each check to its end on this thread, so the thread stays alive until an exit is
        /// requested.
        /// </summary>
        private void CheckInternetConnectionThread()
        {
            _workerThreadExit = false;

            // Sleeps in quarter seconds and takes each slice off the remaining time, so an exit
            // request or a reset is noticed quickly. With 15 seconds, about 60 slices pass before
            // the next check.
            var partInterval = TimeSpan.FromSeconds(0.25);
            do
            {
                CheckInternetConnection().GetAwaiter().GetResult();
                do
                {
                    Thread.Sleep(partInterval);
                } while (!_workerThreadExit && UpdateAndGetHasRemaining(_remainingCheckInterval - partInterval));
            } while (!_workerThreadExit);
        }

        /// <summary>
        /// Check to see if we have an internet connection to the server. 
        /// </summary>
        public async Task CheckInternetConnection()
        {
            // Any failure marks the connection as lost; only connection and proxy errors can flag
            // that a proxy is needed.
            var network = NetworkApi.Resolve<IConnectionApi>();
            try
            {
                int interval = await network.Execute(connection => connection.GetConnectionInterval());
                UpdateInterval(interval);
                HasPreferredConnection = true;
            }
            catch (NetworkTaskException e) when (e.Error == NetworkTaskException.ErrorType.Connection ||
                                                 e.Error == NetworkTaskException.ErrorType.ProxyAuthenticationRequired)
            {
                // Must be set before HasPreferredConnection so its setter raises
                // ProxyAuthenticationRequired.
                _proxyRequired = e.Error == NetworkTaskException.ErrorType.ProxyAuthenticationRequired;
                HasPreferredConnection = false;
            }
            catch (System.Exception)
            {
                HasPreferredConnection = false;
            }
        }

        /// <summary>
        /// Dispose of the internet connection model
        /// </summary>
        public void Dispose()
        {
            // A model whose thread was never created needs no disposal.
            if (IsDisposed || _workerThread == null)
            {
                return;
            }

            IsDisposed = true;
            _workerThread.Abort();
            _workerThread = null;
            _workerThreadExit = true;
        }
        #endregion Public Methods

        #region Private Properties
        /// <summary>
        /// A callback method to use to check for internet connectivity.
        /// </summary>
        private Func<bool> HasInternetConnection { get; set; }
        /// <summary>
        /// Whether the application has a preferred internet connection
        /// </summary>
        public bool HasPreferredConnection
        {
            get
            {
                // The override, when set, replaces the polled state entirely.
                return HasInternetConnection != null ? HasInternetConnection() : _hasConnection;
            }

            set
            {
                // A set of the HasPreferredConnection indicates that there was either some sort
                // of notification or some network action occured, retrigger the timer to be
                // the initial interval
                ResetInterval();

                // Used to set off HasConnectionChanged Event or ProxyAuthenticationRequired
                if (_hasConnection == value && !_proxyRequired)
                {
                    return;
                }

                _hasConnection = value;

                if (_hasConnection)
                {
                    ConnectionEstablished?.Invoke();
                }
                else
                {
                    ConnectionLost?.Invoke();
                }

                if (_proxyRequired)
                {
                    ProxyAuthenticationRequired?.Invoke();
                }

                // Cleared so the proxy event fires once per detection.
                _proxyRequired = false;
            }
        }
        #endregion Private properties

        #region Interface IInternetConnection
        public bool HasConnectionWithInterface(NetworkInterface networkInterface)
        {
            // The interface argument is ignored; every interface reports the same state.
            return HasPreferredConnection;
        }

        public event Action ConnectionEstablished;

        public event Action ConnectionLost;
        #endregion Interface IInternetConnection
    }
}
