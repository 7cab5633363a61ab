/*
 * Loads TransferItemDocs for the reference-search headers the caller has selected. UpdateItems
 * opens the reference item table in itemSearch.db for the current price list. For each selected
 * header code it asks that table for the codes under the header and converts them, keeping both a
 * flat list and a per-header lookup. Topic, header and hot-spot selection are held here as plain
 * settable state, and UpdateItems reads the header selection.
 */
using Shared.ItemSearch;
using Shared.Managers;
using Shared.RefSearch;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    public class ReferenceSearchModel : IItemsListModel
    {
        private Dictionary<string, List<TransferItemDoc>> _headerItems;
        private IXm8ItemEntryOperations _xm8ItemEntryOps;

        public Action<string> TransferItemError;

        public ItemsData RefSearchData { get; private set; }

        public string RefSearchPath { get; private set; }

        public List<RSParentTopic> RSParentTopics { get; private set; }

        public HotSpot SelectedHotSpot { get; set; }

        public RSParentTopic SelectedParentTopic { get; set; }

        /// <summary>
        /// Reads the first selected header. Setting it replaces SelectedHeaders with a one-element
        /// list, which drops any other selections.
        /// </summary>
        public RSHeader SelectedHeader
        {
            get
            {
                if (SelectedHeaders == null)
                {
                    return null;
                }

                return SelectedHeaders.FirstOrDefault();
            }
            set
            {
                SelectedHeaders = new List<RSHeader> { value };
            }
        }

        public List<RSHeader> SelectedHeaders { get; set; }

        public List<TransferItemDoc> TransferItemDocs { get; } = new List<TransferItemDoc>();

        /// <summary>
        /// The folder name depends only on RegionUtil.IsGlobal.
        /// </summary>
        public static string RefSearchFolder
        {
            get
            {
                if (RegionUtil.IsGlobal)
                {
                    return @"en-GBrefSearch";
                }

                return @"en-USrefSearch";
            }
        }

        public ReferenceSearchModel(IXm8ItemEntryOperations itemEntryOps, ItemsData refSearchData, string refSearchPath, ISelectedGroupsNotifier selectionNotifier)
        {
            _xm8ItemEntryOps = itemEntryOps;

            RefSearchData = refSearchData;
            RefSearchPath = refSearchPath;
            // Topics are read once here, so refSearchData must not be null.
            RSParentTopics = RefSearchData.GetRSParentTopics();
            _headerItems = new Dictionary<string, List<TransferItemDoc>>();
        }

        public List<TransferItemDoc> GetItemsForHeader(string headerCode)
        {
            // Throws KeyNotFoundException for a header code that the last successful UpdateItems
            // did not load.
            return _headerItems[headerCode];
        }

        public bool UpdateItems()
        {
            string docPath = Path.Combine(FactoryManager.PreferenceFactory.Create().DatabaseDir, "itemSearch.db");
            using (var itemSearch = new ReferenceItems(docPath, _xm8ItemEntryOps.PriceListName))
            {
                // A missing table returns false before anything is cleared, so earlier results
                // stay in place.
                if (!itemSearch.RefItemsTableExists())
                {
                    return false;
                }

                TransferItemDocs.Clear();
                _headerItems.Clear();

                // SelectedHeaders must be set before this call. A header code listed twice is
                // converted only once because of the ContainsKey check.
                foreach (var headerCode in SelectedHeaders.Select(header => header.Code))
                {
                    if (!_headerItems.ContainsKey(headerCode))
                    {
                        // Each header code is loaded on its own, so CurrentCatSels, which is read
                        // next, holds only that header's codes.
                        itemSearch.UpdateItemCatSels(new List<string> { headerCode });

                        var items = GetTransferItemsFromCatSels(itemSearch);
                        TransferItemDocs.AddRange(items);
                        _headerItems.Add(headerCode, items);
                    }
                }
            }
            return true;
        }

        private List<TransferItemDoc> GetTransferItemsFromCatSels(ReferenceItems referenceItem)
        {
            List<TransferItemDoc> items = new List<TransferItemDoc>();
            foreach (var catSel in referenceItem.CurrentCatSels)
            {
                string errorMessage;
                // A conversion error goes to TransferItemError and that code is skipped. A doc
                // with a blank code is dropped without any report.
                var transferItemDoc = _xm8ItemEntryOps.GetTransferItemFromCatSel(catSel, out errorMessage);

                if (!String.IsNullOrWhiteSpace(errorMessage))
                {
                    TransferItemError?.Invoke(errorMessage);
                }
                else if (!String.IsNullOrWhiteSpace(transferItemDoc.GetCode()) && String.IsNullOrWhiteSpace(errorMessage))
                {
                    items.Add(transferItemDoc);
                }
            }

            return items;
        }
    }
}
