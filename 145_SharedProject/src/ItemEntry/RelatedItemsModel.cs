using Shared.ItemSearch;
using Shared.Managers;
using Shared.Networking;
using Shared.Res;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// This model handles getting related items based on the selected catSel
    /// </summary>
    public class RelatedItemsModel : IItemsListModel
    {
        private IXm8ItemEntryOperations _xm8ItemEntryOps;
        private Interfaces.IPreferences _preferences;

        /// <summary>
        /// Cleared by ClearModel, so each refresh starts from an empty list.
        /// </summary>
        public List<TransferItemDoc> TransferItemDocs { get; } = new List<TransferItemDoc>();

        /// <summary>
        /// Hold the last cat sel for which this model queried
        /// </summary>
        public string CurrentCatSel { get; set; }

        public Action<string> TransferItemError;

        /// <summary>
        /// Creates the model for the Related Items tab.
        /// </summary>
        /// <param name="xm8ItemEntryOps"> The xm8ItemEntry operations </param>
        public RelatedItemsModel(IXm8ItemEntryOperations xm8ItemEntryOps, ISelectedGroupsNotifier selectionNotifier)
        {
            // Preferences are read once here, so a later change of DatabaseDir does not reach this
            // model.
            _preferences = FactoryManager.PreferenceFactory.Create();
            _xm8ItemEntryOps = xm8ItemEntryOps; // This is expected to be the latest active partiales
        }

        /// <summary>
        /// Clears the model.
        /// </summary>
        public void ClearModel()
        {
            CurrentCatSel = null;
            TransferItemDocs.Clear();
        }

        /// <summary>
        /// <para>Queries ItemSearch for items related to the passed in cat-sel, and constructs TransferItems that will be used to populate the list.
        /// All items that are constructed will have all the information required for any operation, and attached objects.</para>
        /// </summary>
        /// <param name="catSel"> The cat-sel to query for, without calc</param>
        /// <returns> true if this successfully updates the model </returns>
        public bool RefreshRelatedItems(string catSel)
        {
            // ClearModel also empties TransferItemDocs, so each refresh starts from an empty list.
            ClearModel();
            CurrentCatSel = catSel;

            using (RelatedItems relatedItemEntry = new RelatedItems(Path.Combine(_preferences.DatabaseDir, "itemSearch.db"), _xm8ItemEntryOps.PriceListName))
            {
                // A missing related items table returns false so the form leaves the tab inactive,
                // and CurrentCatSel still holds the new value.
                if (!relatedItemEntry.RelatedItemsTableExists())
                    return false;
                
                // Loop through cat-sels and construct TransferItemDocs
                foreach (string relatedCatSel in relatedItemEntry.GetRelatedItems(catSel))
                {

                    string errorMessage;
                    TransferItemDoc transferItem = _xm8ItemEntryOps.GetTransferItemFromCatSel(relatedCatSel, out errorMessage);
                    // An error is reported and that item skipped; a blank code is skipped without
                    // reporting.
                    if (!string.IsNullOrWhiteSpace(errorMessage))
                        TransferItemError?.Invoke(errorMessage);
                    else if (!string.IsNullOrWhiteSpace(transferItem.GetCode()))
                        TransferItemDocs.Add(transferItem);
                }
            }
            return true;
        }

        /// <summary>
        /// <para>Queries ItemSearch to see if it has any related items. If related item sub-table does not exist, return false and tell the form to not activate the tab </para>
        /// </summary>
        /// <param name="catSel">The cat-sel to query for, without calc</param>
        /// <returns>true if there is at least 1 related item, false otherwise</returns>
        public bool HasRelatedItems(string catSel)
        {
            bool hasRelatedItems = false;
            using (RelatedItems relatedItemEntry = new RelatedItems(Path.Combine(_preferences.DatabaseDir, "itemSearch.db"), _xm8ItemEntryOps.PriceListName))
            {
                // The table check comes first so HasRelatedItems is never queried on a database
                // without the table.
                hasRelatedItems = relatedItemEntry.RelatedItemsTableExists() && relatedItemEntry.HasRelatedItems(catSel);
            }
            return hasRelatedItems;
        }
    }
}
