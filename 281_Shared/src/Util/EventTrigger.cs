/*
 * A restartable countdown that raises IntervalEvent on each timer tick until the running time
 * reaches Duration, then stops itself. Go starts or resumes and Stop pauses. Start and end
 * timestamps, with DateTime.MinValue meaning unset, let TimeElapsed leave out paused spans.
 * Duration and Interval are in seconds; the timer works in milliseconds.
 */
using System;
using System.Timers;

namespace Shared.Util
{
    public class EventTrigger : IDisposable
    {
        private static readonly DateTime NULL_VALUE = DateTime.MinValue;

        private Timer _timer;
        private object _clockLock = new object();
        private float _timeElapsed;
        private DateTime _startTime = NULL_VALUE;
        private DateTime _endTime = NULL_VALUE;
        private bool _isDisposed;

        public event ElapsedEventHandler IntervalEvent;

        public float Duration { get; set; }

        public bool IsEnabled { get { return _timer.Enabled; } }

        public float TimeElapsed
        {
            get
            {
                // While running, time is measured up to now; after Stop, it is frozen at the stop
                // time.
                return _endTime == NULL_VALUE
                           ? (float)DateTime.Now.Subtract(_startTime).TotalSeconds
                           : (float)_endTime.Subtract(_startTime).TotalSeconds;
            }
        }

        public float Interval
        {
            get
            {
                // Example: a 500 ms timer reads back as 0.5 seconds, and setting 0.5 stores 500
                // ms.
                return (float)(_timer.Interval / 1000.0);
            }
            set
            {
                _timer.Interval = (double)(value * 1000f);
            }
        }

        public EventTrigger()
        {
            // The timer ticks every 100 ms until Interval is changed.
            _timer = new Timer(100.0) { AutoReset = true };
            _timeElapsed = 0f;

            _timer.Elapsed += IntervalElapsed;
        }

        public void Go()
        {
            if (_startTime == NULL_VALUE)
            {
                _startTime = DateTime.Now;
            }
            else if (_endTime != NULL_VALUE)
            {
                // Shifts the start forward by the length of the pause. Example: started 10:00:00,
                // stopped 10:00:04, resumed 10:00:10 gives a start of 10:00:06, so TimeElapsed
                // carries on from 4 seconds.
                _startTime = DateTime.Now.Subtract(_endTime.Subtract(_startTime));
                _endTime = NULL_VALUE;
            }
            _timer.Enabled = true;
        }

        public void Stop()
        {
            _endTime = DateTime.Now;
            _timer.Enabled = false;
        }

        void IntervalElapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer can raise Elapsed on several pool threads at once, so the lock
            // serializes ticks. If Duration is left at 0, the first tick stops the trigger without
            // raising the event.
            lock (_clockLock)
            {
                if (TimeElapsed >= Duration)
                    Stop();
                else
                {
                    _timeElapsed += Interval;
                    var handler = IntervalEvent;
                    if (handler != null)
                        handler(this, e);
                }
            }
        }

        // Implement IDisposable.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                // If disposing equals true, dispose all managed 
                // and unmanaged resources.
                if (disposing)
                {
                    if (_timer != null)
                        _timer.Elapsed -= IntervalElapsed;
                }
            }
            // After disposal _timer is null, so IsEnabled and Interval can no longer be used.
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }

            _isDisposed = true;
        }

        ~EventTrigger()
        {
            Dispose(false);
        }
    }
}
