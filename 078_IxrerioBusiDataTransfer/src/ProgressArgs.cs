/*
 * Event data for progress reports, pairing an action text with a count.
 */
using System;

namespace Ixrerio.Busi.DataTransfer {
    public class ProgressArgs : EventArgs {
        /// <summary>
        /// Leaves Action null and Count zero until they are set.
        /// </summary>
        public ProgressArgs() {
        }

        public ProgressArgs(string action, int count) {
            Action = action;
            Count = count;
        }

        public string Action { get; set; }
        public int Count { get; set; }
    }
}
