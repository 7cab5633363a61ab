/*
 * Event data carrying a type, code and profile together with ConfirmFlagEnum flags, all set by the
 * one constructor and left writable afterwards.
 */
namespace Ixrerio.Busi.DataTransfer
{
    using System;
    using Ixrerio.Data;

    public class ConfirmEventArgs : EventArgs
    {
        public ConfirmEventArgs(string type, string code, string profile, ConfirmFlagEnum confirmFlags)
        {
            this.Type = type;
            this.Code = code;
            this.Profile = profile;
            this.ConfirmFlags = confirmFlags;
        }

        public string Type { get; set; }

        public string Code { get; set; }

        public string Profile { get; set; }

        public ConfirmFlagEnum ConfirmFlags { get; set; }
    }
}
