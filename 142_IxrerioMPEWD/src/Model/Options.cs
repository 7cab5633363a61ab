using System;
namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Specifies the duplicate checking options of the duplicate checks that can happen when a dimension is being changed.
    /// </summary>
    [Flags]
    public enum Options : int
    {
        /// <summary>
        /// Normal processing.
        /// </summary>
        LIN_DC_NONE = 0x0,
        /// <summary>
        /// Skip all dup line items.
        /// </summary>
        LIN_DC_SKIP_ALL_DUPES = 0x0001,
        /// <summary>
        /// Bypass the to-be-expanded groups room.
        /// </summary>
        LIN_DC_BYPASS_ROOM = 0x0002,
        /// <summary>
        /// Allow the add of a dup line item.
        /// </summary>
        LIN_DC_ALLOW_ITEM = 0x0004,
        /// <summary>
        /// Allow the add of all dup line item.
        /// </summary>
        LIN_DC_ALLOW_ALL_DUPES = 0x0008,
        /// <summary>
        /// Modify existing line item.
        /// </summary>
        LIN_DC_MODIFY = 0x0010,
        /// <summary>
        /// Because of code out of the control of the dup line item code must abort the add.
        /// </summary>
        LIN_DC_ABORT = 0x0020,
        /// <summary>
        /// Bold this if possible.
        /// </summary>
        LIN_DC_BOLD = 0x0040,
        /// <summary>
        /// Skip this dup if user error, not if add all.
        /// </summary>
        LIN_DC_SKIP_ITEM = 0x0080,
        /// <summary>
        /// Processed bypassed.
        /// </summary>
        LIN_DC_BYPASS = 0x0100,

        // Masks
        /// <summary>
        /// The options that are applicable for a to-be-dim line-item.
        /// </summary>
        LIN_DC_LIN_OPTIONS = 
            LIN_DC_SKIP_ALL_DUPES | LIN_DC_ALLOW_ITEM | LIN_DC_ALLOW_ALL_DUPES | LIN_DC_MODIFY | 
            LIN_DC_ABORT | LIN_DC_BOLD | LIN_DC_SKIP_ITEM,
        /// <summary>
        /// The options applicable for to-be-expanded groups.
        /// </summary>
        LIN_DC_GRP_OPTIONS = 
            LIN_DC_SKIP_ALL_DUPES | LIN_DC_BYPASS_ROOM | LIN_DC_ALLOW_ITEM | LIN_DC_ALLOW_ALL_DUPES | 
            LIN_DC_MODIFY | LIN_DC_ABORT | LIN_DC_BOLD | LIN_DC_SKIP_ITEM,
    }
}
