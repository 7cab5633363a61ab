/*
 * Shows the wait cursor and restores earlier cursors in nested order. One static stack, guarded by
 * one lock, is shared by every instance, so Push and Pop calls from any instance or thread pair up
 * last in, first out.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Core.Data;
using Core.Win32;
using static Core.Sys.WaitIndicator;

namespace Core.UI
{
    #region IWaitIndicator
    public class WaitIndicatorImpl :IWaitIndicator
    {
        #region Private data
        
        private const int MAX_WAITINDICATORS = 10;
        private static readonly object _syncRoot = new object();

        // Stack to remember previous cursors
        private static readonly Stack _pointers = new Stack();

        #endregion //private data

        #region IWaitIndicator Members
        public void Push()
        {
            lock (_syncRoot)
            {
                IntPtr hcursor;

                hcursor = User32.GetCursor();

                _pointers.Push(hcursor);
                // Ok to set it this way regardless
                Cursor.Current = Cursors.WaitCursor;
            }
        }

        public void Pop()
        {

            lock (_syncRoot)
            {
                // Might have messed things up some other way
                if (_pointers.Count > 0)
                {
                    // Restores the Win32 cursor saved by the latest Push; a Pop with no matching
                    // Push does nothing.
                    IntPtr hcursor = (IntPtr)_pointers.Pop();
                    User32.SetCursor(hcursor);
                }
            }
        }
        #endregion
    }
    #endregion
}
