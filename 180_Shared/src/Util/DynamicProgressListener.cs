/*
 * Turns nested progress reports into single text updates for a handler, storing at most two nested
 * levels. Push and Pop move _currentLevel up and down. Levels beyond the second still count, so
 * Pops stay balanced, but they store and report nothing. Each change reports the current level's
 * description, or an empty string once every level is popped.
 */
using System;
using Core.Sys;
using Core.Sys.Zip;

namespace Shared.Util
{
	public class DynamicProgressListener : IDynamicProgress
	{
		public DynamicProgressListener(Action<string, object> progressUpdateHandler, object stateData)
		{
			_progressUpdateHandler = progressUpdateHandler;
			_stateData = stateData;
		}

		public void Push(string action, int maximum, AllowCancelEnum allowCancel)
		{
			++_currentLevel;
			if (_currentLevel < MAX_LEVELS)
			{
				_levels[_currentLevel] = new ProgressLevel(action);
				ReportProgress();
			}
		}

		public bool Pop()
		{
			if (_currentLevel < MAX_LEVELS)
			{
				_levels[_currentLevel--] = null;
				ReportProgress();
			}
			else
			{
				--_currentLevel;
			}


			return true;
		}

		public int CurrentIndex
		{
			get { return _currentLevel; }
		}

		public string Item
		{
			set
			{
				if (_currentLevel >= 0 && _currentLevel < MAX_LEVELS)
				{
					_levels[_currentLevel].CurrentItem = value;

					ReportProgress();
				}
			}
		}

		/// <summary>
		/// Numeric progress is ignored; only text is reported.
		/// </summary>
		public int Value
		{
			set
			{
			}
		}

		/// <summary>
		/// Always false, so work reporting through this listener can't be cancelled by it.
		/// </summary>
		public bool Cancelled
		{
			get { return false; }
		}

		void ReportProgress()
		{
			if (_progressUpdateHandler != null)
			{
				if (_currentLevel < 0)
				{
					_progressUpdateHandler(string.Empty, _stateData);
				}
				else if (_currentLevel < MAX_LEVELS)
				{
					var levels = _levels[_currentLevel];
					_progressUpdateHandler(levels.CurrentDescription, _stateData);
				}
			}
		}

		const int MAX_LEVELS = 2;
		class ProgressLevel
		{
			public ProgressLevel(string name)
			{
				Name = name;
			}

			public string Name { get; set; }
			public string CurrentItem { get; set; }

			public string CurrentDescription
			{
				get
				{
					if (!string.IsNullOrWhiteSpace(CurrentItem))
					{
						// For example, Name "Extracting" with item "a.txt" gives "Extracting:
						// a.txt".
						return Name + ": " + CurrentItem;
					}
					return Name;
				}
			}
		}

		private ProgressLevel[] _levels = new ProgressLevel[MAX_LEVELS];
		private int _currentLevel = -1;

		Action<string, object> _progressUpdateHandler;
		object _stateData;
	}
}
