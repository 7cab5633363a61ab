/*
 * Keeps per-activity totals keyed by activity code, each held by an ActivityInfo that wraps a
 * RepairedByBreakdown, and merges, subtracts or rebuilds whole breakdowns of them.
 * FillFromTransferItem clears the list and rebuilds it from a transfer item, choosing a factor for
 * each activity before handing the fill to that activity's totals. CalculateSum and GetSummedEPD
 * read the totals back. They pass an ActBDCalcSumValues filter down to each RepairedByBreakdown,
 * and its act field picks all activities, a bracketed pattern, or a single code.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Filter bag passed unchanged from ActivityBreakdown through ActivityInfo to
    /// RepairedByBreakdown; act is the only field read at this level, and a null act means every
    /// activity.
    /// </summary>
    public class ActBDCalcSumValues
    {
        public string act = null;
        public RepairedByBreakdown.Type rbType;
        public int taxNum = -1;
        public PaidIfIncurredBreakdown.Type piiType;
        public ApplyFactorBreakdown.Type applyFactorType;
        public ReplServicesBreakdown.Type replServType;
        public CoverageAndSublimitCollection CoveragesAndSublimits { get; set; }
        public IEnumerable<int> CoverageIDs => CoveragesAndSublimits?.CoverageIDs;
        public IEnumerable<int> TaxNumbers { get; set; }
        public OPBreakdown.Type opType;
        public int labCompNum = -1;
        public ValueType vType;
        public ExtPriceType epType;
        public object addonNum = null;
        public ExtPriceTaxType eptType;
        public bool roundPiecesInAcvCalculation = true;
    }

    /// <summary>
    /// Holds all activities with key as ActCode and data as RepairedByBreakdown
    /// </summary>
    public class ActivityBreakdown : SysSortedList<string, ActivityInfo>
    {
        public ActivityBreakdown()
        {
        }

        public ActivityBreakdown(ActivityBreakdown peer) : this()
        {
            Add(peer);
        }

        public ActivityBreakdown(string actCode, RepairedByBreakdown repairedBy) : this()
        {
            Add(actCode, repairedBy);
        }

        public void Add(ActivityBreakdown peer)
        {
            // The count is read once before the loop, and the loop indexes the peer's keys and
            // values by position rather than enumerating the peer.
            for (int i = peer.Count, j = 0; j < i; j++)
            {
                string actCode = peer.Keys[j];
                ActivityInfo actInfo = peer.Values[j];

                if (TryGetValue(actCode, out ActivityInfo myInfo))
                {
                    myInfo.Add(new ActivityInfo(actInfo)); // careful not to alias myInfo to actInfo
                }
                else
                {
                    // For a new code, a fresh ActivityInfo is built around the peer's totals
                    // through the constructor, rather than the peer's ActivityInfo being stored
                    // here.
                    Add(actInfo.ActCode, actInfo.ActTotals);
                }
            }
        }

        public void Add(string actCode, RepairedByBreakdown repairedBy)
        {
            ActivityInfo actInfo = new ActivityInfo(actCode, repairedBy);
            Add(actInfo, actCode);
        }

        /// <summary>
        /// When the code is not yet present, the returned object is the one stored, so callers such
        /// as FillFromTransferItem can fill it in place.
        /// </summary>
        public ActivityInfo Add(string actCode)
        {
            ActivityInfo actInfo = new ActivityInfo(actCode);
            Add(actInfo, actCode);
            return actInfo;
        }

        /// <summary>
        /// Merges into the existing entry when the code is present; otherwise the given
        /// ActivityInfo object itself becomes the entry.
        /// </summary>
        private void Add(ActivityInfo peerInfo, string actCode)
        {
            if (TryGetValue(actCode, out ActivityInfo actInfo))
            {
                actInfo.Add(peerInfo);
            }
            else
            {
                this[actCode] = peerInfo;
            }
        }

        public void Subtract(ActivityBreakdown peer)
        {
            for (int i = peer.Count, j = 0; j < i; j++)
            {
                string actCode = peer.Keys[j];

                // A code only the peer has gets an empty entry first, so its totals are subtracted
                // from empty totals instead of being skipped.
                if (!TryGetValue(actCode, out ActivityInfo myInfo))
                {
                    myInfo = Add(actCode);
                }

                ActivityInfo actInfo = peer.Values[j];
                myInfo.Subtract(actInfo);
            }
        }

        public void FillFromTransferItem(Settings settings, ITransferContainerWithItem trContainer)
        {
            var trItem = trContainer.Item;

            // Clearing first makes this a full rebuild, so totals from an earlier fill never carry
            // over.
            Clear();

            ITransferItemActivitiesDoc trItemActs = trItem.ItemActivities;

            bool hasCorvrg = ((IProjectDoc)settings.EstData.Estimate).Get(trItem.KnownCoverageID, out ICoverageDoc trItemCorvrg);

            bool hasCorvrgRoofgFcts = settings.GeneralDataProvider.IsAvailable(AvailableEnum.RoofingFactorOptions);
            bool needActFctChk = (settings.EstData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28Su14ResetReprice) &&
                (settings.GeneralDataProvider.IsAvailable(AvailableEnum.FactorItems) ||
                    settings.GeneralDataProvider.IsAvailable(AvailableEnum.FactorOnlyReplaceItems) ||
                    settings.GeneralDataProvider.IsAvailable(AvailableEnum.FactorAllExceptRemoveItems)))
                 || hasCorvrgRoofgFcts;

            // The coverage factor is used only when the coverage exists and either roofing factor
            // options are unavailable or the item's ApplyFactor is set. For example, with roofing
            // options available and ApplyFactor false the result is 100.
            int applyFactor = (!hasCorvrgRoofgFcts || trItem.ApplyFactor) && hasCorvrg ? trItemCorvrg.Factor : 100;

            foreach (var trItemAct in trItemActs.Items)
            {
                int actFactor = applyFactor;
                // Per-activity lookups run when the defect-flag fix is active and any of the three
                // factor-item options is available, or whenever roofing factor options are
                // available.
                if (needActFctChk)
                {
                    // A factor found for this activity replaces applyFactor for this activity only.
                    int? factorChk = trItem.GetFactorForActivity(trItemAct.Act);
                    if (factorChk.HasValue)
                    {
                        actFactor = factorChk.Value;
                    }
                }

                ActivityInfo actInfo = Add(trItemAct.Act);
                ItemFillParams itemFillParams = new ItemFillParams(settings, trContainer, trItemAct, trItemAct.Act)
                {
                    Factor = actFactor,
                };

                actInfo.FillFromTransferItem(itemFillParams);
            }
        }

        // Calculates value from underlying ActTotals class filtering on given activity(s), if specified (null otherwise)
        public virtual double CalculateSum(ActBDCalcSumValues cValues)
        {
            if (cValues.act == null) // no specific activity, just accumululate across all
            {
                double total = 0;
                foreach (ActivityInfo actInfo in Values)
                {
                    total += actInfo.CalculateSum(cValues);
                }

                return total;
            }

            // This pattern only decides whether act is bracketed. The bracketed act string itself
            // becomes the pattern tested against each ActCode below.
            Regex actChkRx = new Regex("^\\[\\^?.+\\]$"); // supports user-specified acts to sum for using "[RIP,!FRM1]"
            if (actChkRx.IsMatch(cValues.act))
            {
                string actToChk = cValues.act;
                double total = 0;
                
                foreach (ActivityInfo actInfo in Values)
                {
                    if (Regex.IsMatch(actInfo.ActCode, actToChk))
                    {
                        total += actInfo.CalculateSum(cValues);
                    }
                }

                return total;
            }

            if (!TryGetValue(cValues.act, out ActivityInfo info))
            {
                return 0;
            }

            return info.CalculateSum(cValues);
        }

        /// <summary>
        /// Combines the per-activity ExtendedPriceData with its + operator and never returns null,
        /// giving an empty ExtendedPriceData when nothing was found.
        /// </summary>
        public ExtendedPriceData GetSummedEPD(ActBDCalcSumValues cValues)
        {
            ExtendedPriceData retVal = null;

            if (cValues.act == null) // no specific activity, just accumululate across all
            {
                foreach (ActivityInfo actInfo in Values)
                {
                    // The first non-null result is taken as the starting value. A null result
                    // leaves retVal null, so the next activity is tried as the start instead.
                    if (retVal == null)
                    {
                        retVal = actInfo.GetExtPriceData(cValues);
                    }
                    else
                    {
                        ExtendedPriceData fromActEPD = actInfo.GetExtPriceData(cValues);
                        if (fromActEPD != null)
                        {
                            retVal = retVal + fromActEPD;
                        }
                    }
                }
            }
            else // no wildcard support here
            {
                // Matches the code exactly; an activity that is not present gives empty data, as
                // in CalculateSum.
                if (TryGetValue(cValues.act, out ActivityInfo actInfo))
                {
                    retVal = actInfo.GetExtPriceData(cValues);
                }
            }

            return retVal ?? new ExtendedPriceData();
        }
    }

    public class ActivityInfo
    {
        private string _actCode;
        private RepairedByBreakdown _actTotals = new RepairedByBreakdown();

        /// <summary>
        /// The field initializer's RepairedByBreakdown is replaced inside Assign by one built from
        /// the peer's totals.
        /// </summary>
        public ActivityInfo(ActivityInfo peer)
        {
            Assign(peer);
        }

        public ActivityInfo(string actCode, RepairedByBreakdown totals)
        {
            _actCode = actCode;
            _actTotals = new RepairedByBreakdown(totals);
        }

        public ActivityInfo(string actCode)
        {
            _actCode = actCode;
        }

        /// <summary>
        /// Takes the peer's code and builds new totals from the peer's, so later Add or Subtract
        /// calls on this object work on a RepairedByBreakdown separate from the peer's field.
        /// </summary>
        public void Assign(ActivityInfo peer)
        {
            _actCode = peer._actCode;
            _actTotals = new RepairedByBreakdown(peer._actTotals);
        }

        /// <summary>
        /// Only the totals are combined; the activity code of this instance is kept, and the caller
        /// is expected to pair matching codes.
        /// </summary>
        public void Add(ActivityInfo peer)
        {
            _actTotals.Add(peer._actTotals);
        }

        public void Subtract(ActivityInfo peer)
        {
            _actTotals.Subtract(peer._actTotals);
        }

        public string ActCode => _actCode;
        public RepairedByBreakdown ActTotals => _actTotals;

        internal void FillFromTransferItem(ItemFillParams itemFillParams)
        {
            _actTotals.FillFromTransferItem(itemFillParams);
        }

        // Calculates value from underlying ActTotals class filtering options
        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            return _actTotals.CalculateSum(cValues);
        }

        // Calculates value from underlying ActTotals class filtering options
        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            return _actTotals.GetExtPriceData(cValues);
        }
    }
}
