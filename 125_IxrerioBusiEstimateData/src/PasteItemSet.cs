using Core.Sys;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// A run of pasted line items going into one grouping: each item is inserted after the one
    /// inserted before it, the first after the given preceding item, so the run keeps its order.
    /// </summary>
    public class PasteItemSet
    {
        private readonly EstData _ed;
        private readonly int _grpID;
        private readonly LinInsertSource _insertSource;
        private int _lastItemID;

        public PasteItemSet(EstData ed, int grpID, int preceedingItemID, LinInsertSource insertSource)
        {
            _ed = ed;
            _grpID = grpID;
            _lastItemID = preceedingItemID;
            _insertSource = insertSource;
        }

        /// <summary>
        /// Inserts the item after the last one of the set and adds its new ID to addedIds.
        /// </summary>
        /// <returns>false if the estimate refused the insert</returns>
        public bool Add(TransferItemDoc item, IDRefList addedIds)
        {
            int newItemID = _ed.NextAvailLinID;
            int splitID;
            if (!_ed.LIN_InsertItem(_grpID, _lastItemID, newItemID, item, 0, _insertSource, false, out splitID))
            {
                return false;
            }

            addedIds.Add(newItemID);
            _lastItemID = newItemID;
            return true;
        }

        /// <summary>
        /// Ends the set.
        /// </summary>
        /// <returns>the ID of the last item inserted, or the preceding item's when none was</returns>
        public int EndProcess()
        {
            return _lastItemID;
        }
    }
}
