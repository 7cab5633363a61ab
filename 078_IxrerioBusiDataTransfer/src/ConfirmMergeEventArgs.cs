/*
 * Event data holding a type and a profile code for a merge confirmation, both set by the
 * constructor.
 */
namespace Ixrerio.Busi.DataTransfer
{
    using System;

    public class ConfirmMergeEventArgs : EventArgs
    {
        public ConfirmMergeEventArgs(string type, string profileCode)
        {
            this.Type = type;
            this.ProfileCode = profileCode;
        }

        public string Type { get; set; }

        public string ProfileCode { get; set; }
    }
}
