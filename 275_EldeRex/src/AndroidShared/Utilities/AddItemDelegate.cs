/*
 * Callback type that takes one TransferItemDoc and returns a boolean result.
 */
using Ixrerio.Busi.Transfer;

namespace EldeRex.AndroidShared.Utilities
{
    public delegate bool AddItemDelegate(TransferItemDoc transferItem);
}
