/*
 * Repeating timer that can pause and resume without losing elapsed time. A stopwatch tracks the
 * time since the last tick, and Pause shortens the next interval by that amount.
 */
using System;
using System.Diagnostics;
using System.Timers;
using System.Windows.Input;

namespace Core.Busi
{
    public class SmartTimer
    {
        private readonly System.Timers.Timer _timeRemaining = new System.Timers.Timer();
        private readonly Stopwatch _timeShown = new Stopwatch();

        public SmartTimer(double interval)
        {
            _timeRemaining.Interval = interval;
            this.Interval = interval;
        }

        public double Interval { get; set; }

        public ElapsedEventHandler Elapsed { get; set; }

        public void Reset()
        {
            _timeShown.Reset();
            _timeRemaining.Stop();
            _timeRemaining.Elapsed -= this.CallElapsed;
            _timeRemaining.Interval = this.Interval;
        }

        public void Pause()
        {
            _timeShown.Stop();
            _timeRemaining.Stop();
            _timeRemaining.Elapsed -= this.CallElapsed;
            // For example, an Interval of 5000 with 3200 ms shown leaves 1800 ms; the floor of 1
            // keeps the timer interval positive.
            _timeRemaining.Interval = Math.Max(this.Interval - _timeShown.ElapsedMilliseconds, 1);
        }

        /// <summary>
        /// Each call adds the tick subscription, so calls must alternate with Pause or Reset or the
        /// callback runs more than once per tick. The mouse signature lets it serve as an event
        /// handler.
        /// </summary>
        public void Continue(object sender = null, MouseEventArgs e = null)
        {
            if (_timeRemaining.Interval <= 1)
            {
                _timeRemaining.Interval = this.Interval;
            }

            _timeRemaining.Elapsed += this.CallElapsed;
            _timeRemaining.Start();
            _timeShown.Start();
        }

        private void CallElapsed(object sender, ElapsedEventArgs e)
        {
            _timeShown.Reset();
            _timeShown.Start();
            _timeRemaining.Interval = this.Interval;

            this.Elapsed(sender, e);
        }
    }
}
