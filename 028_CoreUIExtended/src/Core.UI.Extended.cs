/*
 * Defines event arguments that carry a string and a settable exit flag, and a comparer that orders
 * WinForms controls by ascending TabIndex.
 */
using System;
using System.Collections.Generic;

namespace Core.UI.Extended {
    public class SaveAndExitEventArgs : EventArgs {
        private bool _exit;
        public SaveAndExitEventArgs(string str, bool exit) {
            SaveStr = str;
            _exit = exit;
        }
        public string SaveStr { get; private set; }
        public bool Exit { get { return _exit; } set { _exit = value; } }
    }

    public class ControlTabIdxComparer : IComparer<System.Windows.Forms.Control> {
        public int Compare(System.Windows.Forms.Control ctrl1, System.Windows.Forms.Control ctrl2) {
            int idx1 = ctrl1.TabIndex;
            int idx2 = ctrl2.TabIndex;
            // Equal TabIndex values return 0, so List.Sort may leave such controls in any relative
            // order.
            return idx1.CompareTo(idx2);
        }
    }
}
