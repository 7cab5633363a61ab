using Shared.RefSearch;
using System;
using System.Collections.Generic;
using System.Linq;
using Xm8Operations;
using Shared.ItemSearch;
using Shared.Managers;
using Shared.Util;
using Shared.Interfaces;
using Ixrerio.Busi.Transfer;
using Jalterel.Core.Project.Busi.Transfer;
using System.IO;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// This model handles getting reference (ItemSearch) items using reference selections.
    /// </summary>
    public class ReferenceSearchModel : IItemsListModel
    {
        /// <summary>
        /// The folder name depends only on the region setting, so global builds use the en-GB
        /// reference set and all others the en-US set.
        /// </summary>
        public static string RefSearchFolder
        {
            get
            {
                if (RegionUtil.IsGlobal)
                    return "en-GBrefSearch";
                else
                    return "en-USrefSearch";
            }
        }

        #region Properties

        public List<TransferItemDoc> TransferItemDocs { get; } = new List<TransferItemDoc>();

        private Dictionary<string, List<TransferItemDoc>> _headerItems;

        /// <summary>
        /// The methods contained in the IXm8ItemEntryOperations for this class are expected to be written with the
        /// latest active partial estimate in mind. If the design is changed to allow for the dlg to stay open whilst
        /// a partial estimate is toggled outside of the dlg, then any IXm8ItemEntryOp must be from the spec of the
        /// correct partial estimate.
        /// </summary>
        private IXm8ItemEntryOperations _xm8ItemEntryOps;

        public ItemsData RefSearchData { get; private set; }

        public string RefSearchPath { get; private set; }

        public List<RSParentTopic> RSParentTopics { get; private set; }

        public HotSpot SelectedHotSpot { get; set; }

        public RSParentTopic SelectedParentTopic { get; set; }

        /// <summary>
        /// Reads as the first of SelectedHeaders, or null when that list is null; assigning
        /// replaces the whole list with a one-element list, even when the value is null.
        /// </summary>
        public RSHeader SelectedHeader
        {
            get
            {
                if (SelectedHeaders == null)
                    return null;
                else
                    return SelectedHeaders.FirstOrDefault();
            }
            set
            {
                SelectedHeaders = new List<RSHeader> { value };
            }
        }
        public List<RSHeader> SelectedHeaders { get; set; }

        public Action<string> TransferItemError;
        #endregion Properties

        public ReferenceSearchModel(IXm8ItemEntryOperations itemEntryOps, ItemsData refSearchData, string refSearchPath, ISelectedGroupsNotifier selectionNotifier)
        {
            _xm8ItemEntryOps = itemEntryOps;
            RefSearchData = refSearchData;
            RefSearchPath = refSearchPath;
            RSParentTopics = RefSearchData.GetRSParentTopics();
            _headerItems = new Dictionary<string, List<TransferItemDoc>>();
        }

        /// <summary>
        /// Throws KeyNotFoundException for a header code that the last UpdateItems call did not
        /// load.
        /// </summary>
        public List<TransferItemDoc> GetItemsForHeader(string headerCode) => _headerItems[headerCode];

        /// <summary>
        /// Queries PL using ItemSearch using reference selections
        /// </summary>
        /// <returns> True if it updated, false otherwise </returns>
        public bool UpdateItems()
        {
            // The database is opened per call and disposed on exit, so nothing is held open
            // between updates.
            using (ReferenceItems itemSearchEntry = new ReferenceItems(System.IO.Path.Combine(FactoryManager.PreferenceFactory.Create().DatabaseDir, "itemSearch.db"), _xm8ItemEntryOps.PriceListName))
            {
                // If there are no Reference Items in ItemSearch db, tell the form to not activate the Tab.
                if (!itemSearchEntry.RefItemsTableExists())
                    return false;

                // Both collections are cleared only after the table check passes, so a false
                // return keeps the previous results.
                this.TransferItemDocs.Clear();
                _headerItems.Clear();

                // SelectedHeaders must be set before this call; a null list throws here.
                var selectedCatSels = SelectedHeaders.Select(header => header.Code);

                foreach (string currentHeaderCode in selectedCatSels)
                {
                    // Duplicate header codes are queried once, so TransferItemDocs never holds the
                    // same header's items twice.
                    if (!_headerItems.ContainsKey(currentHeaderCode))
                    {
                        // The search is narrowed to one header at a time so each result list can
                        // be stored under its own code.
                        itemSearchEntry.UpdateItemCatSels(new List<string>() { currentHeaderCode });
                        var currentItems = GetTransferItemsFromCatSels(itemSearchEntry);
                        TransferItemDocs.AddRange(currentItems);
                        _headerItems.Add(currentHeaderCode, currentItems);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Any error message is passed to TransferItemError and that cat-sel is skipped; items with
        /// a blank code are dropped silently.
        /// </summary>
        private List<TransferItemDoc> GetTransferItemsFromCatSels(ReferenceItems referenceItem)
        {
            List<TransferItemDoc> itemDocs = new List<TransferItemDoc>();
            foreach (var catSel in referenceItem.CurrentCatSels)
            {
                string errorMessage;
                var item = _xm8ItemEntryOps.GetTransferItemFromCatSel(catSel, out errorMessage);
                if (!string.IsNullOrWhiteSpace(errorMessage))
                    TransferItemError?.Invoke(errorMessage);
                else if (!string.IsNullOrWhiteSpace(item.GetCode()) && string.IsNullOrWhiteSpace(errorMessage))
                    itemDocs.Add(item);
            }
            return itemDocs;
        }
    }
}
