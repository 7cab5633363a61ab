/*
 * Applies one set of global depreciation, age, use and recoverable settings to estimate line
 * items. GetListOfIdsToProcess gathers candidate item IDs, either from marked groups or from every
 * item reached through summary 0, and keeps those that pass ItemFitsCriteria. ProcessItems then
 * walks that list from a start index, and ProcessItem loads each item into a fresh
 * TransferItemDoc. SetTrItemValues edits that document, and the item is written back to EstData
 * only when a value actually changed. The ref flags are shared across the whole run; this code
 * only ever sets them to true.
 */
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using System;
using System.Collections.Generic;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EDPL
{
    public static class DeprOptItems
    {
        /// <summary>
        /// Returns how many items were modified. For 5 IDs and startingAt 2, indices 2, 3 and 4 are
        /// processed; a startingAt at or past Count returns 0. The flags are never reset here, so
        /// the caller must initialise them.
        /// </summary>
        public static int ProcessItems(List<int> itemIDs, int startingAt, EstData estData, GlobalEstChangesReturn ret, 
            ref bool noLifeExpectancy, ref bool excessAmount)
        {
            int itemsChanged = 0;
            int total = itemIDs.Count;
            for (int idx = startingAt; idx < total; idx++)
            {
                if (ProcessItem(itemIDs[idx], estData, ret, ref noLifeExpectancy, ref excessAmount))
                {
                    itemsChanged++;
                }
            }
            return itemsChanged;
        }

        private static bool ProcessItem(int itemID, EstData estData, GlobalEstChangesReturn ret, ref bool noLifeExpectancy, ref bool excessAmount)
        {
            // Each item gets its own TransferItemDoc, so no values carry over from the previous
            // item.
            TransferItemDoc trItem = TransferItemDoc.Create();
            trItem.GetFromLinObj(estData, itemID);

                string cat = trItem.Cat;

                // Get out if we are only to process selected categories
                if (ret.CategoryOptionSelected == GlobalEstChangesReturn.CategoryOption.Select
                    && !ret.MarkedCategories.ContainsKey(cat))
                {
                    return false;
                }

                // The category filter above tests the item's own Cat, while ItemFitsCriteria tests
                // the category of its summary document.
                bool somethingChanged = SetTrItemValues(trItem, estData, ret, ref noLifeExpectancy, ref excessAmount);
                if (somethingChanged)
                {
                    // Skipping the write for unchanged items keeps untouched lines out of the
                    // modify path.
                    estData.LIN_ModifyItemNoPLCheck(itemID, trItem, false, false);
                }
                return somethingChanged;
        }
        /// <summary>
        /// Sets the trItem values.  Returns true if one or more of the values changed.
        /// </summary>
        public static bool SetTrItemValues(TransferItemDoc trItem, EstData estData, GlobalEstChangesReturn ret, ref bool noLifeExpectancy, ref bool excessAmount)
        {
            // A credit item is skipped outright when the new type is Age or the new value is
            // nonzero, so its age, use and recoverable settings are not changed either. Only
            // setting a non-Age depreciation to zero reaches credit items.
            if (trItem.CreditItem)
            {
                //if the item is credit and depreciation is being taken out, disregard
                if (ret.DepreciationType == DeprecType.Age || SysMath.CompareDoubles(ret.NewDepr, 0) != 0)
                {
                    return false;
                }
            }

            // "Only with" selected for depreciated items
            if (ret.ReplaceOptionSelected == GlobalEstChangesReturn.ReplaceOption.OnlyWith)
            {
                // An item counts as depreciated when it is Age type with a nonzero Age, or another
                // type with a nonzero Deprec. OnlyWith skips items that are not depreciated;
                // OnlyWithout below skips items that are.
                if (trItem.DeprecType == DeprecType.Age && SysMath.CompareDoubles(trItem.Age, 0) == 0
                    || (trItem.DeprecType != DeprecType.Age && SysMath.CompareDoubles(trItem.Deprec, 0) == 0))
                {
                    return false;
                }
            }
            // "Only without" selected for non-depreciated items
            if (ret.ReplaceOptionSelected == GlobalEstChangesReturn.ReplaceOption.OnlyWithout)
            {
                if (trItem.DeprecType == DeprecType.Age && SysMath.CompareDoubles(trItem.Age, 0) != 0
                    || (trItem.DeprecType != DeprecType.Age && SysMath.CompareDoubles(trItem.Deprec, 0) != 0))
                {
                    return false;
                }
            }

            bool somethingChanged = false;
            bool changeDepreciation = false;

            // depr may be lowered below, but the requested ret.NewDepr itself is left untouched
            // for the next item.
            double depr = ret.NewDepr;
            DeprecType deprType = ret.DepreciationType;
            if (ret.ChangeDepreciation)
            {
                switch (deprType)
                {
                    case DeprecType.Age:
                        changeDepreciation = true;
                        break;
                    case DeprecType.Percent:
                        changeDepreciation = true;
                        // The percent is capped by the lower of the item limit and the estimate
                        // limit. For example, with depr 80, an item max of 60 and an estimate max
                        // of 75, maxd is 60, so depr becomes 60 and excessAmount is raised. When
                        // depr is already within both limits, it is unchanged.
                        double maxd = Math.Min(depr, Math.Min(trItem.MaxDeprecPercent, estData.Prm.MaxDepPercent));
                        if (SysMath.CompareDoubles(depr, maxd) != 0)
                        {
                            depr = maxd;
                            excessAmount = true;
                        }
                        break;
                    case DeprecType.Amount:
                        changeDepreciation = true;
                        double newDepr;
                        string excessGroup;
                        // A false result means the amount had to be adjusted; the adjusted value
                        // in newDepr replaces the requested one.
                        if (!estData.CalculateDeprecDollar(trItem, depr, out newDepr, out excessGroup))
                        {
                            depr = newDepr;
                            excessAmount = true;
                        }
                        break;
                }
            }

            if (changeDepreciation)
            {
                // The type and value are assigned together, and only when either differs, so an
                // unchanged item reports no change.
                if (deprType != trItem.DeprecType
                    || SysMath.CompareDoubles(depr, trItem.Deprec) != 0)
                {
                    trItem.DeprecType = deprType;
                    trItem.Deprec = depr;
                    somethingChanged = true;
                }
            }
            if (ret.ChangeAge && SysMath.CompareDoubles(ret.NewAge, trItem.Age) != 0)
            {
                trItem.Age = ret.NewAge;
                somethingChanged = true;
            }
            if (ret.ChangeUse && trItem.DeprecUse != ret.NewDeprUse)
            {
                trItem.DeprecUse = ret.NewDeprUse;
                somethingChanged = true;
            }

            if (ret.ChangeRecoverable)
            {
                // Only a real flip of Recoverable counts as a change; a value that already matches
                // is left alone.
                if (ret.Recoverable && !trItem.Recoverable)
                {
                    trItem.Recoverable = true;
                    somethingChanged = true;
                }
                else if (!ret.Recoverable && trItem.Recoverable)
                {
                    trItem.Recoverable = false;
                    somethingChanged = true;
                }
            }

            return somethingChanged;
        }
        
        public static List<int> GetListOfIdsToProcess(EstData estData, GroupMarks groupMarks, SysSortedList<int> validSumIDs, GlobalEstChangesReturn ret)
        {
            List<int> sourceIDs = new List<int>();
            // Non-null groupMarks limits the run to items inside the marked groups; otherwise
            // every item reachable through summary 0 is considered.
            if (groupMarks != null)
            {
                //Get list of line items to be processed
                for (int idx = 0, iTot = groupMarks.Count; idx < iTot; idx++)
                {
                    int id = groupMarks[idx];
                    GroupingDoc doc;
                    // A group ID that cannot be fetched is silently skipped.
                    if (estData.Get(id, out doc))
                    {
                        ItemsDoc items = doc.Items;
                        ItemDoc item;
                        if (items.GetFirst(out item))
                        {
                            do
                            {
                                // In the grouped branch a null ret accepts every item of the group
                                // without filtering.
                                if (ret == null || ItemFitsCriteria(estData, item, validSumIDs, ret))
                                {
                                    sourceIDs.Add(item.ID);
                                }
                            } while (items.GetNext(ref item));
                        }
                    }
                }
            }
            else //All Items
            {
                //Get list of line items to be processed
                ItemDoc item;
                if (estData.GetFirstItemForSum(0, out item))
                {
                    do
                    {
                        if (ItemFitsCriteria(estData, item, validSumIDs, ret))
                        {
                            sourceIDs.Add(item.ID);
                        }
                    } while (estData.GetNextItemForSum(0, item, out item));
                }
            }
            return sourceIDs;
        }

        /// <summary>
        /// The checks run in order and stop at the first failure; an item passes only if it clears
        /// all of them.
        /// </summary>
        public static bool ItemFitsCriteria(EstData estData, ItemDoc item, SysSortedList<int> validSumIDs, GlobalEstChangesReturn ret)
        {
            // In non-standard projects, items tied to a task project are excluded.
            if (estData.Info.ProjType != ProjectType.Standard && !string.IsNullOrEmpty(item.TaskProjectGUID))
            {
                return false;
            }

            ItemSummaryRefDoc sumConRefDoc;
            // An item without a summary reference cannot be judged and is excluded.
            if (!item.GetSummaryRef(out sumConRefDoc))
            {
                return false;
            }

            // A null validSumIDs means no summary filter is applied.
            if (validSumIDs != null && !validSumIDs.Contains(sumConRefDoc.SumRef)) //Summaru not on dlgFilter
            {
                return false;
            }

            // "Only with" selected for depreciated items
            if (ret.ReplaceOptionSelected == GlobalEstChangesReturn.ReplaceOption.OnlyWith)
            {
                // This is the same with/without depreciation rule as in SetTrItemValues, but
                // tested against the summary reference's type, age and depreciation.
                if (sumConRefDoc.DepreciationType == DeprecType.Age && SysMath.CompareDoubles(sumConRefDoc.Age, 0) == 0
                    || sumConRefDoc.DepreciationType != DeprecType.Age && SysMath.CompareDoubles(sumConRefDoc.Depreciation, 0) == 0)
                {
                    return false;
                }
            }
            // "Only without" selected for non-depreciated items
            else if (ret.ReplaceOptionSelected == GlobalEstChangesReturn.ReplaceOption.OnlyWithout)
            {
                if (sumConRefDoc.DepreciationType == DeprecType.Age && SysMath.CompareDoubles(sumConRefDoc.Age, 0) != 0
                    || sumConRefDoc.DepreciationType != DeprecType.Age && SysMath.CompareDoubles(sumConRefDoc.Depreciation, 0) != 0)
                {
                    return false;
                }
            }

            SumItemDoc sumDoc;
            // The summary document is needed for its category; if it cannot be found, the item is
            // excluded.
            if (!estData.Get(sumConRefDoc.SumRef, out sumDoc))
            {
                return false;
            }

            // Get out if we are only to process selected categories
            if (ret.CategoryOptionSelected == GlobalEstChangesReturn.CategoryOption.Select
                && !ret.MarkedCategories.ContainsKey(sumDoc.Cat))
            {
                return false;
            }

            // Get the TI to know what type it is
            TransferItemDoc trItem = TransferItemDoc.Create();
            // The item is loaded as a transfer document because the depreciation and action checks
            // below work on that form.
            trItem.GetFromLinObj(estData, item);
            if (estData.LIN_ShouldDisableDepreciationOptions(trItem))
            {
                return false;
            }

            // Items whose action cannot be depreciated are never offered for these changes.
            if (!Act.CanDepreciate(trItem.Act))
            {
                return false;
            }
            // Upgraded items are excluded only when the run would clear Recoverable; any other
            // change still applies to them.
            if (estData.QuickLookup.IsUpgradedItem(trItem.RefItemID))
            {
                if (ret.ChangeRecoverable && !ret.Recoverable)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
