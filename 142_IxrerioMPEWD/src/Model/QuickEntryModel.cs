/*
 * Connects a quick entry view to a LineItemData instance that holds the item being edited.
 * SetCurrentTransferItem assigns the transfer item and then, depending on the edit mode, either
 * opens the referenced existing item for change or inserts the item after the previous item within
 * the current group marks. SaveItem commits the result through AcceptItemUsingUIExchange. The
 * read-only state is kept in the line item's flags, not in this model.
 */
using Core.Sys;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Core.Data;
using Ixrerio.Busi.Dim;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;

using Action = System.Action;

namespace Ixrerio.MP.EWD.Model
{
    public class QuickEntryModel : IModel
    {
        #region properties
        public bool IsReadOnly
        {
            get { return LineItemData.IsReadOnly; }
            set
            {
                // Only the READONLY bit is set or cleared; all other flag bits keep their values.
                if (value)
                    this.LineItemData.Flags |= LinFlags.READONLY;
                else
                    this.LineItemData.Flags &= ~LinFlags.READONLY;
            }
        }

        public LineItemData LineItemData { get; private set; }
        public EDPL EstDataPriceList {get {return LineItemData.EstDataPriceList;}}
        public bool IsExpressView { get; private set; }
        
        public BatchObservableCollection<IQuickEntryRow> TransferItemCollection { get; private set; }

        public ObservableCollection<CategoryInfo> CategoryCollection { get; private set; }

        #endregion

        #region constructor
        public QuickEntryModel(
            LineItemData lineItemData,
            ObservableCollection<CategoryInfo> categoryCollection,
            BatchObservableCollection<IQuickEntryRow> transferItemCollection, 
            bool isExpressView)
        {
            LineItemData = lineItemData;
            CategoryCollection = categoryCollection;
            TransferItemCollection = transferItemCollection;
            IsExpressView = isExpressView;
        }
        #endregion

        #region methods

        internal TransferItemDoc SetCurrentTransferItem(TransferItemDoc transferItem, EditMode mode)
        {
            LineItemData.TransferItem = transferItem;

            // In any mode other than Modify or Insert, only the transfer item is assigned.
            if (mode == EditMode.Modify)
            {
                LineItemData.ModifyItem(transferItem.RefItemID);
            }
            else if (mode == EditMode.Insert)
            {
                LineItemData.InsertItem(
                    LineItemData.GroupMarks,
                    LineItemData.PreviousItemID,
                    transferItem);
            }

            // Returns what LineItemData holds after the modify or insert step, not the argument
            // itself.
            return LineItemData.TransferItem;
        }

        /// <summary>
        /// Commits whatever LineItemData currently holds, as set up by SetCurrentTransferItem.
        /// </summary>
        internal void SaveItem(TransferItemDoc transferItem)
        {
            // Save the item to the database
            // i.e. AddItem or ModifyItem depending on EditMode
           LineItemData.AcceptItemUsingUIExchange(false);
        }
        #endregion
    }
}
