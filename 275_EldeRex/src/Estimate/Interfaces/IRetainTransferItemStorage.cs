/*
 * Read-only bulk, adding and depreciation flags, plus calls to finish editing and to clear the
 * item history.
 */
namespace EldeRex.Estimate.Interfaces
{
    public interface IRetainTransferItemStorage
    {
        bool IsBulkItem { get; }
        bool IsAdding { get; }
        bool ShowDepreciation { get; }

        void FinishEditingItem();
        void ClearItemHistory();
    }
}
