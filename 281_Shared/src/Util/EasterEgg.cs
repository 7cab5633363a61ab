/*
 * Runs an action once a required number of Step calls has been made, optionally within a time
 * window. Each Step advances an Incrementor built with as many increments as steps, so its
 * callback receives the running step count. Reaching the total calls Activate, which zeroes the
 * count before invoking the action. With a time constraint, the first Step starts a one-shot timer
 * whose expiry zeroes the count, so every step must fall within that window.
 */
using System;
using System.Timers;

namespace Shared.Util
{
    public class EasterEgg : IDisposable
    {
        protected readonly Timer _timer;
        protected readonly Incrementor<uint> _incrementor;
        private bool _isDisposed;

        public TimeSpan TimeConstraint { get; protected set; }
        public Action OnActivate { get; protected set; }
        
        public EasterEgg(int stepsRequired, Action onActivate)
        {
            // Max value is coerced to stepsRequired, making the multiplier 1. With 5 steps the
            // callback sees 1, 2, 3, 4 and 5, and fires the action on 5.
            _incrementor = new Incrementor<uint>(stepsRequired, Increment);
            OnActivate = onActivate;
        }

        public EasterEgg(int stepsRequired, TimeSpan timeConstraint, Action onActivate)
            : this(stepsRequired, onActivate)
        {
            TimeConstraint = timeConstraint;
            // With AutoReset false the window runs once per sequence, counted from the first Step,
            // and Step re-arms it only after it has stopped.
            _timer = new Timer(TimeConstraint.TotalMilliseconds) { AutoReset = false };
            _timer.Elapsed += ResetCounter;
        }

        public void ResetCounter(object sender = null, ElapsedEventArgs args = null)
        {
            _incrementor.ResetCounter();
            // The timer is null when the object is built without a time constraint.
            if (_timer != null)
                _timer.Enabled = false;
        }

        public void Activate()
        {
            ResetCounter();
            var handler = OnActivate;
            if (handler != null)
                handler();
        }

        public void Step()
        {
            if (_timer != null && !_timer.Enabled)
                _timer.Enabled = true;

            _incrementor.Increment();
        }

        private void Increment(uint stepsCompleted)
        {
            // Runs on the thread that called Step, outside the Incrementor's lock.
            if (stepsCompleted >= _incrementor.MaxValue)
                Activate();
        }
        
        // Implement IDisposable.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            ResetCounter(); // Shut everything down.
            if (!_isDisposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    if (_timer != null)
                    {
                        _timer.Enabled = false;
                        _timer.Elapsed -= ResetCounter;
                    }
                }
            }
            if (_timer != null)
                _timer.Dispose();

            _isDisposed = true;
        }

        ~EasterEgg()
        {
            Dispose(false);
        }
    }
}
