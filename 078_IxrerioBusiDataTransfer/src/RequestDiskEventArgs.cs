/*
 * Event data naming a disk number and a CheckOnly flag.
 */
using System;

namespace Ixrerio.Busi.DataTransfer {
    public class RequestDiskEventArgs : EventArgs {
        /// <summary>
        /// No range check is made, so zero or negative disk numbers pass through.
        /// </summary>
        public RequestDiskEventArgs(int diskNum, bool checkOnly) {
            DiskNumber = diskNum;
            CheckOnly = checkOnly;
        }

        public bool CheckOnly { get; set; }
        public int DiskNumber { get; set; }
    }
}
