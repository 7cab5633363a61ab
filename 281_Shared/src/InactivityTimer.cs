using System;

namespace Shared {

    /// <summary>
    /// This class is used to determine if the user has been inactive for an amount of time
    /// </summary>
    public class InactivityTimer
    {
        /// <summary>
        /// Fifteen minutes unless a caller passes its own timeout.
        /// </summary>
        private const double DefaultTimeoutMinutes = 15;
        public static readonly TimeSpan DefaultTimeout = TimeSpan.FromMinutes(DefaultTimeoutMinutes);

        public InactivityTimer(bool recordEventNow = false)
            : this(recordEventNow, DefaultTimeout)
        {

        }

        public InactivityTimer(bool recordEventNow, TimeSpan timeout)
        {
            Timeout = timeout;

            if(recordEventNow)
            {
                // Sets the starting point so the first checked event measures from construction
                // rather than from DateTime.MinValue.
                RecordEvent(false);
            }
            
        }
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Left at MinValue, the first RecordEvent(true) with no earlier event always reports a
        /// timeout.
        /// </summary>
        DateTime _lastEvent = DateTime.MinValue;
        /// <summary>
        /// Records time of last event
        /// </summary>
        /// <param name="checkTimeout">If true, returns true iff this event is longer than timeout duration since last event.  If false, returns false.</param>
        public bool RecordEvent(bool checkTimeout)
        {
            DateTime now = DateTime.Now;
            bool hasTimedOut = false;

            if (checkTimeout)
            {
                TimeSpan timeout = Timeout;
                // A zero or negative timeout turns the check off, so the method returns false.
                if (timeout > TimeSpan.Zero)
                {
                    TimeSpan currentLength = now.Subtract(_lastEvent);
                    if (currentLength > timeout) 
                    {
                        hasTimedOut = true;
                    }
                }
            }


            // Updated even when the check reports a timeout, so the next call measures from this
            // event.
            _lastEvent = now;
            return hasTimedOut;
        }

    }
}
