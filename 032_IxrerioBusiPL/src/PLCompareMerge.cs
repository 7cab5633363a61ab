/*
 * Compares a source price list with a target, section by section (labor burden, components,
 * supporting events, items and their activities, labor minimums), and merges chosen differences
 * into the target. Each section has a Count property that sizes the progress bar, a Compare method
 * that walks both sides in key order into a results object, and a Merge method that applies the
 * results selected for merge; with auto-merge on, Compare does both. One PLCompareMergeProgress
 * per run carries the step count, the callback and the abort flag through every step. ID maps on
 * the shared PLCompareMergeInfo translate source IDs to target IDs, so copied item assemblies can
 * be pointed at target entries.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.PL
{
    /// <summary>
    /// Takes both price lists from the info object for its whole life. Section counts and the four
    /// key lists are computed once and cached, so a later change to either price list, including
    /// one made by this class's own merges, is not reflected in them. Compare methods only read the
    /// two documents; merge methods write only to the target and to the info object's ID maps.
    /// </summary>
    public class PLCompareMerge
    {
        /// <summary>
        /// Read-only side of every compare; merges look entries up here again by code or key, and
        /// throw when they are gone.
        /// </summary>
        private PriceList _source;
        /// <summary>
        /// Side that every merge writes into, mostly through PriceList setters and Add methods and
        /// partly by assigning document fields directly.
        /// </summary>
        private PriceList _target;
        /// <summary>
        /// Shared options and ID maps; the same object is handed to every section, so maps filled
        /// by one section are seen by the others.
        /// </summary>
        private PLCompareMergeInfo _info;
        /// <summary>
        /// Lazily filled caches of item keys and item-activity keys for each side; null means not
        /// fetched yet. The activity lists are built from the item lists, and both are read through
        /// the properties below, except in the private CompareItems.
        /// </summary>
        private List<string> _sourceCompleteItemList;
        private List<string> _targetCompleteItemList;
        private List<string> _sourceCompleteItemActList;
        private List<string> _targetCompleteItemActList;

        /// <summary>
        /// The check only catches a list that was never assigned, since assigning null to Source or
        /// Target already fails inside their setters when PLDoc is read.
        /// </summary>
        public PLCompareMerge(PLCompareMergeInfo info)
        {
            _info = info;
            _source = _info.Source;
            _target = _info.Target;
            if (_source == null || _target == null)
            {
                throw new Exception(
                    "Both Source and Target price lists must be set");
            }
        }

        /// <summary>
        /// Fetches the source item key list on first use and returns the same list object
        /// afterwards, so CountItems, the item compare and any later reads all see one snapshot.
        /// </summary>
        private List<string> SourceCompleteItemList
        {
            get
            {
                if (_sourceCompleteItemList == null)
                {
                    // Filled once; items added to the source afterwards are not picked up by this
                    // instance.
                    _sourceCompleteItemList = _source.GetCompleteItemList();
                }
                return _sourceCompleteItemList;
            }
        }

        /// <summary>
        /// Target counterpart of SourceCompleteItemList, with the same fetch-once rule.
        /// </summary>
        private List<string> TargetCompleteItemList
        {
            get
            {
                if (_targetCompleteItemList == null)
                {
                    _targetCompleteItemList = _target.GetCompleteItemList();
                }
                return _targetCompleteItemList;
            }
        }

        /// <summary>
        /// Builds the activity key list from SourceCompleteItemList, so the first read here also
        /// fills the item key cache.
        /// </summary>
        private List<string> SourceCompleteItemActList
        {
            get
            {
                if (_sourceCompleteItemActList == null)
                {
                    // GetItemActivityList receives the cached item list and produces the activity
                    // keys the activity walk and CountItems use.
                    _sourceCompleteItemActList =
                        _source.GetItemActivityList(SourceCompleteItemList);
                }
                return _sourceCompleteItemActList;
            }
        }

        /// <summary>
        /// Target activity keys; besides the activity compare, the price gather steps and every
        /// progress budget that keeps prices steady read this list.
        /// </summary>
        private List<string> TargetCompleteItemActList
        {
            get
            {
                if (_targetCompleteItemActList == null)
                {
                    // Cached before any merge runs, so activities that merges add to the target
                    // are not in it; gathers and resets see only activities that existed when it
                    // was first read.
                    _targetCompleteItemActList =
                        _target.GetItemActivityList(TargetCompleteItemList);
                }
                return _targetCompleteItemActList;
            }
        }

        #region Labor Burden

        /// <summary>
        /// -1 marks the count as not computed yet; 0 is a valid cached value when burden comparison
        /// is switched off.
        /// </summary>
        private int _burdenCount = -1;
        /// <summary>
        /// Sizes the compare half of a burden run. The workers' comp, fringe benefits and general
        /// liability walks each pass over every labor component once, so labor components are
        /// counted three times per side. A matched pair costs 2 steps and an unmatched entry 1, so
        /// the four walks use up exactly this total. Example: 4 burden types and 10 labor
        /// components on each side give 8 + 60 = 68.
        /// </summary>
        public int CountBurdens
        {
            get
            {
                if (_burdenCount < 0)
                {
                    int n = 0;
                    // With burden comparison off the count stays 0 and is cached as 0, even if the
                    // option is switched on later in this instance.
                    if (_info.CompareBurden)
                    {
                        n += _source.PLDoc.BurdenTaxes.Count +
                             _target.PLDoc.BurdenTaxes.Count;
                        n += (_source.PLDoc.Components.LaborComponents.Count*3) +
                             (_target.PLDoc.Components.LaborComponents.Count*3);
                    }
                    _burdenCount = n;
                }
                return _burdenCount;
            }
        }

        /// <summary>
        /// Runs the four burden walks in a fixed order and stops at the first one that returns
        /// false, which happens only when the notify callback sets Abort. It returns the results
        /// object in every case, holding whatever was found before any stop. With auto-merge on,
        /// every result is selected and merged at once, using the same progress object, so one bar
        /// covers the compare, the price gathering, the merge and the reset.
        /// </summary>
        public PLCompareBurdenResults CompareBurdens(
            PLCompareMergeProgressNotify notify)
        {
            PLCompareBurdenResults results = new PLCompareBurdenResults();
            if (_info.CompareBurden)
            {
                // A fresh progress object starts at 0 steps and 0 reported percent, so each call
                // reports from the beginning.
                PLCompareMergeProgress progress = new PLCompareMergeProgress();
                progress._results = results;
                progress._notify = notify;
                // Reading CountBurdens here fixes the compare budget; the lines below only add to
                // it.
                int dataPointsToProcess = CountBurdens;
                if (_info.AutoMergeBurden)
                {
                    // Doubling gives each compared entry room for its merge step. Pairs that
                    // compare equal produce no result to merge, so in several walks they take
                    // their merge share during the compare instead.
                    dataPointsToProcess *= 2;
                    // Keeping labor rates means MergeBurdens records, and later resets, one price
                    // per target item activity and one rate per target labor component, at one
                    // step each way, so 2 per entry.
                    if (!_info.MergeBurdenUpdateLaborRates)
                    {
                        dataPointsToProcess += (TargetCompleteItemActList.Count*2);
                        dataPointsToProcess +=
                            (_target.PLDoc.Components.LaborComponents.Count*2);
                    }
                }
                // Must be set before the first step, since IncreaseProgressCount divides by it to
                // get the percentage.
                progress._totalDataPointsToProcess = dataPointsToProcess;
                progress._currentProcess = PLCompareMergeProcess.Comparing;
                // The && chain is evaluated left to right, so an abort inside labor burden skips
                // the other three walks, and the merge is skipped as well.
                if (CompareLaborBurden(results.LaborBurdenResults, progress) &&
                    CompareWorkersComp(results.WorkersCompResults, progress) &&
                    CompareFringeBenefits(results.FringeBenefitsResults, progress) &&
                    CompareGeneralLiability(results.GeneralLiabilityResults, progress))
                {
                    if (_info.AutoMergeBurden)
                    {
                        // Auto-merge takes every result, target-only ones included; the merge
                        // methods leave target-only entries alone apart from marking them merged.
                        results.SelectAllForMerge();
                        // The bool result is not checked; on abort the results still show which
                        // entries were merged through their Merged flags.
                        MergeBurdens(results, progress);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Walks both burden tax lists together by Type using ordinal comparison, which pairs
        /// entries correctly only when GetFirst/GetNext return both lists in that order. A matched
        /// type gives a result only when the rates differ by CompareDoubles; an unmatched type
        /// gives a Source or Target result. In this walk, target-only types are recorded whether or
        /// not ShowTargetItemsNotInSource is set. Returns false as soon as a progress step reports
        /// an abort.
        /// </summary>
        private bool CompareLaborBurden(PLCompareLaborBurdenResults results, 
            PLCompareMergeProgress progress)
        {
            BurdenTaxesDoc sBurDoc = _source.PLDoc.BurdenTaxes;
            BurdenTaxesDoc tBurDoc = _target.PLDoc.BurdenTaxes;
            BurdenTaxDoc sBur;
            BurdenTaxDoc tBur;
            // GetFirst reports through its bool whether the list has an entry at all; an empty
            // list starts as unavailable and the loop works only on the other side.
            bool sAvail = sBurDoc.GetFirst(out sBur);
            bool tAvail = tBurDoc.GetFirst(out tBur);
            // Runs until both sides are exhausted; once one side runs out, every remaining entry
            // of the other is reported as existing only there.
            while (sAvail || tAvail)
            {
                // Defaults to the source entry when only the source has one left. With both
                // available, the smaller key is taken: source A against target B reports A as
                // source-only and keeps B for the next round.
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    // Ordinal comparison is case-sensitive and culture-free, so types that differ
                    // only by case count as different entries.
                    int comp = string.CompareOrdinal(sBur.Type, tBur.Type);
                    if (comp == 0)
                    {
                        // CompareDoubles is used instead of == so that rates are compared in its
                        // own way rather than bit for bit.
                        bool rateDiffers = 
                            (SysMath.CompareDoubles(sBur.Rate, tBur.Rate) != 0);
                        if (rateDiffers)
                        {
                            // Only the rate is compared for a burden type, so a Both result always
                            // carries the rate flag set.
                            PLCompareLaborBurdenResult result =
                                new PLCompareLaborBurdenResult(sBur.Type,
                                    PLCompareExistsIn.Both)
                                    {
                                        _rateDiffers = true
                                    };
                            results.Add(result);
                        }
                        else
                        {
                            if (_info.AutoMergeBurden)
                            {
                                // An equal pair yields no result, so with auto-merge its merge
                                // share of 2 is spent here to keep the doubled total reachable.
                                if (!progress.IncreaseProgressCount(2))
                                {
                                    return false;
                                }
                            }
                        }
                        // A matched pair stands for one entry from each list, hence 2 steps.
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        // Both sides advance together on a match; the continue skips the
                        // single-side handling below.
                        sAvail = sBurDoc.GetNext(ref sBur);
                        tAvail = tBurDoc.GetNext(ref tBur);
                        continue;
                    }
                    // A positive comparison means the target key sorts first, so the target entry
                    // is the one with no partner.
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                // Only the side whose key sorts first advances, so the other entry stays current
                // for the next comparison.
                if (useSource)
                {
                    PLCompareLaborBurdenResult result =
                        new PLCompareLaborBurdenResult(sBur.Type,
                            PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sBurDoc.GetNext(ref sBur);
                }
                else
                {
                    PLCompareLaborBurdenResult result =
                        new PLCompareLaborBurdenResult(tBur.Type,
                            PLCompareExistsIn.Target);
                    results.Add(result);
                    tAvail = tBurDoc.GetNext(ref tBur);
                }
                // An unmatched entry stands for one list entry, so 1 step.
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Walks both labor component lists by Code, in the same way as the burden walk, and flags
        /// a matched pair when the workers' comp type differs or the amount differs by
        /// CompareDoubles. The two flags are kept separate so that a merge copies only what
        /// changed. Source-only codes are always reported; target-only codes only when
        /// ShowTargetItemsNotInSource is set.
        /// </summary>
        private bool CompareWorkersComp(PLCompareWorkersCompResults results,
            PLCompareMergeProgress progress)
        {
            LaborComponentsDoc sLabComps = _source.PLDoc.Components.LaborComponents;
            LaborComponentsDoc tLabComps = _target.PLDoc.Components.LaborComponents;
            LaborComponentDoc sLabComp;
            LaborComponentDoc tLabComp;
            bool sAvail = sLabComps.GetFirst(out sLabComp);
            bool tAvail = tLabComps.GetFirst(out tLabComp);
            // Example: source codes A, C and target codes B, C give A as source-only, B as
            // target-only, then C paired, for 1 + 1 + 2 = 4 steps, equal to the four entries.
            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    int comp = string.CompareOrdinal(sLabComp.Code, tLabComp.Code);
                    if (comp == 0)
                    {
                        // The type is compared with plain inequality and the amount with
                        // CompareDoubles, so a tiny amount difference that CompareDoubles treats
                        // as equal sets no flag.
                        bool typeDiffers =
                            (sLabComp.WorkersCompType != tLabComp.WorkersCompType);
                        bool amountDiffers =
                            (SysMath.CompareDoubles(sLabComp.WorkersCompAmount,
                                tLabComp.WorkersCompAmount) != 0);
                        if (typeDiffers || amountDiffers)
                        {
                            PLCompareWorkersCompResult result =
                                new PLCompareWorkersCompResult(sLabComp.Code,
                                    PLCompareExistsIn.Both)
                                {
                                    _typeDiffers = typeDiffers,
                                    _amountDiffers = amountDiffers
                                };
                            results.Add(result);
                        }
                        else
                        {
                            if (_info.AutoMergeBurden)
                            {
                                // Identical pairs give up their merge share of 2 here when
                                // AutoMergeBurden is on.
                                if (!progress.IncreaseProgressCount(2))
                                {
                                    return false;
                                }
                            }
                        }
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        sAvail = sLabComps.GetNext(ref sLabComp);
                        tAvail = tLabComps.GetNext(ref tLabComp);
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    PLCompareWorkersCompResult result =
                        new PLCompareWorkersCompResult(sLabComp.Code,
                            PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sLabComps.GetNext(ref sLabComp);
                }
                else
                {   
                    // A target-only entry left out of the results still advances the walk and the
                    // progress count, so the compare total is reached either way.
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        PLCompareWorkersCompResult result =
                            new PLCompareWorkersCompResult(tLabComp.Code,
                                PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tAvail = tLabComps.GetNext(ref tLabComp);
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Third pass over the labor components, flagging the fringe benefits amount and percent
        /// separately. Here the auto-merge share of 2 is added after every matched pair, whether or
        /// not a result was recorded for it.
        /// </summary>
        private bool CompareFringeBenefits(PLCompareFringeBenefitsResults results,
            PLCompareMergeProgress progress)
        {
            LaborComponentsDoc sLabComps = _source.PLDoc.Components.LaborComponents;
            LaborComponentsDoc tLabComps = _target.PLDoc.Components.LaborComponents;
            LaborComponentDoc sLabComp;
            LaborComponentDoc tLabComp;
            bool sAvail = sLabComps.GetFirst(out sLabComp);
            bool tAvail = tLabComps.GetFirst(out tLabComp);
            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    int comp = string.CompareOrdinal(sLabComp.Code, tLabComp.Code);
                    if (comp == 0)
                    {
                        // The amount and the percent are checked independently; either one alone
                        // is enough to produce a Both result.
                        bool amountDiffers =
                            (SysMath.CompareDoubles(sLabComp.FringeBenefitsAmount,
                                tLabComp.FringeBenefitsAmount) != 0);
                        bool rateDiffers =
                            (SysMath.CompareDoubles(sLabComp.FringeBenefitsPercent,
                                tLabComp.FringeBenefitsPercent) != 0);
                        if (amountDiffers || rateDiffers)
                        {
                            PLCompareFringeBenefitsResult result =
                                new PLCompareFringeBenefitsResult(sLabComp.Code,
                                    PLCompareExistsIn.Both)
                                    {
                                        _amountDiffers = amountDiffers, 
                                        _rateDiffers = rateDiffers
                                    };
                            results.Add(result);
                        }
                        // Step for the compared pair itself, taken whether or not it differed.
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        if (_info.AutoMergeBurden)
                        {
                            if (!progress.IncreaseProgressCount(2))
                            {
                                return false;
                            }
                        }
                        sAvail = sLabComps.GetNext(ref sLabComp);
                        tAvail = tLabComps.GetNext(ref tLabComp);
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    PLCompareFringeBenefitsResult result =
                        new PLCompareFringeBenefitsResult(sLabComp.Code,
                            PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sLabComps.GetNext(ref sLabComp);
                }
                else
                {
                    // The same ShowTargetItemsNotInSource rule as the workers' comp walk decides
                    // whether target-only codes appear.
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        PLCompareFringeBenefitsResult result =
                            new PLCompareFringeBenefitsResult(tLabComp.Code,
                                PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tAvail = tLabComps.GetNext(ref tLabComp);
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fourth and last pass over the labor components, comparing only GeneralLiabilityPercent
        /// with CompareDoubles. Progress is handled as in the fringe benefits walk, with the
        /// auto-merge share added for every matched pair.
        /// </summary>
        private bool CompareGeneralLiability(PLCompareGeneralLiabilityResults results,
            PLCompareMergeProgress progress)
        {
            LaborComponentsDoc sLabComps = _source.PLDoc.Components.LaborComponents;
            LaborComponentsDoc tLabComps = _target.PLDoc.Components.LaborComponents;
            LaborComponentDoc sLabComp;
            LaborComponentDoc tLabComp;
            bool sAvail = sLabComps.GetFirst(out sLabComp);
            bool tAvail = tLabComps.GetFirst(out tLabComp);
            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    int comp = string.CompareOrdinal(sLabComp.Code, tLabComp.Code);
                    if (comp == 0)
                    {
                        // A single flag, so a Both result here always has RateDiffers set.
                        bool rateDiffers =
                            (SysMath.CompareDoubles(sLabComp.GeneralLiabilityPercent,
                                tLabComp.GeneralLiabilityPercent) != 0);
                        if (rateDiffers)
                        {
                            PLCompareGeneralLiabilityResult result =
                                new PLCompareGeneralLiabilityResult(sLabComp.Code,
                                    PLCompareExistsIn.Both)
                                    {
                                        _rateDiffers = true
                                    };
                            results.Add(result);
                        }
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        if (_info.AutoMergeBurden)
                        {
                            if (!progress.IncreaseProgressCount(2))
                            {
                                return false;
                            }
                        }
                        sAvail = sLabComps.GetNext(ref sLabComp);
                        tAvail = tLabComps.GetNext(ref tLabComp);
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    PLCompareGeneralLiabilityResult result =
                        new PLCompareGeneralLiabilityResult(sLabComp.Code,
                            PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sLabComps.GetNext(ref sLabComp);
                }
                else
                {
                    // Target-only codes are listed only on request, as in the other labor
                    // component walks.
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        PLCompareGeneralLiabilityResult result =
                            new PLCompareGeneralLiabilityResult(tLabComp.Code,
                                PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tAvail = tLabComps.GetNext(ref tLabComp);
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Entry point for merging the results a caller selected after a manual compare.
        /// ProgressBarCount charges 2 steps per selected Both result and 1 per other selected
        /// result; when nothing is selected it returns true at once, without building a progress
        /// object. Unless labor rates are to be updated, 2 steps per target item activity and per
        /// target labor component are added for the gather and reset passes.
        /// </summary>
        public bool MergeBurdens(
            PLCompareBurdenResults results, 
            PLCompareMergeProgressNotify notify)
        {
            int dataPointsToProcess = results.ProgressBarCount;
            // Checked before the gather steps are added, so selecting nothing never triggers a
            // price gather.
            if (dataPointsToProcess == 0)
            {
                return true;
            }
            PLCompareMergeProgress progress = new PLCompareMergeProgress();
            progress._results = results;
            progress._notify = notify;
            // Same extra budget as in CompareBurdens, so a manual merge keeps the bar consistent
            // with an auto-merge.
            if (!_info.MergeBurdenUpdateLaborRates)
            {
                dataPointsToProcess += (TargetCompleteItemActList.Count*2);
                dataPointsToProcess +=
                    (_target.PLDoc.Components.LaborComponents.Count*2);
            }
            progress._totalDataPointsToProcess = dataPointsToProcess;
            // Hands over to the private overload, which also serves the auto-merge path with its
            // already running progress object.
            return MergeBurdens(results, progress);
        }

        /// <summary>
        /// Applies the selected burden results in a fixed order: burden taxes, workers' comp,
        /// fringe benefits, general liability. When MergeBurdenUpdateLaborRates is false, target
        /// labor rates and item-activity prices are recorded first and pulled back toward the
        /// recorded values afterwards. The reset runs even when a merge step returned false, so
        /// what was merged up to that point is still compensated.
        /// </summary>
        private bool MergeBurdens(
            PLCompareBurdenResults results,
            PLCompareMergeProgress progress)
        {
            // SelectedForMergeCount already leaves out merged entries, so a second call after a
            // full merge returns true without doing anything.
            int count = results.SelectedForMergeCount;
            if (count == 0)
            {
                return true;
            }
            // When labor rates are allowed to change, no snapshot is taken and the merge simply
            // changes the rates.
            bool gatherUnitPrices = !_info.MergeBurdenUpdateLaborRates;
            AllUnitPrices allUnitPrices = null;
            if (gatherUnitPrices)
            {
                // Gathering runs before any merge step, so the recorded figures are the prices
                // from before the merge; an abort during gathering returns before anything is
                // merged.
                allUnitPrices = GatherAllUnitPrices(progress);
                if (progress.Abort)
                {
                    return false;
                }
            }
            bool success = true;
            // The || chain stops at the first step that returns false, so after an abort the later
            // kinds stay unmerged and keep their selection.
            if (!MergeLaborBurdens(results.LaborBurdenResults, progress) ||
                !MergeWorkersComp(results.WorkersCompResults, progress) ||
                !MergeFringeBenefits(results.FringeBenefitsResults, progress) ||
                !MergeGeneralLiability(results.GeneralLiabilityResults, progress))
            {
                success = false;
            }
            if (gatherUnitPrices)
            {
                // Runs even when success is false, since some entries may already have changed the
                // target.
                ResetAllUnitPrices(allUnitPrices, progress);
            }
            return success;
        }

        /// <summary>
        /// For each selected result: a source-only type is copied into the target with AddBurden; a
        /// type in both lists gets the source rate only when the rate was flagged as different; a
        /// target-only type is left alone. The result is marked merged, so SelectedForMerge reads
        /// false from then on and a second merge skips it. Throws when a type recorded during the
        /// compare can no longer be found.
        /// </summary>
        private bool MergeLaborBurdens(
            PLCompareLaborBurdenResults results, PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareLaborBurdenResult result = results[i];
                if (result.SelectedForMerge)
                {
                    // Target-only results fall through both branches and only get marked merged
                    // and counted.
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        BurdenTaxDoc tBur = null, sBur = null;
                        // The source entry is looked up again by type rather than kept from the
                        // compare, so the source must still hold it.
                        if (!_source.PLDoc.BurdenTaxes.Get(result.Type, out sBur))
                        {
                            throw new Exception(
                                "Can't find source labor burden " + result.Type +
                                " in MergeLaborBurdens");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            // A copy is added rather than the source object itself, so later edits
                            // to the target do not reach the source document.
                            tBur = new BurdenTaxDoc(sBur);
                            _target.AddBurden(tBur);
                        }
                        else
                        {
                            if (!_target.PLDoc.BurdenTaxes.Get(result.Type, out tBur))
                            {
                                throw new Exception(
                                    "Can't find target labor burden " +
                                    result.Type + " in MergeLaborBurdens");
                            }
                            if (result.RateDiffers)
                            {
                                // The rate goes through the price list's setter instead of being
                                // assigned on the document.
                                _target.SetBurdenRate(tBur, sBur.Rate);
                            }
                        }
                    }
                    // Marked before the progress step, so an abort here still leaves this entry
                    // recorded as merged.
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the workers' comp type and amount from the source component. For a source-only
        /// code the target may already hold the component, for example when another merge added it
        /// since the compare; then both values are overwritten. Otherwise the component is copied
        /// into the target and recorded in the labor component ID map. For a code in both lists,
        /// only the flagged fields are copied.
        /// </summary>
        private bool MergeWorkersComp(
            PLCompareWorkersCompResults results, PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareWorkersCompResult result = results[i];
                if (result.SelectedForMerge)
                {
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        LaborComponentDoc sLabCmp;
                        // Components are looked up by Code through the price list, not by walking
                        // the lists again.
                        if (!_source.GetLaborComponent(result.Code, out sLabCmp))
                        {
                            throw new Exception(
                                "Can't find source labor component" + result.Code +
                                " in MergeWorkersComp");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            LaborComponentDoc tLabCmp;
                            // The compare saw this code only in the source, so a target entry
                            // found here was added since then and only its workers' comp fields
                            // are set.
                            if (_target.GetLaborComponent(result.Code, out tLabCmp))
                            {
                                _target.SetLaborComponentWorkersCompType(
                                    tLabCmp, sLabCmp.WorkersCompType);
                                _target.SetLaborComponentWorkersCompAmount(
                                    tLabCmp, sLabCmp.WorkersCompAmount);
                            }
                            else
                            {
                                // A new copy carries only the workers' comp part: fringe benefits
                                // and general liability are zeroed, leaving those values to the
                                // fringe benefits and general liability results for the same code.
                                // Those run after this one and find the component already present.
                                LaborComponentDoc newLabCmp =
                                    new LaborComponentDoc(sLabCmp);
                                _target.SetLaborComponentFringeBenefitsAmount(
                                    newLabCmp, 0.0);
                                _target.SetLaborComponentFringeBenefitsPercent(
                                    newLabCmp, 0.0);
                                _target.SetLaborComponentGeneralLiabilityPercent(
                                    newLabCmp, 0.0);
                                _target.AddLaborComponent(newLabCmp);
                                int tID = newLabCmp.ID;
                                int sID = sLabCmp.ID;
                                // Maps the source component ID to the new target ID, so assemblies
                                // that name the source ID can be translated by MapAssemblyIDs; an
                                // earlier mapping for the same source ID is replaced.
                                _info._labCmpIDMap[sID] = tID;
                            }
                        }
                        else
                        {
                            LaborComponentDoc tLabCmp;
                            if (!_target.GetLaborComponent(result.Code, out tLabCmp))
                            {
                                throw new Exception(
                                    "Can't find target labor component" + result.Code +
                                    " in MergeWorkersComp");
                            }
                            // Type and amount are copied only when flagged, so an unflagged field
                            // keeps the target's value.
                            if (result.TypeDiffers)
                            {
                                _target.SetLaborComponentWorkersCompType(
                                    tLabCmp, sLabCmp.WorkersCompType);
                            }
                            if (result.AmountDiffers)
                            {
                                _target.SetLaborComponentWorkersCompAmount(
                                    tLabCmp, sLabCmp.WorkersCompAmount);
                            }
                        }
                    }
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Same shape as the workers' comp merge, carrying FringeBenefitsAmount and
        /// FringeBenefitsPercent. It runs after MergeWorkersComp, so a source-only code whose
        /// workers' comp result was merged already exists in the target, and only the fringe fields
        /// are set on it.
        /// </summary>
        private bool MergeFringeBenefits(
            PLCompareFringeBenefitsResults results, PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareFringeBenefitsResult result = results[i];
                if (result.SelectedForMerge)
                {
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        LaborComponentDoc sLabCmp;
                        if (!_source.GetLaborComponent(result.Code, out sLabCmp))
                        {
                            throw new Exception(
                                "Can't find source labor component" + result.Code +
                                " in MergeFringeBenefits");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            LaborComponentDoc tLabCmp;
                            // When the component already exists, both fringe fields are
                            // overwritten regardless of flags, since a source-only result carries
                            // none.
                            if (_target.GetLaborComponent(result.Code, out tLabCmp))
                            {
                                _target.SetLaborComponentFringeBenefitsAmount(
                                    tLabCmp, sLabCmp.FringeBenefitsAmount);
                                _target.SetLaborComponentFringeBenefitsPercent(
                                    tLabCmp, sLabCmp.FringeBenefitsPercent);
                            }
                            else
                            {
                                // The new copy has its workers' comp amount zeroed before it is
                                // added, so it enters the target with the source's fringe benefit
                                // values.
                                LaborComponentDoc newLabCmp =
                                    new LaborComponentDoc(sLabCmp);
                                _target.SetLaborComponentWorkersCompAmount(
                                    newLabCmp, 0.0);
                                _target.AddLaborComponent(newLabCmp);
                                int tID = newLabCmp.ID;
                                int sID = sLabCmp.ID;
                                _info._labCmpIDMap[sID] = tID;
                            }
                        }
                        else
                        {
                            LaborComponentDoc tLabCmp;
                            if (!_target.GetLaborComponent(result.Code, out tLabCmp))
                            {
                                throw new Exception(
                                    "Can't find target labor component" + result.Code +
                                    " in MergeWorkersComp");
                            }
                            // For a code in both lists, the amount and the percent are copied
                            // independently, following their own flags.
                            if (result.AmountDiffers)
                            {
                                _target.SetLaborComponentFringeBenefitsAmount(
                                    tLabCmp, sLabCmp.FringeBenefitsAmount);
                            }
                            if (result.RateDiffers)
                            {
                                _target.SetLaborComponentFringeBenefitsPercent(
                                    tLabCmp, sLabCmp.FringeBenefitsPercent);
                            }
                        }
                    }
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Last of the four burden merges. It copies GeneralLiabilityPercent onto an existing
        /// target component, or adds a copy whose workers' comp amount and both fringe benefit
        /// fields are zeroed, so that only the general liability part comes over through this
        /// result.
        /// </summary>
        private bool MergeGeneralLiability(
            PLCompareGeneralLiabilityResults results, PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareGeneralLiabilityResult result = results[i];
                if (result.SelectedForMerge)
                {
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        LaborComponentDoc sLabCmp;
                        if (!_source.GetLaborComponent(result.Code, out sLabCmp))
                        {
                            throw new Exception(
                                "Can't find source labor component" + result.Code +
                                " in MergeGeneralLiability");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            LaborComponentDoc tLabCmp;
                            // An existing target component, possibly added by one of the previous
                            // three merges, only gets its general liability percent set.
                            if (_target.GetLaborComponent(result.Code, out tLabCmp))
                            {
                                _target.SetLaborComponentGeneralLiabilityPercent(
                                    tLabCmp, sLabCmp.GeneralLiabilityPercent);
                            }
                            else
                            {
                                LaborComponentDoc newLabCmp =
                                    new LaborComponentDoc(sLabCmp);
                                _target.SetLaborComponentWorkersCompAmount(
                                    newLabCmp, 0.0);
                                _target.SetLaborComponentFringeBenefitsAmount(
                                    newLabCmp, 0.0);
                                _target.SetLaborComponentFringeBenefitsPercent(
                                    newLabCmp, 0.0);
                                _target.AddLaborComponent(newLabCmp);
                                int tID = newLabCmp.ID;
                                int sID = sLabCmp.ID;
                                _info._labCmpIDMap[sID] = tID;
                            }
                        }
                        else
                        {
                            LaborComponentDoc tLabCmp;
                            if (!_target.GetLaborComponent(result.Code, out tLabCmp))
                            {
                                throw new Exception(
                                    "Can't find target labor component" + result.Code +
                                    " in MergeWorkersComp");
                            }
                            // Only the percent is ever flagged for this kind, so it is the one
                            // field updated for a code in both lists.
                            if (result.RateDiffers)
                            {
                                _target.SetLaborComponentGeneralLiabilityPercent(
                                    tLabCmp, sLabCmp.GeneralLiabilityPercent);
                            }
                        }
                    }
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion // Labor Burden


        #region Components

        /// <summary>
        /// -1 marks the count as not computed; the cached value stays fixed even after merges add
        /// components.
        /// </summary>
        private int _componentCount = -1;
        /// <summary>
        /// Sums labor, material and equipment components on both sides. Each component walk spends
        /// 2 steps per matched pair and 1 per unmatched entry, so the three walks use up exactly
        /// this total. Example: 5, 3 and 2 components in the source and 4, 3 and 2 in the target
        /// give 10 + 9 = 19.
        /// </summary>
        public int CountComponents
        {
            get
            {
                if (_componentCount < 0)
                {
                    int n = 0;
                    if (_info.CompareComponents)
                    {
                        n += _source.PLDoc.Components.LaborComponents.Count +
                             _source.PLDoc.Components.MaterialComponents.Count +
                             _source.PLDoc.Components.EquipmentComponents.Count;
                        n += _target.PLDoc.Components.LaborComponents.Count +
                             _target.PLDoc.Components.MaterialComponents.Count +
                             _target.PLDoc.Components.EquipmentComponents.Count;
                    }
                    _componentCount = n;
                }
                return _componentCount;
            }
        }

        /// <summary>
        /// Runs the labor, material and equipment component walks in that order, stopping on abort,
        /// and selects and merges every result when AutoMergeComponents is set. When unit prices
        /// are to be kept, the budget adds 2 per target item activity for gathering and resetting
        /// their prices; labor rates are not part of this section's budget.
        /// </summary>
        public PLCompareComponentResults CompareComponents(
            PLCompareMergeProgressNotify notify)
        {
            PLCompareComponentResults results = new PLCompareComponentResults();
            if (_info.CompareComponents)
            {
                PLCompareMergeProgress progress = new PLCompareMergeProgress();
                progress._results = results;
                progress._notify = notify;
                int dataPointsToProcess = CountComponents;
                if (_info.AutoMergeComponents)
                {
                    // Doubling reserves room for the merge half of an auto-merge run.
                    dataPointsToProcess *= 2;
                    if (!_info.MergeComponentUpdateUnitPrices)
                    {
                        dataPointsToProcess += (TargetCompleteItemActList.Count*2);
                    }
                }
                progress._totalDataPointsToProcess = dataPointsToProcess;
                progress._currentProcess = PLCompareMergeProcess.Comparing;
                // The walks are chained with &&, so an abort in the labor walk leaves the material
                // and equipment results empty.
                if (CompareLaborComponents(results.LaborComponentResults, progress) &&
                    CompareMaterialComponents(results.MaterialComponentResults, progress) &&
                    CompareEquipmentComponents(results.EquipmentComponentResults, progress))
                {
                    if (_info.AutoMergeComponents)
                    {
                        results.SelectAllForMerge();
                        MergeComponents(results, progress);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Walks labor components by Code and flags description, base, markup, BSC description, BSC
        /// quantity and taxable differences separately. It also records, in the labor component ID
        /// map, every matched code whose source and target IDs differ, even when nothing else
        /// differs, so that item assemblies can be pointed at the target entry later.
        /// </summary>
        private bool CompareLaborComponents(
            PLCompareLaborComponentResults results, PLCompareMergeProgress progress)
        {
            LaborComponentsDoc sLabComps = _source.PLDoc.Components.LaborComponents;
            LaborComponentsDoc tLabComps = _target.PLDoc.Components.LaborComponents;
            LaborComponentDoc sLabComp;
            LaborComponentDoc tLabComp;

            bool sAvail = sLabComps.GetFirst(out sLabComp);
            bool tAvail = tLabComps.GetFirst(out tLabComp);
            
            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    // Ordinal comparison, as in the burden walks, so the two component lists need
                    // to come back in ordinal Code order.
                    int comp = string.CompareOrdinal(sLabComp.Code, tLabComp.Code);
                    if (comp == 0)
                    {
                        // Descriptions are compared as strings with exact equality, so a change in
                        // case or spacing alone counts as a difference.
                        bool descDiffers = sLabComp.Desc != tLabComp.Desc;
                        bool baseDiffers = (SysMath.CompareDoubles(sLabComp.LabBase, tLabComp.LabBase) != 0);
                        bool markupDiffers = (SysMath.CompareDoubles(sLabComp.LabMarkup, tLabComp.LabMarkup) != 0);
                        bool bscDescDiffers = sLabComp.BSCDesc != tLabComp.BSCDesc;
                        bool bscQtyDiffers = (SysMath.CompareDoubles(sLabComp.BSCQty, tLabComp.BSCQty) != 0);
                        bool taxableDiffers = (sLabComp.Taxable != tLabComp.Taxable);
                        if (descDiffers || baseDiffers || markupDiffers || bscDescDiffers || bscQtyDiffers || taxableDiffers)
                        {
                            PLCompareLaborComponentResult result =
                                new PLCompareLaborComponentResult(sLabComp.Code, PLCompareExistsIn.Both)
                                {
                                    _descDiffers = descDiffers,
                                    _baseDiffers = baseDiffers,
                                    _markupDiffers = markupDiffers,
                                    _bscDescDiffers = bscDescDiffers,
                                    _bscQtyDiffers = bscQtyDiffers,
                                    _taxableDiffers = taxableDiffers
                                };
                            results.Add(result);
                        }
                        else
                        {
                            if (_info.AutoMergeBurden)
                            {
                                if (!progress.IncreaseProgressCount(2))
                                {
                                    return false;
                                }
                            }
                        }
                        // The mapping is written for every matched pair with differing IDs,
                        // identical or not, and replaces any earlier entry for the same source ID.
                        int id2 = tLabComp.ID;
                        int id = sLabComp.ID;
                        if (id2 != id)
                        {
                            _info._labCmpIDMap[id] = id2;
                        }
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        sAvail = sLabComps.GetNext(ref sLabComp);
                        tAvail = tLabComps.GetNext(ref tLabComp);
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                // A source-only component has no target ID yet; its mapping is made when the merge
                // copies it.
                if (useSource)
                {
                    PLCompareLaborComponentResult result =
                        new PLCompareLaborComponentResult(sLabComp.Code, PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sLabComps.GetNext(ref sLabComp);
                }
                else
                {
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        PLCompareLaborComponentResult result =
                            new PLCompareLaborComponentResult(tLabComp.Code, PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tAvail = tLabComps.GetNext(ref tLabComp);
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Material walk: flags description, unit, unit price, taxable and contractor-supplied
        /// differences separately, and fills the material component ID map for matched codes with
        /// differing IDs.
        /// </summary>
        private bool CompareMaterialComponents(
            PLCompareMaterialComponentResults results, PLCompareMergeProgress progress)
        {
            MaterialComponentsDoc sMatComps = _source.PLDoc.Components.MaterialComponents;
            MaterialComponentsDoc tMatComps = _target.PLDoc.Components.MaterialComponents;
            MaterialComponentDoc sMatComp;
            MaterialComponentDoc tMatComp;

            bool sAvail = sMatComps.GetFirst(out sMatComp);
            bool tAvail = tMatComps.GetFirst(out tMatComp);

            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    int comp = string.CompareOrdinal(sMatComp.Code, tMatComp.Code);
                    if (comp == 0)
                    {
                        bool descDiffers = sMatComp.Desc != tMatComp.Desc;
                        bool unitDiffers = sMatComp.Unit != tMatComp.Unit;
                        // Unit price goes through CompareDoubles; the other material fields use
                        // plain inequality.
                        bool priceDiffers = (SysMath.CompareDoubles(sMatComp.UnitPrice, tMatComp.UnitPrice) != 0);
                        bool taxableDiffers = (sMatComp.Taxable != tMatComp.Taxable);
                        bool supDiffers = (sMatComp.ContractorSupplied != tMatComp.ContractorSupplied);
                        if (descDiffers || unitDiffers || priceDiffers || taxableDiffers || supDiffers)
                        {
                            PLCompareMaterialComponentResult result =
                                new PLCompareMaterialComponentResult(sMatComp.Code, PLCompareExistsIn.Both)
                                {
                                    _descDiffers = descDiffers,
                                    _unitDiffers = unitDiffers,
                                    _unitPriceDiffers = priceDiffers,
                                    _taxableDiffers = taxableDiffers,
                                    _contractorSuppliedDiffers = supDiffers
                                };
                            results.Add(result);
                        }
                        else
                        {
                            if (_info.AutoMergeBurden)
                            {
                                if (!progress.IncreaseProgressCount(2))
                                {
                                    return false;
                                }
                            }
                        }
                        int id2 = tMatComp.ID;
                        int id = sMatComp.ID;
                        if (id2 != id)
                        {
                            // Material IDs have their own map, because MapAssemblyIDs translates
                            // material assemblies separately from labor ones.
                            _info._matCmpIDMap[id] = id2;
                        }
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        sAvail = sMatComps.GetNext(ref sMatComp);
                        tAvail = tMatComps.GetNext(ref tMatComp);
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    PLCompareMaterialComponentResult result =
                        new PLCompareMaterialComponentResult(sMatComp.Code, PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sMatComps.GetNext(ref sMatComp);
                }
                else
                {
                    // Target-only material components appear in the results only with
                    // ShowTargetItemsNotInSource, yet still cost one step.
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        PLCompareMaterialComponentResult result =
                            new PLCompareMaterialComponentResult(tMatComp.Code, PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tAvail = tMatComps.GetNext(ref tMatComp);
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Equipment walk: flags description, unit, unit price and taxable differences and fills
        /// the equipment component ID map for matched codes with differing IDs.
        /// </summary>
        private bool CompareEquipmentComponents(
            PLCompareEquipmentComponentResults results, PLCompareMergeProgress progress)
        {
            EquipmentComponentsDoc sEquComps = _source.PLDoc.Components.EquipmentComponents;
            EquipmentComponentsDoc tEquComps = _target.PLDoc.Components.EquipmentComponents;
            EquipmentComponentDoc sEquComp;
            EquipmentComponentDoc tEquComp;

            bool sAvail = sEquComps.GetFirst(out sEquComp);
            bool tAvail = tEquComps.GetFirst(out tEquComp);

            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    int comp = string.CompareOrdinal(sEquComp.Code, tEquComp.Code);
                    if (comp == 0)
                    {
                        bool descDiffers = sEquComp.Desc != tEquComp.Desc;
                        bool unitDiffers = sEquComp.Unit != tEquComp.Unit;
                        bool priceDiffers = (SysMath.CompareDoubles(sEquComp.UnitPrice, tEquComp.UnitPrice) != 0);
                        bool taxableDiffers = (sEquComp.Taxable != tEquComp.Taxable);
                        if (descDiffers || unitDiffers || priceDiffers || taxableDiffers)
                        {
                            PLCompareEquipmentComponentResult result =
                                new PLCompareEquipmentComponentResult(sEquComp.Code, PLCompareExistsIn.Both)
                                {
                                    _descDiffers = descDiffers,
                                    _unitDiffers = unitDiffers,
                                    _unitPriceDiffers = priceDiffers,
                                    _taxableDiffers = taxableDiffers
                                };
                            results.Add(result);
                        }
                        else
                        {
                            if (_info.AutoMergeBurden)
                            {
                                if (!progress.IncreaseProgressCount(2))
                                {
                                    return false;
                                }
                            }
                        }
                        int id2 = tEquComp.ID;
                        int id = sEquComp.ID;
                        if (id2 != id)
                        {
                            // Filled here so that equipment assemblies copied into the target can
                            // be translated even if no equipment component is merged.
                            _info._equCmpIDMap[id] = id2;
                        }
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        sAvail = sEquComps.GetNext(ref sEquComp);
                        tAvail = tEquComps.GetNext(ref tEquComp);
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    PLCompareEquipmentComponentResult result =
                        new PLCompareEquipmentComponentResult(sEquComp.Code, PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sEquComps.GetNext(ref sEquComp);
                }
                else
                {
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        PLCompareEquipmentComponentResult result =
                            new PLCompareEquipmentComponentResult(tEquComp.Code, PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tAvail = tEquComps.GetNext(ref tEquComp);
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Manual merge entry point for components. When nothing is selected it returns true
        /// without a progress object; otherwise the budget is ProgressBarCount plus 2 per target
        /// item activity when unit prices are to be kept.
        /// </summary>
        public bool MergeComponents(
            PLCompareComponentResults results, PLCompareMergeProgressNotify notify)
        {
            int dataPointsToProcess = results.ProgressBarCount;
            if (dataPointsToProcess == 0)
            {
                return true;
            }
            PLCompareMergeProgress progress = new PLCompareMergeProgress();
            progress._results = results;
            progress._notify = notify;
            // Only item-activity prices are gathered and reset in this section, hence the single
            // extra term.
            if (!_info.MergeComponentUpdateUnitPrices)
            {
                dataPointsToProcess += (TargetCompleteItemActList.Count*2);
            }
            progress._totalDataPointsToProcess = dataPointsToProcess;
            return MergeComponents(results, progress);
        }

        /// <summary>
        /// Applies the selected labor, material and equipment component results in that order. When
        /// MergeComponentUpdateUnitPrices is false, target item-activity prices are recorded first
        /// and restored through market conditions afterwards; labor component rates are not
        /// recorded here, unlike the burden merge. The reset runs even when a merge step failed.
        /// </summary>
        private bool MergeComponents(
            PLCompareComponentResults results,
            PLCompareMergeProgress progress)
        {
            int count = results.SelectedForMergeCount;
            if (count == 0)
            {
                return true;
            }
            bool gatherUnitPrices = !_info.MergeComponentUpdateUnitPrices;
            ItemActPrices itemActPrices = null;
            if (gatherUnitPrices)
            {
                // GatherItemActPrices switches the process shown to the callback while it runs and
                // restores it before returning.
                itemActPrices = GatherItemActPrices(progress);
                if (progress.Abort)
                {
                    return false;
                }
            }
            bool success = true;
            // The first step that returns false stops the chain; later kinds keep their selection
            // for a later call.
            if (!MergeLaborComponents(results.LaborComponentResults, progress) ||
                     !MergeMaterialComponents(results.MaterialComponentResults, progress) ||
                     !MergeEquipmentComponents(results.EquipmentComponentResults, progress))
            {
                success = false;
            }
            if (gatherUnitPrices)
            {
                ResetItemActPrices(itemActPrices, progress);
            }
            return success;
        }


        /// <summary>
        /// A source-only code is copied whole into the target and its ID mapped; a code in both
        /// lists gets each flagged field from the source. Base and markup go through the price
        /// list's setters, while description, the BSC fields and taxable are assigned on the
        /// document directly. Throws when either side can no longer find the code.
        /// </summary>
        private bool MergeLaborComponents(
            PLCompareLaborComponentResults results, PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareLaborComponentResult result = results[i];
                if (result.SelectedForMerge)
                {
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        LaborComponentDoc sLabCmp;
                        if (!_source.GetLaborComponent(result.Code, out sLabCmp))
                        {
                            throw new Exception(
                                "Can't find source labor component " + result.Code +
                                " in MergeLaborComponents");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            // No fields are zeroed on this copy, unlike the copies made by the
                            // burden merges.
                            LaborComponentDoc tLabCmp = new LaborComponentDoc(sLabCmp);
                            _target.AddLaborComponent(tLabCmp);
                            int id2 = tLabCmp.ID;
                            int id = sLabCmp.ID;
                            // Always writes the mapping, replacing any entry the compare or
                            // FillInIDMaps recorded for this source ID.
                            _info._labCmpIDMap[id] = id2;
                        }
                        else
                        {
                            LaborComponentDoc tLabCmp;
                            if (!_target.GetLaborComponent(result.Code, out tLabCmp))
                            {
                                throw new Exception(
                                    "Can't find target labor component " + result.Code +
                                    " in MergeLaborComponents");
                            }
                            if (result.DescDiffers)
                            {
                                tLabCmp.Desc = sLabCmp.Desc;
                            }
                            if (result.BaseDiffers)
                            {
                                // Base and markup go through the price list's setters, the same
                                // ones the labor rate reset uses.
                                _target.SetLaborComponentLabBase(tLabCmp, sLabCmp.LabBase);
                            }
                            if (result.MarkupDiffers)
                            {
                                _target.SetLaborComponentLabMarkup(tLabCmp, sLabCmp.LabMarkup);
                            }
                            if (result.BSCDescDiffers)
                            {
                                tLabCmp.BSCDesc = sLabCmp.BSCDesc;
                            }
                            if (result.BSCQtyDiffers)
                            {
                                tLabCmp.BSCQty = sLabCmp.BSCQty;
                            }
                            if (result.TaxableDiffers)
                            {
                                tLabCmp.Taxable = sLabCmp.Taxable;
                            }
                        }
                    }
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Material counterpart: a source-only material is copied and mapped; for a code in both
        /// lists, description, unit, unit price, taxable and contractor-supplied are each copied
        /// when flagged. All these fields are assigned on the document directly.
        /// </summary>
        private bool MergeMaterialComponents(
            PLCompareMaterialComponentResults results, 
            PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareMaterialComponentResult result = results[i];
                if (result.SelectedForMerge)
                {
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        MaterialComponentDoc sMatCmp;
                        if (!_source.GetMaterialComponent(result.Code, out sMatCmp))
                        {
                            throw new Exception(
                                "Can't find source material component " + result.Code +
                                " in MergeMaterialComponents");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            MaterialComponentDoc tMatCmp = new MaterialComponentDoc(sMatCmp);
                            _target.AddMaterialComponent(tMatCmp);
                            int id2 = tMatCmp.ID;
                            int id = sMatCmp.ID;
                            _info._matCmpIDMap[id] = id2;
                        }
                        else
                        {
                            MaterialComponentDoc tMatCmp;
                            if (!_target.GetMaterialComponent(result.Code, out tMatCmp))
                            {
                                throw new Exception(
                                    "Can't find target material component " + result.Code +
                                    " in MergeMaterialComponents");
                            }
                            if (result.DescDiffers)
                            {
                                tMatCmp.Desc = sMatCmp.Desc;
                            }
                            if (result.UnitDiffers)
                            {
                                tMatCmp.Unit = sMatCmp.Unit;
                            }
                            if (result.UnitPriceDiffers)
                            {
                                tMatCmp.UnitPrice = sMatCmp.UnitPrice;
                            }
                            if (result.TaxableDiffers)
                            {
                                tMatCmp.Taxable = sMatCmp.Taxable;
                            }
                            // ContractorSuppiedDiffers is the property name the result type
                            // exposes for the contractor-supplied flag.
                            if (result.ContractorSuppiedDiffers)
                            {
                                tMatCmp.ContractorSupplied = sMatCmp.ContractorSupplied;
                            }
                        }
                    }
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Equipment counterpart: a source-only equipment component is copied and mapped; for a
        /// code in both lists, description, unit, unit price and taxable are each copied when
        /// flagged.
        /// </summary>
        private bool MergeEquipmentComponents(
            PLCompareEquipmentComponentResults results, 
            PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareEquipmentComponentResult result = results[i];
                if (result.SelectedForMerge)
                {
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        EquipmentComponentDoc sEquCmp;
                        if (!_source.GetEquipmentComponent(result.Code, out sEquCmp))
                        {
                            throw new Exception(
                                "Can't find source equipment component " + result.Code +
                                " in MergeEquipmentComponents");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            EquipmentComponentDoc tEquCmp = new EquipmentComponentDoc(sEquCmp);
                            _target.AddEquipmentComponent(tEquCmp);
                            int id2 = tEquCmp.ID;
                            int id = sEquCmp.ID;
                            // The equipment map is the one MapAssemblyIDs reads for equipment
                            // assemblies.
                            _info._equCmpIDMap[id] = id2;
                        }
                        else
                        {
                            EquipmentComponentDoc tEquCmp;
                            if (!_target.GetEquipmentComponent(result.Code, out tEquCmp))
                            {
                                throw new Exception(
                                    "Can't find target equipment component " + result.Code +
                                    " in MergeEquipmentComponents");
                            }
                            if (result.DescDiffers)
                            {
                                tEquCmp.Desc = sEquCmp.Desc;
                            }
                            if (result.UnitDiffers)
                            {
                                tEquCmp.Unit = sEquCmp.Unit;
                            }
                            if (result.UnitPriceDiffers)
                            {
                                tEquCmp.UnitPrice = sEquCmp.UnitPrice;
                            }
                            if (result.TaxableDiffers)
                            {
                                tEquCmp.Taxable = sEquCmp.Taxable;
                            }
                        }
                    }
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion // Components


        #region Supporting Events

        /// <summary>
        /// -1 marks the count as not computed.
        /// </summary>
        private int _supportingEventCount = -1;
        /// <summary>
        /// Sums labor, material and equipment supporting events on both sides; the three walks
        /// spend 2 per matched pair and 1 per unmatched entry, so they use up exactly this total.
        /// </summary>
        public int CountSupportingEvents
        {
            get
            {
                if (_supportingEventCount < 0)
                {
                    int n = 0;
                    // When the section is off, the count is cached as 0.
                    if (_info.CompareSupportingEvents)
                    {
                        n += _source.PLDoc.SupportingEvents.LaborSupportingEvents.Count +
                             _source.PLDoc.SupportingEvents.MaterialSupportingEvents.Count +
                             _source.PLDoc.SupportingEvents.EquipmentSupportingEvents.Count;
                        n += _target.PLDoc.SupportingEvents.LaborSupportingEvents.Count +
                             _target.PLDoc.SupportingEvents.MaterialSupportingEvents.Count +
                             _target.PLDoc.SupportingEvents.EquipmentSupportingEvents.Count;
                    }
                    _supportingEventCount = n;
                }
                return _supportingEventCount;
            }
        }

        /// <summary>
        /// Runs the labor, material and equipment supporting-event walks in that order and, when
        /// AutoMergeSupportingEvents is set, selects and merges every result with the same progress
        /// object. The budget is doubled for auto-merge and, when unit prices are to be kept, grows
        /// by 2 per target item activity.
        /// </summary>
        public PLCompareSupportingEventResults CompareSupportingEvents(
            PLCompareMergeProgressNotify notify)
        {
            PLCompareSupportingEventResults results =
                new PLCompareSupportingEventResults();
            if (_info.CompareSupportingEvents)
            {
                PLCompareMergeProgress progress = new PLCompareMergeProgress();
                progress._results = results;
                progress._notify = notify;
                int dataPointsToProcess = CountSupportingEvents;
                if (_info.AutoMergeSupportingEvents)
                {
                    dataPointsToProcess *= 2;
                    if (!_info.MergeSupportingEventsUpdateUnitPrices)
                    {
                        dataPointsToProcess += (TargetCompleteItemActList.Count * 2);
                    }
                }
                progress._totalDataPointsToProcess = dataPointsToProcess;
                progress._currentProcess = PLCompareMergeProcess.Comparing;
                if (CompareLaborSupportingEvents(
                        results.LaborSupportingEventResults, progress) &&
                    CompareMaterialSupportingEvents(
                        results.MaterialSupportingEventResults, progress) &&
                    CompareEquipmentSupportingEvents(
                        results.EquipmentSupportingEventResults, progress))
                {
                    if (_info.AutoMergeSupportingEvents)
                    {
                        results.SelectAllForMerge();
                        // The merge result is ignored here; the Merged flags on each result show
                        // how far it got.
                        MergeSupportingEvents(results, progress);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Walks labor supporting events by Code and compares three rate and description pairs:
        /// Rate and Desc as pair 1, RestRate and RestDesc as pair 2, TotalRate and TotalDesc as
        /// pair 3. Each field has its own flag, so the merge copies only the fields that changed.
        /// Matched codes with differing IDs go into the labor supporting-event ID map.
        /// </summary>
        private bool CompareLaborSupportingEvents(
            PLCompareLaborSupportingEventResults results,
            PLCompareMergeProgress progress)
        {
            LaborSupportingEventsDoc sLabSpts =
                _source.PLDoc.SupportingEvents.LaborSupportingEvents;
            LaborSupportingEventsDoc tLabSpts =
                _target.PLDoc.SupportingEvents.LaborSupportingEvents;
            LaborSupportingEventDoc sLabSpt;
            LaborSupportingEventDoc tLabSpt;
            bool sAvail = sLabSpts.GetFirst(out sLabSpt);
            bool tAvail = tLabSpts.GetFirst(out tLabSpt);
            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    // Ordinal Code order is assumed on both sides, as in the component walks.
                    int comp = string.CompareOrdinal(sLabSpt.Code, tLabSpt.Code);
                    if (comp == 0)
                    {
                        bool rate1Differs = 
                            (SysMath.CompareDoubles(sLabSpt.Rate, tLabSpt.Rate) != 0);
                        bool desc1Differs = sLabSpt.Desc != tLabSpt.Desc;
                        bool rate2Differs =
                            (SysMath.CompareDoubles(sLabSpt.RestRate, tLabSpt.RestRate) != 0);
                        bool desc2Differs = sLabSpt.RestDesc != tLabSpt.RestDesc;
                        bool rate3Differs =
                            (SysMath.CompareDoubles(sLabSpt.TotalRate, tLabSpt.TotalRate) != 0);
                        bool desc3Differs = sLabSpt.TotalDesc != tLabSpt.TotalDesc;
                        if (rate1Differs || desc1Differs ||
                            rate2Differs || desc2Differs ||
                            rate3Differs || desc3Differs)
                        {
                            PLCompareLaborSupportingEventResult result =
                                new PLCompareLaborSupportingEventResult(
                                    sLabSpt.Code, PLCompareExistsIn.Both)
                                    {
                                        _rate1Differs = rate1Differs,
                                        _desc1Differs = desc1Differs,
                                        _rate2Differs = rate2Differs,
                                        _desc2Differs = desc2Differs,
                                        _rate3Differs = rate3Differs,
                                        _desc3Differs = desc3Differs
                                    };
                            results.Add(result);
                        }
                        else
                        {
                            if (_info.AutoMergeBurden)
                            {
                                if (!progress.IncreaseProgressCount(2))
                                {
                                    return false;
                                }
                            }
                        }
                        int id2 = tLabSpt.ID;
                        int id = sLabSpt.ID;
                        if (id2 != id)
                        {
                            // Filled for every matched pair whose IDs differ, so assemblies that
                            // name this event through a source ID can be translated later.
                            _info._labSptIDMap[id] = id2;
                        }
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        sAvail = sLabSpts.GetNext(ref sLabSpt);
                        tAvail = tLabSpts.GetNext(ref tLabSpt);
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    PLCompareLaborSupportingEventResult result =
                        new PLCompareLaborSupportingEventResult(sLabSpt.Code, PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sLabSpts.GetNext(ref sLabSpt);
                }
                else
                {
                    // Target-only events appear only when ShowTargetItemsNotInSource is set.
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        PLCompareLaborSupportingEventResult result =
                            new PLCompareLaborSupportingEventResult(tLabSpt.Code, PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tAvail = tLabSpts.GetNext(ref tLabSpt);
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Material supporting events carry a single rate and description; each has its own flag,
        /// and matched codes with differing IDs fill the material supporting-event map.
        /// </summary>
        private bool CompareMaterialSupportingEvents(
            PLCompareMaterialSupportingEventResults results, PLCompareMergeProgress progress)
        {
            MaterialSupportingEventsDoc sMatSpts = _source.PLDoc.SupportingEvents.MaterialSupportingEvents;
            MaterialSupportingEventsDoc tMatSpts = _target.PLDoc.SupportingEvents.MaterialSupportingEvents;
            MaterialSupportingEventDoc sMatSpt;
            MaterialSupportingEventDoc tMatSpt;

            bool sAvail = sMatSpts.GetFirst(out sMatSpt);
            bool tAvail = tMatSpts.GetFirst(out tMatSpt);

            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    int comp = string.CompareOrdinal(sMatSpt.Code, tMatSpt.Code);
                    if (comp == 0)
                    {
                        // The rate is compared through CompareDoubles, the description with exact
                        // string equality.
                        bool rateDiffers = (SysMath.CompareDoubles(sMatSpt.Rate, tMatSpt.Rate) != 0);
                        bool descDiffers = sMatSpt.Desc != tMatSpt.Desc;
                        if (rateDiffers || descDiffers)
                        {
                            PLCompareMaterialSupportingEventResult result =
                                new PLCompareMaterialSupportingEventResult(sMatSpt.Code, PLCompareExistsIn.Both)
                                {
                                    _rateDiffers = rateDiffers,
                                    _descDiffers = descDiffers
                                };
                            results.Add(result);
                        }
                        else
                        {
                            if (_info.AutoMergeBurden)
                            {
                                if (!progress.IncreaseProgressCount(2))
                                {
                                    return false;
                                }
                            }
                        }
                        int id2 = tMatSpt.ID;
                        int id = sMatSpt.ID;
                        if (id2 != id)
                        {
                            // Kept separate from the labor map because material assemblies are
                            // translated with this one.
                            _info._matSptIDMap[id] = id2;
                        }
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        sAvail = sMatSpts.GetNext(ref sMatSpt);
                        tAvail = tMatSpts.GetNext(ref tMatSpt);
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    PLCompareMaterialSupportingEventResult result =
                        new PLCompareMaterialSupportingEventResult(sMatSpt.Code, PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sMatSpts.GetNext(ref sMatSpt);
                }
                else
                {
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        PLCompareMaterialSupportingEventResult result =
                            new PLCompareMaterialSupportingEventResult(tMatSpt.Code, PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tAvail = tMatSpts.GetNext(ref tMatSpt);
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Equipment supporting-event walk, with the same rate and description flags and the
        /// equipment supporting-event map.
        /// </summary>
        private bool CompareEquipmentSupportingEvents(
            PLCompareEquipmentSupportingEventResults results, PLCompareMergeProgress progress)
        {
            EquipmentSupportingEventsDoc sEquSpts = _source.PLDoc.SupportingEvents.EquipmentSupportingEvents;
            EquipmentSupportingEventsDoc tEquSpts = _target.PLDoc.SupportingEvents.EquipmentSupportingEvents;
            EquipmentSupportingEventDoc sEquSpt;
            EquipmentSupportingEventDoc tEquSpt;

            bool sAvail = sEquSpts.GetFirst(out sEquSpt);
            bool tAvail = tEquSpts.GetFirst(out tEquSpt);

            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    int comp = string.CompareOrdinal(sEquSpt.Code, tEquSpt.Code);
                    if (comp == 0)
                    {
                        bool rateDiffers = (SysMath.CompareDoubles(sEquSpt.Rate, tEquSpt.Rate) != 0);
                        bool descDiffers = sEquSpt.Desc != tEquSpt.Desc;
                        if (rateDiffers || descDiffers)
                        {
                            PLCompareEquipmentSupportingEventResult result =
                                new PLCompareEquipmentSupportingEventResult(sEquSpt.Code, PLCompareExistsIn.Both)
                                {
                                    _rateDiffers = rateDiffers,
                                    _descDiffers = descDiffers
                                };
                            results.Add(result);
                        }
                        else
                        {
                            if (_info.AutoMergeBurden)
                            {
                                if (!progress.IncreaseProgressCount(2))
                                {
                                    return false;
                                }
                            }
                        }
                        int id2 = tEquSpt.ID;
                        int id = sEquSpt.ID;
                        if (id2 != id)
                        {
                            // Used by MapAssemblyIDs for the supporting event of equipment
                            // assemblies.
                            _info._equSptIDMap[id] = id2;
                        }
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        sAvail = sEquSpts.GetNext(ref sEquSpt);
                        tAvail = tEquSpts.GetNext(ref tEquSpt);
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    PLCompareEquipmentSupportingEventResult result =
                        new PLCompareEquipmentSupportingEventResult(sEquSpt.Code, PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sEquSpts.GetNext(ref sEquSpt);
                }
                else
                {
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        PLCompareEquipmentSupportingEventResult result =
                            new PLCompareEquipmentSupportingEventResult(tEquSpt.Code, PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tAvail = tEquSpts.GetNext(ref tEquSpt);
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Manual merge entry point for supporting events; it returns true without work when
        /// nothing is selected and otherwise adds 2 steps per target item activity when unit prices
        /// are to be kept.
        /// </summary>
        public bool MergeSupportingEvents(
            PLCompareSupportingEventResults results, 
            PLCompareMergeProgressNotify notify)
        {
            int dataPointsToProcess = results.ProgressBarCount;
            if (dataPointsToProcess == 0)
            {
                return true;
            }
            PLCompareMergeProgress progress = new PLCompareMergeProgress();
            progress._results = results;
            progress._notify = notify;
            if (!_info.MergeSupportingEventsUpdateUnitPrices)
            {
                dataPointsToProcess += (TargetCompleteItemActList.Count * 2);
            }
            progress._totalDataPointsToProcess = dataPointsToProcess;
            return MergeSupportingEvents(results, progress);
        }

        /// <summary>
        /// Applies the selected labor, material and equipment supporting-event results in that
        /// order. When MergeSupportingEventsUpdateUnitPrices is false, item-activity prices are
        /// recorded beforehand and restored through market conditions afterwards, even if a merge
        /// step returned false.
        /// </summary>
        private bool MergeSupportingEvents(
            PLCompareSupportingEventResults results,
            PLCompareMergeProgress progress)
        {
            int count = results.SelectedForMergeCount;
            if (count == 0)
            {
                return true;
            }
            bool gatherUnitPrices = !_info.MergeSupportingEventsUpdateUnitPrices;
            ItemActPrices itemActPrices = null;
            if (gatherUnitPrices)
            {
                // Taken before any change, so the reset can compare each activity's price before
                // and after the merge.
                itemActPrices = GatherItemActPrices(progress);
                if (progress.Abort)
                {
                    return false;
                }
            }
            bool success = true;
            if (!MergeLaborSupportingEvents(
                    results.LaborSupportingEventResults, progress) ||
                !MergeMaterialSupportingEvents(
                    results.MaterialSupportingEventResults, progress) ||
                !MergeEquipmentSupportingEvents(
                    results.EquipmentSupportingEventResults, progress))
            {
                success = false;
            }
            if (gatherUnitPrices)
            {
                ResetItemActPrices(itemActPrices, progress);
            }
            return success;
        }

        /// <summary>
        /// A source-only event is copied and mapped; for a code in both lists, each of the six
        /// fields is copied when its flag is set, by direct assignment on the target document.
        /// Target-only results are only marked merged.
        /// </summary>
        private bool MergeLaborSupportingEvents(
            PLCompareLaborSupportingEventResults results, 
            PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareLaborSupportingEventResult result = results[i];
                if (result.SelectedForMerge)
                {
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        LaborSupportingEventDoc sLabSpt;
                        // The source event is fetched again by code; it throws when the source no
                        // longer holds it.
                        if (!_source.GetLaborSupportingEvent(
                                result.Code, out sLabSpt))
                        {
                            throw new Exception(
                                "Can't find source labor Supporting Event " + result.Code +
                                " in MergeLaborSupportingEvents");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            LaborSupportingEventDoc tLabSpt =
                                new LaborSupportingEventDoc(sLabSpt);
                            _target.AddLaborSupportingEvent(tLabSpt);
                            int id2 = tLabSpt.ID;
                            int id = sLabSpt.ID;
                            // The mapping always points at the copy just added, replacing any
                            // earlier entry for this source ID.
                            _info._labSptIDMap[id] = id2;
                        }
                        else
                        {
                            LaborSupportingEventDoc tLabSpt;
                            if (!_target.GetLaborSupportingEvent(
                                    result.Code, out tLabSpt))
                            {
                                throw new Exception(
                                    "Can't find target labor Supporting Event " +
                                    result.Code + " in MergeLaborSupportingEvents");
                            }
                            // Each rate and description is copied on its own flag, so unflagged
                            // fields keep the target's values.
                            if (result.Rate1Differs)
                            {
                                tLabSpt.Rate = sLabSpt.Rate;
                            }
                            if (result.Desc1Differs)
                            {
                                tLabSpt.Desc = sLabSpt.Desc;
                            }
                            if (result.Rate2Differs)
                            {
                                tLabSpt.RestRate = sLabSpt.RestRate;
                            }
                            if (result.Desc2Differs)
                            {
                                tLabSpt.RestDesc = sLabSpt.RestDesc;
                            }
                            if (result.Rate3Differs)
                            {
                                tLabSpt.TotalRate = sLabSpt.TotalRate;
                            }
                            if (result.Desc3Differs)
                            {
                                tLabSpt.TotalDesc = sLabSpt.TotalDesc;
                            }
                        }
                    }
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Material counterpart: a copy for source-only events, or rate and description copied on
        /// their flags for events in both lists.
        /// </summary>
        private bool MergeMaterialSupportingEvents(
            PLCompareMaterialSupportingEventResults results, 
            PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareMaterialSupportingEventResult result = results[i];
                if (result.SelectedForMerge)
                {
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        MaterialSupportingEventDoc sMatSpt;
                        if (!_source.GetMaterialSupportingEvent(result.Code, out sMatSpt))
                        {
                            throw new Exception(
                                "Can't find source Material Supporting Event " + result.Code +
                                " in MergeMaterialSupportingEvents");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            MaterialSupportingEventDoc tMatSpt =
                                new MaterialSupportingEventDoc(sMatSpt);
                            _target.AddMaterialSupportingEvent(tMatSpt);
                            int id2 = tMatSpt.ID;
                            int id = sMatSpt.ID;
                            _info._matSptIDMap[id] = id2;
                        }
                        else
                        {
                            MaterialSupportingEventDoc tMatSpt;
                            if (!_target.GetMaterialSupportingEvent(result.Code, out tMatSpt))
                            {
                                throw new Exception(
                                    "Can't find target Material Supporting Event " +
                                    result.Code + " in MergeMaterialSupportingEvents");
                            }
                            if (result.RateDiffers)
                            {
                                tMatSpt.Rate = sMatSpt.Rate;
                            }
                            if (result.DescDiffers)
                            {
                                tMatSpt.Desc = sMatSpt.Desc;
                            }
                        }
                    }
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Equipment counterpart of the material supporting-event merge.
        /// </summary>
        private bool MergeEquipmentSupportingEvents(
            PLCompareEquipmentSupportingEventResults results, 
            PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareEquipmentSupportingEventResult result = results[i];
                if (result.SelectedForMerge)
                {
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        EquipmentSupportingEventDoc sEquSpt;
                        if (!_source.GetEquipmentSupportingEvent(result.Code, out sEquSpt))
                        {
                            throw new Exception(
                                "Can't find source Equipment Supporting Event " + result.Code +
                                " in MergeEquipmentSupportingEvents");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            EquipmentSupportingEventDoc tEquSpt =
                                new EquipmentSupportingEventDoc(sEquSpt);
                            _target.AddEquipmentSupportingEvent(tEquSpt);
                            int id2 = tEquSpt.ID;
                            int id = sEquSpt.ID;
                            _info._equSptIDMap[id] = id2;
                        }
                        else
                        {
                            EquipmentSupportingEventDoc tEquSpt;
                            if (!_target.GetEquipmentSupportingEvent(result.Code, out tEquSpt))
                            {
                                throw new Exception(
                                    "Can't find target Equipment Supporting Event " +
                                    result.Code + " in MergeEquipmentSupportingEvents");
                            }
                            if (result.RateDiffers)
                            {
                                tEquSpt.Rate = sEquSpt.Rate;
                            }
                            if (result.DescDiffers)
                            {
                                tEquSpt.Desc = sEquSpt.Desc;
                            }
                        }
                    }
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion // Supporting Events


        #region Items

        /// <summary>
        /// Pairs every kind of component, supporting event and labor minimum by code (minimums by
        /// key) and records source-to-target ID pairs for entries whose IDs differ. This covers
        /// sections that were not compared in this run. Entries already in a map are kept, so
        /// mappings to copies made by merges win.
        /// </summary>
        private void FillInIDMaps()
        {
            FillInIDMapsForLabCmps();
            FillInIDMapsForMatCmps();
            FillInIDMapsForEquCmps();
            FillInIDMapsForLabSpts();
            FillInIDMapsForMatSpts();
            FillInIDMapsForEquSpts();
            FillInIDMapsForLabMins();
        }

        /// <summary>
        /// Walks only while both sides have entries, since an unmatched code has nothing to map. A
        /// comparison of 0 or more advances the target and one of 0 or less advances the source, so
        /// equal codes advance both. Example: source A, C and target B, C: A&lt;B advances the
        /// source, C&gt;B advances the target, then C==C maps the pair and advances both.
        /// </summary>
        private void FillInIDMapsForLabCmps()
        {
            LaborComponentsDoc sLabCmps = _source.PLDoc.Components.LaborComponents;
            LaborComponentsDoc tLabCmps = _target.PLDoc.Components.LaborComponents;
            LaborComponentDoc sLabCmp;
            LaborComponentDoc tLabCmp;
            bool sAvail = sLabCmps.GetFirst(out sLabCmp);
            bool tAvail = tLabCmps.GetFirst(out tLabCmp);
            while (sAvail && tAvail)
            {
                int comp = string.CompareOrdinal(sLabCmp.Code, tLabCmp.Code);
                if (comp == 0)
                {
                    int id = sLabCmp.ID;
                    int id2 = tLabCmp.ID;
                    if (id != id2)
                    {
                        // Keeps any mapping already recorded, such as one pointing at a copy added
                        // during an earlier merge.
                        if (!_info._labCmpIDMap.ContainsKey(id))
                        {
                            _info._labCmpIDMap[id] = id2;
                        }
                    }
                }
                if (comp >= 0)
                {
                    tAvail = tLabCmps.GetNext(ref tLabCmp);
                }
                if (comp <= 0)
                {
                    sAvail = sLabCmps.GetNext(ref sLabCmp);
                }
            }
        }

        /// <summary>
        /// Same pairing over material components into the material component map.
        /// </summary>
        private void FillInIDMapsForMatCmps()
        {
            MaterialComponentsDoc sMatCmps = _source.PLDoc.Components.MaterialComponents;
            MaterialComponentsDoc tMatCmps = _target.PLDoc.Components.MaterialComponents;
            MaterialComponentDoc sMatCmp;
            MaterialComponentDoc tMatCmp;
            bool sAvail = sMatCmps.GetFirst(out sMatCmp);
            bool tAvail = tMatCmps.GetFirst(out tMatCmp);
            while (sAvail && tAvail)
            {
                int comp = string.CompareOrdinal(sMatCmp.Code, tMatCmp.Code);
                if (comp == 0)
                {
                    int id = sMatCmp.ID;
                    int id2 = tMatCmp.ID;
                    if (id != id2)
                    {
                        if (!_info._matCmpIDMap.ContainsKey(id))
                        {
                            _info._matCmpIDMap[id] = id2;
                        }
                    }
                }
                if (comp >= 0)
                {
                    tAvail = tMatCmps.GetNext(ref tMatCmp);
                }
                if (comp <= 0)
                {
                    sAvail = sMatCmps.GetNext(ref sMatCmp);
                }
            }
        }

        /// <summary>
        /// Same pairing over equipment components into the equipment component map.
        /// </summary>
        private void FillInIDMapsForEquCmps()
        {
            EquipmentComponentsDoc sEquCmps =
                _source.PLDoc.Components.EquipmentComponents;
            EquipmentComponentsDoc tEquCmps =
                _target.PLDoc.Components.EquipmentComponents;
            EquipmentComponentDoc sEquCmp;
            EquipmentComponentDoc tEquCmp;
            bool sAvail = sEquCmps.GetFirst(out sEquCmp);
            bool tAvail = tEquCmps.GetFirst(out tEquCmp);
            while (sAvail && tAvail)
            {
                int comp = string.CompareOrdinal(sEquCmp.Code, tEquCmp.Code);
                if (comp == 0)
                {
                    int id = sEquCmp.ID;
                    int id2 = tEquCmp.ID;
                    if (id != id2)
                    {
                        if (!_info._equCmpIDMap.ContainsKey(id))
                        {
                            _info._equCmpIDMap[id] = id2;
                        }
                    }
                }
                if (comp >= 0)
                {
                    tAvail = tEquCmps.GetNext(ref tEquCmp);
                }
                if (comp <= 0)
                {
                    sAvail = sEquCmps.GetNext(ref sEquCmp);
                }
            }
        }

        /// <summary>
        /// Same pairing over labor supporting events into the labor supporting-event map.
        /// </summary>
        private void FillInIDMapsForLabSpts()
        {
            LaborSupportingEventsDoc sLabSpts =
                _source.PLDoc.SupportingEvents.LaborSupportingEvents;
            LaborSupportingEventsDoc tLabSpts =
                _target.PLDoc.SupportingEvents.LaborSupportingEvents;
            LaborSupportingEventDoc sLabSpt;
            LaborSupportingEventDoc tLabSpt;
            bool sAvail = sLabSpts.GetFirst(out sLabSpt);
            bool tAvail = tLabSpts.GetFirst(out tLabSpt);
            while (sAvail && tAvail)
            {
                int comp = string.CompareOrdinal(sLabSpt.Code, tLabSpt.Code);
                if (comp == 0)
                {
                    int id = sLabSpt.ID;
                    int id2 = tLabSpt.ID;
                    if (id != id2)
                    {
                        if (!_info._labSptIDMap.ContainsKey(id))
                        {
                            _info._labSptIDMap[id] = id2;
                        }
                    }
                }
                if (comp >= 0)
                {
                    tAvail = tLabSpts.GetNext(ref tLabSpt);
                }
                if (comp <= 0)
                {
                    sAvail = sLabSpts.GetNext(ref sLabSpt);
                }
            }
        }

        /// <summary>
        /// Same pairing over material supporting events.
        /// </summary>
        private void FillInIDMapsForMatSpts()
        {
            MaterialSupportingEventsDoc sMatSpts =
                _source.PLDoc.SupportingEvents.MaterialSupportingEvents;
            MaterialSupportingEventsDoc tMatSpts =
                _target.PLDoc.SupportingEvents.MaterialSupportingEvents;
            MaterialSupportingEventDoc sMatSpt;
            MaterialSupportingEventDoc tMatSpt;
            bool sAvail = sMatSpts.GetFirst(out sMatSpt);
            bool tAvail = tMatSpts.GetFirst(out tMatSpt);
            while (sAvail && tAvail)
            {
                int comp = string.CompareOrdinal(sMatSpt.Code, tMatSpt.Code);
                if (comp == 0)
                {
                    int id = sMatSpt.ID;
                    int id2 = tMatSpt.ID;
                    if (id != id2)
                    {
                        if (!_info._matSptIDMap.ContainsKey(id))
                        {
                            _info._matSptIDMap[id] = id2;
                        }
                    }
                }
                if (comp >= 0)
                {
                    tAvail = tMatSpts.GetNext(ref tMatSpt);
                }
                if (comp <= 0)
                {
                    sAvail = sMatSpts.GetNext(ref sMatSpt);
                }
            }
        }

        /// <summary>
        /// Same pairing over equipment supporting events.
        /// </summary>
        private void FillInIDMapsForEquSpts()
        {
            EquipmentSupportingEventsDoc sEquSpts =
                _source.PLDoc.SupportingEvents.EquipmentSupportingEvents;
            EquipmentSupportingEventsDoc tEquSpts =
                _target.PLDoc.SupportingEvents.EquipmentSupportingEvents;
            EquipmentSupportingEventDoc sEquSpt;
            EquipmentSupportingEventDoc tEquSpt;
            bool sAvail = sEquSpts.GetFirst(out sEquSpt);
            bool tAvail = tEquSpts.GetFirst(out tEquSpt);
            while (sAvail && tAvail)
            {
                int comp = string.CompareOrdinal(sEquSpt.Code, tEquSpt.Code);
                if (comp == 0)
                {
                    int id = sEquSpt.ID;
                    int id2 = tEquSpt.ID;
                    if (id != id2)
                    {
                        if (!_info._equSptIDMap.ContainsKey(id))
                        {
                            _info._equSptIDMap[id] = id2;
                        }
                    }
                }
                if (comp >= 0)
                {
                    tAvail = tEquSpts.GetNext(ref tEquSpt);
                }
                if (comp <= 0)
                {
                    sAvail = sEquSpts.GetNext(ref sEquSpt);
                }
            }
        }

        /// <summary>
        /// Same pairing over labor minimums, keyed by GetKey instead of Code; the source and target
        /// steps are tested in the other order, which gives the same walk.
        /// </summary>
        private void FillInIDMapsForLabMins()
        {
            PlMinimumsDoc sLabMins = _source.PLDoc.Minimums;
            PlMinimumsDoc tLabMins = _target.PLDoc.Minimums;
            PlMinimumDoc sLabMin;
            PlMinimumDoc tLabMin;
            bool sAvail = sLabMins.GetFirst(out sLabMin);
            bool tAvail = tLabMins.GetFirst(out tLabMin);
            while (sAvail && tAvail)
            {
                int comp = string.CompareOrdinal(sLabMin.GetKey(), tLabMin.GetKey());
                if (comp == 0)
                {
                    int id = sLabMin.ID;
                    int id2 = tLabMin.ID;
                    if (id != id2)
                    {
                        if (!_info._labMinIDMap.ContainsKey(id))
                        {
                            _info._labMinIDMap[id] = id2;
                        }
                    }
                }
                if (comp <= 0)
                {
                    sAvail = sLabMins.GetNext(ref sLabMin);
                }
                if (comp >= 0)
                {
                    tAvail = tLabMins.GetNext(ref tLabMin);
                }
            }
        }

        /// <summary>
        /// Fills the ID maps first, since the item merge points assemblies at target entries
        /// through them whether or not the component sections were compared. It then compares items
        /// and activities, builds the combined list that the merge walks, and with auto-merge
        /// selects and merges all of it. The item merge spends 1 step per combined entry, so
        /// afterwards progress is stepped up to the total.
        /// </summary>
        public PLCompareAllItemResults CompareItems(
            PLCompareMergeProgressNotify notify)
        {
            // Runs before the CompareItems check, so the maps are filled even when item comparison
            // is off.
            FillInIDMaps();
            PLCompareAllItemResults results = new PLCompareAllItemResults();
            if (_info.CompareItems)
            {
                PLCompareMergeProgress progress = new PLCompareMergeProgress();
                progress._results = results;
                progress._notify = notify;
                // Reading CountItems fetches and caches both item and activity key lists, which
                // the private CompareItems then reads through its fields.
                int dataPointsToProcess = CountItems;
                if (_info.AutoMergeItems)
                {
                    dataPointsToProcess *= 2;
                }
                progress._totalDataPointsToProcess = dataPointsToProcess;
                progress._currentProcess = PLCompareMergeProcess.Comparing;
                // Activities are compared only if the item walk finished; the combined list is
                // built only when both walks completed.
                if (CompareItems(results.ItemResults, progress) &&
                    CompareItemActivities(results.ItemActResults, progress))
                {
                    MakeCombinedItemList(results);
                    if (_info.AutoMergeItems)
                    {
                        results.SelectAllForMerge();
                        MergeItems(results, progress);
                        // Steps one at a time so the callback still sees each remaining
                        // percentage; the return value is ignored because the work is already
                        // done.
                        for (int n = progress.ProcessedCount; n < progress.TotalDataPointsToProcess; ++n)
                        {
                            progress.IncreaseProgressCount(1);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Walks both complete item key lists with String.Compare, a culture-sensitive comparison,
        /// so the two lists need to be ordered the same way. For matched keys it looks up both
        /// ItemDocs and flags each aspect only if its CompareItem option is on; price attributes
        /// and definitions each cover several fields under one flag. It reads the list fields
        /// directly, so the caches must already be filled, which CountItems does when
        /// CompareItems(notify) reads it.
        /// </summary>
        private bool CompareItems(PLCompareItemResults results,
            PLCompareMergeProgress progress)
        {
            int sCount = _sourceCompleteItemList.Count;
            int tCount = _targetCompleteItemList.Count;
            int sIndex = 0;
            int tIndex = 0;
            bool sAvail = sIndex < sCount;
            bool tAvail = tIndex < tCount;
            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    string s = _sourceCompleteItemList[sIndex];
                    string t = _targetCompleteItemList[tIndex];
                    // Unlike the component walks, the order test here is the culture-aware
                    // String.Compare.
                    int comp = String.Compare(s, t);
                    if (comp == 0)
                    {
                        string cat;
                        string sel;
                        // Item keys split into a category and a selector, which locate the ItemDoc
                        // in each price list; a key that either side cannot resolve throws.
                        Item.ExtractCodePieces(s, out cat, out sel);
                        ItemDoc sIDoc;
                        if (!_source.GetItem(cat, sel, out sIDoc))
                        {
                            throw new Exception("Can't find item " + cat +
                                " " + sel + " in source price list");
                        }
                        ItemDoc tIDoc;
                        if (!_target.GetItem(cat, sel, out tIDoc))
                        {
                            throw new Exception("Can't find item " + cat +
                                " " + sel + " in target price list");
                        }
                        // Each && puts the option first, so a switched-off aspect is never
                        // compared and its flag stays false.
                        bool defaultActDiffers = _info.CompareItemDefaultActivity &&
                            sIDoc.DefaultActivity != tIDoc.DefaultActivity;
                        bool descDiffers = _info.CompareItemDescription &&
                            sIDoc.Description != tIDoc.Description;
                        bool unitDiffers = _info.CompareItemUnit &&
                            sIDoc.Unit != tIDoc.Unit;
                        bool calcDiffers = _info.CompareItemCalc &&
                            sIDoc.Calculation != tIDoc.Calculation;
                        // Any one of Coverage, Taxable, OPable, LifeExpectancy, MaxDeprecPercent,
                        // XVACV or ShowPrefix flags the whole group. The doubles go through
                        // CompareDoubles and the rest through plain inequality.
                        bool priceAttrDiffers = _info.CompareItemPriceAttributes &&
                            (
                                sIDoc.Coverage != tIDoc.Coverage ||
                                sIDoc.Taxable != tIDoc.Taxable ||
                                sIDoc.OPable != tIDoc.OPable ||
                                SysMath.CompareDoubles(
                                    sIDoc.LifeExpectancy, tIDoc.LifeExpectancy) != 0 ||
                                SysMath.CompareDoubles(
                                    sIDoc.MaxDeprecPercent, tIDoc.MaxDeprecPercent) != 0 ||
                                sIDoc.XVACV != tIDoc.XVACV ||
                                sIDoc.ShowPrefix != tIDoc.ShowPrefix
                            );
                        // The definition group covers the graphic, the notes and the custom
                        // graphic name; the merge later copies whichever of these actually differ.
                        bool definitionDiffers = _info.CompareItemDefinitions &&
                            (
                                sIDoc.DefinitionGraphic != tIDoc.DefinitionGraphic ||
                                sIDoc.DefinitionNotes != tIDoc.DefinitionNotes ||
                                sIDoc.CustomDefinitionGraphic != tIDoc.CustomDefinitionGraphic
                            );
                        if (defaultActDiffers ||
                            descDiffers ||
                            unitDiffers ||
                            calcDiffers ||
                            priceAttrDiffers ||
                            definitionDiffers)
                        {
                            PLCompareItemResult result =
                                new PLCompareItemResult(s, PLCompareExistsIn.Both)
                                {
                                    _defaultActDiffers = defaultActDiffers,
                                    _descDiffers = descDiffers,
                                    _unitDiffers = unitDiffers,
                                    _calcDiffers = calcDiffers,
                                    _priceAttributesDiffer = priceAttrDiffers,
                                    _definitionDiffers = definitionDiffers
                                };
                            results.Add(result);
                        }
                        // Spent for matched keys whether or not they differ; unlike the component
                        // walks, no extra auto-merge share is taken here, and the caller steps up
                        // to the total after merging instead.
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        sIndex++;
                        tIndex++;
                        sAvail = sIndex < sCount;
                        tAvail = tIndex < tCount;
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    string s = _sourceCompleteItemList[sIndex];
                    PLCompareItemResult result =
                        new PLCompareItemResult(s, PLCompareExistsIn.Source);
                    results.Add(result);
                    sIndex++;
                    sAvail = sIndex < sCount;
                }
                else
                {
                    // Target-only items are listed only on request but still cost one step.
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        string t = _targetCompleteItemList[tIndex];
                        PLCompareItemResult result =
                            new PLCompareItemResult(t, PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tIndex++;
                    tAvail = tIndex < tCount;
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Walks the activity keys in the same way. For matched keys it finds both items and both
        /// activities, throwing if any is gone, then compares the six definition fields. When unit
        /// price or assembly comparison is on, it builds the full assembly list and the activity
        /// prices for each side. Source-only and target-only activities are reported as in the item
        /// walk.
        /// </summary>
        private bool CompareItemActivities(PLCompareItemActResults results,
            PLCompareMergeProgress progress)
        {
            // Read through the properties, so these lists are fetched here if nothing has fetched
            // them yet.
            int sCount = SourceCompleteItemActList.Count;
            int tCount = TargetCompleteItemActList.Count;
            int sIndex = 0;
            int tIndex = 0;
            bool sAvail = sIndex < sCount;
            bool tAvail = tIndex < tCount;
            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    string s = SourceCompleteItemActList[sIndex];
                    string t = TargetCompleteItemActList[tIndex];
                    int comp = String.Compare(s, t);
                    if (comp == 0)
                    {
                        string cat;
                        string sel;
                        string act;
                        // Activity keys split into category, selector and activity; the first two
                        // locate the item and the third the activity within it.
                        ItemActivityDoc.ExtractCodePieces(s, out cat, out sel, out act);
                        
                        ItemDoc sIDoc;
                        if (!_source.GetItem(cat, sel, out sIDoc))
                        {
                            throw new Exception("Can find item " + cat +
                                " " + sel + " in source price list");
                        }
                        ItemDoc tIDoc;
                        if (!_target.GetItem(cat, sel, out tIDoc))
                        {
                            throw new Exception("Can find item " + cat +
                                " " + sel + " in target price list");
                        }
                        ItemActivityDoc sIaDoc;
                        if (!sIDoc.Get(act, out sIaDoc))
                        {
                            throw new Exception("Can find item activity " + cat +
                                " " + sel + " " + act + " in source price list");
                        }
                        ItemActivityDoc tIaDoc;
                        if (!tIDoc.Get(act, out tIaDoc))
                        {
                            throw new Exception("Can find item activity " + cat +
                                " " + sel + " " + act + " in target price list");
                        }
                        bool defnDiffers = false;
                        // Definition fields are compared only when CompareItemDefinitions is on;
                        // any one that differs sets the single definition flag.
                        if (_info.CompareItemDefinitions)
                        {
                            if (sIaDoc.DefinitionNotes != tIaDoc.DefinitionNotes ||
                                sIaDoc.DefinitionIncluded != tIaDoc.DefinitionIncluded ||
                                sIaDoc.DefinitionExcluded != tIaDoc.DefinitionExcluded ||
                                sIaDoc.DefinitionQuality != tIaDoc.DefinitionQuality ||
                                sIaDoc.DefinitionReference != tIaDoc.DefinitionReference ||
                                sIaDoc.DefinitionGreen != tIaDoc.DefinitionGreen)
                            {
                                defnDiffers = true;
                            }
                        }
                        bool unitPriceDiffers = false;
                        bool assembliesDiffer = false;
                        // The assembly lists and prices are built only when one of these two
                        // options needs them; with both off the activity is compared on
                        // definitions alone.
                        if (_info.CompareItemUnitPrice || _info.CompareItemAssemblies)
                        {
                            AssemblyList sAsmList = new AssemblyList();
                            _source.GetFullAssemblyListFromItemAct(
                                sIaDoc, sAsmList);
                            ItemActivityPrices sPrices =
                                _source.GetItemActivityPrices(sIaDoc, sAsmList);
                            AssemblyList tAsmList = new AssemblyList();
                            _target.GetFullAssemblyListFromItemAct(
                                tIaDoc, tAsmList);
                            ItemActivityPrices tPrices =
                                _target.GetItemActivityPrices(tIaDoc, tAsmList);
                            if (_info.CompareItemUnitPrice)
                            {
                                double sUnitPrice = sPrices.Total;
                                double tUnitPrice = tPrices.Total;
                                // Calculate.ItemActUnitPricePercentDiff yields a whole-number
                                // percentage. A positive value counts as a difference only above
                                // ItemDiffPercent when that threshold is positive; with no
                                // positive threshold any positive value counts. Example: a
                                // threshold of 5 ignores a 5 and flags a 6.
                                int percentDiff =
                                    Calculate.ItemActUnitPricePercentDiff(sUnitPrice,
                                        tUnitPrice);
                                if (percentDiff > 0)
                                {
                                    bool add = false;
                                    if (_info.ItemDiffPercent > 0)
                                    {
                                        if (percentDiff > _info.ItemDiffPercent)
                                        {
                                            add = true;
                                        }
                                    }
                                    else
                                    {
                                        add = true;
                                    }
                                    if (add)
                                    {
                                        unitPriceDiffers = true;
                                    }
                                }
                            }
                            if (_info.CompareItemAssemblies)
                            {
                                // AssemblyList.IsEqual over the two full lists decides the
                                // assembly flag.
                                if (!sAsmList.IsEqual(tAsmList))
                                {
                                    assembliesDiffer = true;
                                }
                            }
                        }
                        // Only activities with at least one flagged aspect become Both results;
                        // identical activities leave no trace in the results.
                        if (defnDiffers || unitPriceDiffers || assembliesDiffer)
                        {
                            PLCompareItemActResult result =
                                new PLCompareItemActResult(s, PLCompareExistsIn.Both);
                            result._defnDiffers = defnDiffers;
                            result._unitPriceDiffers = unitPriceDiffers;
                            result._assembliesDiffer = assembliesDiffer;
                            results.Add(result);
                        }
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        sIndex++;
                        tIndex++;
                        sAvail = sIndex < sCount;
                        tAvail = tIndex < tCount;
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    string s = SourceCompleteItemActList[sIndex];
                    PLCompareItemActResult result =
                        new PLCompareItemActResult(s, PLCompareExistsIn.Source);
                    results.Add(result);
                    sIndex++;
                    sAvail = sIndex < sCount;
                }
                else
                {
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        string t = TargetCompleteItemActList[tIndex];
                        PLCompareItemActResult result =
                            new PLCompareItemActResult(t, PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tIndex++;
                    tAvail = tIndex < tCount;
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Interleaves item results and activity results, both in key order, into one list. An
        /// activity whose category and selector match the current item result is paired with it,
        /// and the item index moves on only when the next activity belongs to another item, so each
        /// activity of that item carries the same item result. Example: items [A/1] and activities
        /// [A/1/R, A/1/S, B/2/R] give (R, A/1), (S, A/1) and (B/2/R, none).
        /// </summary>
        private static void MakeCombinedItemList(PLCompareAllItemResults results)
        {
            // Cleared first, so calling this again rebuilds the list instead of appending to it.
            results.ItemCombinedResults.Clear();
            PLCompareItemResults itemResults = results.ItemResults;
            PLCompareItemActResults itemActResults = results.ItemActResults;
            int n_item = itemResults.Count;
            int n_ia = itemActResults.Count;
            int i_item = 0;
            int i_ia = 0;
            bool avail_item;
            bool avail_ia;
            // The availability flags are recomputed at the top, so the final pass finds both lists
            // done, adds nothing and ends the loop.
            do
            {
                avail_item = (i_item < n_item);
                avail_ia = (i_ia < n_ia);
                if (avail_item && avail_ia)
                {
                    PLCompareItemResult itemResult = itemResults[i_item];
                    PLCompareItemActResult itemActResult = itemActResults[i_ia];
                    string cat1;
                    string sel1;
                    Item.ExtractCodePieces(itemResult.Key, out cat1, out sel1);
                    string cat2;
                    string sel2;
                    string act2;
                    ItemActivityDoc.ExtractCodePieces(itemActResult.Key, out cat2, out sel2,
                        out act2);
                    // Category decides first and selector breaks ties, so an item that sorts
                    // before the activity's item is emitted on its own.
                    int catComp = String.Compare(cat1, cat2);
                    int selComp = String.Compare(sel1, sel2);
                    if (catComp == 0 && selComp == 0)
                    {
                        // A matched item result is not added on its own; it is reachable only as
                        // the reference of its activities.
                        PLCompareItemCombinedResult combinedResult
                            = new PLCompareItemCombinedResult(
                                itemActResult, itemResult);
                        results.ItemCombinedResults.Add(combinedResult);
                        // The combined entry takes its ExistsIn from the activity, not from the
                        // item.
                        combinedResult._existsIn = itemActResult.ExistsIn;
                        i_ia++;
                        // Looks one activity ahead: if the next activity still belongs to this
                        // item, the item stays current so it can be paired again.
                        if (i_ia < n_ia)
                        {
                            itemActResult = itemActResults[i_ia];
                            ItemActivityDoc.ExtractCodePieces(itemActResult.Key, out cat2, out sel2,
                                out act2);
                            catComp = String.Compare(cat1, cat2);
                            selComp = String.Compare(sel1, sel2);
                            if (catComp != 0 || selComp != 0)
                            {
                                i_item++;
                            }
                        }
                        else
                        {
                            i_item++;
                        }
                    }
                    else if (catComp < 0 ||
                             (catComp == 0 && selComp < 0))
                    {
                        // An item result with no flagged activity after it becomes a standalone
                        // entry, which the merge handles through MergeItem alone.
                        PLCompareItemCombinedResult combinedResult
                            = new PLCompareItemCombinedResult(itemResult);
                        results.ItemCombinedResults.Add(combinedResult);
                        combinedResult._existsIn = itemResult.ExistsIn;
                        i_item++;
                    }
                    else
                    {
                        // An activity whose item has no result of its own is added with a null
                        // reference, so merging it does not touch the item's fields.
                        PLCompareItemCombinedResult combinedResult
                            = new PLCompareItemCombinedResult(itemActResult, null);
                        results.ItemCombinedResults.Add(combinedResult);
                        combinedResult._existsIn = itemActResult.ExistsIn;
                        i_ia++;
                    }
                }
                else if (avail_item)
                {
                    PLCompareItemResult itemResult = itemResults[i_item];
                    PLCompareItemCombinedResult combinedResult
                        = new PLCompareItemCombinedResult(itemResult);
                    results.ItemCombinedResults.Add(combinedResult);
                    combinedResult._existsIn = itemResult.ExistsIn;
                    i_item++;
                }
                else if (avail_ia)
                {
                    PLCompareItemActResult itemActResult = itemActResults[i_ia];
                    PLCompareItemCombinedResult combinedResult
                        = new PLCompareItemCombinedResult(itemActResult, null);
                    results.ItemCombinedResults.Add(combinedResult);
                    combinedResult._existsIn = itemActResult.ExistsIn;
                    i_ia++;
                }
            }
            while (avail_item || avail_ia);
        }

        /// <summary>
        /// Manual merge entry point for items; it returns true at once when the combined results
        /// report no progress steps, and otherwise uses that count as the total. It relies on the
        /// ID maps that CompareItems filled.
        /// </summary>
        public bool MergeItems(
            PLCompareAllItemResults results, 
            PLCompareMergeProgressNotify notify)
        {
            int dataPointsToProcess = results.ProgressBarCount;
            if (dataPointsToProcess == 0)
            {
                return true;
            }
            PLCompareMergeProgress progress = new PLCompareMergeProgress();
            progress._results = results;
            progress._notify = notify;
            progress._totalDataPointsToProcess = dataPointsToProcess;
            return MergeItems(results, progress);
        }

        /// <summary>
        /// Walks the combined list in order. A standalone item entry merges the item; an activity
        /// entry merges its activity, first merging its reference item when that reference differs
        /// from the last one seen. Activities of one item are consecutive, so the item merge runs
        /// once before its first selected activity. Each merged entry advances progress by 1.
        /// </summary>
        private bool MergeItems(
            PLCompareAllItemResults results, 
            PLCompareMergeProgress progress)
        {
            PLCompareItemCombinedResults resultList = results.ItemCombinedResults;
            int n = resultList.Count;
            PLCompareItemResult refItemResult = null;
            for (int i = 0; i < n; ++i)
            {
                PLCompareItemCombinedResult result = resultList[i];
                if (result.SelectedForMerge)
                {
                    PLCompareItemResult itemResult = result.ItemResult;
                    if (itemResult != null)
                    {
                        // A standalone entry holds an item result, so ItemActResult is null there
                        // and the activity path is skipped.
                        MergeItem(itemResult);
                    }
                    else
                    {
                        PLCompareItemActResult itemActResult =
                            result.ItemActResult;
                        // Example: for (R, A/1) then (S, A/1), the first passes A/1 so the item is
                        // merged, and the second passes null because the reference is unchanged,
                        // so MergeItemAct skips the item step.
                        if (result.ReferenceItemResult != refItemResult)
                        {
                            itemResult = result.ReferenceItemResult;
                            refItemResult = itemResult;
                        }
                        MergeItemAct(itemResult, itemActResult);
                    }
                    // Marked before the progress step, so an abort here still counts this entry as
                    // merged.
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(1))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Does nothing for target-only items. A source-only item gets its category and then the
        /// item itself added to the target; an item in both lists has its flagged fields copied
        /// over. Throws when the source can no longer find the item.
        /// </summary>
        private void MergeItem(PLCompareItemResult itemResult)
        {
            if (itemResult.ExistsIn == PLCompareExistsIn.Target)
            {
                return;
            }
            string cat;
            string sel;
            Item.ExtractCodePieces(itemResult.Key, out cat, out sel);
            ItemDoc srcItemDoc;
            if (!_source.GetItem(cat, sel, out srcItemDoc))
            {
                throw new Exception("Unable to find item " + cat + " " + sel +
                    "  in MergeItem");
            }
            if (itemResult.ExistsIn == PLCompareExistsIn.Source)
            {
                // The category is ensured first, so the item never lands in the target without its
                // category entry.
                AddCategoryIfMissingToTarget(cat);
                AddItemToTarget(srcItemDoc);
            }
            else
            {
                MergeItemDifferencesIntoTarget(itemResult, srcItemDoc);
            }
        }

        /// <summary>
        /// Returns without change when the target already has an item with this category and
        /// selector. Otherwise it rebuilds the chain of parent headers in the target, brings over
        /// the components and supporting events that the item's activities use, adds a copy of the
        /// item, then reapplies the item-level fields through ResyncItemInfo.
        /// </summary>
        private void AddItemToTarget(ItemDoc srcItemDoc)
        {
            string itemCat = srcItemDoc.Category;
            string itemSel = srcItemDoc.Selector;
            ItemDoc existingItemDoc;
            if (_target.GetItem(itemCat, itemSel, out existingItemDoc))
            {
                return;
            }
            HeaderDoc itemParentHeader;
            // Items with no parent header go straight into the top-level items of the target's
            // item tree.
            srcItemDoc.GetParentHeader(out itemParentHeader);
            ItemsDoc trgItems;
            if (itemParentHeader != null)
            {
                HeaderDoc trgItemParentHeader =
                    AddHeaderToTarget(itemParentHeader, srcItemDoc.Category);
                trgItems = trgItemParentHeader.Items;
            }
            else
            {
                trgItems = _target.PLDoc.ItemTree.Items;
            }
            // Done before the item is added, so the components and supporting events its
            // assemblies name already exist in the target and their new IDs are in the maps.
            AddMissingAssociatedInfoToTarget(srcItemDoc);
            ItemDoc trgItemDoc = new ItemDoc(srcItemDoc);
            _target.AddItemToItems(trgItems, trgItemDoc);
            // Runs after AddItemToItems, which may change the new item, so the item-level fields
            // end up equal to the source's.
            ResyncItemInfo(srcItemDoc, trgItemDoc);
            // With MergeAllCustomGraphics off, the item's own custom graphic is brought over here;
            // with it on, this step is skipped and graphics are left to MergeAllCustomGraphics.
            if (!string.IsNullOrEmpty(trgItemDoc.CustomDefinitionGraphic))
            {
                if (!_info.MergeAllCustomGraphics)
                {
                    MergeCustomGraphic(trgItemDoc.CustomDefinitionGraphic);
                }
            }
        }

        /// <summary>
        /// Covers the fields the item compare checks under default activity, description, unit,
        /// calculation, price attributes and definitions, and writes each one only when it differs.
        /// </summary>
        private static void ResyncItemInfo(ItemDoc srcItemDoc, ItemDoc trgItemDoc)
        {
            // Used when adding new items to the target so that all
            // item data is copied without overwriting newly added
            // item activities.
            if (trgItemDoc.DefaultActivity != srcItemDoc.DefaultActivity)
            {
                trgItemDoc.DefaultActivity = srcItemDoc.DefaultActivity;
            }
            if (trgItemDoc.Description != srcItemDoc.Description)
            {
                trgItemDoc.Description = srcItemDoc.Description;
            }
            if (trgItemDoc.Unit != srcItemDoc.Unit)
            {
                trgItemDoc.Unit = srcItemDoc.Unit;
            }
            if (trgItemDoc.Calculation != srcItemDoc.Calculation)
            {
                trgItemDoc.Calculation = srcItemDoc.Calculation;
            }
            if (trgItemDoc.DefinitionNotes != srcItemDoc.DefinitionNotes)
            {
                trgItemDoc.DefinitionNotes = srcItemDoc.DefinitionNotes;
            }
            if (trgItemDoc.DefinitionGraphic != srcItemDoc.DefinitionGraphic)
            {
                trgItemDoc.DefinitionGraphic = srcItemDoc.DefinitionGraphic;
            }
            if (trgItemDoc.CustomDefinitionGraphic != srcItemDoc.CustomDefinitionGraphic)
            {
                trgItemDoc.CustomDefinitionGraphic = srcItemDoc.CustomDefinitionGraphic;
            }
            if (trgItemDoc.Coverage != srcItemDoc.Coverage)
            {
                trgItemDoc.Coverage = srcItemDoc.Coverage;
            }
            if (trgItemDoc.Taxable != srcItemDoc.Taxable)
            {
                trgItemDoc.Taxable = srcItemDoc.Taxable;
            }
            if (trgItemDoc.OPable != srcItemDoc.OPable)
            {
                trgItemDoc.OPable = srcItemDoc.OPable;
            }
            if (trgItemDoc.LifeExpectancy != srcItemDoc.LifeExpectancy)
            {
                trgItemDoc.LifeExpectancy = srcItemDoc.LifeExpectancy;
            }
            if (trgItemDoc.XVACV != srcItemDoc.XVACV)
            {
                trgItemDoc.XVACV = srcItemDoc.XVACV;
            }
            if (trgItemDoc.ShowPrefix != srcItemDoc.ShowPrefix)
            {
                trgItemDoc.ShowPrefix = srcItemDoc.ShowPrefix;
            }
            if (trgItemDoc.MaxDeprecPercent != srcItemDoc.MaxDeprecPercent)
            {
                trgItemDoc.MaxDeprecPercent = srcItemDoc.MaxDeprecPercent;
            }
        }

        /// <summary>
        /// Recurses up to the topmost header first, so headers are created from the root down and
        /// each level lands in its parent's Items in the target. At each level a same-named target
        /// header with the same category is reused; a header with the same name but a different
        /// category first gets a new unique name, which then leads to a new target header. Returns
        /// the target header that is to hold the item.
        /// </summary>
        private HeaderDoc AddHeaderToTarget(HeaderDoc header, string itemCat)
        {
            HeaderDoc parentHeader;
            // A null parent ends the recursion, and the header then belongs at the top of the
            // target's item tree.
            header.GetParentHeader(out parentHeader);
            ItemsDoc parentTrgItems;
            if (parentHeader != null)
            {
                HeaderDoc trgParentHeader = AddHeaderToTarget(parentHeader, itemCat);
                parentTrgItems = trgParentHeader.Items;
            }
            else
            {
                parentTrgItems = _target.PLDoc.ItemTree.Items;
            }
            // Called before the lookup, so a same-named header of another category is not reused.
            UniquifyHeaderNameIfNeeded(parentTrgItems, header);
            HeaderDoc targetHeader;
            // After the rename, a hit here means a header with this name and category already
            // exists in the target, so no new header is created.
            if (parentTrgItems.Get(header.Name, out targetHeader))
            {
                if (targetHeader.Category.Length == 0)
                {
                    if (header.Category.Length == 0)
                    {
                        // If the source header is also not categorized, the
                        // item's category is used.
                        _target.SetHeaderCategory(targetHeader, itemCat);
                    }
                    else
                    {
                        // If the source header has a category, we'll use that.
                        _target.SetHeaderCategory(targetHeader, header.Category);
                    }
                }
                return targetHeader;
            }
            // Reached when no header of this name exists at this level, so a new header is created
            // and returned.
            return AddHeaderOnlyToTarget(parentTrgItems, header);
        }

        /// <summary>
        /// Renames the header object passed in when the target items already hold a header of that
        /// name with another category. Uniquify.MakeUnique is given a predicate that accepts only
        /// names trgItems does not hold. A header with a null name is left as it is.
        /// </summary>
        private static void UniquifyHeaderNameIfNeeded([NotNull] ItemsDoc trgItems, [NotNull] HeaderDoc header)
        {
            HeaderDoc targetHeader;
            if (trgItems.Get(header.Name, out targetHeader))
            {
                if (header.Category != targetHeader.Category)
                {
                    if (header.Name != null)
                    {
                        header.Name = Uniquify.MakeUnique(header.Name, 30, (newName) => !trgItems.Get(newName, out targetHeader));
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new header holding only what AssignTopLevelOnly copies from the source header,
        /// then copies each item activity the header holds, brings over their components and
        /// supporting events, and adds the header to trgItems. The item being merged is added under
        /// the returned header by AddItemToTarget.
        /// </summary>
        private HeaderDoc AddHeaderOnlyToTarget(ItemsDoc trgItems, HeaderDoc srcHeader)
        {
            HeaderDoc trgHeader = new HeaderDoc();
            trgHeader.AssignTopLevelOnly(srcHeader);
            ItemActivityDoc itemAct;
            // A header with no activities skips the copy loop but is still added.
            if (srcHeader.GetFirst(out itemAct))
            {
                do
                {
                    // Each activity is copied, so the target header does not share activity
                    // objects with the source.
                    ItemActivityDoc itemActCopy = new ItemActivityDoc(itemAct);
                    trgHeader.Add(itemActCopy);
                }
                while (srcHeader.GetNext(ref itemAct));
            }
            AddMissingAssociatedInfoToTarget(srcHeader);
            _target.AddItemToItems(trgItems, trgHeader);
            return trgHeader;
        }

        /// <summary>
        /// Copies the category document from the source when the target lacks it; when neither list
        /// has the category, nothing is added and the item is still added afterwards.
        /// </summary>
        private void AddCategoryIfMissingToTarget(string cat)
        {
            CategoryDoc srcCatDoc;
            if (!_target.PLDoc.Categories.Get(cat, out srcCatDoc))
            {
                CategoryDoc trgCatDoc;
                if (_source.PLDoc.Categories.Get(cat, out trgCatDoc))
                {
                    CategoryDoc catDoc = new CategoryDoc(trgCatDoc);
                    _target.PLDoc.Categories.Add(catDoc);
                }
            }
        }

        /// <summary>
        /// Applies the activity overload to each activity of the source item, so every assembly
        /// reference the item carries is resolved in the target.
        /// </summary>
        private void AddMissingAssociatedInfoToTarget(ItemDoc srcItem)
        {
            ItemActivityDoc srcItemAct;
            if (srcItem.GetFirst(out srcItemAct))
            {
                do
                {
                    AddMissingAssociatedInfoToTarget(srcItemAct);
                }
                while (srcItem.GetNext(ref srcItemAct));
            }
        }

        /// <summary>
        /// Visits the labor, material and equipment assemblies of one source activity by index
        /// until the matching GetNth call returns false, and brings over what each one references.
        /// </summary>
        private void AddMissingAssociatedInfoToTarget(ItemActivityDoc srcItemAct)
        {
            AssemblyContents srcAsmInfo;
            for (int i = 0; _source.GetNthLaborAssemblyFromItemAct(
                                srcItemAct, i, out srcAsmInfo); ++i)
            {
                AddMissingAssociatedLabInfoToTarget(srcAsmInfo);
            }
            for (int i = 0; _source.GetNthMaterialAssemblyFromItemAct(
                                srcItemAct, i, out srcAsmInfo); ++i)
            {
                AddMissingAssociatedMatInfoToTarget(srcAsmInfo);
            }
            for (int i = 0; _source.GetNthEquipmentAssemblyFromItemAct(
                                srcItemAct, i, out srcAsmInfo); ++i)
            {
                AddMissingAssociatedEquInfoToTarget(srcAsmInfo);
            }
        }

        /// <summary>
        /// Copies the assembly's labor component and labor supporting event into the target when
        /// the source has them and the target holds no entry with that code, recording the new IDs
        /// in the maps. A lookup that fails in the source skips that part of the assembly.
        /// </summary>
        private void AddMissingAssociatedLabInfoToTarget(AssemblyContents srcAsm)
        {
            string cmp = srcAsm.component;
            string spt = srcAsm.supportingEvent;
            LaborComponentDoc srcCmp;
            if (_source.GetLaborComponent(cmp, out srcCmp))
            {
                LaborComponentDoc trgCmp;
                // An existing target component with the same code is kept as it is; only
                // components the target lacks are copied.
                if (!_target.GetLaborComponent(cmp, out trgCmp))
                {
                    trgCmp = new LaborComponentDoc(srcCmp);
                    _target.AddLaborComponent(trgCmp);
                    // Keyed by the source ID, so assembly references that still carry it are
                    // translated to the new target copy.
                    _info._labCmpIDMap[srcCmp.ID] = trgCmp.ID;
                }
            }
            LaborSupportingEventDoc srcSpt;
            if (_source.GetLaborSupportingEvent(spt, out srcSpt))
            {
                LaborSupportingEventDoc trgSpt;
                if (!_target.GetLaborSupportingEvent(spt, out trgSpt))
                {
                    trgSpt = new LaborSupportingEventDoc(srcSpt);
                    _target.AddLaborSupportingEvent(trgSpt);
                    _info._labSptIDMap[srcSpt.ID] = trgSpt.ID;
                }
            }
        }

        /// <summary>
        /// Material counterpart: copies a missing material component and material supporting event
        /// and maps their IDs.
        /// </summary>
        private void AddMissingAssociatedMatInfoToTarget(AssemblyContents srcAsm)
        {
            string cmp = srcAsm.component;
            string spt = srcAsm.supportingEvent;
            MaterialComponentDoc srcCmp;
            if (_source.GetMaterialComponent(cmp, out srcCmp))
            {
                MaterialComponentDoc trgCmp;
                if (!_target.GetMaterialComponent(cmp, out trgCmp))
                {
                    trgCmp = new MaterialComponentDoc(srcCmp);
                    _target.AddMaterialComponent(trgCmp);
                    _info._matCmpIDMap[srcCmp.ID] = trgCmp.ID;
                }
            }
            MaterialSupportingEventDoc srcSpt;
            if (_source.GetMaterialSupportingEvent(spt, out srcSpt))
            {
                MaterialSupportingEventDoc trgSpt;
                if (!_target.GetMaterialSupportingEvent(spt, out trgSpt))
                {
                    trgSpt = new MaterialSupportingEventDoc(srcSpt);
                    _target.AddMaterialSupportingEvent(trgSpt);
                    _info._matSptIDMap[srcSpt.ID] = trgSpt.ID;
                }
            }
        }

        /// <summary>
        /// Equipment counterpart: copies a missing equipment component and equipment supporting
        /// event and maps their IDs.
        /// </summary>
        private void AddMissingAssociatedEquInfoToTarget(AssemblyContents srcAsm)
        {
            string cmp = srcAsm.component;
            string spt = srcAsm.supportingEvent;
            EquipmentComponentDoc srcCmp;
            if (_source.GetEquipmentComponent(cmp, out srcCmp))
            {
                EquipmentComponentDoc trgCmp;
                if (!_target.GetEquipmentComponent(cmp, out trgCmp))
                {
                    trgCmp = new EquipmentComponentDoc(srcCmp);
                    _target.AddEquipmentComponent(trgCmp);
                    _info._equCmpIDMap[srcCmp.ID] = trgCmp.ID;
                }
            }
            EquipmentSupportingEventDoc srcSpt;
            if (_source.GetEquipmentSupportingEvent(spt, out srcSpt))
            {
                EquipmentSupportingEventDoc trgSpt;
                if (!_target.GetEquipmentSupportingEvent(spt, out trgSpt))
                {
                    trgSpt = new EquipmentSupportingEventDoc(srcSpt);
                    _target.AddEquipmentSupportingEvent(trgSpt);
                    _info._equSptIDMap[srcSpt.ID] = trgSpt.ID;
                }
            }
        }

        /// <summary>
        /// Copies only the flagged groups from the source item to the target item; inside the
        /// price-attribute and definition groups, each field is still compared and written only
        /// when it differs. Throws when the target cannot find the item.
        /// </summary>
        private void MergeItemDifferencesIntoTarget(
            PLCompareItemResult itemResult, ItemDoc srcItem)
        {
            string cat;
            string sel;
            Item.ExtractCodePieces(itemResult.Key, out cat, out sel);
            ItemDoc trgItem;
            if (!_target.GetItem(cat, sel, out trgItem))
            {
                throw new System.Exception("Unable to find item " + cat + " " + sel +
                    " in MergeItemDifferencesIntoTarget");
            }
            if (itemResult._defaultActDiffers)
            {
                trgItem.DefaultActivity = srcItem.DefaultActivity;
            }
            if (itemResult._descDiffers)
            {
                trgItem.Description = srcItem.Description;
            }
            if (itemResult._unitDiffers)
            {
                trgItem.Unit = srcItem.Unit;
            }
            if (itemResult._calcDiffers)
            {
                trgItem.Calculation = srcItem.Calculation;
            }
            // One flag covers all price attributes, so every attribute that differs is copied, not
            // only the one that set the flag.
            if (itemResult._priceAttributesDiffer)
            {
                if (trgItem.Coverage != srcItem.Coverage)
                {
                    trgItem.Coverage = srcItem.Coverage;
                }
                if (trgItem.Taxable != srcItem.Taxable)
                {
                    trgItem.Taxable = srcItem.Taxable;
                }
                if (trgItem.OPable != srcItem.OPable)
                {
                    trgItem.OPable = srcItem.OPable;
                }
                if (trgItem.LifeExpectancy != srcItem.LifeExpectancy)
                {
                    trgItem.LifeExpectancy = srcItem.LifeExpectancy;
                }
                if (trgItem.XVACV != srcItem.XVACV)
                {
                    trgItem.XVACV = srcItem.XVACV;
                }
                if (trgItem.ShowPrefix != srcItem.ShowPrefix)
                {
                    trgItem.ShowPrefix = srcItem.ShowPrefix;
                }
                if (trgItem.MaxDeprecPercent != srcItem.MaxDeprecPercent)
                {
                    trgItem.MaxDeprecPercent = srcItem.MaxDeprecPercent;
                }
            }
            if (itemResult._definitionDiffers)
            {
                if (trgItem.DefinitionNotes != srcItem.DefinitionNotes)
                {
                    trgItem.DefinitionNotes = srcItem.DefinitionNotes;
                }
                if (trgItem.DefinitionGraphic != srcItem.DefinitionGraphic)
                {
                    trgItem.DefinitionGraphic = srcItem.DefinitionGraphic;
                }
                if (trgItem.CustomDefinitionGraphic != srcItem.CustomDefinitionGraphic)
                {
                    trgItem.CustomDefinitionGraphic = srcItem.CustomDefinitionGraphic;
                    // A non-empty new graphic name also brings the graphic itself over, unless
                    // graphics are merged all at once.
                    if (!string.IsNullOrEmpty(srcItem.CustomDefinitionGraphic))
                    {
                        if (!_info.MergeAllCustomGraphics)
                        {
                            MergeCustomGraphic(srcItem.CustomDefinitionGraphic);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges the reference item first when one is passed, so a source-only item exists in the
        /// target before its activity is looked up there. Target-only activities are left as they
        /// are. The activity's components and supporting events are copied over, the target
        /// activity is found or created, and it is then either filled as a new activity or has its
        /// flagged differences merged.
        /// </summary>
        private void MergeItemAct(PLCompareItemResult itemResult,
            PLCompareItemActResult itemActResult)
        {
            // A null item result means the item was already handled by an earlier entry, or the
            // activity has no item result at all.
            if (itemResult != null)
            {
                MergeItem(itemResult);
            }
            if (itemActResult.ExistsIn == PLCompareExistsIn.Target)
            {
                return;
            }
            string cat;
            string sel;
            string act;
            ItemActivityDoc.ExtractCodePieces(
                itemActResult.Key, out cat, out sel, out act);
            ItemDoc srcItem;
            if (!_source.GetItem(cat, sel, out srcItem))
            {
                throw new Exception(
                    "Unable to find source item " + cat + " " + sel +
                    " in MergeItemAct");
            }
            ItemDoc trgItem;
            // Throws when the target lacks the item, which can happen if the item itself was never
            // merged for this activity.
            if (!_target.GetItem(cat, sel, out trgItem))
            {
                throw new Exception(
                    "Unable to find target item " + cat + " " + sel +
                    " in MergeItemAct");
            }
            ItemActivityDoc srcItemAct;
            if (!srcItem.Get(act, out srcItemAct))
            {
                throw new Exception(
                    "Unable to find item activity " + cat + " " +  sel + " " + act +
                    " in MergeItemAct");
            }
            // Brings over referenced components and supporting events before any assembly is
            // merged, so their IDs are in the maps when MapAssemblyIDs runs.
            AddMissingAssociatedInfoToTarget(srcItemAct);
            ItemActivityDoc trgItemAct;
            // Uses GetNoAncestors rather than the Get used during the compare; when it finds
            // nothing, an empty activity with the same Act code is created and added to the target
            // item.
            if (!trgItem.GetNoAncestors(act, out trgItemAct))
            {
                trgItemAct = new ItemActivityDoc();
                trgItemAct.Act = act;
                trgItem.Add(trgItemAct);
            }
            // A Source result means the target had no such activity at compare time, so all its
            // data is copied; otherwise only the flagged parts are.
            if (itemActResult.ExistsIn == PLCompareExistsIn.Source)
            {
                ResyncItemActInfo(srcItemAct, trgItemAct);
            }
            else
            {
                MergeItemActDifferencesIntoTarget(
                    itemActResult, srcItemAct, trgItemAct);
            }
        }

        /// <summary>
        /// Copies the six definition fields, the phase, the direct prices and then the assemblies,
        /// in that order.
        /// </summary>
        private void ResyncItemActInfo(ItemActivityDoc srcItemAct,
            ItemActivityDoc trgItemAct)
        {
            // Applied to newly copied item activities.
            {
                if (trgItemAct.DefinitionNotes != srcItemAct.DefinitionNotes)
                {
                    trgItemAct.DefinitionNotes = srcItemAct.DefinitionNotes;
                }
                if (trgItemAct.DefinitionIncluded != srcItemAct.DefinitionIncluded)
                {
                    trgItemAct.DefinitionIncluded = srcItemAct.DefinitionIncluded;
                }
                if (trgItemAct.DefinitionExcluded != srcItemAct.DefinitionExcluded)
                {
                    trgItemAct.DefinitionExcluded = srcItemAct.DefinitionExcluded;
                }
                if (trgItemAct.DefinitionReference != srcItemAct.DefinitionReference)
                {
                    trgItemAct.DefinitionReference = srcItemAct.DefinitionReference;
                }
                if (trgItemAct.DefinitionGreen != srcItemAct.DefinitionGreen)
                {
                    trgItemAct.DefinitionGreen = srcItemAct.DefinitionGreen;
                }
                if (trgItemAct.DefinitionQuality != srcItemAct.DefinitionQuality)
                {
                    trgItemAct.DefinitionQuality = srcItemAct.DefinitionQuality;
                }
            }
            // PhaseID is copied only for new activities; the difference merge does not compare it.
            if (trgItemAct.PhaseID != srcItemAct.PhaseID)
            {
                trgItemAct.PhaseID = srcItemAct.PhaseID;
            }
            // new direct div prices
            AssignDirectDivPrices(srcItemAct, trgItemAct);
            // new assemblies
            MergeAssemblies(srcItemAct, trgItemAct);
        }

        /// <summary>
        /// Overwrites the target's LaborBase, LaborMarkup, MaterialCS, MaterialNCS, Equipment and
        /// MarketConditions with the source values, without comparing them.
        /// </summary>
        private static void AssignDirectDivPrices(ItemActivityDoc srcItemAct,
            ItemActivityDoc trgItemAct)
        {
            trgItemAct.LaborBase = srcItemAct.LaborBase;
            trgItemAct.LaborMarkup = srcItemAct.LaborMarkup;
            trgItemAct.MaterialCS = srcItemAct.MaterialCS;
            trgItemAct.MaterialNCS = srcItemAct.MaterialNCS;
            trgItemAct.Equipment = srcItemAct.Equipment;
            trgItemAct.MarketConditions = srcItemAct.MarketConditions;
        }


        /// <summary>
        /// Copies flagged definition fields, then assemblies, then prices. When
        /// CompareItemUnitPrice is off, the target price is taken before the assembly merge and the
        /// change is offset in MarketConditions: a price of 100 before and 112 after adds -12. When
        /// it is on, the source's direct prices are copied and MarketConditions gets the gap
        /// between the source total and the new target total, whether or not the unit price was
        /// flagged.
        /// </summary>
        private void MergeItemActDifferencesIntoTarget(
            PLCompareItemActResult itemActResult, ItemActivityDoc srcItemAct,
            ItemActivityDoc trgItemAct)
        {
            if (itemActResult._defnDiffers)
            {
                if (trgItemAct.DefinitionNotes != srcItemAct.DefinitionNotes)
                {
                    trgItemAct.DefinitionNotes = srcItemAct.DefinitionNotes;
                }
                if (trgItemAct.DefinitionIncluded != srcItemAct.DefinitionIncluded)
                {
                    trgItemAct.DefinitionIncluded = srcItemAct.DefinitionIncluded;
                }
                if (trgItemAct.DefinitionExcluded != srcItemAct.DefinitionExcluded)
                {
                    trgItemAct.DefinitionExcluded = srcItemAct.DefinitionExcluded;
                }
                if (trgItemAct.DefinitionReference != srcItemAct.DefinitionReference)
                {
                    trgItemAct.DefinitionReference = srcItemAct.DefinitionReference;
                }
                if (trgItemAct.DefinitionGreen != srcItemAct.DefinitionGreen)
                {
                    trgItemAct.DefinitionGreen = srcItemAct.DefinitionGreen;
                }
                if (trgItemAct.DefinitionQuality != srcItemAct.DefinitionQuality)
                {
                    trgItemAct.DefinitionQuality = srcItemAct.DefinitionQuality;
                }
            }
            double origPrice = 0;
            // The price before the merge is needed only to offset an assembly change when prices
            // are not being taken from the source.
            if (!_info.CompareItemUnitPrice)
            {
                ItemActivityPrices tPrices =
                    _target.GetItemActivityPrices(trgItemAct);
                origPrice = tPrices.Total;
            }
            if (itemActResult._assembliesDiffer)
            {
                // Assemblies are merged only when flagged, so an unflagged activity keeps its
                // assemblies and its price stays as it was in that case.
                MergeAssemblies(srcItemAct, trgItemAct);
                if (!_info.CompareItemUnitPrice)
                {
                    ItemActivityPrices tPricesAfter =
                        _target.GetItemActivityPrices(trgItemAct);
                    double newPrice = tPricesAfter.Total;
                    double diff = origPrice - newPrice;
                    trgItemAct.MarketConditions += diff;
                }
            }
            if (_info.CompareItemUnitPrice)
            {
                ItemActivityPrices sIAPrices =
                    _source.GetItemActivityPrices(srcItemAct);
                origPrice = sIAPrices.Total;
                // AssignDirectDivPrices also copies the source's MarketConditions before the
                // offset is added on top. Example: a source total of 80 and a target total of 75
                // after copying add 5.
                AssignDirectDivPrices(srcItemAct, trgItemAct);
                ItemActivityPrices tIAPrices =
                    _target.GetItemActivityPrices(trgItemAct);
                double finalPrice = tIAPrices.Total;
                double diff = origPrice - finalPrice;
                trgItemAct.MarketConditions += diff;
            }
        }

        /// <summary>
        /// Reads the source activity's full assembly list and the target activity's raw list,
        /// rebuilds the target's own assemblies with IDs translated through the maps, then merges
        /// labor, material and equipment assemblies by component.
        /// </summary>
        private void MergeAssemblies(
            ItemActivityDoc srcItemAct, ItemActivityDoc trgItemAct)
        {
            AssemblyList sAssemblyList = new AssemblyList();
            _source.GetFullAssemblyListFromItemAct(srcItemAct, sAssemblyList);
            AssemblyList tAssemblyList = new AssemblyList();
            _target.GetFullAssemblyListRawFromItemAct(trgItemAct, tAssemblyList);
            // Runs before the per-kind merges, so the target activity's assemblies refer to target
            // component and supporting-event IDs when the comparisons below are made.
            MapAssemblyIDs(_target, trgItemAct, tAssemblyList);
            MergeLaborAssemblies(sAssemblyList.LabAsmList, trgItemAct, tAssemblyList.LabAsmList);
            MergeMaterialAssemblies(sAssemblyList.MatAsmList, trgItemAct, tAssemblyList.MatAsmList);
            MergeEquipmentAssemblies(sAssemblyList.EquAsmList, trgItemAct, tAssemblyList.EquAsmList);
        }

        /// <summary>
        /// Clears all three assembly kinds from the activity and adds each assembly from asmList
        /// back. Before that, its component ID, and its supporting-event ID when one is set, is
        /// replaced with the mapped target ID where the map has one; IDs absent from a map are kept
        /// as they are. Each assembly goes through the price list's ChangeRaw...ToCoded call before
        /// being added.
        /// </summary>
        private void MapAssemblyIDs(PriceList pl, ItemActivityDoc itemAct, AssemblyList asmList)
        {
            // Clearing first means asmList must hold every assembly the activity is to keep; an
            // assembly not in it is dropped.
            itemAct.RemoveAllLaborAssemblies();
            itemAct.RemoveAllMaterialAssemblies();
            itemAct.RemoveAllEquipmentAssemblies();
            List<AssemblyInstance> labAsmList = asmList.LabAsmList;
            int n = labAsmList.Count;
            for (int i = 0; i < n; ++i)
            {
                AssemblyInstance asmInstance = labAsmList[i];
                // The component string is turned into an ID with
                // ComponentDoc.GetIDFromStrippedStringID, and a mapped ID is turned back with
                // GetStrippedStringID.
                int cmpID =
                    ComponentDoc.GetIDFromStrippedStringID(
                        asmInstance.contents.component);
                int newID;
                if (_info._labCmpIDMap.TryGetValue(cmpID, out newID))
                {
                    asmInstance.contents.component =
                        ComponentDoc.GetStrippedStringID(newID);
                }
                // Assemblies without a supporting event keep the empty value instead of being
                // parsed for an ID.
                if (!string.IsNullOrEmpty(asmInstance.contents.supportingEvent))
                {
                    int supID =
                        SupportingEventDoc.GetIDFromStrippedStringID(
                            asmInstance.contents.supportingEvent);
                    if (_info._labSptIDMap.TryGetValue(supID, out newID))
                    {
                        asmInstance.contents.supportingEvent =
                            SupportingEventDoc.GetStrippedStringID(newID);
                    }
                }
                pl.ChangeRawLaborAssemblyToCoded(ref asmInstance.contents);
                pl.AddLaborAssemblyToItemAct(itemAct, asmInstance.contents);
            }
            // Material assemblies use the material maps; the conversion call here also receives
            // the activity.
            List<AssemblyInstance> matAsmList = asmList.MatAsmList;
            n = matAsmList.Count;
            for (int i = 0; i < n; ++i)
            {
                AssemblyInstance asmInstance = matAsmList[i];
                int cmpID =
                    ComponentDoc.GetIDFromStrippedStringID(
                        asmInstance.contents.component);
                int newID;
                if (_info._matCmpIDMap.TryGetValue(cmpID, out newID))
                {
                    asmInstance.contents.component =
                        ComponentDoc.GetStrippedStringID(newID);
                }
                if (!string.IsNullOrEmpty(asmInstance.contents.supportingEvent))
                {
                    int supID =
                        SupportingEventDoc.GetIDFromStrippedStringID(
                            asmInstance.contents.supportingEvent);
                    if (_info._matSptIDMap.TryGetValue(supID, out newID))
                    {
                        asmInstance.contents.supportingEvent =
                            SupportingEventDoc.GetStrippedStringID(newID);
                    }
                }
                pl.ChangeRawMaterialAssemblyToCoded(itemAct, ref asmInstance.contents);
                pl.AddMaterialAssemblyToItemAct(itemAct, asmInstance.contents);
            }
            // Equipment assemblies use the equipment maps, otherwise handled like labor.
            List<AssemblyInstance> equAsmList = asmList.EquAsmList;
            n = equAsmList.Count;
            for (int i = 0; i < n; ++i)
            {
                AssemblyInstance asmInstance = equAsmList[i];
                int cmpID =
                    ComponentDoc.GetIDFromStrippedStringID(
                        asmInstance.contents.component);
                int newID;
                if (_info._equCmpIDMap.TryGetValue(cmpID, out newID))
                {
                    asmInstance.contents.component =
                        ComponentDoc.GetStrippedStringID(newID);
                }
                if (!string.IsNullOrEmpty(asmInstance.contents.supportingEvent))
                {
                    int supID =
                        SupportingEventDoc.GetIDFromStrippedStringID(
                            asmInstance.contents.supportingEvent);
                    if (_info._equSptIDMap.TryGetValue(supID, out newID))
                    {
                        asmInstance.contents.supportingEvent =
                            SupportingEventDoc.GetStrippedStringID(newID);
                    }
                }
                pl.ChangeRawEquipmentAssemblyToCoded(ref asmInstance.contents);
                pl.AddEquipmentAssemblyToItemAct(itemAct, asmInstance.contents);
            }
        }

        /// <summary>
        /// Matches source and target labor assemblies by component string. A matched assembly whose
        /// contents differ is replaced by the source's: the target's own entry is removed first,
        /// while one defined from a parent is left in place before the source's is added. An
        /// unmatched source assembly is added, and then every target assembly whose component the
        /// source lacks is removed. Both passes compare every pair, so the work grows with the
        /// product of the two counts.
        /// </summary>
        private void MergeLaborAssemblies(
            List<AssemblyInstance> srcLabAsmList, 
            ItemActivityDoc trgItemAct,
            List<AssemblyInstance> trgLabAsmList)
        {
            int n = srcLabAsmList.Count;
            int tn = trgLabAsmList.Count;
            for (int i = 0; i < n; ++i)
            {
                AssemblyInstance srcAsm = srcLabAsmList[i];
                bool found = false;
                for (int j = 0; j < tn; ++j)
                {
                    AssemblyInstance trgAsm = trgLabAsmList[j];
                    if (trgAsm.contents.component == srcAsm.contents.component)
                    {
                        // Equal contents leave the target assembly untouched, even if it was
                        // defined from a parent.
                        if (!trgAsm.contents.IsEqual(srcAsm.contents))
                        {
                            if (!trgAsm.definedFromParent)
                            {
                                _target.RemoveLaborAssemblyFromItemAct(
                                    trgItemAct, trgAsm.contents.component);
                            }
                            _target.AddLaborAssemblyToItemAct(
                                trgItemAct, srcAsm.contents);
                        }
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    _target.AddLaborAssemblyToItemAct(
                        trgItemAct, srcAsm.contents);
                }
            }
            // The second pass runs over the target list as it was read before the first pass, so
            // assemblies just added from the source are not reconsidered.
            for (int j = 0; j < tn; ++j)
            {
                AssemblyInstance trgAsm = trgLabAsmList[j];
                bool found = false;
                for (int i = 0; i < n; ++i)
                {
                    AssemblyInstance srcAsm = srcLabAsmList[i];
                    if (srcAsm.contents.component == trgAsm.contents.component)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    _target.RemoveLaborAssemblyFromItemAct(
                        trgItemAct, trgAsm.contents.component);
                }
            }
        }

        /// <summary>
        /// Material counterpart of MergeLaborAssemblies, with the same replace, add and remove
        /// passes.
        /// </summary>
        private void MergeMaterialAssemblies(
            List<AssemblyInstance> srcMatAsmList, 
            ItemActivityDoc trgItemAct,
            List<AssemblyInstance> trgMatAsmList)
        {
            int n = srcMatAsmList.Count;
            int tn = trgMatAsmList.Count;
            for (int i = 0; i < n; ++i)
            {
                AssemblyInstance srcAsm = srcMatAsmList[i];
                bool found = false;
                for (int j = 0; j < tn; ++j)
                {
                    AssemblyInstance trgAsm = trgMatAsmList[j];
                    if (trgAsm.contents.component == srcAsm.contents.component)
                    {
                        if (!trgAsm.contents.IsEqual(srcAsm.contents))
                        {
                            if (!trgAsm.definedFromParent)
                            {
                                _target.RemoveMaterialAssemblyFromItemAct(
                                    trgItemAct, trgAsm.contents.component);
                            }
                            _target.AddMaterialAssemblyToItemAct(
                                trgItemAct, srcAsm.contents);
                        }
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    _target.AddMaterialAssemblyToItemAct(
                        trgItemAct, srcAsm.contents);
                }
            }
            for (int j = 0; j < tn; ++j)
            {
                AssemblyInstance trgAsm = trgMatAsmList[j];
                bool found = false;
                for (int i = 0; i < n; ++i)
                {
                    AssemblyInstance srcAsm = srcMatAsmList[i];
                    if (srcAsm.contents.component == trgAsm.contents.component)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    _target.RemoveMaterialAssemblyFromItemAct(
                        trgItemAct, trgAsm.contents.component);
                }
            }
        }

        /// <summary>
        /// Equipment counterpart of MergeLaborAssemblies.
        /// </summary>
        private void MergeEquipmentAssemblies(
            List<AssemblyInstance> srcEquAsmList, 
            ItemActivityDoc trgItemAct,
            List<AssemblyInstance> trgEquAsmList)
        {
            int n = srcEquAsmList.Count;
            int tn = trgEquAsmList.Count;
            for (int i = 0; i < n; ++i)
            {
                AssemblyInstance srcAsm = srcEquAsmList[i];
                bool found = false;
                for (int j = 0; j < tn; ++j)
                {
                    AssemblyInstance trgAsm = trgEquAsmList[j];
                    if (trgAsm.contents.component == srcAsm.contents.component)
                    {
                        if (!trgAsm.contents.IsEqual(srcAsm.contents))
                        {
                            if (!trgAsm.definedFromParent)
                            {
                                _target.RemoveEquipmentAssemblyFromItemAct(
                                    trgItemAct, trgAsm.contents.component);
                            }
                            _target.AddEquipmentAssemblyToItemAct(
                                trgItemAct, srcAsm.contents);
                        }
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    _target.AddEquipmentAssemblyToItemAct(
                        trgItemAct, srcAsm.contents);
                }
            }
            for (int j = 0; j < tn; ++j)
            {
                AssemblyInstance trgAsm = trgEquAsmList[j];
                bool found = false;
                for (int i = 0; i < n; ++i)
                {
                    AssemblyInstance srcAsm = srcEquAsmList[i];
                    if (srcAsm.contents.component == trgAsm.contents.component)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    _target.RemoveEquipmentAssemblyFromItemAct(
                        trgItemAct, trgAsm.contents.component);
                }
            }
        }

        #endregion

        /// <summary>
        /// Sums item keys and item-activity keys on both sides. Reading it fetches and caches all
        /// four key lists, which the item compare walks need. The item and activity walks each
        /// spend 2 per matched key and 1 per unmatched key, so comparing uses exactly this total.
        /// </summary>
        public int CountItems
        {
            get
            {
                if (_itemCount < 0)
                {
                    int n = 0;
                    // With item comparison off the lists are not fetched, and the count is cached
                    // as 0.
                    if (_info.CompareItems)
                    {
                        n += SourceCompleteItemList.Count +
                             TargetCompleteItemList.Count;
                        n += SourceCompleteItemActList.Count +
                             TargetCompleteItemActList.Count;
                    }
                    _itemCount = n;
                }
                return _itemCount;
            }
        }
        /// <summary>
        /// -1 marks the count as not computed.
        /// </summary>
        private int _itemCount = -1;

        #region Labor Minimums

        /// <summary>
        /// -1 marks the count as not computed.
        /// </summary>
        private int _laborMinimumCount = -1;
        /// <summary>
        /// Sums labor minimums on both sides; the minimum walk spends 2 per matched key and 1 per
        /// unmatched one.
        /// </summary>
        public int CountLaborMinimums
        {
            get
            {
                if (_laborMinimumCount < 0)
                {
                    int n = 0;
                    if (_info.CompareLaborMinimums)
                    {
                        n += _source.PLDoc.Minimums.Count +
                             _target.PLDoc.Minimums.Count;
                    }
                    _laborMinimumCount = n;
                }
                return _laborMinimumCount;
            }
        }

        /// <summary>
        /// Walks the minimums once and, when auto-merge is set, selects and merges all results,
        /// then steps progress up to the total. Identical pairs already took their merge share, but
        /// merged entries without a partner use only 1 step, so the remainder is filled in at the
        /// end.
        /// </summary>
        [NotNull]
        public PLCompareAllLaborMinimumResults CompareLaborMinimums(
            [NotNull] PLCompareMergeProgressNotify notify)
        {
            PLCompareAllLaborMinimumResults allResults =
                new PLCompareAllLaborMinimumResults();
            if (_info.CompareLaborMinimums)
            {
                PLCompareMergeProgress progress = new PLCompareMergeProgress()
                {
                    _results = allResults,
                    _notify = notify,
                };
                int dataPointsToProcess = CountLaborMinimums;
                if (_info.AutoMergeLaborMinimums)
                {
                    dataPointsToProcess *= 2;
                }
                progress._totalDataPointsToProcess = dataPointsToProcess;
                progress._currentProcess = PLCompareMergeProcess.Comparing;
                if (CompareLaborMinimums(allResults.LabMinResults, progress))
                {
                    if (_info.AutoMergeLaborMinimums)
                    {
                        allResults.SelectAllForMerge();
                        MergeLaborMinimums(allResults, progress);
                        // Stepping one at a time lets the callback see each remaining percentage;
                        // the return values are ignored.
                        for (int n = progress.ProcessedCount; n < progress.TotalDataPointsToProcess; ++n)
                        {
                            progress.IncreaseProgressCount(1);
                        }
                    }
                }
            }
            return allResults;
        }

        /// <summary>
        /// Refreshes the minimum ID map before walking, keeping existing entries, then pairs
        /// minimums by GetKey with ordinal comparison and flags description, amount, taxable,
        /// OPable and phase differences. Unlike the fill, this walk overwrites the map entry for a
        /// matched key whose IDs differ.
        /// </summary>
        private bool CompareLaborMinimums(
            [NotNull] PLCompareLaborMinimumResults results,
            [CanBeNull] PLCompareMergeProgress progress)
        {
            PlMinimumsDoc sMinsDoc = _source.PLDoc.Minimums;
            PlMinimumsDoc tMinsDoc = _target.PLDoc.Minimums;
            PlMinimumDoc sMin;
            PlMinimumDoc tMin;
            bool sAvail = sMinsDoc.GetFirst(out sMin);
            bool tAvail = tMinsDoc.GetFirst(out tMin);
            // Runs on its own lists after GetFirst has already positioned sMin and tMin, so it
            // does not disturb this walk.
            FillInIDMapsForLabMins();
            while (sAvail || tAvail)
            {
                bool useSource = sAvail;
                if (sAvail && tAvail)
                {
                    int comp = string.CompareOrdinal(sMin.GetKey(), tMin.GetKey());
                    if (comp == 0)
                    {
                        bool descDiffers = sMin.Description != tMin.Description;
                        bool amountDiffers = 
                            (SysMath.CompareDoubles(sMin.Amount, tMin.Amount) != 0);
                        bool taxableDiffers = (sMin.Taxable != tMin.Taxable);
                        bool opableDiffers = (sMin.OPable != tMin.OPable);
                        bool phaseIdDiffers = (sMin.PhaseID != tMin.PhaseID);
                        if (descDiffers || amountDiffers || taxableDiffers ||
                            opableDiffers || phaseIdDiffers)
                        {
                            PLCompareLaborMinimumResult result =
                                new PLCompareLaborMinimumResult(sMin.GetKey(), PLCompareExistsIn.Both);
                            result._descDiffers = descDiffers;
                            result._amountDiffers = amountDiffers;
                            result._taxableDiffers = taxableDiffers;
                            result._opableDiffer = opableDiffers;
                            result._phaseIdDiffers = phaseIdDiffers;
                            results.Add(result);
                        }
                        else
                        {
                            // Identical pairs take their merge share of 2 here when auto-merge is
                            // on.
                            if (_info.AutoMergeLaborMinimums)
                            {
                                if (!progress.IncreaseProgressCount(2))
                                {
                                    return false;
                                }
                            }
                        }
                        int id2 = tMin.ID;
                        int id = sMin.ID;
                        if (id2 != id)
                        {
                            // Overwrites what FillInIDMapsForLabMins may have kept for this source
                            // ID.
                            _info._labMinIDMap[id] = id2;
                        }
                        if (!progress.IncreaseProgressCount(2))
                        {
                            return false;
                        }
                        sAvail = sMinsDoc.GetNext(ref sMin);
                        tAvail = tMinsDoc.GetNext(ref tMin);
                        continue;
                    }
                    if (comp > 0)
                    {
                        useSource = false;
                    }
                }
                if (useSource)
                {
                    PLCompareLaborMinimumResult result =
                        new PLCompareLaborMinimumResult(sMin.GetKey(), PLCompareExistsIn.Source);
                    results.Add(result);
                    sAvail = sMinsDoc.GetNext(ref sMin);
                }
                else
                {
                    // Target-only minimums appear only when ShowTargetItemsNotInSource is set.
                    if (_info.ShowTargetItemsNotInSource)
                    {
                        PLCompareLaborMinimumResult result =
                            new PLCompareLaborMinimumResult(tMin.GetKey(), PLCompareExistsIn.Target);
                        results.Add(result);
                    }
                    tAvail = tMinsDoc.GetNext(ref tMin);
                }
                if (!progress.IncreaseProgressCount(1))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Manual merge entry point for minimums; ProgressBarCount is the whole budget, since no
        /// prices are gathered or reset for this section.
        /// </summary>
        public bool MergeLaborMinimums(
            [NotNull] PLCompareAllLaborMinimumResults results, 
            [NotNull] PLCompareMergeProgressNotify notify)
        {
            int dataPointsToProcess = results.ProgressBarCount;
            if (dataPointsToProcess == 0)
            {
                return true;
            }
            PLCompareMergeProgress progress = new PLCompareMergeProgress()
            {
                _results = results,
                _notify = notify,
                _totalDataPointsToProcess = dataPointsToProcess,
            };
            return MergeLaborMinimums(results, progress);
        }

        /// <summary>
        /// Returns true without changes when nothing is selected or everything selected is already
        /// merged.
        /// </summary>
        private bool MergeLaborMinimums(
            [NotNull] PLCompareAllLaborMinimumResults results,
            [NotNull] PLCompareMergeProgress progress)
        {
            int count = results.SelectedForMergeCount;
            if (count == 0)
            {
                return true;
            }
            return MergeLaborMinimums(results.LabMinResults, progress);
        }

        /// <summary>
        /// A source-only minimum is copied into the target and its ID mapped; for a key in both
        /// lists, description, amount, taxable, OPable and phase are each copied when flagged.
        /// Throws when GetLaborMinGroupByKey cannot resolve the key on either side.
        /// </summary>
        private bool MergeLaborMinimums(
            [NotNull] PLCompareLaborMinimumResults results, 
            [NotNull] PLCompareMergeProgress progress)
        {
            int i;
            int n = results.Count;
            for (i = 0; i < n; ++i)
            {
                PLCompareLaborMinimumResult result = results[i];
                if (result.SelectedForMerge)
                {
                    if (result.ExistsIn == PLCompareExistsIn.Source ||
                        result.ExistsIn == PLCompareExistsIn.Both)
                    {
                        PlMinimumDoc sMin;
                        if (!_source.GetLaborMinGroupByKey(result.Key, out sMin))
                        {
                            throw new Exception(
                                "Can't find source labor minimum " + result.Key +
                                " in MergeLaborMinimums");
                        }
                        if (result.ExistsIn == PLCompareExistsIn.Source)
                        {
                            PlMinimumDoc tMin =
                                new PlMinimumDoc(sMin);
                            _target.AddLaborMinimum(tMin);
                            int id = sMin.ID;
                            int id2 = tMin.ID;
                            // The mapping always points at the copy just added.
                            _info._labMinIDMap[id] = id2;
                        }
                        else
                        {
                            PlMinimumDoc tMin;
                            if (!_target.GetLaborMinGroupByKey(result.Key, out tMin))
                            {
                                throw new Exception(
                                    "Can't find target labor minimum " + result.Key +
                                    " in MergeLaborMinimums");
                            }
                            if (result.DescDiffers)
                            {
                                tMin.Description = sMin.Description;
                            }
                            if (result.AmountDiffers)
                            {
                                tMin.Amount = sMin.Amount;
                            }
                            if (result.TaxableDiffers)
                            {
                                tMin.Taxable = sMin.Taxable;
                            }
                            if (result.OPableDiffer)
                            {
                                tMin.OPable = sMin.OPable;
                            }
                            if (result.PhaseIdDiffers)
                            {
                                tMin.PhaseID = sMin.PhaseID;
                            }
                        }
                    }
                    result._merged = true;
                    if (!progress.IncreaseProgressCount(result))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region Sales Tax Items

        /// <summary>
        /// Merges sales tax item lists and then jurisdictions from source into target by name,
        /// without results, selection or progress; target-only entries are kept.
        /// </summary>
        public void MergeSalesTaxes()
        {
            MergeSalesTaxItemLists();
            MergeJurisdictions();
        }

        /// <summary>
        /// Walks both lists by name with ordinal comparison until the source is exhausted. An equal
        /// name has the target assigned from the source, a target name that sorts first is skipped,
        /// and a source name with no target match is copied in. Example: source A, C and target B,
        /// C: A is added, B skipped, C assigned.
        /// </summary>
        private void MergeSalesTaxItemLists()
        {
            SalesTaxItemListsDoc sTitDoc = _source.PLDoc.Jurisdictions.SalesTaxItemLists;
            SalesTaxItemListsDoc tTitDoc = _target.PLDoc.Jurisdictions.SalesTaxItemLists;
            SalesTaxItemListDoc sTitList;
            SalesTaxItemListDoc tTitList;
            bool sAvail = sTitDoc.GetFirst(out sTitList);
            bool tAvail = tTitDoc.GetFirst(out tTitList);
            while (sAvail)
            {
                if (tAvail)
                {
                    int comp = string.CompareOrdinal(sTitList.Name, tTitList.Name);
                    if (comp == 0)
                    {
                        // Assign brings the target entry in line with the source while keeping the
                        // target object in place.
                        tTitList.Assign(sTitList);
                        sAvail = sTitDoc.GetNext(ref sTitList);
                        tAvail = tTitDoc.GetNext(ref tTitList);
                        continue;
                    }
                    if (comp > 0)
                    {
                        tAvail = tTitDoc.GetNext(ref tTitList);
                        continue;
                    }
                }
                // Reached when the source name sorts before the current target name or the target
                // is exhausted; the target cursor stays where it is for the next source name.
                tTitList = new SalesTaxItemListDoc(sTitList);
                tTitDoc.Add(tTitList);
                sAvail = sTitDoc.GetNext(ref sTitList);
            }
        }

        /// <summary>
        /// Same name-ordered walk for jurisdictions: same names are assigned from the source,
        /// source-only names are copied in, and target-only names are kept.
        /// </summary>
        private void MergeJurisdictions()
        {
            JurisdictionsDoc sJurDoc = _source.PLDoc.Jurisdictions;
            JurisdictionsDoc tJurDoc = _target.PLDoc.Jurisdictions;
            JurisdictionDoc sJur;
            JurisdictionDoc tJur;
            bool sAvail = sJurDoc.GetFirst(out sJur);
            bool tAvail = tJurDoc.GetFirst(out tJur);
            while (sAvail)
            {
                if (tAvail)
                {
                    int comp = string.CompareOrdinal(sJur.Name, tJur.Name);
                    if (comp == 0)
                    {
                        tJur.Assign(sJur);
                        sAvail = sJurDoc.GetNext(ref sJur);
                        tAvail = tJurDoc.GetNext(ref tJur);
                        continue;
                    }
                    if (comp > 0)
                    {
                        tAvail = tJurDoc.GetNext(ref tJur);
                        continue;
                    }
                }
                JurisdictionDoc newJur = new JurisdictionDoc(sJur);
                tJurDoc.Add(newJur);
                sAvail = sJurDoc.GetNext(ref sJur);
            }
        }

        #endregion // Sales Tax Items

        #region Internal Utilities

        /// <summary>
        /// Records target labor component rates and then item-activity prices, unless the callback
        /// aborted during the first pass; after such an abort the item part stays the empty list
        /// that AllUnitPrices starts with.
        /// </summary>
        private AllUnitPrices GatherAllUnitPrices(PLCompareMergeProgress progress)
        {
            AllUnitPrices allUnitPrices = new AllUnitPrices();
            allUnitPrices.LaborComponentPrices =
                GatherLaborComponentPrices(progress);
            if (!progress.Abort)
            {
                allUnitPrices.ItemActPrices =
                    GatherItemActPrices(progress);
            }
            return allUnitPrices;
        }

        /// <summary>
        /// Computes each target labor component's rate with Calculate.Lab from its base, its markup
        /// and the target's labor burden for it, keyed by Code. The process shown to the callback
        /// is switched to gathering for the duration and then restored.
        /// </summary>
        private LaborComponentPrices GatherLaborComponentPrices(PLCompareMergeProgress progress)
        {
            PLCompareMergeProcess previousProcess = progress._currentProcess;
            progress._currentProcess = PLCompareMergeProcess.MergingGatheringUnitPrices;
            LaborComponentPrices labCmpPrices = new LaborComponentPrices();
            LaborComponentsDoc labCmpsDoc = _target.PLDoc.Components.LaborComponents;
            LaborComponentDoc lc;
            if (labCmpsDoc.GetFirst(out lc))
            {
                do
                {
                    double burden =
                        _target.GetLaborBurden(lc);
                    double laborRate =
                        Calculate.Lab(lc.LabBase, lc.LabMarkup, burden);
                    LaborComponentPrice labCmpPrice =
                        new LaborComponentPrice(lc.Code, laborRate);
                    labCmpPrices.Add(labCmpPrice);
                }
                while (progress.IncreaseProgressCount(1) && labCmpsDoc.GetNext(ref lc));
            }
            progress._currentProcess = previousProcess;
            return labCmpPrices;
        }

        /// <summary>
        /// Records the target price of each activity in the cached target activity key list and
        /// throws when an item or activity in that list cannot be priced. An abort stops it early
        /// with a partial list, which the reset then handles as far as it goes.
        /// </summary>
        private ItemActPrices GatherItemActPrices(PLCompareMergeProgress progress)
        {
            PLCompareMergeProcess previousProcess = progress._currentProcess;
            progress._currentProcess = PLCompareMergeProcess.MergingGatheringUnitPrices;
            ItemActPrices itemActPrices = new ItemActPrices();
            // The cached list predates the merge, so activities added during the merge are neither
            // recorded nor reset later.
            List<string> targetItemAct = TargetCompleteItemActList;
            for (int n=targetItemAct.Count, i=0; i<n; ++i)
            {
                string cat;
                string sel;
                string act;
                ItemActivityDoc.ExtractCodePieces(targetItemAct[i], out cat, out sel, out act);
                ItemDoc item;
                if (!_target.GetItem(cat, sel, out item))
                {
                    throw new Exception("Item " + cat + " " + sel + " Not found in GatherItemActPrices");
                }
                double unitPrice;
                if (!_target.GetActPrice(item, act, out unitPrice))
                {
                    throw new Exception("Item Act" + cat + " " + sel + " " + act + " Not found in GatherItemActPrices");
                }
                ItemActPrice itemActPrice = new ItemActPrice(cat, sel, act, unitPrice);
                itemActPrices.Add(itemActPrice);
                if (!progress.IncreaseProgressCount(1))
                {
                    break;
                }
            }
            progress._currentProcess = previousProcess;
            return itemActPrices;
        }

        /// <summary>
        /// Resets labor rates first, then item prices unless an abort has been flagged, so item
        /// prices are adjusted against rates that have already been restored.
        /// </summary>
        private void ResetAllUnitPrices(AllUnitPrices allUnitPrices, PLCompareMergeProgress progress)
        {
            ResetLaborComponentPrices(allUnitPrices.LaborComponentPrices, progress);
            if (!progress.Abort)
            {
                ResetItemActPrices(allUnitPrices.ItemActPrices, progress);
            }
        }

        /// <summary>
        /// For each recorded component, recomputes its rate after the merge and adds the gap
        /// between the recorded and the new rate to its markup. Example: a recorded 50.00 against a
        /// new 52.50 lowers the markup by 2.50. Progress results are not checked, so the loop goes
        /// through every recorded component even after an abort.
        /// </summary>
        private void ResetLaborComponentPrices(LaborComponentPrices labCmpPrices,
                                               PLCompareMergeProgress progress)
        {
            PLCompareMergeProcess previousProcess = progress._currentProcess;
            progress._currentProcess = PLCompareMergeProcess.MergingResettingUnitPrices;
            int n = labCmpPrices.Count;
            for (int i = 0; i < n; ++i)
            {
                LaborComponentPrice labCmpPrice = labCmpPrices[i];
                LaborComponentDoc lc;
                // Found again by the recorded Code; the return value is not checked.
                _target.GetLaborComponent(labCmpPrice.Code, out lc);  // should succeed;
                double burden =
                    _target.GetLaborBurden(lc);
                double laborRate =
                    Calculate.Lab(lc.LabBase, lc.LabMarkup, burden);
                double origPrice = labCmpPrice.UnitPrice;
                double diff = origPrice - laborRate;
                _target.SetLaborComponentLabMarkup(lc, lc.LabMarkup + diff);
                progress.IncreaseProgressCount(1);
            }
            progress._currentProcess = previousProcess;
        }

        /// <summary>
        /// For each recorded activity, reads its price after the merge and lets
        /// Adjust.SetItemActUnitPrice work out a MarketConditions value from the recorded and
        /// current prices, which is then written back. Throws when the item or its price has gone;
        /// an activity that item.Get cannot return is skipped. Aborts are ignored, as in the labor
        /// reset.
        /// </summary>
        private void ResetItemActPrices(ItemActPrices itemActPrices,
                                        PLCompareMergeProgress progress)
        {
            PLCompareMergeProcess previousProcess = progress._currentProcess;
            progress._currentProcess = PLCompareMergeProcess.MergingResettingUnitPrices;
            int n = itemActPrices.Count;
            for (int i=0; i<n; ++i)
            {
                ItemActPrice itemActPrice = itemActPrices[i];
                string cat = itemActPrice.Cat;
                string sel = itemActPrice.Sel;
                string act = itemActPrice.Act;
                ItemDoc item;
                if (!_target.GetItem(cat, sel, out item))
                {
                    throw new Exception("Item " + cat + " " + sel +
                        " Not found in ResetItemActPrices");
                }
                double newActUnitPrice;
                if (!_target.GetActPrice(item, itemActPrice.Act, out newActUnitPrice))
                {
                    throw new Exception("Item Act" + cat + " " + sel + " " + act +
                        " Not found in ResetItemActPrices");
                }
                double origUnitPrice = itemActPrice.UnitPrice;
                ItemActivityDoc itemActDoc;
                if (item.Get(act, out itemActDoc))
                {
                    double newMC = itemActDoc.MarketConditions;
                    Adjust.SetItemActUnitPrice(origUnitPrice, newActUnitPrice,
                        ref newMC);
                    itemActDoc.MarketConditions = newMC;
                }
                progress.IncreaseProgressCount(1);
            }
            progress._currentProcess = previousProcess;
        }

        /// <summary>
        /// The two price snapshots taken before a burden merge; both start as empty lists, so a
        /// skipped gather still leaves something the reset can walk.
        /// </summary>
        internal class AllUnitPrices
        {
            public ItemActPrices ItemActPrices
            {
                get
                {
                    return _itemActPrices;
                }
                set
                {
                    _itemActPrices = value;
                }
            }
            private ItemActPrices _itemActPrices = new ItemActPrices();
            public LaborComponentPrices LaborComponentPrices
            {
                get
                {
                    return _labCompPrices;
                }
                set
                {
                    _labCompPrices = value;
                }
            }
            private LaborComponentPrices _labCompPrices =
                new LaborComponentPrices();
        }

        /// <summary>
        /// Append-only list of recorded activity prices, read back by index during the reset.
        /// </summary>
        internal class ItemActPrices
        {
            public int Count
            {
                get
                {
                    return _list.Count;
                }
            }
            public ItemActPrice this[int n]
            {
                get
                {
                    return _list[n];
                }
            }
            public void Add(ItemActPrice itemActPrice)
            {
                _list.Add(itemActPrice);
            }
            private List<ItemActPrice> _list =
                new List<ItemActPrice>();
        }

        /// <summary>
        /// One target activity's unit price before a merge, with the category, selector and
        /// activity that locate it again; set only through the constructor.
        /// </summary>
        internal class ItemActPrice
        {
            public ItemActPrice(string cat, string sel, 
                string act, double unitPrice)
            {
                Cat = cat;
                Sel = sel;
                Act = act;
                UnitPrice = unitPrice;
            }
            public string Cat { get; private set; }
            public string Sel { get; private set; }
            public string Act { get; private set; }
            public double UnitPrice { get; private set; }
        }

        /// <summary>
        /// Append-only list of recorded labor component rates, read back by index during the reset.
        /// </summary>
        internal class LaborComponentPrices
        {
            public int Count
            {
                get
                {
                    return _list.Count;
                }
            }
            public LaborComponentPrice this[int n]
            {
                get
                {
                    return _list[n];
                }
            }
            public void Add(LaborComponentPrice lcp)
            {
                _list.Add(lcp);
            }
            private List<LaborComponentPrice> _list =
                new List<LaborComponentPrice>();
        }

        /// <summary>
        /// One labor component's rate before a merge, keyed by Code.
        /// </summary>
        internal class LaborComponentPrice
        {
            public LaborComponentPrice(string code, double unitPrice)
            {
                Code = code;
                UnitPrice = unitPrice;
            }
            public string Code { get; private set; }
            public double UnitPrice { get; private set; }
        }

        #endregion // Internal Utilities

        #region Custom Graphics

        /// <summary>
        /// Replaces the target's custom graphic of the given name with the source's, deleting an
        /// existing one first, or simply adds it when the target has none.
        /// </summary>
        private void MergeCustomGraphic(string graphic)
        {
            CustomGraphic sGraphic =
                _source.PLDoc.PLInfo.CustomGraphics.GetCustomGraphic(graphic);
            CustomGraphics tGraphics = _target.PLDoc.PLInfo.CustomGraphics;
            if (tGraphics.GetCustomGraphic(graphic) != null)
            {
                tGraphics.DeleteGraphic(graphic);
            }
            tGraphics.AddGraphic(sGraphic);
        }

        /// <summary>
        /// When the target already has graphics, each source graphic is merged by its Type,
        /// replacing same-named target graphics and keeping target-only ones.
        /// </summary>
        public void MergeAllCustomGraphics()
        {
            CustomGraphics sGraphics = _source.PLDoc.PLInfo.CustomGraphics;
            CustomGraphics tGraphics = _target.PLDoc.PLInfo.CustomGraphics;
            if (tGraphics.Count == 0)
            {
                // If empty, just replace it so that display order is preserved
                _target.PLDoc.PLInfo.CustomGraphics = sGraphics;
            }
            else
            {
                foreach (CustomGraphic cg in sGraphics)
                {
                    MergeCustomGraphic(cg.Type);
                }
            }
        }

        #endregion // Custom Graphics
    }
}
