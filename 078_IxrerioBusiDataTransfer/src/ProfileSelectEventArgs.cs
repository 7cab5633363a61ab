/*
 * Event data naming the selected profile code, which is stored without checks.
 */
using System;

namespace Ixrerio.Busi.DataTransfer {
    public class ProfileSelectEventArgs : EventArgs {
        public ProfileSelectEventArgs(string profileCode) {
            ProfileCode = profileCode;
        }

        public string ProfileCode { get; set; }
    }
}
