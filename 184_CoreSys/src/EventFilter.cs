/*
 * Debounces an event. Each PostEvent stores the latest sender and args and restarts a wait of the
 * given milliseconds (150 by default). Only when no newer post arrives in that window does Elapsed
 * raise EventRaised once with the last pair, then clear it. The timer's SynchronizingObject
 * marshals Elapsed onto that object's thread.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Timers;

namespace Core.Sys
{
    public class EventFilter<T> : IDisposable where T : EventArgs
    {
        private const int DEFAULT_WINDOW = 150;

        private readonly System.Timers.Timer _timer;
        private Object _pendingSender;
        private T _pendingEventArgs;

        public event EventHandler<T> EventRaised;

        public EventFilter(ISynchronizeInvoke synchronizingObject)
            : this(synchronizingObject, DEFAULT_WINDOW)
        {
        }

        public EventFilter(ISynchronizeInvoke synchronizingObject, int milliseconds)
        {
            _timer = new System.Timers.Timer
            {
                Interval = milliseconds,
                SynchronizingObject = synchronizingObject
            };
            _timer.Elapsed += Elapsed;
        }

        ~EventFilter()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Elapsed -= Elapsed;
                _timer.Dispose();
            }
        }

        public void PostEvent(Object sender, T e)
        {
            // Disabling and re-enabling restarts the interval. With a 150 ms window, posts 100 ms
            // apart keep postponing the raise until 150 ms after the last post.
            _timer.Enabled = false;
            _pendingSender = sender;
            _pendingEventArgs = e;
            _timer.Enabled = true;
        }

        private void Elapsed(Object sender, EventArgs e)
        {
            // AutoReset stays at its default of true, so disabling the timer here stops it from
            // firing again.
            _timer.Enabled = false;

            var handler = EventRaised;
            if (handler != null)
            {
                handler(_pendingSender, _pendingEventArgs);
            }

            _pendingSender = null;
            _pendingEventArgs = null;
        }
    }
}
