/*
 * Event data reporting a data transfer: the items moved, whether it succeeded, a cancel flag and a
 * log text.
 */
using System;
using Core.Sys;

namespace Ixrerio.Busi.DataTransfer {

    public class DataXfrEventArgs : EventArgs {

        public DataXfrEventArgs([NotNull] XfrItem[] xfrItems, bool success, bool cancel = false, [CanBeNull] string transferLog = null ) {
            TransferSuccessful = success;
            this.XfrItems = xfrItems;
            Cancel = cancel;
            // A null log becomes an empty string, so readers of TransferLog need not test for
            // null.
            TransferLog = transferLog ?? string.Empty;
        }

        public DataXfrEventArgs() {   
            // Defaults give an empty array and empty log, though the setters still accept null.
            this.XfrItems = new XfrItem[0];
            TransferSuccessful = false;
            Cancel = false;
            TransferLog = string.Empty;
        }

        [NotNull]
        public XfrItem[] XfrItems { get;set; }
        
        public bool TransferSuccessful { get;set; }

        [NotNull]
        public string TransferLog { get;set; }
        
        public bool Cancel { get; set; }

        [NotNull]
        public static DataXfrEventArgs Empty {
            // Each read builds a new instance, so changes made to one result never reach the next.
            get {
                return new DataXfrEventArgs();
            }
        }
    }
}
