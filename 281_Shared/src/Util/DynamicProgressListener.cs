/*
 * Turns nested Push and Pop calls into single text messages for a caller-supplied handler, always
 * passed along with the caller's state object. An index tracks stack depth. Only levels 0 and 1
 * keep a name and current item; deeper pushes and pops just move the index. Each change at a
 * tracked level reports the level now on top, or an empty string once every level has been popped.
 */
using System;
using Core.Sys;

// Implementation of IDynamicProgress that just calls a function with a progress message.
// Supports two levels of progress, but it throws away any progress above two levels.
//
namespace Shared.Util
{
    public class DynamicProgressListener : IDynamicProgress
    {
        private class ProgressLevel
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
                    // Example: Name "Saving" with item "photo1" gives "Saving: photo1"; a null or
                    // blank item gives just "Saving".
                    return (!string.IsNullOrWhiteSpace(CurrentItem)) ? Name + ": " + CurrentItem : Name;
                }
            }
        }

        private const int MAX_LEVELS = 2;

        private Action<string, object> _progressUpdateHandler;
        private object _stateData;

        private ProgressLevel[] _levels = new ProgressLevel[MAX_LEVELS];
        /// <summary>
        /// A value of -1 means nothing is pushed; values of 2 or more count untracked deeper
        /// levels.
        /// </summary>
        private int _currentLevel = -1;

        public DynamicProgressListener(Action<string, object> progressUpdateHandler, object stateData)
        {
            _progressUpdateHandler = progressUpdateHandler;
            _stateData = stateData;
        }
        #region IDynamicProgress Members

        public void Push(string action, int maximum, AllowCancelEnum allowCancel)
        {
            _currentLevel++;

            // A third nested push still raises the index to 2 but stores and reports nothing.
            if (_currentLevel< MAX_LEVELS)
            {
                _levels[_currentLevel] = new ProgressLevel(action);
                ReportProgress();
            }
        }

        public bool Pop()
        {
            // Clears the top slot, steps down and reports the new top. Example: after pushing A, B
            // and C, the first Pop only moves the index from 2 to 1 silently; the next clears B
            // and reports A's description.
            if (_currentLevel < MAX_LEVELS)
            {
                _levels[_currentLevel--] = null;
                ReportProgress();
            }
            else
            {
                _currentLevel--;
            }

            return true; // returning false is for cut logic in Jalterel.
        }

        public int CurrentIndex { get { return _currentLevel; } }

        public string Item
        {
            set
            {
                // Ignored when nothing is pushed or the top level is untracked.
                if (_currentLevel >= 0 && _currentLevel < MAX_LEVELS)
                {
                    _levels[_currentLevel].CurrentItem = value;
                    ReportProgress();
                }
            }
        }

        /// <summary>
        /// Numeric progress is discarded, and Cancelled never requests cancellation.
        /// </summary>
        public int Value
        {
            set
            {

            }
        }

        public bool Cancelled
        {
            get { return false; }
        }

        #endregion

        private void ReportProgress()
        {
            if (_progressUpdateHandler != null)
            {
                if (_currentLevel < 0)
                {
                    _progressUpdateHandler(string.Empty, _stateData);
                }
                else if (_currentLevel < MAX_LEVELS)
                {
                    var level = _levels[_currentLevel];
                    _progressUpdateHandler(level.CurrentDescription, _stateData);
                }
            }
        }
    }
}
