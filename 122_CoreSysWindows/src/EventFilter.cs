using System;
using System.ComponentModel;
using System.Timers;

namespace Core.Sys.Windows
{
	/// <summary> An event filter.
	/// Used to delay an event processing and discard extraneous events within a given time window. </summary>
	/// <typeparam name="T"> Generic event type parameter </typeparam>
	public class EventFilter<T> : IDisposable where T : EventArgs
	{
		private const int DEFAULT_WINDOW = 150;
		private readonly Timer _timer;
		private object _pendingSender;
		private T _pendingEventArgs;

		/// <summary> Event queue for all listeners interested in the EventRaised event. </summary>
		public event EventHandler<T> EventRaised;

		/// <summary> Constructor. </summary>
		/// <param name="synchronizingObject"> The synchronizing object. </param>
		public EventFilter(ISynchronizeInvoke synchronizingObject) : this(synchronizingObject, DEFAULT_WINDOW) {}

		/// <summary> Constructor. </summary>
		/// <param name="synchronizingObject"> The synchronizing object. </param>
		/// <param name="milliseconds">		   The milliseconds. </param>
		public EventFilter(ISynchronizeInvoke synchronizingObject, int milliseconds)
		{
			//	Initialize the timer used to eliminate extraneous events
			_timer = new Timer {Interval = milliseconds};
			_timer.SynchronizingObject = synchronizingObject;
			_timer.Elapsed += Elapsed;
		}

		/// <summary> Destructor. </summary>
		~EventFilter()
		{
			Dispose(false);
		}

		/// <summary> Releases unmanaged and - optionally - managed resources. </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary> Clean up any resources being used. </summary>
		/// <param name="disposing"> True if managed resources should be disposed; otherwise, false. </param>
		protected virtual void Dispose(bool disposing)
		{
			if ( disposing )
			{
				_timer.Elapsed -= Elapsed;
				_timer.Dispose();
			}
		}

		/// <summary>
		/// Posts an event.
		/// Post an event from the event source.  Events will be filtered.  The last event posted within the window configured within
		/// the constructor (default is 150ms)
		/// will be forwarded to all EventRaised listeners.
		/// </summary>
		/// <param name="sender"> Source of the event. </param>
		/// <param name="e">	  Event information to send to registered event handlers. </param>
		public void PostEvent(object sender, T e)
		{
			//	Stop the timer
			_timer.Enabled = false;

			//	Save the pending event
			_pendingSender = sender;
			_pendingEventArgs = e;

			//	Starting the next collection cycle
			_timer.Enabled = true;
		}

		/// <summary> Event filter elapsed. </summary>
		/// <param name="sender"> Source of the event. </param>
		/// <param name="e">	  Event information to send to registered event handlers. </param>
		private void Elapsed(object sender, EventArgs e)
		{
			_timer.Enabled = false;

			var handlers = EventRaised;
			handlers?.Invoke(_pendingSender, _pendingEventArgs);

			_pendingSender = null;
			_pendingEventArgs = default(T);
		}
	}
}
