/*
 * Remembers when the last event was recorded and reports, on a checked call, whether more than
 * Timeout passed since then. The default timeout is 15 minutes.
 */
using System;

namespace Shared
{
    public class InactivityTimer
    {
        private const double DefaultTimeoutMinutes = 15;

        public static readonly TimeSpan DefaultTimeout = TimeSpan.FromMinutes(DefaultTimeoutMinutes);

        public InactivityTimer (bool recordEventNow = false)
            : this (recordEventNow, DefaultTimeout) 
        {
        }

        public InactivityTimer (bool recordEventNow, TimeSpan timeout) 
        {
            Timeout = timeout;
            if (recordEventNow) {
                RecordEvent (false);
            }
        }

        public TimeSpan Timeout {
            get; 
            set;
        }

        /// <summary>
        /// Always moves the last event to now, even when it reports a timeout, and a zero or
        /// negative Timeout disables the check. Example: last event at 10:00, a 15-minute Timeout
        /// and a call at 10:16 give true.
        /// </summary>
        public bool RecordEvent (bool checkTimeout)
        {
            DateTime now = DateTime.Now;
            bool timedOut = false;

            if (checkTimeout) {
                TimeSpan timeout = this.Timeout;
                if (timeout > TimeSpan.Zero && now.Subtract (this.lastEvent) > timeout) {
                    timedOut = true;
                }
            }

            this.lastEvent = now;
            return timedOut;
        }

        /// <summary>
        /// Starts at DateTime.MinValue, so the first checked call with no earlier event reports a
        /// timeout whenever Timeout is positive.
        /// </summary>
        DateTime lastEvent = DateTime.MinValue;
    }
}
