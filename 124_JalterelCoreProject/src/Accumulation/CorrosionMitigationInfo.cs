/*
 * Builds a corrosion mitigation summary for an estimate by walking its group tree depth first,
 * handling each group only after all of its subgroups. In each group it scans the items for a
 * mapped corrosion mitigation code that has no row yet. Each candidate passes
 * ProjAmounts.IsItemInFilter before ProcessItem builds its row. That row folds in other items with
 * the same code plus the items of the mapped cleaning and replacement codes. Groups that end with
 * at least one row are kept, and their costs are added to the running totals. All of this runs in
 * the constructor, so the totals are final once the object exists.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    public partial class CorrosionMitigationInfo
    {
        /// <summary>
        /// Groups that produced at least one row, in completion order: subgroups come before their
        /// parent because Accumulate recurses before it handles its own group.
        /// </summary>
        private readonly List<CorrosionMitigationGrp> _grps = new List<CorrosionMitigationGrp>();

        public CorrosionMitigationInfo(Settings settings)
        {
            // Accumulation starts at the estimate's root group and runs only here, so every
            // property below is final after construction.
            Accumulate(settings.EstData.Estimate.RootGroup, settings);
        }

        public int NumGroups => _grps.Count;

        public double CorrosionCost { get; private set; }

        public double CleaningCost { get; private set; }

        public double ReplacementCost { get; private set; }

        public double TotalCost => CorrosionCost + CleaningCost + ReplacementCost;

        public double ReplacementValue { get; private set; }

        /// <summary>
        /// Positive when replacing would cost more than mitigating. For example, a value of 1000
        /// against costs of 300 + 50 + 200 gives 450; costs above the value give a negative
        /// benefit.
        /// </summary>
        public double MitigationBenefit => ReplacementValue - TotalCost;

        /// <summary>
        /// Uses zero-based positions below NumGroups; for any larger n, grp is null and the result
        /// is false.
        /// </summary>
        public bool GetNthGroup(int n, out CorrosionMitigationGrp grp)
        {
            if (n < _grps.Count)
            {
                grp = _grps[n];
                return true;
            }

            grp = null;
            return false;
        }

        /// <summary>
        /// Recurses into every subgroup first, so a group's children are collected even when the
        /// group itself is skipped by the mark filter below.
        /// </summary>
        private void Accumulate(IGroupingDoc grp, Settings settings)
        {
            foreach (var subGrp in grp.GroupingItems)
            {
                Accumulate(subGrp, settings);
            }

            int grpId = grp.ID;
            // With GrpMarksOnly set, an unmarked group adds nothing of its own, but its subgroups
            // have already been processed above.
            if (settings.GrpMarksOnly && !settings.GroupMarks.IsMarked(grpId))
            {
                return;
            }

            var cmGrp = new CorrosionMitigationGrp(settings.EstData.BuildGroupPath(grpId, true, false));
            var items = grp.Items;
            var sumItems = settings.EstData.Estimate.EmbeddedPL.SumItems;
            // Each pass handles one item whose code has no row yet. The next search resumes after
            // that item, and the Exists check in GetCMItem then skips later items with a code that
            // ProcessItem has just added.
            if (GetFirstCMItem(settings, items, sumItems, cmGrp, out var item))
            {
                do
                {
                    // The two out flags choose which activity code GetTransferItem reads the item
                    // with inside ProcessItem.
                    if (ProjAmounts.IsItemInFilter(item, grp, settings,
                                                   settings.EstData.LIN_DoesItemAccumulate,
                                                   settings.EstData.GetTransferItem,
                                                   out var isAccumulate, out var secondaryFlag, out _))
                    {
                        ProcessItem(grp, item, settings, cmGrp, isAccumulate, secondaryFlag);
                    }
                }
                while (GetNextCMItem(settings, items, sumItems, cmGrp, ref item));
            }

            // Groups with no rows are dropped and do not touch the totals.
            if (cmGrp.NumItems > 0)
            {
                _grps.Add(cmGrp);

                CorrosionCost += cmGrp.CorrosionCost;
                CleaningCost += cmGrp.CleaningCost;
                ReplacementCost += cmGrp.ReplacementCost;
                ReplacementValue += cmGrp.ReplacementValue;
            }
        }

        /// <summary>
        /// Starts the scan at the group's first item; an empty group returns false at once.
        /// </summary>
        private bool GetFirstCMItem(Settings settings, IItemsDoc items,
                                    ISumItemsDoc sumItems, CorrosionMitigationGrp cmGrp,
                                    out IItemDoc item)
        {
            item = items.Items.FirstOrDefault();

            return (item != null) && GetCMItem(settings, items, sumItems, cmGrp, ref item);
        }

        private bool GetNextCMItem(Settings settings, IItemsDoc items,
                                   ISumItemsDoc sumItems, CorrosionMitigationGrp cmGrp,
                                   ref IItemDoc item)
        {
            // Finds the current item's position so that the scan resumes with the item after it.
            // Past the last item, ElementAtOrDefault yields null and the loop ends.
            int iItem = items.Items.IndexOf(item);
            item = items.Items.ElementAtOrDefault(++iItem);

            return (item != null) && GetCMItem(settings, items, sumItems, cmGrp, ref item);
        }

        /// <summary>
        /// Moves item forward to the first item whose summary code is a mapped corrosion mitigation
        /// code without a row in cmGrp, and returns true there. If none remains, it returns false
        /// with item left null.
        /// </summary>
        private bool GetCMItem(Settings settings, IItemsDoc items,
                               ISumItemsDoc sumItems, CorrosionMitigationGrp cmGrp,
                               ref IItemDoc item)
        {
            int iItem = items.Items.IndexOf(item);

            do
            {
                // Items without a summary reference, or whose reference resolves to no summary
                // item, are passed over.
                if (item.GetSummaryRef(out IItemSummaryRefDoc sumRef))
                {
                    var sumItem = sumItems.GetFromID(sumRef.SumRef);
                    if (sumItem != null)
                    {
                        string cat = sumItem.Cat;
                        string sel = sumItem.Sel;

                        if (CorrosionMitigationMapping.IsCorrosionMitigationItem(settings.EstData.GetCorrosionMitigationMapping, cat, sel))
                        {
                            if (!cmGrp.Exists(cat, sel))
                            {
                                return true;
                            }
                        }
                    }
                }

                item = items.Items.ElementAtOrDefault(++iItem);
            }
            while (item != null);

            return false;
        }

        /// <summary>
        /// Builds one row for item. Every other accumulating item of the group with the same
        /// code is folded in as identical, and the items of the mapped cleaning and replacement
        /// codes add to its cleaning and replacement costs.
        /// </summary>
        private void ProcessItem(IGroupingDoc grp, IItemDoc item, Settings settings, CorrosionMitigationGrp cmGrp, bool minusOnly, bool noMinus)
        {
            var estData = settings.EstData;

            // Items that cannot be read, or are not line items, give no row.
            if (!GetTransferItem(estData, item, grp, minusOnly, noMinus, out var trItem))
            {
                return;
            }

            // Without a mapping there are no cleaning or replacement codes to match.
            if (!CorrosionMitigationMapping.GetMappingItem(estData.GetCorrosionMitigationMapping, trItem.Cat, trItem.Sel, out MappingItem mItem))
            {
                return;
            }

            // The mapping supplies the cleaning code and the replacement code whose items are
            // priced against this row.
            var clnItmInfo = mItem._clnItm;
            var replItmInfo = mItem._replItm;

            var cmItem = new CorrosionMitigationItm(trItem.Cat, trItem.Sel, trItem.Desc);
            int unitPriceDecPlaces = estData.GetUnitPriceDecPlaces();
            // The row's own cost is the item's extended price under the "+" activity, rounded to
            // the estimate's unit price decimal places.
            cmItem.CorrosionExtendedAmt = trItem.GetExtendedPrice("+", trItem.Qty, unitPriceDecPlaces);
            cmItem.ReplacementExtendedValue = GetReplacementValue(estData, replItmInfo._cat, replItmInfo._sel, trItem, trItem.Qty);

            var sumItems = estData.Estimate.EmbeddedPL.SumItems;
            // Scans every item of the group, including items before this one, so matching items
            // anywhere in the group are counted.
            foreach (var aux in grp.Items.Items)
            {
                // The item itself is already counted in CorrosionExtendedAmt.
                if (aux.ID == item.ID)
                {
                    continue;
                }

                // Each other item passes the same filter as the main loop, and its own flags
                // decide how it is read.
                if (!ProjAmounts.IsItemInFilter(aux, grp, settings,
                                                settings.EstData.LIN_DoesItemAccumulate,
                                                settings.EstData.GetTransferItem,
                                                out var auxMinusOnly, out var auxNoMinus, out _))
                {
                    continue;
                }

                if (!aux.GetSummaryRef(out IItemSummaryRefDoc sumRef))
                {
                    continue;
                }

                var sumItem = sumItems.GetFromID(sumRef.SumRef);
                if (sumItem == null)
                {
                    continue;
                }

                string cat = sumItem.Cat;
                string sel = sumItem.Sel;
                var found = FoundType.NotFound;
                // A corrosion mitigation item is never matched as cleaning or replacement, as this
                // branch takes it first.
                if (CorrosionMitigationMapping.IsCorrosionMitigationItem(estData.GetCorrosionMitigationMapping, cat, sel) && !cmGrp.Exists(cat, sel))
                {
                    // Mapped codes other than this row's code stay NotFound, so they add nothing
                    // here; they are left to get their own row.
                    if (cat == trItem.Cat && sel == trItem.Sel)
                    {
                        found = FoundType.IdenticalCM;
                    }
                }
                else if (cat == clnItmInfo._cat && sel == clnItmInfo._sel)
                {
                    found = FoundType.Cleaning;
                }
                else if (cat == replItmInfo._cat && sel == replItmInfo._sel)
                {
                    found = FoundType.Replacement;
                }

                // A matched item that cannot be read as a line item is skipped instead of ending
                // the row.
                if (found == FoundType.NotFound || !GetTransferItem(estData, aux, grp, auxMinusOnly, auxNoMinus, out var trItemAux))
                {
                    continue;
                }

                if (found == FoundType.IdenticalCM)
                {
                    double qty = trItemAux.Qty;
                    cmItem.AddIdenticalCorrosionItem(trItemAux.GetExtendedPrice("+", qty, unitPriceDecPlaces),
                                                     GetReplacementValue(estData, trItemAux.Cat, trItemAux.Sel, trItemAux, qty));
                }
                else if (found == FoundType.Cleaning)
                {
                    cmItem.CleaningExtendedAmt += trItemAux.GetExtendedPrice("+", trItemAux.Qty, unitPriceDecPlaces);
                }
                else
                {
                    // Replacement items are priced with the remove and replace activity.
                    cmItem.ReplacementExtendedAmt += trItemAux.GetExtendedPrice("&", trItemAux.Qty, unitPriceDecPlaces);
                }
            }

            // Adding the row makes cmGrp.Exists true for this code, which is what keeps GetCMItem
            // from starting a second row for it.
            cmGrp.Add(cmItem);
        }

        /// <summary>
        /// The value of replacing qty of the item at its remove and replace prices. For a flooring
        /// waste replacement code the replace quantity is 115% of qty, each part rounded to cents:
        /// qty 10 with removal at 2.00 and replacement at 3.00 gives 20.00 + 34.50 = 54.50.
        /// </summary>
        private static double GetReplacementValue(EstDataBase estData, string replCat, string replSel, ITransferItemDoc trItem, double qty)
        {
            var embeddedPL = estData.Estimate.EmbeddedPL;
            if (Pricelist.ItemTags.HasTag(replCat, replSel, tag => embeddedPL.ItemTags.GetItems(tag), embeddedPL.NonEnglishBased, Pricelist.ItemTag.FLR_WASTE))
            {
                double removeVal = Calculate.ExtendedCost(trItem.CorrosionMititgationRemoveRC, qty, 2);
                // The replace quantity is rounded to two places before the 115% factor and again
                // after it. For example, qty 10.004 becomes 10.00, then 11.50.
                double replaceVal = Calculate.ExtendedCost(trItem.CorrosionMititgationReplaceRC, SysMath.Round(SysMath.Round(qty, 2) * 1.15, 2), null);
                return SysMath.Round(removeVal + SysMath.Round(replaceVal, 2), 2);
            }

            // For other codes, the remove and replace prices are summed before extension. For
            // example, qty 10 with 2.00 and 3.00 gives 50.00.
            return Calculate.ExtendedCost(trItem.CorrosionMititgationRemoveRC + trItem.CorrosionMititgationReplaceRC, qty, 2);
        }

        /// <summary>
        /// Records how ProcessItem classified another item of the group against the row being
        /// built.
        /// </summary>
        private enum FoundType : int
        {
            NotFound,
            IdenticalCM,
            Cleaning,
            Replacement
        }

        /// <summary>
        /// Reads the item into a new transfer container on every call. A set minusOnly wins over
        /// noMinus; with neither set, no activity code is passed.
        /// </summary>
        private static bool GetTransferItem(EstDataBase estData, IItemDoc item, IGroupingDoc group, bool minusOnly, bool noMinus, out ITransferItemDoc trItem)
        {
            var trContainer = estData.CreateNewTransferContainerWithItem();
            trItem = trContainer.Item;

            ErrorStatus status;

            if (minusOnly)
            {
                status = trItem.GetFromLinObj(trContainer.Container, estData.GetGeneralDataProvider().GetTranslator(), estData.Estimate, item, group, "-", ItemFlags.LinFill);
            }
            else if (noMinus)
            {
                status = trItem.GetFromLinObj(trContainer.Container, estData.GetGeneralDataProvider().GetTranslator(), estData.Estimate, item, group, "+", ItemFlags.LinFill);
            }
            else
            {
                status = trItem.GetFromLinObj(trContainer.Container, estData.GetGeneralDataProvider().GetTranslator(), estData.Estimate, item, group, null, ItemFlags.LinFill);
            }

            // Any read status other than Success means no row contribution.
            if (status != ErrorStatus.Success)
            {
                return false;
            }

            // Only transfer items of type Item are priced; other types are rejected.
            if (trItem.Type != TransferItemType.Item)
            {
                return false;
            }

            return true;
        }
    }
}
