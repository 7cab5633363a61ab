/*
 * Event data carrying one error message text, stored as given, null included.
 */
using System;

namespace Ixrerio.Busi.DataTransfer {
    public class ErrorEventArgs : EventArgs {
        public ErrorEventArgs(string msg) {
            Message = msg;
        }

        public string Message { get; set; }
    }
}
