/*
 * Logs an added TransferItemDoc with its input method, and isCustomItem defaults to false.
 */
using Shared.Logging;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items
{
    public interface IItemAddedLogger
    {
        void LogItemAdded(LineItemInputMethod inputMethod, TransferItemDoc transferItem, bool isCustomItem = false);
    }
}
