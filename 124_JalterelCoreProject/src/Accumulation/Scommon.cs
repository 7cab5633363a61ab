/*
 * Accumulates estimate totals into side structures: replacement-services totals split by whether
 * they are paid if incurred, per-fee base amounts, quantities and extended amounts by coverage,
 * labor-item and tagged-date counts by coverage, and activity totals grouped by phase code.
 * PermitAndFeeList holds one PermitOrFeeInfo per fee. Transfer items feed it through AddToBase and
 * components feed it through SetComponentValues. Extended amounts are written through the info
 * setters, and GetTotalActivityBD and CoverageAdditionalChargesCount then read them.
 * CoverageAdditionalChargesCount caches its counts on its first call, so changes made after that
 * call are not reflected.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Holds two optional ReplServicesBreakdown halves, one per paid-if-incurred flag. A null half
    /// means nothing was accumulated on that side, and every query below skips null halves instead
    /// of treating them as zero objects.
    /// </summary>
    public class PaidIfIncurredBreakdown
    {
        /// <summary>
        /// Filter used by the queries: All includes both halves, Yes only PaidIfIncurred, No only
        /// NotPaidIfIncurred.
        /// </summary>
        public enum Type { All, Yes, No }

        public PaidIfIncurredBreakdown() { }

        public PaidIfIncurredBreakdown(PaidIfIncurredBreakdown peer)
        {
            Assign(peer);
        }

        /// <summary>
        /// Builds new ReplServicesBreakdown objects from the peer's halves rather than sharing
        /// them. A null half in the peer replaces this half with null, discarding what was here.
        /// The peer itself must not be null.
        /// </summary>
        public void Assign(PaidIfIncurredBreakdown peer)
        {
            PaidIfIncurred       = peer.PaidIfIncurred       != null ? new ReplServicesBreakdown(peer.PaidIfIncurred)       : null;
            NotPaidIfIncurred    = peer.NotPaidIfIncurred    != null ? new ReplServicesBreakdown(peer.NotPaidIfIncurred)    : null;
        }

        /// <summary>
        /// A null half in the peer leaves this half unchanged. A missing half here is created as a
        /// new copy of the peer's, so later additions to this object do not alter the peer.
        /// </summary>
        public void Add(PaidIfIncurredBreakdown peer)
        {
            if (peer.PaidIfIncurred != null)
            {
                if (this.PaidIfIncurred == null)
                {
                    this.PaidIfIncurred = new ReplServicesBreakdown(peer.PaidIfIncurred);
                }
                else
                {
                    this.PaidIfIncurred.Add(peer.PaidIfIncurred);
                }
            }

            if (peer.NotPaidIfIncurred != null)
            {
                if (this.NotPaidIfIncurred == null)
                {
                    this.NotPaidIfIncurred = new ReplServicesBreakdown(peer.NotPaidIfIncurred);
                }
                else
                {
                    this.NotPaidIfIncurred.Add(peer.NotPaidIfIncurred);
                }
            }
        }

        /// <summary>
        /// A missing half here is first created empty, so the peer's half is still taken away from
        /// an empty starting breakdown rather than being skipped.
        /// </summary>
        public void Subtract(PaidIfIncurredBreakdown peer)
        {
            if (peer.PaidIfIncurred != null)
            {
                if (this.PaidIfIncurred == null)
                {
                    this.PaidIfIncurred = new ReplServicesBreakdown();
                }

                this.PaidIfIncurred.Subtract(peer.PaidIfIncurred);
            }

            if (peer.NotPaidIfIncurred != null)
            {
                if (this.NotPaidIfIncurred == null)
                {
                    this.NotPaidIfIncurred = new ReplServicesBreakdown();
                }

                this.NotPaidIfIncurred.Subtract(peer.NotPaidIfIncurred);
            }
        }

        public ReplServicesBreakdown PaidIfIncurred { get; private set; }

        public ReplServicesBreakdown NotPaidIfIncurred { get; private set; }

        /// <summary>
        /// Resets both halves and fills exactly one, chosen by the transfer item's PaidIfIncurred
        /// flag, so after the call one half is non-null and the other is null.
        /// </summary>
        internal void FillFromTransferItem(ItemFillParams itemFillParams)
        {
            this.PaidIfIncurred = null;
            this.NotPaidIfIncurred = null;

            if (itemFillParams._trItem.PaidIfIncurred)
            {
                this.PaidIfIncurred = new ReplServicesBreakdown();
                this.PaidIfIncurred.FillFromTransferItem(itemFillParams);
            }
            else
            {
                this.NotPaidIfIncurred = new ReplServicesBreakdown();
                this.NotPaidIfIncurred.FillFromTransferItem(itemFillParams);
            }
        }

        /// <summary>
        /// Builds a fresh list and appends the list of each selected, non-null half. The other
        /// filter types are passed through unchanged to each half, so with Type.All and both halves
        /// present the result receives two Add calls.
        /// </summary>
        public LaborComponentList GetLabCompList(
                        Settings settings,
                        Type doPaidIfIncurredType,
                        ReplServicesBreakdown.Type replServType,
                        ApplyFactorBreakdown.Type applyFactorType,
                        OPBreakdown.Type doOPType,
                        int doCov)
        {
            LaborComponentList retVal = new LaborComponentList();

            if ((doPaidIfIncurredType == Type.All) || (doPaidIfIncurredType == Type.Yes))
            {
                if (this.PaidIfIncurred != null)
                {
                    retVal.Add(this.PaidIfIncurred.GetLabCompList(settings, replServType, applyFactorType, doOPType, doCov));
                }
            }

            if ((doPaidIfIncurredType == Type.All) || (doPaidIfIncurredType == Type.No))
            {
                if (this.NotPaidIfIncurred != null)
                {
                    retVal.Add(this.NotPaidIfIncurred.GetLabCompList(settings, replServType, applyFactorType, doOPType, doCov));
                }
            }

            return retVal;
        }

        /// <summary>
        /// Example: with PaidIfIncurred summing to 120 and NotPaidIfIncurred to 80, piiType Yes
        /// returns 120, No returns 80 and All returns 200. The result is 0.0 when no selected half
        /// exists.
        /// </summary>
        public double CalculateSum(ActBDCalcSumValues cValues)
        {
            // Set default return value that will be returned if nothing is accumulated
            double retVal = 0.0;

            // Continue with the calculatioon after we make sure that the
            // correct "Paid If Incurred" type is passed
            if ((cValues.piiType == Type.All) || (cValues.piiType == Type.Yes))
            {
                if (this.PaidIfIncurred != null)
                {
                    retVal += this.PaidIfIncurred.CalculateSum(cValues);
                }
            }

            if ((cValues.piiType == Type.All) || (cValues.piiType == Type.No))
            {
                if (this.NotPaidIfIncurred != null)
                {
                    retVal += this.NotPaidIfIncurred.CalculateSum(cValues);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns null when no selected half exists or when each selected half yields null.
        /// Otherwise it combines the halves with the + operator, and it skips a null second result
        /// rather than adding it.
        /// </summary>
        public ExtendedPriceData GetExtPriceData(ActBDCalcSumValues cValues)
        {
            ExtendedPriceData retVal = null;

            // Continue with the calculation after we make sure that the
            // correct "Paid If Incurred" type is passed
            if ((cValues.piiType == Type.All) || (cValues.piiType == Type.Yes))
            {
                if (this.PaidIfIncurred != null)
                {
                    retVal = this.PaidIfIncurred.GetExtPriceData(cValues);
                }
            }

            if ((cValues.piiType == Type.All) || (cValues.piiType == Type.No))
            {
                if (this.NotPaidIfIncurred != null)
                {
                    if (retVal == null)
                    {
                        retVal = this.NotPaidIfIncurred.GetExtPriceData(cValues);
                    }
                    else
                    {
                        ExtendedPriceData temp = this.NotPaidIfIncurred.GetExtPriceData(cValues);
                        if (temp != null)
                        {
                            retVal += temp;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Appends into the caller's list instead of returning a new one, so repeated calls keep
        /// adding to the same list.
        /// </summary>
        public void AccumLabCompList(ActBDCalcSumValues cValues, LaborComponentList labCompList)
        {
            if ((cValues.piiType == Type.All) || (cValues.piiType == Type.Yes))
            {
                if (this.PaidIfIncurred != null)
                {
                    this.PaidIfIncurred.AccumLabCompList(cValues, labCompList);
                }
            }

            if ((cValues.piiType == Type.All) || (cValues.piiType == Type.No))
            {
                if (this.NotPaidIfIncurred != null)
                {
                    this.NotPaidIfIncurred.AccumLabCompList(cValues, labCompList);
                }
            }
        }
    }

    /// <summary>
    /// Keyed by fee ID. Price-list fees are stored at fee.ID + 1000, so price-list fee 5 is kept at
    /// 1005 while a permit or fee with ID 5 gets its own entry at 5.
    /// </summary>
    public class PermitAndFeeList : Core.Collections.SysSortedList<int, PermitOrFeeInfo>
    {
        /// <summary>
        /// Built on the first call of the permit-and-fee AddToBase, from the fees passed in that
        /// call. It maps each percent-of-items fee ID to its trimmed item list, and later calls
        /// reuse it whatever fees they pass.
        /// </summary>
        private Dictionary<int, string>   _cachedIDsWithItemLists;
        /// <summary>
        /// Set only when the defect fix for apportioning across coverages is not in use. When set,
        /// every accumulation goes to this one coverage instead of the caller's covID.
        /// </summary>
        private readonly int?             _oldStyleCovID;
        /// <summary>
        /// Built lazily by CoverageAdditionalChargesCount: coverage ID to the number of
        /// non-price-list entries with a nonzero extended amount there.
        /// </summary>
        private Dictionary<int, int>      _covAddlChargesCount;
        /// <summary>
        /// Category passed to IsTaxInList when matching an item against a fee's item list.
        /// </summary>
        private string                    _catForRemove;

        public PermitAndFeeList(IProjectDoc projDoc)
        {
            if (!projDoc.UseFixedCodeForDefect(DefectFlags.ApportionAdditionalChargeAcrossCoverages))
            {
                _oldStyleCovID = projDoc.OLD_GetCoverageForPermitsOrFees();
            }
            _catForRemove = projDoc.EmbeddedPL.CategoryForRemove;
        }

        public bool IsOldStyleCalculation
        {
            get { return _oldStyleCovID != null; }
        }

        public int OldStyleCalculationCovID
        {
            // Returns 0 when the list is not in old-style mode, so check IsOldStyleCalculation
            // first.
            get { return _oldStyleCovID ?? 0; }
        }

        /// <summary>
        /// For each cached percent-of-items fee, adds the item's RCV subtotal to that fee's base
        /// for the accumulating coverage. This happens when the fee's item list is empty, which
        /// makes the fee apply to every item, or when IsTaxInList matches the item's category,
        /// selection and activity. Entries are created on first match.
        /// </summary>
        public void AddToBase(
            ProjDoc.IPermitsFeesDoc fees,
            string cat,
            string sel,
            string act,
            int covID,
            ActivityBreakdown itemActBD)
        {
            if (_cachedIDsWithItemLists == null)
            {
                _cachedIDsWithItemLists = new Dictionary<int, string>();
                foreach (IPermitFeeDoc item in fees.Items)
                {
                    if (item.CalculationType == PermitFeeCalcType.PercentOfItems)
                    {
                        _cachedIDsWithItemLists.Add(item.ID, item.ItemList.Trim());
                    }
                }
            }

            // Example: with an old-style coverage of 3 and a caller covID of 7, the amount goes to
            // coverage 3. Without old-style mode it goes to coverage 7.
            int accumCovID = _oldStyleCovID ?? covID;

            foreach (KeyValuePair<int, string> kvp in _cachedIDsWithItemLists)
            {
                string itemList = kvp.Value;
                if ((itemList.Length == 0) || ExceptionsDocExtensions.IsTaxInList(itemList, cat, sel, act, _catForRemove))
                {
                    PermitOrFeeInfo info;
                    if (!this.TryGetValue(kvp.Key, out info))
                    {
                        info = new PermitOrFeeInfo(false);
                        this.Add(kvp.Key, info);
                    }
                    info.AddItemToBaseAmount(itemActBD, accumCovID);
                }
            }
        }

        /// <summary>
        /// Feeds price-list fees from a transfer item: each item-type fee whose tag is carried by
        /// an activity of the item adds to that fee's entry. Fees of other calculation types are
        /// ignored here.
        /// </summary>
        public void AddToBase(
            IPLFeesDoc fees,
            ITransferItemDoc trItem,
            int covID,
            ActivityBreakdown itemActBD)
        {
            if (fees.Items.Count == 0)
            {
                return;
            }

            int accumCovID = _oldStyleCovID ?? covID;

            foreach (IPLFeeDoc fee in fees.Items)
            {
                // The inner loop runs once per item activity, so an item with two activities
                // carrying the same tag adds its quantity twice for a quantity fee, and adds its
                // base once per matching activity for a percent fee.
                foreach (ITransferItemActivityDoc trItemAct in trItem.ItemActivities.Items)
                {
                    if (   (fee.CalculationType == PLFeeCalcType.PercentOfItems) || (fee.CalculationType == PLFeeCalcType.QtyOfItems)
                        || (fee.CalculationType == PLFeeCalcType.QtyOfItemsFactor))
                    {
                        if (trItemAct.HasTag(fee.TagName))
                        {
                            PermitOrFeeInfo info;
                            // Entries are created on first match and flagged as price-list fees,
                            // which keeps them out of CoverageAdditionalChargesCount.
                            if (!this.TryGetValue(fee.ID + 1000, out info))
                            {
                                info = new PermitOrFeeInfo(isPriceListFee: true);
                                this.Add(fee.ID + 1000, info);
                            }

                            // Percent fees accumulate the activity's subtotal as a base; quantity
                            // fees accumulate the item quantity instead.
                            if (fee.CalculationType == PLFeeCalcType.PercentOfItems)
                            {
                                info.AddItemActToBaseAmount(itemActBD, trItemAct.Act, accumCovID);
                            }
                            else
                            {
                                info.AddToQuantity(trItem.Qty, accumCovID);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Feeds price-list fees from a component whose document carries the fee's tag. Percent
        /// fees add the component's extended amount to the base, and quantity fees add the
        /// component's quantity.
        /// </summary>
        public void SetComponentValues(IPLFeesDoc fees, ComponentInfo cmp, IComponentDoc cmpDoc, int covID)
        {
            if (fees.Items.Count == 0)
            {
                return;
            }

            int accumCovID = _oldStyleCovID ?? covID;

            foreach (IPLFeeDoc fee in fees.Items)
            {
                // Only the component (Cmps) fee types are fed from components here; the item
                // (Items) types come from transfer items.
                if (   (fee.CalculationType == PLFeeCalcType.PercentOfCmps)
                    || (fee.CalculationType == PLFeeCalcType.QtyOfCmps)
                    || (fee.CalculationType == PLFeeCalcType.QtyOfCmpsFactor))
                {
                    if (cmpDoc.HasPLFeeTag(fee.TagName))
                    {
                        PermitOrFeeInfo info;
                        if (!this.TryGetValue(fee.ID + 1000, out info))
                        {
                            info = new PermitOrFeeInfo(isPriceListFee: true);
                            this.Add(fee.ID + 1000, info);
                        }

                        if (fee.CalculationType == PLFeeCalcType.PercentOfCmps)
                        {
                            // The component is read at accumCovID too, so in old-style mode its
                            // amount is taken at the old-style coverage rather than at covID.
                            info.AddRawToBaseAmountByCoverage(accumCovID, cmp.GetExtendedAmount(accumCovID, true, true, true));
                        }
                        else
                        {
                            info.AddToQuantity(cmp.GetQty(accumCovID, true, true, true), accumCovID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums the extended-amount breakdown of every entry, permits, fees and price-list fees
        /// alike. An empty list gives an empty breakdown.
        /// </summary>
        public ActivityBreakdown GetTotalActivityBD()
        {
            ActivityBreakdown retVal = new ActivityBreakdown();

            foreach (var info in this.Values)
            {
                retVal.Add(info.ExtendedAmountBD);
            }

            return retVal;
        }

        /// <summary>
        /// Example: a permit with amounts on coverages 1 and 2 and a fee with an amount on coverage
        /// 2 give counts of 1 for coverage 1 and 2 for coverage 2. A coverage with no entries
        /// returns 0.
        /// </summary>
        public int CoverageAdditionalChargesCount(int covID)
        {
            if (_covAddlChargesCount == null)
            {
                _covAddlChargesCount = new Dictionary<int, int>();

                foreach (var info in this.Values)
                {
                    if (!info.IsPriceListFee)
                    {
                        List<int> covIDsWithValue = info.GetCoverageIDsWithValue();

                        foreach (int chargeCovID in covIDsWithValue)
                        {
                            if (!_covAddlChargesCount.ContainsKey(chargeCovID))
                            {
                                _covAddlChargesCount.Add(chargeCovID, 1);
                            }
                            else
                            {
                                _covAddlChargesCount[chargeCovID]++;
                            }
                        }
                    }
                }
            }

            if (!_covAddlChargesCount.ContainsKey(covID))
            {
                return 0;
            }
            else
            {
                return _covAddlChargesCount[covID];
            }
        }
    }

    /// <summary>
    /// Per-fee figures by coverage: the base the fee is computed from, the quantity, and the
    /// extended amount, plus an activity breakdown of the extended amount. Base and quantity are
    /// accumulated by PermitAndFeeList, while the extended values are written through the setters.
    /// </summary>
    public class PermitOrFeeInfo
    {
        private ActivityBreakdown _amountBD = new ActivityBreakdown();

        private Core.Collections.BreakdownByIdDoubleVal _amountByCov;

        private Core.Collections.BreakdownByIdDoubleVal _baseByCov;

        private Core.Collections.BreakdownByIdDoubleVal _qty;

        /// <summary>
        /// Marks entries created for price-list fees. Only the other entries are counted by
        /// CoverageAdditionalChargesCount.
        /// </summary>
        public bool IsPriceListFee { get; private set; }

        public PermitOrFeeInfo(bool isPriceListFee)
        {
            _amountByCov = new Core.Collections.BreakdownByIdDoubleVal();
            _baseByCov   = new Core.Collections.BreakdownByIdDoubleVal();
            _qty         = new Core.Collections.BreakdownByIdDoubleVal();
            IsPriceListFee = isPriceListFee;
        }

        public PermitOrFeeInfo(PermitOrFeeInfo peer)
        {
            Assign(peer);
        }

        /// <summary>
        /// Copies each breakdown into a new object, so the copy and the peer change independently
        /// afterward.
        /// </summary>
        public void Assign(PermitOrFeeInfo peer)
        {
            IsPriceListFee = peer.IsPriceListFee;
            _amountBD  = new ActivityBreakdown(peer._amountBD);
            _amountByCov = new Core.Collections.BreakdownByIdDoubleVal(peer._amountByCov);
            _baseByCov   = new Core.Collections.BreakdownByIdDoubleVal(peer._baseByCov);
            _qty         = new Core.Collections.BreakdownByIdDoubleVal(peer._qty);
        }

        public double GetBaseAmountByCoverage(int covID)
        {
            return _baseByCov.GetAmountByID(covID);
        }

        public void SetBaseAmountByCoverage(int covID, double baseAmount)
        {
            _baseByCov.Set(covID, baseAmount);
        }

        public void AddRawToBaseAmountByCoverage(int covID, double baseAmount)
        {
            _baseByCov.Add(covID, baseAmount);
        }

        public void AddItemToBaseAmount(ActivityBreakdown itemActBD, int covID)
        {
            AddItemActToBaseAmount(itemActBD, null, covID);
        }

        /// <summary>
        /// Sums the item's RCV subtotal restricted to the given activity and to this one coverage,
        /// then adds that sum to the existing base for the coverage. AddItemToBaseAmount passes a
        /// null activity.
        /// </summary>
        public void AddItemActToBaseAmount(ActivityBreakdown itemActBD, string activity, int covID)
        {
            ActBDCalcSumValues cValues = new ActBDCalcSumValues()
                                        {
                                            act                  = activity,
                                            vType                = ValueType.RCV,
                                            epType               = ExtPriceType.Subtotal,
                                            CoveragesAndSublimits = new Core.Collections.CoverageAndSublimitCollection(1) { { covID, null } }
                                        };

            double covBase = GetBaseAmountByCoverage(covID);
            SetBaseAmountByCoverage(covID, covBase + itemActBD.CalculateSum(cValues));
        }

        /// <summary>
        /// Total base over all coverages.
        /// </summary>
        public double BaseAmount
        {
            get { return _baseByCov.GetTotal(); }
        }

        public double GetExtendedAmountByCoverage(int covID)
        {
            return _amountByCov.GetAmountByID(covID);
        }

        public void SetExtendedAmountByCoverage(int covID, double extAmount)
        {
            _amountByCov.Set(covID, extAmount);
        }

        public double ExtendedAmount
        {
            get { return _amountByCov.GetTotal(); }
        }

        /// <summary>
        /// The setter copies into the existing breakdown through Assign, so this entry keeps its
        /// own instance and does not share the caller's object.
        /// </summary>
        public ActivityBreakdown ExtendedAmountBD
        {
            get { return _amountBD; }
            set { _amountBD.Assign(value); }
        }

        public double GetQtyByCoverage(int covID)
        {
            return _qty.GetAmountByID(covID);
        }

        public void SetQtyByCoverage(int covID, double qty)
        {
            _qty.Set(covID, qty);
        }

        public void AddToQuantity(double qty, int covID)
        {
            _qty.Add(covID, qty);
        }

        /// <summary>
        /// Lists the coverage IDs whose extended amount is not zero by SysMath.IsZero, in the
        /// breakdown's index order. Coverages with zero amounts are left out.
        /// </summary>
        public List<int> GetCoverageIDsWithValue()
        {
            List<int> retVal = new List<int>();
            for (int i = 0, n = _amountByCov.Count; i < n; i++)
            {
                if (!SysMath.IsZero(_amountByCov.GetNthAmount(i)))
                {
                    retVal.Add(_amountByCov.GetNthID(i));
                }
            }

            return retVal;
        }
    }

    /// <summary>
    /// Per coverage, counts items that carry labor and records the distinct dates seen for each tag
    /// name and tag value. These feed the person-day counts returned by GetPersonDaysByCov.
    /// </summary>
    public class PersonDays
    {
        /// <summary>
        /// Nested maps: coverage, then tag name, then tag value, then the distinct dates on which
        /// that value appeared.
        /// </summary>
        private readonly Core.Collections.SysSortedList<int, Dictionary<string, Dictionary<object, List<System.DateTime>>>> _tagInfoByCov;

        /// <summary>
        /// Number of items with a positive labor amount, per coverage.
        /// </summary>
        private readonly Core.Collections.SysSortedList<int, int> _numLabItemsByCov;

        public PersonDays()
        {
            _tagInfoByCov    = new Core.Collections.SysSortedList<int, Dictionary<string, Dictionary<object, List<DateTime>>>>();
            _numLabItemsByCov = new Core.Collections.SysSortedList<int, int>();
        }

        /// <summary>
        /// Only items whose RCV labor sum for the coverage is greater than zero are counted. Items
        /// with zero or negative labor are ignored entirely, tags included.
        /// </summary>
        public void AddItem(ActivityBreakdown itemActBD, int covID, Core.Collections.IReadOnlyList<Tag> itemTags)
        {
            ActBDCalcSumValues cValues = new ActBDCalcSumValues()
            {
                act                  = null,
                vType                = ValueType.RCV,
                epType               = ExtPriceType.Labor,
                CoveragesAndSublimits = new Core.Collections.CoverageAndSublimitCollection(1) { { covID, null } }
            };

            if (SysMath.CompareDoubles(itemActBD.CalculateSum(cValues), 0) > 0)
            {
                int personDays;
                if (_numLabItemsByCov.TryGetValue(covID, out personDays))
                {
                    // The prefix increment makes the stored count the incremented one.
                    _numLabItemsByCov[covID] = ++personDays;
                }
                else
                {
                    _numLabItemsByCov.Add(covID, 1);
                }

                DateTime dateTag;
                // Items without a date tag use default(DateTime), so all undated items share one
                // date and count once per tag value.
                if (!itemTags.GetDateTagValue(out dateTag))
                {
                    dateTag = new DateTime();
                }

                foreach (Tag tag in itemTags)
                {
                    AddTag(dateTag, tag, covID);
                }
            }
        }

        /// <summary>
        /// An empty or null tagName returns the labor-item count for the coverage. Otherwise it
        /// returns the sum, over all values of that tag, of their distinct dates. Example: tag
        /// values A on dates d1 and d2 and B on d1 give 3. An unknown coverage or tag returns 0.
        /// </summary>
        public int GetPersonDaysByCov(string tagName, int covID)
        {
            Dictionary<string, Dictionary<object, List<DateTime>>> l2Dict;
            Dictionary<object, List<DateTime>>                     l3Dict;

            int retVal;

            if (string.IsNullOrEmpty(tagName))
            {
                if (!_numLabItemsByCov.TryGetValue(covID, out retVal))
                {
                    return 0;
                }
            }
            else if (_tagInfoByCov.TryGetValue(covID, out l2Dict))
            {
                if (!l2Dict.TryGetValue(tagName, out l3Dict))
                {
                    return 0;
                }

                retVal = 0;
                foreach (List<System.DateTime> dateArray in l3Dict.Values)
                {
                    retVal += dateArray.Count;
                }
            }
            else
            {
                return 0;
            }

            return retVal;
        }

        /// <summary>
        /// Tags with an empty name are skipped. The values returned by GetValue are used as
        /// dictionary keys, so their equality decides which tag values are grouped together.
        /// </summary>
        private void AddTag(DateTime dateTagValue, Tag tag, int covID)
        {
            string tagName = tag.Name;
            if (!string.IsNullOrEmpty(tagName))
            {
                object tagValue = tag.GetValue();

                Dictionary<string, Dictionary<object, List<DateTime>>> l2Dict;
                if (!_tagInfoByCov.TryGetValue(covID, out l2Dict))
                {
                    l2Dict = new Dictionary<string, Dictionary<object, List<DateTime>>>();
                    _tagInfoByCov.Add(covID, l2Dict);
                }

                Dictionary<object, List<DateTime>> l3Dict;
                if (!l2Dict.TryGetValue(tagName, out l3Dict))
                {
                    List<DateTime> date = new List<DateTime>() { dateTagValue };

                    l3Dict = new Dictionary<object, List<DateTime>> { { tagValue, date } };
                    l2Dict.Add(tagName, l3Dict);
                    // The new list already holds the date, so there is nothing left to add.
                    return;
                }

                List<DateTime> dateList;
                if (!l3Dict.TryGetValue(tagValue, out dateList))
                {
                    List<DateTime> date = new List<DateTime>() { dateTagValue };
                    l3Dict.Add(tagValue, date);
                    return;
                }

                // Dates are kept distinct per tag value, so the same value on the same date counts
                // once.
                if (!dateList.Contains(dateTagValue))
                {
                    dateList.Add(dateTagValue);
                }
            }
        }
    }

    /// <summary>
    /// A phase code with the activity totals accumulated for that phase.
    /// </summary>
    public class PhaseInfo
    {
        #region Private vars

        private int _phaseCode;
        private ActivityBreakdown _phaseTotals = new ActivityBreakdown();

        #endregion

        #region Constructors

        public PhaseInfo(PhaseInfo peer)
        {
            Assign(peer);
        }

        public PhaseInfo(int phaseCode, ActivityBreakdown itemTotals)
        {
            _phaseCode = phaseCode;
            // Copies the given totals, so later changes to itemTotals do not reach this phase.
            _phaseTotals = new ActivityBreakdown(itemTotals);
        }

        public PhaseInfo(int phaseCode, string actCode, RepairedByBreakdown totals)
        {
            _phaseCode = phaseCode;
            _phaseTotals = new ActivityBreakdown(actCode, totals);
        }

        #endregion

        #region General functions

        /// <summary>
        /// A null peer is ignored and the current values are kept.
        /// </summary>
        public void Assign(PhaseInfo peer)
        {
            if (peer != null)
            {
                _phaseCode = peer._phaseCode;
                _phaseTotals = new ActivityBreakdown(peer._phaseTotals);
            }
        }

        #endregion

        #region Accumulation

        public void Add(ActivityBreakdown actBD)
        {
            _phaseTotals.Add(actBD);
        }

        public void Add(string actCode, RepairedByBreakdown totals)
        {
            _phaseTotals.Add(actCode, totals);
        }

        #endregion

        #region Properties

        public int phaseCode
        {
            get { return _phaseCode; }
            set { _phaseCode = value; }
        }

        /// <summary>
        /// Returns the live breakdown, so changes made through it alter this phase.
        /// </summary>
        public ActivityBreakdown phaseTotals
        {
            get { return _phaseTotals; }
        }

        #endregion
    }

    /// <summary>
    /// Phases keyed by phase code.
    /// </summary>
    public class PhaseList : Core.Collections.SysSortedList<int, PhaseInfo>
    {
        #region Constructors

        public PhaseList()
        {
        }

        /// <summary>
        /// Each phase is copied into a new PhaseInfo rather than shared with the peer.
        /// </summary>
        public PhaseList(PhaseList peer)
        {
            Add(peer);
        }

        #endregion

        #region General functions

        public void Assign(PhaseList peer)
        {
            this.Clear();
            Add(peer);
        }

        /// <summary>
        /// Copies only phase codes not already present. An existing phase keeps its own PhaseInfo
        /// and is not merged with the peer's. Assign clears first, so there it gives a full copy.
        /// </summary>
        private void Add(PhaseList peer)
        {
            for (int i = 0, n = peer.Count; i < n; i++)
            {
                int index = peer.Keys[i];
                PhaseInfo phInfo = peer.Values[i];

                PhaseInfo phInfoExisting;
                if (!this.TryGetValue(index, out phInfoExisting))
                {
                    PhaseInfo tempPh = new PhaseInfo(phInfo);
                    this[index] = tempPh;
                }
            }
        }

        #endregion

        #region Accumulation

        /// <summary>
        /// Routes the item's activity totals into phases by the transfer item's activity code: "-"
        /// takes the minus part, "+" the plus part, "&amp;" both, and any other code its own part.
        /// A part is skipped when the breakdown lacks it or the transfer item has no activity for
        /// it. Example: "&amp;" with "-" in phase 2 and "+" in phase 5 adds each part to its own
        /// phase.
        /// </summary>
        public void Add(Settings settings, ITransferItemDoc trItem, ActivityBreakdown item)
        {
            ActivityInfo actInfo;
            bool hasMinusAct = false;
            bool hasPlusAct = false;
            bool hasAmpersandAct = false;
            string use = trItem.Act;
            if (use == "-")
            {
                hasMinusAct = true;
            }
            else if (use == "+")
            {
                hasPlusAct = true;
            }
            else if (use == "&")
            {
                hasAmpersandAct = true;
            }

            if ((hasMinusAct || hasAmpersandAct) && item.TryGetValue("-", out actInfo))
            {
                ITransferItemActivityDoc trItemAct = trItem.ItemActivities.GetByActivity("-");
                if (trItemAct != null)
                {
                    AddPart(trItemAct.PhaseID, "-", actInfo.ActTotals);
                }
            }
            if ((hasPlusAct || hasAmpersandAct) && item.TryGetValue("+", out actInfo))
            {
                ITransferItemActivityDoc trItemAct = trItem.ItemActivities.GetByActivity("+");
                if (trItemAct != null)
                {
                    AddPart(trItemAct.PhaseID, "+", actInfo.ActTotals);
                }
            }
            if (!(hasMinusAct || hasPlusAct || hasAmpersandAct) && item.TryGetValue(use, out actInfo))
            {
                ITransferItemActivityDoc trItemAct = trItem.ItemActivities.GetByActivity(use);
                if (trItemAct != null)
                {
                    AddPart(trItemAct.PhaseID, use, actInfo.ActTotals);
                }
            }
        }

        /// <summary>
        /// Merges into the existing phase for the code, or creates one holding only this activity's
        /// totals.
        /// </summary>
        private void AddPart(int phaseCode, string actCode, RepairedByBreakdown totals)
        {
            PhaseInfo phInfoExisting;
            if (this.TryGetValue(phaseCode, out phInfoExisting))
            {
                phInfoExisting.Add(actCode, totals);
                return;
            }

            PhaseInfo ph = new PhaseInfo(phaseCode, actCode, totals);
            this[phaseCode] = ph;
        }

        #endregion
    }
}
