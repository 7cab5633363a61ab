using System;
using System.Timers;

namespace Shared.Util
{
    /// <summary>
    /// Wraps a one-shot System.Timers.Timer. The elapsed action runs on a thread-pool thread, not
    /// the caller's thread.
    /// </summary>
    public class ActionTimer : IDisposable
    {
        #region Private Members

        /// <summary>
        /// The timer.
        /// </summary>
        private Timer _timer;

        /// <summary>
        /// The elapsed action.
        /// </summary>
        private Action _elapsed;

        /// <summary>
        /// The on stop action.
        /// </summary>
        private Action _onStop;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ActionTimer"/> class.
        /// </summary>
        /// <param name="duration">Duration in milliseconds.</param>
        /// <param name="elapsed">Method that gets invoked when the time has elapsed.</param>
        /// <param name="onStop">Method that gets invoked when the timer is stopped.</param>
        public ActionTimer(float duration, Action elapsed, Action onStop = null)
        {
            _timer = new Timer(duration);
            // With AutoReset off the timer fires once per Start.
            _timer.AutoReset = false;
            _elapsed = elapsed;
            _onStop = onStop;
            _timer.Elapsed += (object obj, ElapsedEventArgs args) =>
            {
                // The onStop action is not invoked when the timer elapses; it runs only from an
                // explicit Stop.
                _elapsed?.Invoke();
                _timer?.Stop();
            };
        }

        #endregion

        #region public methods

        /// <summary>
        /// Starts the timer.
        /// </summary>
        public void Start()
        {
            _timer?.Start();
        }

        /// <summary>
        /// Stops the timer.
        /// </summary>
        public void Stop()
        {
            _timer?.Stop();
            // Runs even if the timer never started or was already disposed.
            _onStop?.Invoke();
        }

        /// <summary>
        /// Cleanup.
        /// </summary>
        public void Dispose()
        {
            _timer?.Stop();
            // Once nulled, Start and Stop become no-ops on the timer, though Stop still invokes
            // onStop.
            _timer = null;
        }


        #endregion

    }
}
