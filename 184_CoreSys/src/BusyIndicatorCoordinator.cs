using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
namespace Core.Sys
{
	/// <summary>
	/// A coordinator may be used with a progress bar binding in order to toggle its visibility when any listed
	/// task is in progress.  Any progress bar binding with an IsBusy source (e.g., a coordinator) may be visible
	/// only when the coordindator is busy.  Each task is then added as the need arrises and removed when it completes.
	/// </summary>
	public class BusyIndicatorCoordinator
	{
		private readonly object _parent;

		/// <summary>
		/// Busy while any task is listed; BusyContent shows the content of the oldest one.
		/// </summary>
		public bool IsBusy { get { return _tasks.Count > 0; } }
		public object BusyContent { get { return _tasks.Count > 0 ? _tasks[0].Value : null; } }

		private readonly object _taskLock = new object();
		[NotNull]
		private readonly IList<KeyValuePair<object, object>> _tasks = new List<KeyValuePair<object, object>>();

		public BusyIndicatorCoordinator (object parent)
		{
			if (parent == null)
				throw new ArgumentNullException("parent");
			_parent = parent;
		}

		public void AddTask (object task, object busyContent)
		{
			// Null tasks are ignored, so they never make the indicator busy.
			if (task == null) return;
			lock (_taskLock)
			{
				_tasks.Add(new KeyValuePair<object, object>(task, busyContent));
				OnBusyChange();
			}
		}

		public void CompleteTask (object task)
		{
			if (task == null) return;
			lock (_taskLock)
			{
				// Counts entries before the first match by reference; no match gives Count, which
				// the range check rejects, so an unknown task changes nothing.
				int index = _tasks.TakeWhile(item => item.Key != task).Count();
				if (index >= 0 && index < _tasks.Count)
				{
					_tasks.RemoveAt(index);
					OnBusyChange();
				}
			}
		}

		/// <summary>
		/// The parent must implement INotifyPropertyChangedHandler, or the cast throws when a task
		/// is added or completed.
		/// </summary>
		private void OnBusyChange ()
		{
			((INotifyPropertyChangedHandler)(dynamic)_parent).OnChange("IsBusy");
			((INotifyPropertyChangedHandler)(dynamic)_parent).OnChange("BusyContent");
		}
	}
}
