/*
 * Event data for adding an estimate: an instance number, user, project and profile codes, an MFN
 * value and a read-only flag, all settable after construction.
 */
using System;

namespace Ixrerio.Busi.DataTransfer {

    public class AddEstimateEventArgs : EventArgs {

        /// <summary>
        /// Each argument is stored as given, with no null or range checks.
        /// </summary>
        public AddEstimateEventArgs(int instance, string userID, string projCode, string profileCode, string mfn, bool readOnly) {
            Instance = instance;
            UserID = userID;
            ProjCode = projCode;
            ProfileCode = profileCode;
            MFN = mfn;
            ReadOnly = readOnly;
        }

        public int Instance { get; set; }
        public string UserID { get; set; }
        public string ProjCode { get; set; }
        public bool ReadOnly { get; set; }
        public string ProfileCode { get; set; }
        public string MFN { get; set; }

    }

}
