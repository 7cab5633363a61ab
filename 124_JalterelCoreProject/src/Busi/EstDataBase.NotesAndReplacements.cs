using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using IItemsDoc = Jalterel.Core.Project.ProjDoc.IItemsDoc;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi
{
    public abstract partial class EstDataBase
    {

      
        #region IEstDataBase implementation

        private string ExpandNoteFromSumRefLineItem(string rawNote, IItemDoc item, IGroupingDoc group)
        {
            // Only summary-ref lines carry the calc, age and tags that are needed for expansion.
            // Other lines return the note unchanged.
            IItemSummaryRefDoc refItem;
            if (!item.GetSummaryRef(out refItem))
                return rawNote;

            string result;
            ExpandDesc(group.ID, rawNote, refItem.Calc, refItem.Age, refItem.DepreciationCondition, refItem.Tags.ToList(), out result);
            return result;
        }


        public bool GetTransferItem(IItemDoc item, ItemFlags flags, out Transfer.ITransferContainerWithItem trItemContainer)
        {
	        trItemContainer = CreateNewTransferContainerWithItem(); // transfer item
            return trItemContainer.Item.GetFromLinObj(trItemContainer.Container, GetGeneralDataProvider().GetTranslator(), Estimate, item.ID, null, flags) == ErrorStatus.Success;
        }

        protected bool IsReplacementVisible(Transfer.ITransferItemDoc trItem)
        {
            if (GetGeneralDataProvider().IsAvailable(AvailableEnum.LineItemReplacement))
            {
                // Check to see if this is a base > 0. If so, make replacement visible
                if (CovBaseType.Contents == trItem.CoverageBaseType || trItem.CanBeReplaced)
                {
                    // If the item is a credit we do not want to see replacement value
                    // for this item type.
                    return !trItem.CreditItem;
                }
            }
            return false;
        }


        private string GetReplacementItems(IEnumerable<int> items)
        {
            var result = new System.Text.StringBuilder();
            var trContainer = CreateNewTransferContainerWithItem();

            int foundCount = 0;
            foreach (var linID in items)
            {
                if (trContainer.Item.GetFromLinObj(trContainer.Container, GetGeneralDataProvider().GetTranslator(), Estimate, linID, null, ItemFlags.Item) == ErrorStatus.Success)
                {
					if (foundCount > 0)
						result.Append(", ");

                    result.Append(Item.BuildCode(trContainer.Item.Cat, trContainer.Item.Sel));
                    result.AppendFormat(" ({0})", trContainer.Item.Desc);
                    foundCount++;
                }
            }
            return result.ToString();
        }


        /// <summary>
        /// Returns an empty string for availability or coverage types that are not listed here. For
        /// the PWI-no-associations case, the replaced items are ignored.
        /// </summary>
        public string GetNoteTextForUpgradeItem(ItemAvailabilityType availType, AdditionalCovType addlCovType, IEnumerable<int> replaces)
        {
            string result = string.Empty;
            switch (availType)
            {
                case ItemAvailabilityType.Upgrade:
                    switch (addlCovType)
                    {
                        case AdditionalCovType.CodeUpgrade:
							result = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.CODE_UPGRADE_NOTE_W_ASSOCIATIONS) : RS.CODE_UPGRADE_NOTE_NO_ASSOCIATIONS;
                            break;

                        case AdditionalCovType.GreenUpgrade:
							result = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.GREEN_UPGRADE_NOTE_W_ASSOCIATIONS) : RS.GREEN_UPGRADE_NOTE_NO_ASSOCIATIONS;
                            break;

                        case AdditionalCovType.Upgrade:
							result = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.UPGRADE_NOTE_W_ASSOCIATIONS) : RS.UPGRADE_NOTE_NO_ASSOCIATIONS;
                            break;
                    }
                    break;

                case ItemAvailabilityType.UpgradePwiNoAssociations:
                    switch (addlCovType)
                    {
                        case AdditionalCovType.CodeUpgrade:
							result = RS.CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;

                        case AdditionalCovType.GreenUpgrade:
							result = RS.GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;

                        case AdditionalCovType.Upgrade:
							result = RS.UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;
                    }
                    break;

                case ItemAvailabilityType.UpgradePwiWithAssociations:
                    switch (addlCovType)
                    {
                        case AdditionalCovType.CodeUpgrade:
							result = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.CODE_UPGRADE_NOTE_PWI_W_ASSOCIATIONS) : RS.CODE_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;

                        case AdditionalCovType.GreenUpgrade:
							result = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.GREEN_UPGRADE_NOTE_PWI_W_ASSOCIATIONS) : RS.GREEN_UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;

                        case AdditionalCovType.Upgrade:
							result = replaces.Any() ? GetNoteTextForReplacementUpgradeItem(replaces, RS.UPGRADE_NOTE_PWI_W_ASSOCIATIONS) : RS.UPGRADE_NOTE_PWI_NO_ASSOCIATIONS;
                            break;
                    }
                    break;
            }
            return result;
        }


        public List<NoteInfo> GetNotesForItem(int itemID, bool includeAttached, bool includeUnattached, bool includeSystemNotes, bool includeInternalNotes, CoverageIDList covIDList)
        {
            IItemDoc item;
            IGroupingDoc group;
            if (!Estimate.Get(itemID, out item, out group))
                return null;

            // The item's own notes come right after it. So the walk starts at the next line, and
            // there is none when the item is last in the group.
            int nextIndex = group.Items.Items.IndexOf(item) + 1;
            if (nextIndex < group.Items.Items.Count)
            {
                IItemDoc nextItem = group.Items.Items[nextIndex];
                return GetNotesUntilNextItem(nextItem, group, includeAttached, includeUnattached, includeSystemNotes, includeInternalNotes, covIDList);
            }

            return null;
        }

        public List<NoteInfo> GetUnattachedTopNotesForRoom(int grpID, bool includeSystemNotes, bool includeInternalNotes, CoverageIDList covIDList)
        {
            IGroupingDoc grpLineItems;
            if (!Estimate.Get(grpID, out grpLineItems))
                return null;

            // Room top notes start at the group's first line. If that line is not a note, the
            // result is null.
            var firstNoteItem = grpLineItems.Items.Items.FirstOrDefault();
            if (firstNoteItem == null)
                return null;

            return GetNotesUntilNextItem(firstNoteItem, grpLineItems, false, true, includeSystemNotes, includeInternalNotes, covIDList);
        }

        /// <summary>
        /// Walks forward from firstNoteItem. Note lines are collected until the first non-note
        /// line. A summary-ref line also stops the walk, unless that line is excluded, in which
        /// case it is skipped. Returns null rather than an empty list when no note passes the
        /// filters.
        /// </summary>
        private List<NoteInfo> GetNotesUntilNextItem(IItemDoc firstNoteItem, IGroupingDoc group, bool includeAttached, bool includeUnattached, bool includeSystemNotes, bool includeInternalNotes, CoverageIDList covIDList)
        {
            List<NoteInfo> notes = null;

            int noteIndex = group.Items.Items.IndexOf(firstNoteItem);
            foreach (IItemDoc item in group.Items.Items.Skip(noteIndex))
            {
                ItemDocType type = item.Type;

                // We need to treat summary refs like notes when we are getting line notes.
                // Notes can exist after a summary ref line.
                if (ItemDocType.SummaryRef == type)
                {
                    if (LIN_IsItemExcluded(item.ID))
                        continue;

                    break;
                }

                if (ItemDocType.Note != type)
                    break;

                if (!((includeAttached && item.Attached) || (includeUnattached && !item.Attached)))
                    continue;

                // Exclude Dislinked Item Notes.
                if (ItemAutoCreatedType.DislinkedItemNote == item.ItemAutoCreated)
                    continue;

                // Exclude system notes.
                if (!includeSystemNotes && IsSystemNote(item))
                    continue;

                IItemNoteDoc noteDoc;
                item.GetNote(out noteDoc);

                // Exclude internal notes
                if (!includeInternalNotes && noteDoc.InternalNote)
                    continue;

                if (!covIDList.Contains(noteDoc.CoverageID))
                    continue;

                if (notes == null)
                    notes = new List<NoteInfo>();
                notes.Add(new NoteInfo(ExpandNote(noteDoc.Text, item, group), item.Attached, noteDoc.CoverageID));
            }
            return notes;
        }


        private string GetNoteTextForReplacementUpgradeItem(IEnumerable<int> replaces, Func<object, string> resource)
        {
            ITranslator translator = GetGeneralDataProvider().GetTranslator();
            var itemList = new System.Text.StringBuilder();

            int foundCount = 0;
            foreach (int linID in replaces)
            {
                ISumItemDoc sumItem;
                // Replaced lines whose summary item cannot be found are silently skipped. The
                // resource then receives an empty list if none resolve.
                if (Estimate.Get(Estimate.GetSumIDFromLinID(linID), out sumItem))
                {
                    string cat = sumItem.Cat;
                    string sel = sumItem.Sel;
                    string desc = translator.ItemDescToDisplay(cat, sel, sumItem.Desc, Estimate.EmbeddedPL.NonEnglishBased);
                    // Long descriptions are cut to MAX_UPGRADE_NOTE_DESC_LENGTH characters, with
                    // "..." added, so the note text stays bounded.
                    if (desc.Length > MAX_UPGRADE_NOTE_DESC_LENGTH)
                        desc = desc.Substring(0, MAX_UPGRADE_NOTE_DESC_LENGTH) + "...";

                    sel = translator.SelCodeToDisplay(cat, sel, Estimate.EmbeddedPL.NonEnglishBased);
                    cat = translator.CatCodeToDisplay(cat, Estimate.EmbeddedPL.NonEnglishBased);
                    itemList.Append(foundCount > 0 ? string.Format(", {0}{1} {2}", cat, sel, desc) : string.Format("{0}{1} {2}", cat, sel, desc));
                    foundCount++;
                }
            }
            return resource(itemList.ToString());
        }


        /// <summary>
        /// Private method to find all lin items specified backward through the list, replacing all instances of
        /// an lin item that has this passed in lin as an upgrade, and respecifying that lin item as a non-upgrade item.
		/// If the item's accumulation status has changed, those totals will be updated too.
        /// </summary>
        /// <param name="oldReplaces">Items replacing itemID before the adjustment (actually includes the existing set of items after, as well so they can be checked for accumulation changes).</param>
        /// <param name="replaces">Items replacing itemID after the adjustment.</param>
        /// <param name="typeChanged">If this a type change to the item itself (upgrade <-> downgrade/normal).</param>
        /// <param name="replacesOrigAccum">Replacement items and their original accumulation status.</param>
		/// <param name="scenario">Scenario from which the availability is being changed.</param>
        private void HandleItemScenarioReplaces(IEnumerable<int> oldReplaces, IEnumerable<int> replaces, bool typeChanged, Dictionary<int, bool> replacesOrigAccum, string scenario)
        {
            if (oldReplaces != null && replaces != null)
            {
                // Downgrade items that were previously replacements, but that item has been upgraded into something else.
                foreach (int replaceLinID in oldReplaces)
                {
                    // A type change downgrades every old replacement, even one still listed in the
                    // new set.
                    if (typeChanged || !replaces.Contains(replaceLinID))
                    {
                        bool replaceOrigAccum;
                        replacesOrigAccum.TryGetValue(replaceLinID, out replaceOrigAccum);

                        // Downgrade a line that was a replacement item.
                        // ChangeAvailability does not check for the presence of other scenarios. So it needs to
                        // be changed back to standard first otherwise it will change back to the first scenario and not standard.
                        LIN_ChangeAvailability(replaceLinID, ItemAvailabilityType.Standard, scenario, null);
                        IItemDoc linItem;
                        IGroupingDoc linGroup;
                        if (Estimate.Get(replaceLinID, out linItem, out linGroup))
                        {
                            var newAccum = LIN_DoesItemAccumulateInInitialSettlement(replaceLinID);
                            if (replaceOrigAccum != newAccum)
                                AccumulateChangedUpdateTotals(linItem, linGroup, ItemAvailabilityType.Standard, linItem.ID, newAccum, ItemAvailabilityType.Standard);
                        }
                    }
                }

                // Downgrade items that were not replacements, but that item has been upgraded into previously being a replacement.
                foreach (int replaceLinID in replaces)
                {
                    // Lines that are in both sets were already handled in the first loop when the
                    // type changed. Otherwise they keep their status, so only newly added lines
                    // are processed here.
                    if (!oldReplaces.Contains(replaceLinID))
                    {
                        bool replaceOrigAccum;
                        replacesOrigAccum.TryGetValue(replaceLinID, out replaceOrigAccum);

                        // Downgrade a line that was a replacement item.
                        // ChangeAvailability does not check for the presence of other scenarios. So it needs to
                        // be changed back to standard first otherwise it will change back to the first scenario and not standard.
                        LIN_ChangeAvailability(replaceLinID, ItemAvailabilityType.Standard, scenario, null);
                        IItemDoc linItem;
                        IGroupingDoc linGroup;
                        if (Estimate.Get(replaceLinID, out linItem, out linGroup))
                        {
                            var newAccum = LIN_DoesItemAccumulateInInitialSettlement(replaceLinID);
                            if (replaceOrigAccum != newAccum)
                                AccumulateChangedUpdateTotals(linItem, linGroup, ItemAvailabilityType.Standard, linItem.ID, newAccum, ItemAvailabilityType.Standard);
                        }
                    }
                }
            }
            else if (oldReplaces != null || replaces != null)
            {
                // In this case, we are just changing the item. We will be creating a whole new one.
                // So we are going to downgrade all of the replaces, and not mess with the old item.

                if (oldReplaces != null)
                {
                    foreach (int replaceLinID in oldReplaces)
                    {
                        bool replaceOrigAccum;
                        replacesOrigAccum.TryGetValue(replaceLinID, out replaceOrigAccum);

                        // Downgrade a line that was a replacement item.
                        // ChangeAvailability does not check for the presence of other scenarios. So it needs to
                        // be changed back to standard first otherwise it will change back to the first scenario and not standard.
                        LIN_ChangeAvailability(replaceLinID, ItemAvailabilityType.Standard, scenario, null);
                        IItemDoc linItem;
                        IGroupingDoc linGroup;
                        if (Estimate.Get(replaceLinID, out linItem, out linGroup))
                        {
                            var newAccum = LIN_DoesItemAccumulateInInitialSettlement(replaceLinID);
                            if (replaceOrigAccum != newAccum)
                                AccumulateChangedUpdateTotals(linItem, linGroup, ItemAvailabilityType.Standard, linItem.ID, newAccum, ItemAvailabilityType.Standard);
                        }
                    }
                }

                if (replaces != null)
                {
                    foreach (int replaceLinID in replaces)
                    {
                        bool replaceOrigAccum;
                        replacesOrigAccum.TryGetValue(replaceLinID, out replaceOrigAccum);

                        LIN_ChangeAvailability(replaceLinID, ItemAvailabilityType.Standard, scenario, null);
                        IItemDoc linItem;
                        IGroupingDoc linGroup;
                        if (Estimate.Get(replaceLinID, out linItem, out linGroup))
                        {
                            var newAccum = LIN_DoesItemAccumulateInInitialSettlement(replaceLinID);
                            if (replaceOrigAccum != newAccum)
                                AccumulateChangedUpdateTotals(linItem, linGroup, ItemAvailabilityType.Standard, linItem.ID, newAccum, ItemAvailabilityType.Standard);
                        }
                    }
                }
            }
        }


		/// <summary>
		/// Returns a dictionary of the original replacements and their initial settlement accumulation status.
		/// </summary>
		/// <param name="oldReplaces">Original replacements.</param>
		/// <param name="newReplaces">New replacements.</param>
		/// <returns>original replacements and accumulation status.</returns>
        private Dictionary<int, bool> GetReplacesOrigAccum(IEnumerable<int> oldReplaces, IEnumerable<int> newReplaces)
        {
            Dictionary<int, bool> replacesOrigAccum = new Dictionary<int, bool>();
            if (oldReplaces != null)
            {
                foreach (int replaceItemId in oldReplaces)
                    replacesOrigAccum.Add(replaceItemId, LIN_DoesItemAccumulateInInitialSettlement(replaceItemId));
            }

            if (newReplaces != null)
            {
                foreach (int replaceItemId in newReplaces)
                {
                    if (!replacesOrigAccum.ContainsKey(replaceItemId))
                        replacesOrigAccum.Add(replaceItemId, LIN_DoesItemAccumulateInInitialSettlement(replaceItemId));
                }
            }
            return replacesOrigAccum;
        }


        public bool LIN_DoesItemNoteExist(IItemDoc item, IItemsDoc items)
        {
            int grpItemsCount = items.Items.Count;
            // Scans the lines after the item. An unattached line ends the item's notes, and the
            // first attached note found means a note exists.
            for (int i = items.Items.IndexOf(item) + 1; i < grpItemsCount; i++)
            {
                IItemDoc item2 = items.Items[i];

                // If item is unattached then it has no notes, so have to return false.
                if (!item2.Attached)
                    return false;
                // Return true if we find an attached note.
                if (item2.Type == ItemDocType.Note)
                    return true;
            }
            return false;
        }

        public IEnumerable<IItemNoteDoc> GetItemNotes(bool includeAttached, bool includeExcluded)
        {
            foreach (IItemDoc item in GetItemNoteItems(includeAttached, includeExcluded))
                yield return item.ItemNoteDoc;
        }

        public IEnumerable<IItemDoc> GetItemNoteItems(bool includeAttached, bool includeExcluded)
        {
            return GetItemNoteItemsHelper(Estimate.RootGroup, includeAttached, includeExcluded);
        }

        /// <summary>
        /// Attached notes are judged for exclusion against the most recent unattached line above
        /// them. Notes in child groups come after the notes of their parent group.
        /// </summary>
        private IEnumerable<IItemDoc> GetItemNoteItemsHelper(IGroupingDoc group, bool includeAttached, bool includeExcluded)
        {
            IItemDoc lastUnattachedItem = null;
            foreach (IItemDoc item in group.Items.Items)
            {
                if (!item.Attached)
                    lastUnattachedItem = item;
                if (item.Type == ItemDocType.Note)
                {
                    if ((includeAttached || !item.Attached) && (includeExcluded || !LIN_IsItemExcluded(item, item.Attached ? lastUnattachedItem : null)))
                        yield return item;
                }
            }
            foreach (IGroupingDoc child in group.GroupingItems)
            {
                foreach (IItemDoc item in GetItemNoteItemsHelper(child, includeAttached, includeExcluded))
                    yield return item;
            }
        }

        /// <summary>
        /// Each sharing group is counted once through processedCovIDs. Loss of use is added
        /// afterwards, capped at its own limit.
        /// </summary>
        public double GetGeneralLossPolicyLimitTotal()
        {
            double adjGeneralLossAmt = 0.0;

            HashSet<int> proccessedCovIDs = new HashSet<int>();

            ICoveragesDoc covs = Estimate.Adm.CoverageLossInfo.Coverages;
            IEnumerable<ICoverageDoc> allCoverages = covs.GetList(true);
            foreach (ICoverageDoc coverage in allCoverages)
            {
                int curCovId = coverage.ID;
                if (!proccessedCovIDs.Contains(curCovId))
                    adjGeneralLossAmt += GetGeneralLossPolicyLimit(coverage, ref proccessedCovIDs);
            }

            adjGeneralLossAmt += Math.Min(covs.LossOfUseTotal, covs.LossOfUseCovLimit);

            return adjGeneralLossAmt;
        }

        public string GetGeneralLossPolicyLimitString(ICoverageDoc cov, SharedPolicyLimitCovList sharedCovList)
        {
            var proccessedCovIDs = new HashSet<int>();
            double adjGeneralLossAmt = GetGeneralLossPolicyLimit(cov, ref proccessedCovIDs);
            // Coverages with a shared limit, and those subject to the primary limit, show the
            // shared limit text instead of the computed amount.
            if (cov.SharedLimitRefID > 0)          
            	return GetSharedPolicyLimitString(cov.SharedLimitRefID); // Always show shared policy limit at the top-level cov
            if (!cov.AdditionalCoverageSubjectToPrimaryCoverageLimit)
                return adjGeneralLossAmt.ToString("C");
            return GetSharedPolicyLimitString(cov.AssociatedCoverageID);       
        }


        /// <summary>
        /// Returns the adjusted loss for one coverage, capped at its policy limit. Coverages that
        /// share a limit are summed together, and each additional coverage among them is first
        /// capped at its own limit. The sum is then capped at the shared limit. Every coverage
        /// counted is added to processedCovIDs, so that callers do not count it twice. When limits
        /// are off, it returns the uncapped amount and marks nothing as processed.
        /// </summary>
        public double GetGeneralLossPolicyLimit(ICoverageDoc coverageDoc, ref HashSet<int> processedCovIDs)
        {
            ILossDataDoc lossRecapData = coverageDoc.LossRecapData;

            if (!Estimate.Adm.CoverageLossInfo.Coverages.ApplyLimits)
                return Calculate.AdjGenLossAmt(lossRecapData.GetRounded_RCL(), lossRecapData.GetRounded_NonRecDeprec(), lossRecapData.GetRounded_DeductApplied());

            double commonCovLimit = 0.0;

            int covId = coverageDoc.ID;
            var sharedPolCovIds = GetCovsSharingPolicyLimitWith(coverageDoc);
            if (sharedPolCovIds != null && sharedPolCovIds.Count > 0)
            {
                // The coverage itself is added to the set of sharing coverages, so its own loss
                // counts toward the shared cap.
                sharedPolCovIds.Add(covId);
                foreach (int sharedCovId in sharedPolCovIds)
                {
                    ICoverageDoc sharedCov;
                    if (Estimate.Get(sharedCovId, out sharedCov))
                    {
                        double amt = Calculate.AdjGenLossAmt(sharedCov.LossRecapData.GetRounded_RCL(), sharedCov.LossRecapData.GetRounded_NonRecDeprec(), sharedCov.LossRecapData.GetRounded_DeductApplied());
                        double sharedCovPolicyLimit = Estimate.GetPolicyLimitAmount(sharedCov);
                        // A zero or negative limit on an additional coverage means no per-coverage
                        // cap is applied.
                        if (sharedCov.IsAdditionalCoverage() && !SysMath.IsZeroOrNegative(sharedCovPolicyLimit) && SysMath.CompareDoubles(amt, sharedCovPolicyLimit) > 0)
                            amt = sharedCovPolicyLimit;
                        commonCovLimit += amt;
                    }
                    processedCovIDs.Add(sharedCovId);
                }
                // Example: two shared coverages at 6,000 and 7,000 against a shared limit of
                // 10,000 give 10,000.
                if (SysMath.CompareDoubles(commonCovLimit, sharedPolCovIds.SharedPolicyLimit) > 0)
                    commonCovLimit = sharedPolCovIds.SharedPolicyLimit;
            }
            else
            {
                commonCovLimit = Calculate.AdjGenLossAmt(lossRecapData.GetRounded_RCL(), lossRecapData.GetRounded_NonRecDeprec(), lossRecapData.GetRounded_DeductApplied());

                double policyLimit = Estimate.GetPolicyLimitAmount(coverageDoc);
                if (SysMath.CompareDoubles(commonCovLimit, policyLimit) > 0)
                    commonCovLimit = policyLimit;
                processedCovIDs.Add(covId);
            }
            return commonCovLimit;
        }


       
        public void ExpandDescAndTranslate(Transfer.ITransferContainerWithItem trContainer, out string dispDesc)
        {
            // The description is from the PL if we can find it
            var trCatDoc = trContainer.Container.Categories.GetByCode(trContainer.Item.Cat);

            // Don't do this if we didn't find the catDoc. We're going to load PL data in that scenario.
            // Also don't do this if the description is different which only happens to occur with fresh code.
            if (trCatDoc != null && trCatDoc.Desc == trContainer.Item.Desc)
            {
                dispDesc = GetGeneralDataProvider().GetTranslator().CatDescToDisplay(trContainer.Item.Cat, trCatDoc.Desc, Estimate.EmbeddedPL.NonEnglishBased);
            }
            else
            {
                ExpandDesc(trContainer.Item.RefGrpID, GetGeneralDataProvider().GetTranslator().ItemDescToDisplay(trContainer.Item.Cat, trContainer.Item.Sel, trContainer.Item.Desc, Estimate.EmbeddedPL.NonEnglishBased), trContainer.Item.Calc, trContainer.Item.Age, trContainer.Item.DeprecCondition, trContainer.Item.Tags.ToList(), out dispDesc);
            }
        }

        /// <summary>
        /// Splits a quantity formula into a base part and a waste multiplier. Accepted shapes are a
        /// single variable, "w * X", "X * w", "w * (expr)" and "(expr) * w", where w is a numeric
        /// literal in the range (1.0, 1.99]. On any other shape it returns false, and baseCalc
        /// stays "" with waste at 1.0. Example: "1.1 * (A+B)" gives baseCalc "A+B" and waste 1.1.
        /// </summary>
        public static bool SplitCalculation(string calc, out string baseCalc, out double waste)
        {
            baseCalc = "";
            waste = 1.0;

            var evalFlags = EvaluatorFlags.StrictImpliedMultiply;
            var handlers = new Calculations.EvalHandlerAllVarsLegalHandler(evalFlags);
            var tokens = Evaluator.Parse(calc, handlers).ToArray();

            int tokensLen = tokens.Length;

            if (tokensLen == 0)
                return false;

            var token0 = tokens[0];
            if (tokensLen == 1)
            {
                // There is no waste. Just a ref line.
                if (token0.Type != Evaluator.TokenType.Variable)
                    return false;

                baseCalc = calc;
                return true;
            }


            if (token0.Type == Evaluator.TokenType.Result)
            {
                // Could be 1.x * X.  Which means we have waste, and then 1 ref line 
                if (!(token0.Result.Data is double))
                    return false;

                double waseRes = (double)token0.Result.Data;
                if (!IsLegitWasteRange(waseRes))
                    return false;

                var token1 = tokens[1];

                if (token1.Type != Evaluator.TokenType.Binary)
                    return false;

                // Mul operator
                if (token1.Reference == "*")
                {
                    if (tokensLen == 2)
                        return false;

                    var token2 = tokens[2];

                    // Two literals, as in "1.1 * 2", have no reference to split out. The formula
                    // is left alone.
                    if (token2.Type == Evaluator.TokenType.Result)
                        return false;

                    if (token2.Type == Evaluator.TokenType.Variable)
                    {
                        // Simple waste on a ref line.  1.x * X
                        if (tokensLen > 3)
                            return false;

                        waste = waseRes;
                        // The base is everything from the variable's start to the end of the
                        // string. It holds only one token, because a longer tail was rejected just
                        // above.
                        baseCalc = calc.Substring(token2.StartPosition).Trim();
                        return true;
                    }
                    
                    if (token2.Type != Evaluator.TokenType.Left)
                        return false;

                    // waste applied to a formula with parens.  Find matching paren for it.
                    int endPos;
                    // The scan starts after the left paren at index 2, so it begins at index 3.
                    // The closing paren must be the last token, so "1.1 * (A) + B" is rejected
                    // rather than being split wrongly.
                    if (!FindMatchingRightParen(tokens, 3, out endPos) || endPos != tokensLen - 1)
                        return false;

                    waste = waseRes;

                    // account for parens.  1.x * (A+B+C).  Need to start at pos of L paren and end at pos of R paren.
                    baseCalc = calc.Substring(token2.StartPosition + 1, tokens[endPos].StartPosition - token2.StartPosition - 1).Trim();
                    return true;
                }

                return false;
            }


            if (token0.Type == Evaluator.TokenType.Variable)
            {
                // Could be X * 1.x
                var token1 = tokens[1];

                if (token1.Type != Evaluator.TokenType.Binary || token1.Reference != "*" || tokensLen == 2)
                    return false;

                var token2 = tokens[2];
                if (token2.Type != Evaluator.TokenType.Result)
                    return false;
                if (!(token2.Result.Data is double))
                    return false;

                double wasteRes = (double)token2.Result.Data;
                if (!IsLegitWasteRange(wasteRes))
                    return false;

                // Waste on a ref line
                if (tokensLen > 3)
                    return false;

                waste = wasteRes;
                // The base is everything before the "*" operator, trimmed. For "X * 1.15" this
                // gives "X".
                baseCalc = calc.Substring(0, token1.StartPosition).Trim();
                return true;
            }

            if (token0.Type == Evaluator.TokenType.Left)
            {
                int endPos;
                // Could be ( L  + D +  F ) * 1.x

                // waste applied to a formula with parens.  Find matching paren for it
                if (!FindMatchingRightParen(tokens, 1, out endPos))
                    return false;

                // Check to see if we have a valid amount of tokens left.
                if (tokensLen - endPos != 3)
                    return false;

                var token1 = tokens[endPos + 1];
                var token2 = tokens[endPos + 2];

                if (token1.Type != Evaluator.TokenType.Binary || token1.Reference != "*")
                    return false;

                if (token2.Type != Evaluator.TokenType.Result)
                    return false;
                if (!(token2.Result.Data is double))
                    return false;

                double wasteRes = (double)token2.Result.Data;
                if (!IsLegitWasteRange(wasteRes))
                    return false;

                waste = wasteRes;

                // account for parens.  L + (C) -> we don't need the result of C, but we do need the content.
                baseCalc = calc.Substring(token0.StartPosition + 1, tokens[endPos].StartPosition - token0.StartPosition - 1).Trim();
                return true;
            }

            return false;
        }


        static private bool IsLegitWasteRange(double r)
        {
            // Anything above 1.99 results in simple LIN without waste
            return r > 1.0 && r <= 1.99;
        }

        /// <summary>
        /// Counts nesting from depth 1, because the caller has already consumed one left paren.
        /// curPos is the index right after it. On success endPos holds the index of the closing
        /// paren. If the parens never balance, it returns false and endPos is 0.
        /// </summary>
        static private bool FindMatchingRightParen(Evaluator.Token[] tokens, int curPos, out int endPos)
        {
            endPos = 0;
            int parenCount = 1;
            var tokensLen = tokens.Length;

            for (int i = curPos; i < tokensLen; i++)
            {
                var tokType = tokens[i].Type;
                if (tokType == Evaluator.TokenType.Left)
                {
                    parenCount++;
                }
                else if (tokType == Evaluator.TokenType.Right)
                {
                    parenCount--;
                    if (parenCount == 0)
                    {
                        endPos = i;
                        return true;
                    }
                }
            }

            return false;
        }


        protected static string GetTagReplaceText(string var, TagCollection tags)
        {
            if (tags != null)
            {
                Tag tag;
                if (tags.GetTagByNameIgnoreCase(var, out tag))
                    return tag.GetValueString();
            }
            return string.Empty;
        }


        #endregion


        /// <summary>
        /// When the paid-when-incurred class flips, the item is rewritten with the new flag, and
        /// that result is returned at once. Totals are only adjusted otherwise, or when the item
        /// could not be loaded. For a summary-ref line, the full extended cost and quantity are
        /// added when the line accumulates and subtracted when it does not. Calling this twice with
        /// the same flag would double the change.
        /// </summary>
        private bool AccumulateChangedUpdateTotals(IItemDoc item, IGroupingDoc group, ItemAvailabilityType type, int itemID, bool accumulates, ItemAvailabilityType oldType)
        {
            // If paid when incurred has changed, then also change the classification.
            bool oldTypePwi = oldType == ItemAvailabilityType.UpgradePwiNoAssociations || oldType == ItemAvailabilityType.UpgradePwiWithAssociations;
            bool newTypePwi = type == ItemAvailabilityType.UpgradePwiNoAssociations || type == ItemAvailabilityType.UpgradePwiWithAssociations;
            if (newTypePwi != oldTypePwi)
            {
                var trItemContainer = CreateNewTransferContainerWithItem();
                ErrorStatus errStatus = trItemContainer.Item.GetFromLinObj(trItemContainer.Container, GetGeneralDataProvider().GetTranslator(), Estimate, item, group, null, ItemFlags.LinFill);
                if (errStatus == ErrorStatus.Success)
                {
                    trItemContainer.Item.PaidIfIncurred = newTypePwi;
                    return LIN_ModifyItemNoPLCheck(itemID, trItemContainer, true, true);
                }
            } 
            IItemSummaryRefDoc refLine;
            if (!item.GetSummaryRef(out refLine))
                return true;

            int sumItemID = refLine.SumRef;
            double qty = refLine.Qty;
            double extCost = GetExtendedCost(sumItemID, qty);
            if(!accumulates)
            {
                // Invert the totals on the current line.
                extCost = -extCost;
                qty = -qty;
            }
            int grpID = group.ID;
            AddTotToGrp(grpID, extCost);
            AddQtyAndAmtToSummary(sumItemID, qty, extCost);

            // If the item is in a scenario, the totals were changed here.
            // Change it on the quicklook too.
            var qlItem = QuickLookup.QLSums.GetLinLink(sumItemID, itemID);
            if (qlItem != null)
            {
                qlItem.ItemAccumulates = LIN_DoesItemAccumulate(itemID);
                qlItem.ItemAccumulatesInInitialSettlement = accumulates;
            }
            return true;
        }
    }
}
