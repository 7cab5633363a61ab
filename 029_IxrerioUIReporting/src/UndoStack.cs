/*
 * Undo history of Section snapshots, holding at most ten entries. Push stores what s.Copy()
 * returns, Pop returns the newest entry or null when empty, and a full stack drops its oldest
 * entry.
 */
using Core.Rpt.Data;

namespace Ixrerio.UI.Reporting
{
    internal class UndoStack
    {        
        private Section[] _stack;
        private int _currentCount;
        /// <summary>
        /// Capacity, fixed at ten when the constructor sizes the array.
        /// </summary>
        private int _numberOfSpaces = 10;

        internal UndoStack()
        {
            _stack = new Section[_numberOfSpaces];
        }

        internal Section Pop()
        {
            if (_currentCount > 0)
            {
                _currentCount--;
                Section retSec = _stack[_currentCount];
                // The slot is set to null so the stack no longer references the popped section.
                _stack[_currentCount] = null;
                return retSec;
            }
            return null;
        }

        internal void Clear()
        {
            _currentCount = 0;
            for (int i = 0; i < _numberOfSpaces; i++)
            {
                _stack[i] = null;
            }
        }

        internal void Push(Section s)
        {
            if (_currentCount < _numberOfSpaces)
            {
                _stack[_currentCount] = (Section)s.Copy();
                _currentCount++;
            }
            else 
            {
                // On a full stack, each entry shifts down one slot and index 0 is discarded. The
                // new copy then goes in at index 9 (_currentCount - 1), so Count stays at 10.
                for (int i = 0; i < _numberOfSpaces; i++)
                {
                    if (i + 1 < _numberOfSpaces)
                    {
                        _stack[i] = _stack[i + 1];
                    }
                }
                _stack[_currentCount - 1] = (Section)s.Copy();
            }
        }

        internal int Count
        {
            get
            {
                return _currentCount;
            }
        }
      
    }
}
