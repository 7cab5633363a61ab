/*
 * Builds the list of TransferItemDocs related to one item code, using the related-items table in
 * itemSearch.db for the current price list. RefreshRelatedItems resets the model, records the code
 * and converts each related code. HasRelatedItems only checks whether any related items exist and
 * does not touch the list. Each call opens and disposes its own RelatedItems instance.
 */
using Shared;
using Shared.ItemSearch;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Pricelist;
using Ixrerio.Busi.Transfer;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Provides a model for handling a list of related items.
    /// </summary>
    public class RelatedItemsModel : IItemsListModel
    {
        private IXm8ItemEntryOperations _xm8ItemEntryOps;
        private IPreferences _preferences;

        public List<TransferItemDoc> TransferItemDocs { get; } = new List<TransferItemDoc>();

        public Action<string> TransferItemError;

        public RelatedItemsModel(IXm8ItemEntryOperations xm8ItemEntryOps, ISelectedGroupsNotifier selectionNotifier)
        {
            _preferences = Managers.FactoryManager.PreferenceFactory.Create();
            _xm8ItemEntryOps = xm8ItemEntryOps;  
        }

        /// <summary>
        /// Gets or sets the current CatSel.
        /// </summary>
        public string CurrentCatSel { get; set; }
        
        /// <summary>
        /// Clears the model back to default.
        /// </summary>
        public void ClearModel()
        {
            // Clears the code as well as the list, so CurrentCatSel stays null until the next
            // refresh.
            CurrentCatSel = null;
            TransferItemDocs.Clear();
        }

        /// <summary>
        /// Refreshes related items list from catsel.
        /// </summary>
        /// <param name="catSel">The catsel.</param>
        public bool RefreshRelatedItems(string catSel)
        {
            // ClearModel also empties TransferItemDocs, so each refresh starts from an empty
            // list.
            ClearModel();
            // The code is recorded before the table check, so a false result still leaves
            // CurrentCatSel set and the list empty.
            CurrentCatSel = catSel;

            string path = Path.Combine(_preferences.DatabaseDir, "itemSearch.db");

            // The using block disposes the instance on every path, including the early false
            // return.
            using (var relatedItems = new RelatedItems(path, _xm8ItemEntryOps.PriceListName))
            {
                if (!relatedItems.RelatedItemsTableExists())
                {
                    return false;
                }

                var relatedSels = relatedItems.GetRelatedItems(catSel);

                foreach (var relatedItem in relatedSels)
                {
                    string errorMessage;
                    // Conversion errors are reported through TransferItemError and skipped. Docs
                    // whose code is blank are dropped without a report.
                    var transferItemDoc = _xm8ItemEntryOps.GetTransferItemFromCatSel(relatedItem, out errorMessage);

                    if (!String.IsNullOrWhiteSpace(errorMessage))
                    {
                        TransferItemError?.Invoke(errorMessage);
                    }
                    else if (!String.IsNullOrWhiteSpace(transferItemDoc.GetCode()))
                    {
                        TransferItemDocs.Add(transferItemDoc);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Determines if the item has related items
        /// </summary>
        public bool HasRelatedItems(string catSel)
        {
            bool hasRelatedItems = false;

            string path = Path.Combine(_preferences.DatabaseDir, "itemSearch.db");

            using (var relatedItems = new RelatedItems(path, _xm8ItemEntryOps.PriceListName))
            {
                // The && short-circuits, so when the table is missing HasRelatedItems is never
                // queried and the answer is false.
                hasRelatedItems = relatedItems.RelatedItemsTableExists() && relatedItems.HasRelatedItems(catSel);
            }

            return hasRelatedItems;
        }
    }
}
