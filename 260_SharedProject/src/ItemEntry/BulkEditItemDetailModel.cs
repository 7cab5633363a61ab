/*
 * Edits several transfer items at once through one detail screen and writes the chosen values back
 * to each of them. Field reads and writes go to a single BulkEditTemporaryItem built from every
 * item, and that object also records which fields were edited and which hold differing values
 * across the items. ApplyChanges copies only the edited fields onto each item and saves each one
 * through its own ItemDetailModel. The save returns the ids of items that failed and the parent
 * ids collected for attachments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    public class BulkEditItemDetailModel : AbstractItemDetailModel
    {
        /// <summary>
        /// Returned by Cat, so the bulk model reports this category in place of any single item's
        /// category.
        /// </summary>
        public const string BulkEditCategory = "BULK";
        /// <summary>
        /// Set once in the constructor and holds at least two items; every per-item loop and count
        /// reads it.
        /// </summary>
        private IEnumerable<TransferItemDoc> _transferItems;
        /// <summary>
        /// Caches the IsFlooringItem answer: null means not yet computed. The items are only
        /// assigned in the constructor, so the cached value is never reset.
        /// </summary>
        private bool? _containsFlooringItem;
        /// <summary>
        /// Holds the pending edits for all items; most overridden properties read and write it
        /// rather than touching the real items before ApplyChanges.
        /// </summary>
        private BulkEditTemporaryItem _tempDoc;

        public override bool ShowRemoveReplace { get { return false; } }

        public override bool ShowApplyFactor { get { return false; } }

        public override bool ShowApplyFactorPercent { get { return false; } set { } }

        /// <summary>
        /// Hidden while CreditItem is flagged multi-value and not yet edited; the same rule governs
        /// ShowLaborMinimums.
        /// </summary>
        public override bool ShowDepreciation { get { return base.ShowDepreciation && !IsMultiValueSelected(ItemDetailField.CreditItem); } }

        public override bool ShowLaborMinimums { get { return base.ShowLaborMinimums && !IsMultiValueSelected(ItemDetailField.CreditItem); } }

        public override bool IsFlooringItem 
        { 
            // True as soon as any one item is flooring; the loop stops at the first match and
            // stores the answer.
            get
            {
                if (_containsFlooringItem.HasValue)
                    return _containsFlooringItem.Value;

                foreach (TransferItemDoc transferItem in _transferItems)
                {
                    if (_xm8ItemEntryOps.IsFlooringItem(transferItem))
                    {
                        _containsFlooringItem = true;
                        return _containsFlooringItem.Value;
                    }
                }

                _containsFlooringItem = false;
                return _containsFlooringItem.Value;
            }
        }
        
        public IEnumerable<TransferItemDoc> TransferItems { get { return _transferItems; } }

        /// <summary>
        /// Count() walks the sequence again on each read.
        /// </summary>
        public int NumberOfItems
        {
            get
            {
                if (_transferItems == null)
                    return 0;

                return _transferItems.Count();
            }
        }

        public override string Cat { get { return BulkEditCategory; } }

        public override int SelectedLaborMinimumIndex 
        {
            // Returns 0 when nothing is selected; when the selected description is missing from
            // LaborMinimums, IndexOf gives -1.
            get
            {
                Tuple<string, string> currentMinimum = GetSelectedLaborMinimum();
                if (currentMinimum == null)
                    return 0;
                
                return LaborMinimums.IndexOf(currentMinimum.Item1);
            }
            set
            {
                // Out-of-range indexes, and descriptions with no code, are ignored and leave
                // Minimum unchanged.
                if (value < 0 || value >= LaborMinimums.Count)
                    return;
                
                string selectedMinimum = LaborMinimums[value];
                string selectedCode;
                if (!GetLaborMinimums().TryGetValue(selectedMinimum, out selectedCode))
                    return;

                TransferMinimumDoc minimum;
                // The NONE entry makes this return true with a null result, so choosing it clears
                // Minimum.
                if (GetMinimumFromSelectedCode(selectedCode, null, out minimum))
                {
                    Minimum = minimum;
                }
            }
        }

        public override string LaborMinimumDescription
        {
            get
            {
                // Returns null while the field is flagged multi-value and unedited, so no single
                // item's description is shown for a mixed selection; the other description
                // overrides below do the same.
                if (IsMultiValueSelected(ItemDetailField.LaborMinimum))
                    return null;
                
                return base.LaborMinimumDescription;
            }
        }

        public override TransferMinimumDoc Minimum
        {
            get
            {
                return _tempDoc.LaborMinimum;
            }
            set
            {
                _tempDoc.LaborMinimum = value;
            }
        }

        protected override int KnownCoverageID
        {
            get
            {
                return _tempDoc.KnownCoverageID;
            }
            set
            {
                _tempDoc.KnownCoverageID = value;
            }
        }

        protected override int KnownSubLimitCoverageID
        {
            get
            {
                return _tempDoc.KnownSubLimitCoverageID;
            }
            set
            {
                _tempDoc.KnownSubLimitCoverageID = value;
            }
        }

        public override bool OPable
        {
            get
            {
                // Reads false whenever Homeowner is set, whatever OPable holds. For example, with
                // Homeowner true and OPable true the getter gives false, yet UpdateOPableIfChanged
                // still writes the stored true.
                return !_tempDoc.Homeowner && _tempDoc.OPable;
            }
            set
            {
                _tempDoc.OPable = value;
            }
        }

        public override bool Taxable
        {
            get
            {
                return _tempDoc.Taxable;
            }
            set
            {
                _tempDoc.Taxable = value;
            }
        }

        public override int TaxJobType
        {
            get
            {
                return _tempDoc.TaxJobType;
            }
            set
            {
                _tempDoc.TaxJobType = value;
            }
        }

        public override bool Homeowner
        {
            get
            {
                return _tempDoc.Homeowner;
            }
            set
            {
                _tempDoc.Homeowner = value;
            }
        }

        public override bool CreditItem 
        {
            get
            {
                return _tempDoc.CreditItem;
            }
            set
            {
                _tempDoc.CreditItem = value;
            }
        }

        public override DeprecType DepreciationType 
        {
            get
            {
                return _tempDoc.DepreciationType;
            }
            set
            {
                _tempDoc.DepreciationType = value;
            }
        }

        public override string DepreciationTypeDescription
        {
            get
            {
                if (IsMultiValueSelected(ItemDetailField.DepreciateBy))
                    return null;
                
                return base.DepreciationTypeDescription;
            }
        }

        public override double DepreciationAmount
        {
            get
            {
                return _tempDoc.DepreciationAmount;
            }

            set
            {
                _tempDoc.DepreciationAmount = value;
            }
        }

        public override double Age
        {
            get
            {
                return _tempDoc.Age;
            }

            set
            {
                _tempDoc.Age = value;
            }
        }

        public override string DepreciationOptionDescription
        {
            get
            {
                if (IsMultiValueSelected(ItemDetailField.Depreciation))
                    return null;
                
                return base.DepreciationOptionDescription;
            }
        }

        public override DeprecCondition DepreciationCondition
        {
            get
            {
                return _tempDoc.DepreciationCondition;
            }

            set
            {
                _tempDoc.DepreciationCondition = value;
            }
        }
        
        public override string DepreciationConditionDescription
        {
            get
            {
                if (IsMultiValueSelected(ItemDetailField.Condition))
                    return null;
                
                return base.DepreciationConditionDescription;
            }
        }


        public override string SelectedCoverageDescription
        {
            get
            {
                if (IsMultiValueSelected(ItemDetailField.Coverage))
                    return null;

                return base.SelectedCoverageDescription;
            }
        }

        public override string SelectedSubLimitCoverageDescription
        {
            get
            {
                if (IsMultiValueSelected(ItemDetailField.SubLimitCoverage))
                    return null;

                return base.SelectedSubLimitCoverageDescription;
            }
        }

        public override bool Recoverable
        {
            get
            {
                return _tempDoc.Recoverable;
            }

            set
            {
                _tempDoc.Recoverable = value;
            }
        }

        public override string ActivityDescription
        {
            get
            {
                // A mixed, unedited activity gives null; an index past the end of the descriptions
                // gives an empty string instead of throwing.
                if (IsMultiValueSelected(ItemDetailField.Act))
                    return null;

                if (SelectedActivityIndex >= AvailableActivityDescriptions.Count)
                    return string.Empty;

                return AvailableActivityDescriptions[SelectedActivityIndex];
            }
        }

        public override string ActivityCode
        {
            get
            {
                return _tempDoc.ActivityCode;
            }

            set
            {
                _tempDoc.ActivityCode = value;
            }
        }

        protected override IEnumerable<string> GetLegalActivities()
        {
            // Starts from the first item's activities and intersects with each item's set in turn,
            // so the result holds only activities legal for every item. Intersect is deferred and
            // drops duplicates, so the chain runs when the caller enumerates it.
            IEnumerable<string> legalActivites = _xm8ItemEntryOps.GetLegalActivities(_transferItems.FirstOrDefault());

            foreach(TransferItemDoc transferItem in _transferItems)
            {
                legalActivites = legalActivites.Intersect(_xm8ItemEntryOps.GetLegalActivities(transferItem));
            }
            
            return legalActivites;
        }

        /// <summary>
        /// True once any field has been edited through the temporary item; ApplyChanges uses it to
        /// skip work.
        /// </summary>
        public bool HasUnsavedChanges { get { return _tempDoc.HasAnyFieldBeenEdited; } }

        public BulkEditItemDetailModel(AddItemModel addItemModel, 
                                       IEnumerable<TransferItemDoc> transferItems, 
                                       IXm8ItemEntryOperations itemEntryOps, 
                                       IXm8EstimateOperations estimateOps,
                                       ISketchOperations sketchOperations,
                                       ISelectedGroupsNotifier selectedGroupsNotifier, 
                                       IAddedItemsManager addedItemsManager,
                                       bool isAddMode,
                                       TransferItemHelper transferItemHelper) : base(addItemModel, itemEntryOps, estimateOps, sketchOperations, isAddMode, selectedGroupsNotifier, addedItemsManager, transferItemHelper)
        {
            // A null sequence, or one with zero or one item, throws ArgumentException; with one
            // item the ordinary single-item model applies instead.
            if (transferItems == null || transferItems.Count() <= 1)
                throw new ArgumentException("Cannot Bulk Edit unless there are 2 or more TransferItemDocs.");

            _transferItems = transferItems;
            // The temporary item is built from the same items, so its multi-value flags reflect
            // them.
            _tempDoc = new BulkEditTemporaryItem(transferItems);
        }

        public BulkEditSaveResult ApplyChanges(bool forceUpdate = false)
        {
            List<string> errorIds = new List<string>();
            List<int> newlyAddedIds = new List<int>();

            // With no edits and no force the items are left untouched and an empty, successful
            // result is returned. With forceUpdate and no edits, each Update call writes nothing
            // but every item is still saved.
            if (!HasUnsavedChanges && !forceUpdate)
                return new BulkEditSaveResult(errorIds, newlyAddedIds.ToArray());

            // A failed save does not stop the loop; the remaining items are still updated and
            // saved.
            foreach(TransferItemDoc transferItem in _transferItems)
            {
                //Get the RefGrpID so we can put it back.
                int refGrp = transferItem.RefGrpID;
                
                // Each helper writes its field only if it was edited. Some link a field id to a
                // differently named property: ApplyOP to RawOPable, ContractorPrice to Homeowner,
                // Depreciation to Recoverable, DepreciationAge to Age.
                UpdateActivityIfChanged(transferItem);
                UpdateLaborMinimumIfChanged(transferItem);
                UpdateCoverageIfChanged(transferItem);
                UpdateSubLimitCoverageIfChanged(transferItem);
                UpdateOPableIfChanged(transferItem);
                UpdateTaxableIfChanged(transferItem);
                UpdateTaxJobTypeIfChanged(transferItem);
                UpdateHomeownerIfChanged(transferItem);
                UpdateCreditItemIfChanged(transferItem);
                UpdateDepreciationTypeIfChanged(transferItem);
                UpdateDepreciationAmountIfChanged(transferItem);
                UpdateAgeIfChanged(transferItem);
                UpdateDepreciationConditionIfChanged(transferItem);
                UpdateRecoverableIfChanged(transferItem);

                //Set it back this way it doesn't get overwritten by all the saves.
                transferItem.RefGrpID = refGrp;

                // Filled by the save with parent ids for attachments; they are gathered from every
                // successful item.
                int[] newIds;
                //If the save completed successfully, try to add the parent items for attachments, else throw that Id into the error Ids.
                if (SaveTransferItem(transferItem, out newIds))
                {
                    newlyAddedIds.AddRange(newIds);
                }
                else
                {
                    // The identifier type depends on mode, so error ids can be reference ids, web
                    // URLs or category-selector strings.
                    string id = GetIdentifier(transferItem);
                    errorIds.Add(id);
                }

                // Runs for each flooring item after its save, whether the save succeeded or not.
                if (transferItem.ItemDef != null && transferItem.ItemDef.IsFlooring)
                {
                    Xm8ItemEntryOps.UpdatbrimeRelFlooring();
                }
            }
            
            return new BulkEditSaveResult(errorIds, newlyAddedIds.ToArray());
        }
        
        [Obsolete("This method is not safe to use because the GalteTra is not threadsafe.")]
        public Task<BulkEditSaveResult> ApplyChangesAsync(bool forceUpdate = false)
        {
            // Runs the same synchronous ApplyChanges on a thread-pool thread; results and
            // exceptions surface through the returned task.
            return Task.Run(() =>
            {
                return ApplyChanges(forceUpdate);
            });
        }

        public bool HasFieldBeenEdited(ItemDetailField field)
        {
            return _tempDoc.HasFieldBeenEdited(field);
        }

        public bool IsFieldMultiValue(ItemDetailField field)
        {
            return _tempDoc.IsFieldMultiValue(field);
        }

        public void SetFieldMultiValue(ItemDetailField field, bool isMultiValue)
        {
            _tempDoc.SetFieldMultiValue(field, isMultiValue);
        }

        public bool IsMultiValueSelected(ItemDetailField field)
        {
            // True only for a field whose values differ across the items and that the user has not
            // yet set; once edited, the single new value is shown.
            return IsFieldMultiValue(field) && !HasFieldBeenEdited(field);
        }

        protected override Dictionary<string, string> GetLaborMinimums()
        {
            // Keys are display descriptions and values are codes; the lookup maps the description
            // picked in the list back to a code.
            string minCode = string.Empty;
            Dictionary<string, string> minimums = new Dictionary<string, string>();

            // NONE is entered first and maps to itself, so GetMinimumFromSelectedCode can spot it
            // and clear the minimum. Dictionary.Add throws if two minimums produce the same
            // display description.
            minimums.Add(Shared.Res.RS.NONE, Shared.Res.RS.NONE);

            foreach (Ixrerio.Data.ProjDoc.MinimumDoc minimum in _xm8ItemEntryOps.Minimums)
            {
                minCode = GetMinimumCode(minimum);

                var minDesc = _translator.ItemDescToDisplay(minimum.Category, minimum.Selector, minimum.Description, Xm8ItemEntryOps.EDPL.ED.EstimateDoc.EmbeddedPL.NonEnglishBased);
                minimums.Add(minDesc, minCode);
            }

            return minimums;
        }

        /// <summary>
        /// Returns the display description and code of the minimum whose code matches the current
        /// Minimum, or null when Minimum is null, its code is empty, or no available minimum
        /// matches.
        /// </summary>
        protected override Tuple<string, string> GetSelectedLaborMinimum()
        {
            string minCode = string.Empty;
            string compareCode = string.Empty;

            if (Minimum != null)
                minCode = GetMinimumCode(Minimum);

            foreach (Ixrerio.Data.ProjDoc.MinimumDoc minimum in _xm8ItemEntryOps.Minimums)
            {
                compareCode = GetMinimumCode(minimum);

                if (!string.IsNullOrEmpty(minCode) && minCode.Equals(compareCode))
                {
                    return new Tuple<string, string>(_translator.ItemDescToDisplay(minimum.Category, minimum.Selector, minimum.Description, Xm8ItemEntryOps.EDPL.ED.EstimateDoc.EmbeddedPL.NonEnglishBased), compareCode);
                }
            }

            return null;
        }

        protected override bool GetMinimumFromSelectedCode(string selectedCode, TransferMinimumDoc defaultMin, out TransferMinimumDoc result)
        {
            result = null;

            // Choosing NONE succeeds with a null minimum, which clears the labor minimum on
            // whatever receives the result.
            if (selectedCode.Equals(Shared.Res.RS.NONE))
                return true;

            // The code is taken as two parts joined by '~', passed in order to the lookup;
            // defaultMin plays no part here.
            string[] minCodes = selectedCode.Split(separator: '~');

            return _xm8ItemEntryOps.GetLaborMinimumFromSelectedCode(minCodes[0], minCodes[1], out result);
        }

        /// <summary>
        /// In edit mode the reference item id names a failed item; in add mode, contents items use
        /// WebURL and others their category and selector.
        /// </summary>
        private string GetIdentifier(TransferItemDoc transferItem)
        {
            if(!IsAddMode)
                return transferItem.RefItemID.ToString();

            if (Xm8ItemEntryOps.IsContentsItem(transferItem))
                return transferItem.WebURL;

            return GetCatSel(transferItem);
        }

        private void UpdateActivityIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.Act))
            {
                _xm8ItemEntryOps.UpdateTransferItemActivity(transferItem, ActivityCode);
            }
        }

        private void UpdateLaborMinimumIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.LaborMinimum))
            {
                // Resolves the current selection through its description and the code dictionary
                // again, so each item receives the minimum returned by that lookup.
                string selectedMinimum = LaborMinimums[this.SelectedLaborMinimumIndex];
                string selectedCode;
                if (!GetLaborMinimums().TryGetValue(selectedMinimum, out selectedCode))
                    return;

                TransferMinimumDoc minimum;
                if (GetMinimumFromSelectedCode(selectedCode, null, out minimum))
                {
                    transferItem.Minimum = minimum;
                }
            }
        }

        private void UpdateCoverageIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.Coverage))
            {
                transferItem.KnownCoverageID = this.KnownCoverageID;
            }
        }

        private void UpdateSubLimitCoverageIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.SubLimitCoverage))
            {
                // A positive id is copied; zero or less clears the item's sublimit, setting its id
                // to 0 and its name to empty.
                if (this.KnownSubLimitCoverageID > 0)
                {
                    transferItem.KnownSubLimitCoverageID = this.KnownSubLimitCoverageID;
                }
                else
                {
                    transferItem.KnownSubLimitCoverageID = 0;
                    transferItem.SubLimitCoverageName = "";
                }
            }
        }

        private void UpdateOPableIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.ApplyOP))
            {
                // Writes the stored flag rather than the OPable getter, so the Homeowner override
                // in the getter does not overwrite what was chosen.
                transferItem.RawOPable = _tempDoc.OPable;
            }
        }

        private void UpdateTaxableIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.Taxable))
            {
                // This and the following helpers copy the model property, which reads through to
                // the temporary item.
                transferItem.Taxable = this.Taxable;
            }
        }

        private void UpdateTaxJobTypeIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.TaxJobType))
            {
                transferItem.TaxJobType = this.TaxJobType;
            }
        }

        private void UpdateHomeownerIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.ContractorPrice))
            {
                transferItem.Homeowner = this.Homeowner;
            }
        }

        private void UpdateCreditItemIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.CreditItem))
            {
                transferItem.CreditItem = this.CreditItem;
            }
        }

        private void UpdateDepreciationTypeIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.DepreciateBy))
            {
                ((ITransferItemDoc)transferItem).DeprecType = this.DepreciationType;
            }
        }

        private void UpdateDepreciationAmountIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.DepreciationAmount))
            {
                transferItem.Deprec = this.DepreciationAmount;
            }
        }

        private void UpdateAgeIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.DepreciationAge))
            {
                transferItem.Age = this.Age;
            }
        }

        private void UpdateDepreciationConditionIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.Condition))
            {
                ((ITransferItemDoc)transferItem).DeprecCondition = this.DepreciationCondition;
            }
        }

        private void UpdateRecoverableIfChanged(TransferItemDoc transferItem)
        {
            if(_tempDoc.HasFieldBeenEdited(ItemDetailField.Depreciation))
            {
                transferItem.Recoverable = this.Recoverable;
            }
        }

        private bool SaveTransferItem(TransferItemDoc transferItem, out int[] parentItemsForAttachments)
        {
            // A fresh ItemDetailModel is built per item so the standard single-item save runs on
            // it; the two null arguments fill two of that constructor's parameters.
            ItemDetailModel detailModel = new ItemDetailModel(this.AddItemModel, transferItem, _xm8ItemEntryOps, _xm8EstOps, _sketchOperations, IsAddMode, _selectedGroupsNotifier, _addedItemsManager, null, null, _transferItemHelper);
            return detailModel.Save(out parentItemsForAttachments);
        }
    }

    public class BulkEditSaveResult
    {
        /// <summary>
        /// True when ErrorIds is null or empty; a single failed item makes it false.
        /// </summary>
        public bool Success
        {
            get
            {
                return ErrorIds == null || !(ErrorIds.Count > 0);
            }
        }

        public List<string> ErrorIds { get; private set; }

        /// <summary>
        /// Parent ids gathered across all successfully saved items; empty when nothing was saved.
        /// </summary>
        public int[] ParentItemsForAttachments { get; private set; }

        public BulkEditSaveResult(List<string> errorIds, int[] parentItemsForAttachments)
        {
            ErrorIds = errorIds;
            ParentItemsForAttachments = parentItemsForAttachments;
        }
    }
}
