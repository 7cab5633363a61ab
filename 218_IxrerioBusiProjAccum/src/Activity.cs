/*
 * Breaks project totals down by activity code and sums them on request. ActivityBreakdown is a
 * sorted list from activity code to ActivityInfo, and each ActivityInfo hands every calculation to
 * the one RepairedByBreakdown it holds. A single ActBDCalcSumValues instance carries the selection
 * (activity, value type, coverages and more) from ActivityBreakdown through every ActivityInfo
 * into its totals. When its act field is null, the breakdown's sum, price and labor-component
 * methods work over every activity; otherwise they touch only that one code.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Parameter bag of selectors for the sum, price and labor-component calculations; the same
    /// instance is handed to every ActivityInfo, and CalculateCoveragePercents changes two of its
    /// members for the length of its call.
    /// </summary>
    public class ActBDCalcSumValues
    {
        public ActBDCalcSumValues()
        {
        }

        public int taxNum = -1;
        /// <summary>
        /// Activity code to restrict a calculation to; null selects every activity in the
        /// breakdown.
        /// </summary>
        public string act;
        public RepairedByBreakdown.Type rbType;
        public PaidIfIncurredBreakdown.Type piiType;
        public ReplServicesBreakdown.Type replServType;
        public OPBreakdown.Type opType;
        public ValueType vType;
        public ExtPriceType epType;
        public object addonNum;
        public ExtPriceTaxType eptType;

        /// <summary> 
        /// This gets only allocated one time and reused many times
        /// One reason to do it this way is because may not have this information
        /// if not doing allocated calcs and another reason is so that when it gets
        /// passed around by reference (multiple time), it gets passed the same instructions.
        /// </summary>
        [CanBeNull]
        public CoverageAndSublimitCollection CoveragesAndSublimits { get; set; }

        /// <summary>
        /// This one saves us from going through and getting this list
        /// from coverages and sublimits multiple times.
        /// </summary>
        [CanBeNull]
        public System.Collections.Generic.IEnumerable<int> CoverageIDs
        {
            // Derived on each read from CoveragesAndSublimits, so it follows whatever collection
            // is set at that moment, and is null when none is set.
            get
            {
                if (null != CoveragesAndSublimits)
                {
                    return CoveragesAndSublimits.CoverageIDs;
                }
                return null;
            }
        }

        [CanBeNull]
        public System.Collections.Generic.IEnumerable<int> AddonsOnTaxTypeTaxNums { get; set; }

        public int labCompNum = -1;
        public bool roundPiecesInAcvCalculation = true; /* Default to doing things the old way. */
    }

    // ==
    public class ActivityBreakdown : SysSortedList<string, ActivityInfo>
    {
        public ActivityBreakdown()
            : base()
        {
        }

        /// <summary>
        /// Merges the peer into the empty list, so the new breakdown holds a new ActivityInfo for
        /// each of the peer's codes rather than the peer's own objects.
        /// </summary>
        public ActivityBreakdown(ActivityBreakdown peer)
            : this()
        {
            Add(peer);
        }

        public ActivityBreakdown(string actCode, RepairedByBreakdown repairedBy)
            : this()
        {
            Add(actCode, repairedBy);
        }

        // ============================================================== //

        public void Assign(ActivityBreakdown peer)
        {
            // Clears before merging, so the result holds only the peer's codes and not a sum with
            // the old contents.
            Clear();
            Add(peer);
        }

        /// <summary>
        /// Merges code by code: a code already present has the peer's totals added into its own
        /// ActivityInfo, and a new code gets a fresh ActivityInfo built from the peer's code and
        /// totals. With "+" here and "+" and "-" in the peer, "+" is summed and "-" becomes a new
        /// entry.
        /// </summary>
        public void Add(ActivityBreakdown peer)
        {
            int n = peer.Count;

            for (int ctr = 0; ctr < n; ++ctr)
            {
                string code = peer.Keys[ctr];
                ActivityInfo actInfo = peer.Values[ctr];

                ActivityInfo myActInfo;
                if (TryGetValue(code, out myActInfo))
                {
                    myActInfo.Add(actInfo);
                }   /* end - peer's actCode exists locally */
                else
                {
                    this.Add(actInfo.ActCode, actInfo.ActTotals);
                }   /* end - peer's actCode doesn't exist locally */
            }   /* end - foreach actInfo in actTotals */
        }

        public void Add(string actCode, RepairedByBreakdown repairedBy)
        {
            var actInfo = new ActivityInfo(actCode, repairedBy);
            this.Add(actInfo, actCode);
        }

        /// <summary>
        /// When the code is absent, the returned object is the one now stored in the list, ready to
        /// be filled or subtracted from.
        /// </summary>
        public ActivityInfo Add(string actCode)
        {
            var actInfo = new ActivityInfo(actCode);
            this.Add(actInfo, actCode);
            return actInfo;
        }

        /// <summary>
        /// Stores peerInfo itself under a new code, so callers pass objects they have just created;
        /// for an existing code its totals are added into the stored entry and peerInfo is not
        /// kept.
        /// </summary>
        private void Add(ActivityInfo peerInfo, string actCode)
        {
            ActivityInfo info;
            if (TryGetValue(actCode, out info))
            {
                info.Add(peerInfo);
            }
            else    /* Add code to query */
            {
                this[actCode] = peerInfo;
            }
        }

        /// <summary>
        /// A code missing here is first added with empty totals, so the peer's amount is still
        /// subtracted rather than skipped.
        /// </summary>
        public void Subtract(ActivityBreakdown peer)
        {
            int n = peer.Count;

            for (int ctr = 0; ctr < n; ++ctr)
            {
                string code = peer.Keys[ctr];

                ActivityInfo myActInfo;
                if (!TryGetValue(code, out myActInfo))
                {
                    myActInfo = Add(code);
                }

                var actInfo = peer.Values[ctr];
                myActInfo.Subtract(actInfo);
            }   /* end - foreach actInfo in actTotals */
        }

        // ============================================================== //

        public void FillFromTransferItem(Settings settings, TransferItemDoc trItem)
        {
            // Rebuilds the list from scratch: one entry per activity of the transfer item, each
            // filled from that activity's document through an ItemFillParams.
            this.Clear();
            var tractDoc = trItem.ItemActivities;

            TransferItemActivityDoc tract_i;
            // GetFirst and GetNext walk the item's activity documents; with none, the list stays
            // empty.
            if (tractDoc.GetFirst(out tract_i))
            {
                do
                {
                    ActivityInfo actInfo = this.Add(tract_i.Act);
                    var itemFillParams = new ItemFillParams(settings, trItem, tract_i, tract_i.Act);
                    actInfo.FillFromTransferItem(itemFillParams);
                } while (tractDoc.GetNext(ref tract_i));
            }
        }

        // ============================================================== //

        /// <summary>
        /// Note: Not guaranteeing the cValues will be in its original state.
        /// It _could_ be altered. In fact it is altered when doing BPs in primary
        /// document calcs... so actually _could_ be flagged as primary calc,
        /// but with null percentages. Fixed.
        /// </summary>
        public virtual double CalculateSum(ActBDCalcSumValues cValues)
        {
            // A null act sums every activity's value; a named act that is not in the list yields 0
            // rather than an error.
            if (cValues.act == null)
            {
                // Add all ActInfo values, regardless of Activity
                double val = 0d;
                foreach (ActivityInfo actInfo in this.Values)
                {
                    val += actInfo.CalculateSum(cValues);
                }
                return val;
            }

            // Restrict to only the value for cValues.act
            {
                ActivityInfo actInfo;
                if (!this.TryGetValue(cValues.act, out actInfo))
                {
                    return 0d;
                }

                return actInfo.CalculateSum(cValues);
            }
        }

        [NotNull]
        public ExtendedPriceData GetSummedEPD([NotNull] ActBDCalcSumValues cValues)
        {
            // Starts null so the first non-null result seeds the total and later ones are added
            // with the + operator, skipping null results. An empty list or all-null results still
            // return a new ExtendedPriceData, so callers never get null.
            ExtendedPriceData epd = null;
            if (cValues.act == null)
            {
                // Add all the epd values together
                foreach (ActivityInfo actInfo in this.Values)
                {
                    if (epd == null)
                    {
                        epd = actInfo.GetExtPriceData(cValues);
                    }
                    else
                    {
                        var epd2 = actInfo.GetExtPriceData(cValues);
                        if (epd2 != null)
                        {
                            epd += epd2;
                        }
                    }
                }
            }
            else
            {
                // this indexer gets initialized to have empty actions.
                epd = this[cValues.act].GetExtPriceData(cValues);
            }
            return epd ?? new ExtendedPriceData();
        }

        public double CalculateCoveragePercent(
            [NotNull] ActBDCalcSumValues cValues,
            [NotNull] EstData estData)
        {
            // The total is taken over cValues.CoverageIDs after the finally block in
            // CalculateCoveragePercents has restored the caller's coverage collection, so the
            // caller's coverages choose which percentages count.
            var covBDp = CalculateCoveragePercents(cValues, estData);
            return covBDp.GetTotal(cValues.CoverageIDs);
        }

        public BreakdownByIdDoubleVal CalculateCoveragePercents(
            [NotNull] ActBDCalcSumValues cValues,
            [NotNull] EstData estData)
        {
            // Backups.
            var tmpCAS = cValues.CoveragesAndSublimits;
            // Both members are saved here and restored in finally, so the caller's instance comes
            // back unchanged even if a calculation throws.
            var tmpVT = cValues.vType;

            try
            {
                // Override the value we're controlling.
                cValues.CoveragesAndSublimits = null;
                // With no coverage collection and Qty as value type, the sums are quantities
                // across all coverages.
                cValues.vType = ValueType.Qty;
                double totalSum = this.CalculateSum(cValues);
                var covBDp = new BreakdownByIdDoubleVal();

                // A zero total would divide by zero below, so an empty breakdown is returned
                // instead.
                if (SysMath.IsZero(totalSum))
                {
                    return covBDp;
                }

                var covs = estData.GetCoverageIDsAndTypes();
                for (int ctr = 0; ctr < covs.Count; ++ctr)
                {
                    int covID = covs.Keys[ctr];
                    double covApplSum = this.CalculateSum(cValues);
                    // Each entry is a share of the total as a percentage: a sum of 10 against a
                    // total of 40 stores 25.
                    covBDp.Set(covID, covApplSum/totalSum*100.0d);
                }

                // Once every entry is set, the breakdown is asked to adjust its entries to a total
                // of 100.
                covBDp.AdjustTotal(100.0d);
                return covBDp;
            }
            finally
            {
                // Restore backups.
                cValues.CoveragesAndSublimits = tmpCAS;
                cValues.vType = tmpVT;
            }
        }

        public void AccumLabCompList(
            [NotNull] ActBDCalcSumValues cValues, 
            [NotNull] LaborComponentList labCompList)
        {
            ActivityInfo actInfo;
            // A null act accumulates labor components from every activity; a named act that is not
            // present adds nothing.
            if (cValues.act == null)
            {
                // add labor component values, regardless of Activity
                foreach (ActivityInfo ai in this.Values)
                {
                    ai.AccumLabCompList(cValues, labCompList);
                }
            }
            else if (TryGetValue(cValues.act, out actInfo))
            {
                // accumulate labor component values, restricted to the value for cValues.act...
                actInfo.AccumLabCompList(cValues, labCompList);
            }
        }
    } // ==

    // ==
    public class ActivityInfo
    {
        /// <summary>
        /// Each ActivityInfo pairs one activity code with one RepairedByBreakdown; sums, prices and
        /// labor components are all taken from these totals.
        /// </summary>
        private string _actCode;
        /// <summary>
        /// Initialized here so the code-only constructor starts with empty totals rather than null.
        /// </summary>
        private RepairedByBreakdown _actTotals = new RepairedByBreakdown();

        /// <summary>
        /// Assign gives the copy its own RepairedByBreakdown built from the peer's.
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

        public void Assign(ActivityInfo peer)
        {
            _actCode = peer._actCode;
            _actTotals = new RepairedByBreakdown(peer._actTotals);
        }

        /// <summary>
        /// Only the totals are combined and the code is left as is, so callers match codes first,
        /// as ActivityBreakdown does.
        /// </summary>
        public void Add(ActivityInfo peer)
        {
            _actTotals.Add(peer._actTotals);
        }

        public void Subtract(ActivityInfo peer)
        {
            _actTotals.Subtract(peer._actTotals);
        }

        public string ActCode
        {
            get { return _actCode; }
            set { _actCode = value; }
        }

        /// <summary>
        /// Returns the held object, so changes made through it change this entry's totals.
        /// </summary>
        public RepairedByBreakdown ActTotals
        {
            get { return _actTotals; }
        }

        // ============================================================== //

        internal void FillFromTransferItem([NotNull] ItemFillParams itemFillParams)
        {
            _actTotals.FillFromTransferItem(itemFillParams);
        }

        // ============================================================== //

        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            return _actTotals.CalculateSum(cValues);
        }

        [CanBeNull]
        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            return _actTotals.GetExtPriceData(cValues);
        }

        // ============================================================== //

        public void AccumLabCompList(
            [NotNull] ActBDCalcSumValues cValues,
            [NotNull] LaborComponentList labCompList)
        {
            _actTotals.AccumLabCompList(cValues, labCompList);
        }

        // ============================================================== //

    } // ==
}
