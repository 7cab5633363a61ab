/*
 * Event data for a rename: a code, its title, a mask length and the kind of rename from
 * RenameTypeEnum.
 */
using System;

namespace Ixrerio.Busi.DataTransfer {
    public class RenameEventArgs : EventArgs {
        /// <summary>
        /// Values are stored without checks, so any int is accepted for maskLen.
        /// </summary>
        public RenameEventArgs(string code, string title, int maskLen, RenameTypeEnum renType) {
            Code = code;
            Title = title;
            MaskLen = maskLen;
            RenameType = renType;
        }

        public string Code { get; set; }
        public int MaskLen { get; set; }
        public string Title { get; set; }
        public RenameTypeEnum RenameType { get; set; }
    }
}
