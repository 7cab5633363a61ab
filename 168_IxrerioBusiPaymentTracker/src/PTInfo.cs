/*
 * Wraps one estimate's data with payment tracker operations: whether generated tracker data is
 * current, whether correction trackers, history reports or replacement-cost benefit payments are
 * allowed, receipt text, and setting actual replacement cost (ARC) on item activities. The
 * constructor reads profile and availability flags once and takes the tracker and its worksheet
 * from the estimate, so every later call reads the same documents. Amount totals are built on
 * first use and cached, except the AFFD totals, which are rebuilt per call. Setting ARC for a list
 * goes from the locked and net amounts, through a proportional split over unlocked activities, to
 * SetARC for each activity.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;


namespace Ixrerio.Busi.PaymentTracker
{
    public partial class PTInfo
    {
        #region "constants section"

        public const string LINE_NUM_POST_PEND = ". ";

        private const double Threshold = 0.05;

        internal const int MAX_DESC_LENGTH = 45;

        #endregion

        #region "class members section"

        private Dictionary<string, string> _optionalOldHeaderNames = new Dictionary<string, string>();

        /// <summary>
        /// Set once in the constructor; every lookup in this class goes through it.
        /// </summary>
        [NotNull]
        private readonly EstData _estData;

        /// <summary>
        /// Assigned by SetMembers from the payment tracker's worksheet.
        /// </summary>
        [NotNull]
        private Ixrerio.Data.ProjDoc.PTWorksheetDoc _ws;

        private int _groupRecID;

        private PTWorksheetDoc _origWS;

        private bool _globalChange;

        private bool _salesTaxesChanged;

        private double _floatingAddonsDiff;

        private double _floatingSalesTaxDiff;

        private double _floatingRecDeprecDiff;

        private double _floatingNonRecDeprecDiff;

        private PTItemActDoc _lastDiffAddons;

        private PTItemActDoc _lastSameAddons;

        private PTItemActDoc _lastDiffSalesTax;

        private PTItemActDoc _lastSameSalesTax;

        private PTItemActDoc _lastDiffRecDeprec;

        private PTItemActDoc _lastSameRecDeprec;

        private PTItemActDoc _lastDiffNonRecDeprec;

        private PTItemActDoc _lastSameNonRecDeprec;

        private SysSortedList<int> _newItems;

        private SysSortedList<String, BscDiffs> _bscDifferences;

        private SysSortedList<int> _notNewItemActIDs;

        private List<int> _processedActIDs;

        private Dictionary<int, CovApplyTo> _covApplyTo = new Dictionary<int, CovApplyTo>();

        /// <summary>
        /// A list of coverage ids that have items in the covarage that have
        /// tax as part of the calculation.
        /// </summary>
        private CoverageIDList _covsWithTaxColumn;

        /// <summary>
        /// This value is populated from the estimating engines first sales tax component.
        /// </summary>
        private double _defContentsTaxRate;

        /// <summary>
        /// True when the estimate's profile code is "72"; fixed at construction.
        /// </summary>
        private readonly bool _isBraveBex;

        /// <summary>
        /// Read from the Xm8State availability flags at construction and not refreshed afterwards.
        /// </summary>
        private readonly bool _receiptARCIncludesAllACV;

        /// <summary>
        /// Cache for ProjAmts; null until that property is first read.
        /// </summary>
        private ProjAmounts _projAmounts;

        /// <summary>
        /// Cache for Amounts; null until that property is first read.
        /// </summary>
        private PTAmounts _ptAmounts;

        /// <summary>
        /// Created empty by CodeUpgradeItemsMatching on first access.
        /// </summary>
        private Dictionary<int, int> _codeUpgradeItemsMatching;

        /// <summary>
        /// Taken from the estimate's defect 28 reset-reprice flag at construction.
        /// </summary>
        private bool _28Reprice;

        #endregion

        #region "public methods and properties section"



        /// <summary>
        ///  Creates the payment tracker info over the given estimate data.
        /// </summary>
        /// <param name="estData"></param>
        public PTInfo([NotNull] EstData estData)
        {
            // The three flags are read before SetMembers runs, and none is re-read later, so
            // changes to the profile or availability state after construction go unseen by this
            // instance.
            _estData = estData;
            _isBraveBex = _estData.Info.ProfileCode == "72";
            _receiptARCIncludesAllACV = _estData.Xm8State.IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
            _28Reprice = _estData.IsDefect28ResetRepriceFlagSet();
            SetMembers();
        }

        /// <summary>
        /// 
        /// 
        /// 
        /// grab reference to the  Payment Tracker and its 
        /// row data object worksheet doc
        /// 
        /// 
        /// 
        /// </summary>
        private void SetMembers()
        {
            // getting the reference to the PT requires forcing 
            // EData to create it if not already there.
            PaymentTracker = _estData.PaymentTracker;

            // grab reference to the RD
            _ws = PaymentTracker.Worksheet;
        }


        /// <summary>
        /// Returns the base EstData instance upon which this object operates.
        /// </summary>
        [NotNull]
        public EstData EstData
        {
            get
            {
                return _estData;
            }
        }

        [NotNull]
        private Dictionary<int, int> CodeUpgradeItemsMatching
        {
            get
            {
                // Creating the dictionary on first access lets callers add to it without a null
                // check.
                if (_codeUpgradeItemsMatching == null)
                {
                    _codeUpgradeItemsMatching = new Dictionary<int, int>();
                }
                return _codeUpgradeItemsMatching;
            }
        }

        /// <summary>
        ///  grab reference to the PT 
        /// </summary>
        [NotNull]
        public PaymentTrackerDoc PaymentTracker { get; private set; }

        /// <summary>
        /// 
        /// 
        /// 
        /// return an instance of the PTAmounts class from the
        /// perspective of a standard insurance payment
        /// Acounting for voided payments.
        /// 
        /// 
        /// 
        /// </summary>
        [NotNull]
        public PTAmounts Amounts
        {
            get
            {
                // Built once with affd false and reused; unlike GetAFFDAmounts, this getter does
                // not call AccumulateAll itself.
                if (_ptAmounts == null)
                {
                    _ptAmounts = new PTAmounts(this, affd: false);
                }
                return _ptAmounts;
            }
        }

        /// <summary>
        /// 
        /// 
        /// 
        /// return an instance of the PTAmounts class from the
        /// perspective of AFFD - no adjustments for voided payments
        /// 
        /// 
        /// 
        /// </summary>
        [NotNull]
        public PTAmounts GetAFFDAmounts()
        {
            // A new instance on every call, never cached, and fully accumulated with generated
            // items before it is returned.
            var ptAmountsForAFFD = new PTAmounts(this, affd: true);
            ptAmountsForAFFD.AccumulateAll(genItems: true);
            return ptAmountsForAFFD;
        }

        [NotNull]
        private ProjAmounts ProjAmts
        {
            get
            {
                if (_projAmounts == null)
                {
                    // Phase, summary item and category time-and-material totals are left out of these project
                    // totals. They are summed once here and cached for the life of this object.
                    _projAmounts = new ProjAmounts(_estData,
                        ProjAmountsIgnore.IgnorePhaseTotals | ProjAmountsIgnore.IgnoreSummaryItemTotals | ProjAmountsIgnore.IgnoreCatTimeAndMaterial);
                    // Accumulate runs only on the first read, so later estimate edits are not
                    // reflected in the cached totals.
                    _projAmounts.Accumulate();
                }
                return _projAmounts;
            }
        }

        [NotNull]
        public LaborMinimumVirtualizor LaborMinimumVirtualizor
        {
            get
            {
                // Reading this forces ProjAmts to be built, so the first access pays for the full
                // project accumulation.
                return ProjAmts.LaborMinimumVirtualizor;
            }
        }

        public bool IsBraveBex
        {
            get
            {
                return _isBraveBex;
            }
        }

        public bool ReceiptARCIncludesAllACV
        {
            get { return _receiptARCIncludesAllACV; }
        }

        /// <summary>
        /// Current means generated, not older than the estimate's last status change, and not later
        /// than the local clock; e.g. generated at 10:00 with a status change at 10:05 gives false.
        /// </summary>
        public bool IsDataCurrent
        {
            get
            {
                if (!_estData.PaymentTracker.Generated)
                {
                    return false;
                }
                var lastGenerated = _estData.PaymentTracker.LastGenerated;
                // A generation time in the future, such as one written under a different clock, is
                // treated as stale.
                if (lastGenerated < _estData.Info.DateTimeStatusChanged || lastGenerated.DateTime > DateTime.Now)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// get or set the TYPE of produce that the PT needs to be generating 
        /// (are we generating CORRECTION tracker's or normal invoices)
        /// </summary>
        public bool NextIsCorrection
        {
            get
            {
                return _estData.PaymentTracker.NextIsCorrection;
            }
            set
            {
                // Writes straight through to the tracker document; this class keeps no copy of the
                // flag.
                _estData.PaymentTracker.NextIsCorrection = value;
            }
        }

        /// <summary>
        /// Walks payments from newest to oldest, looking only at non-voided ACV_RCDeferred ones
        /// from the current supplement. False when a coverage shows up in two distributions (e.g.
        /// two payments both for coverage 3), or when a payment has deferred RC and either the
        /// caller disallows RC with ACV or that payment's ACV is zero. Otherwise true when at least
        /// one coverage was seen. noPayments turns false at the first distribution, even if a later
        /// check then returns false.
        /// </summary>
        public bool IsCorrectionOptionAvailable(bool allowRCWithACV, out bool noPayments)
        {
            noPayments = true;

            var payments = _estData.PaymentTracker.Payments;
            PTPaymentDoc payment;
            int supplementNumber = _estData.PaymentTracker.SupplementNum;
            var coveragesList = new List<int>();

            if (payments.GetLast(out payment))
            {
                do
                {
                    if ((payment.Voided == false) && (payment.PaymentType == PTPaymentType.ACV_RCDeferred))
                    {
                        if (payment.SupplementNum != supplementNumber)
                        {
                            // The first qualifying payment from another supplement ends the walk,
                            // so older supplements are never examined; voided and other payment
                            // types are simply skipped.
                            break;
                        }
                        foreach (PTPaymentDistDoc dist in payment.PTPaymentDists)
                        {
                            if (coveragesList.Contains(dist.CoverageID))
                            {
                                return false;
                            }
                            coveragesList.Add(dist.CoverageID);
                            noPayments = false;
                        }

                        // we cannot make a correction PT if there is a deferred amount
                        if (SysMath.CompareDoubles(payment.RCDeferredAmount, 0.0) > 0)
                        {
                            // Deferred RC is allowed only when the caller permits it and the
                            // payment also carries a nonzero ACV amount.
                            if (allowRCWithACV == false || (SysMath.CompareDoubles(payment.ACVAmount, 0.0) == 0))
                            {
                                return false;
                            }
                        }
                    }
                } while (payments.GetPrev(ref payment));
            }
            // we cannot create correction tracker if there are no distributions or payments
            return (coveragesList.Count > 0);
        }

        /// <summary>
        /// Returns true when a non-voided supplement payment exists for the current supplement number.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        private static bool ACVCheckCutForAtLeastOneCov([NotNull] PaymentTrackerDoc pt)
        {

            var payments = pt.Payments;
            PTPaymentDoc payment;
            int supplementNumber = pt.SupplementNum;
            bool check = false;

            if (payments.GetLast(out payment))
            {
                // Either branch ends the loop at the first qualifying payment, so the result
                // depends only on the newest non-voided ACV_RCDeferred payment.
                do
                {
                    if ((payment.Voided == false) && (payment.PaymentType == PTPaymentType.ACV_RCDeferred))
                    {
                        if (payment.SupplementNum != supplementNumber)
                        {
                            break;
                        }
                        check = true;
                        break;
                    }
                } while (payments.GetPrev(ref payment));
            }
            return check;
        }

        /// <summary>
        /// The supplement number is not incremented for a correction tracker; otherwise
        /// only when a check was cut for the current supplement.
        /// </summary>
        /// <param name="oldPT"></param>
        private static bool ShouldSupplementNumberBeIncremented([NotNull] PaymentTrackerDoc oldPT)
        {
            if (oldPT.NextIsCorrection)
            {
                return false;
            }
            return ACVCheckCutForAtLeastOneCov(oldPT);
        }

        public bool AreHistoryReportsAvailable()
        {
            // Every coverage is checked, so a balance or payment on any single coverage makes the
            // reports available.
            var coverageIDList = new CoverageIDList();
            coverageIDList.SetAllCoverages(_estData);

            // The checks run in order and stop at the first that holds: RCB estimate remaining, RC
            // paid, a supplement payment, then any receipt.
            if (SysMath.CompareDoubles(this.Amounts.WSAmounts.GetRCBEstRem(coverageIDList), 0.0) != 0
                || SysMath.CompareDoubles(this.Amounts.WSAmounts.GetRCPaid(coverageIDList), 0.0) != 0
                || PaymentTracker.SupplementPaymentMade(coverageIDList)
                || PaymentTracker.HasAnyReceipts(coverageIDList))
            {
                return true;
            }

            return false;
        }

        #region "Purge op related methods"

        #endregion

        #region "Receipt related methods"

        /// <summary>
        /// Returns an empty string for an unknown item ID. Otherwise the translated description may
        /// get an activity prefix and, when pwi is set, the PWI marker in front of everything.
        /// </summary>
        public string GetTranslatedItemDesc(int itemID, string act, bool pwi, bool report)
        {
            PTItemDoc item;
            if (_estData.Get(itemID, out item))
            {
                bool showPrefix = true;

                // Items tied to a labor minimum never get a prefix; for other items both the
                // category and the summary item must allow one.
                if (item.RefLabMinID == 0)
                {
                    // For a by-category tracker the item's RefID is already the summary ID; for other
                    // types it is a line ID that must be mapped.
                    int sumID = PaymentTracker.Type == PaymentTrackerType.ByCategory ? item.RefID : _estData.GetSumIDFromLinID(item.RefID);
                    CategoryDoc category;
                    SumItemDoc sumItem;
                    // If either lookup fails, showPrefix stays true and the prefix is still shown.
                    if (_estData.Categories.Get(item.Cat, out category) && _estData.Get(sumID, out sumItem))
                    {
                        showPrefix = category.ShowPrefix && sumItem.ShowPrefix;
                    }
                }
                else
                {
                    showPrefix = false;
                }

                Ixrerio.Interface.ITables.Translator translator = EstData.Xm8State.Translator;
                string desc = translator.ItemDescToDisplay(item.Cat, item.Sel, item.Desc);

                if (showPrefix)
                {
                    if (act == null)
                    {
                        // An item with exactly two activities is described with "&"; otherwise the
                        // first activity's code is used, or "+" when it has none.
                        if (item.Count == 2)
                        {
                            act = "&";
                        }
                        else
                        {
                            PTItemActDoc itemAct;
                            act = item.GetFirst(out itemAct) ? itemAct.Act : "+";
                        }
                    }

                    // The default prefix comes from the activity description; in report mode it is
                    // replaced by the setting-driven text for the seven listed codes, and any
                    // other code keeps the default.
                    string prefix = translator.ActDescToDisplay(act, Act.GetActivityDescription(act));
                    if (report)
                    {
                        LINPrefixSetting opts = _estData.Setting.LinPrefixOpts;
                        if (act == "+")
                        {
                            prefix = translator.ItemPrefixDescToDisplay(opts.PrefixReplace);
                        }
                        else if (act == "-")
                        {
                            prefix = translator.ItemPrefixDescToDisplay(opts.PrefixRemove);
                        }
                        else if (act == "R")
                        {
                            prefix = translator.ItemPrefixDescToDisplay(opts.PrefixDAndR);
                        }
                        else if (act == "&")
                        {
                            prefix = translator.ItemPrefixDescToDisplay(opts.PrefixRAndR);
                        }
                        else if (act == "F")
                        {
                            prefix = translator.ItemPrefixDescToDisplay(opts.PrefixRepair);
                        }
                        else if (act == "M")
                        {
                            // Material-only and install-only prefixes are wrapped in parentheses,
                            // e.g. "(text)".
                            prefix = "(" + translator.ItemPrefixDescToDisplay(opts.PrefixMaterialOnly) + ")";
                        }
                        else if (act == "I")
                        {
                            prefix = "(" + translator.ItemPrefixDescToDisplay(opts.PrefixInstallOnly) + ")";
                        }
                    }
                    // An empty prefix is skipped so the description does not start with a stray
                    // space.
                    if (prefix.Length > 0)
                    {
                        desc = desc.Insert(0, prefix + " ");
                    }
                }
                if (pwi)
                {
                    // Inserted last at index 0, so the PWI marker ends up before any activity
                    // prefix.
                    desc = desc.Insert(0, RS.EWD2_PWI + " ");
                }
                return desc;
            }
            return String.Empty;
        }

        public void PayRCBenefits([NotNull] ItemActIDList itemActIDs)
        {
            PTItemActDoc act;
            foreach (int itemActID in itemActIDs)
            {
                // Missing, deleted, direct-replacement and hidden activities are skipped without
                // error.
                if (_estData.Get(itemActID, out act) && !act.Deleted && !act.IsDirectReplacement && act.Show())
                {
                    //CROSSREF - need to check for RB Est Rem in multiple places in the
                    //  RCB setting code - keep these checks in agreement (1 occurs here)
                    if (SysMath.CompareDoubles(act.RecDepreciation, 0.0) > 0 || act.ActualReplacementCostIsEmpty)
                    {
                        act.PayRCBenefits();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at the first qualifying ID; an empty list gives false.
        /// </summary>
        public bool IsPayRCBenefitsOptionAvailable([NotNull] ItemActIDList itemActIDs)
        {
            foreach (int itemActID in itemActIDs)
            {
                if (IsPayRCBenefitsOptionAvailable(itemActID))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsPayRCBenefitsOptionAvailable(int itemActID)
        {
            PTItemActDoc itemAct;
            // An ID that does not resolve to an activity counts as not available.
            if (_estData.Get(itemActID, out itemAct))
            {
                if (!itemAct.Deleted &&
                    !itemAct.IsDirectReplacement &&
                    itemAct.IsPayRCBenefitsOptionAvailable)
                {
                    return true;
                }
            }
            return false;
        }

        public string GetCheckInfoForReceipt([NotNull] PTReceiptDoc receipt)
        {
            // PaidByCheck of 0 means no payment has been tied to the receipt yet.
            if (receipt.PaidByCheck == 0)
            {
                // caller should know that PT is NOT complete
                return RS.PTD_UNPAID;
            }
            // Example: PaidByCheck 3 maps to GetNth(2), the third payment.
            var paymentNum = receipt.PaidByCheck - 1; // index base 1
            PTPaymentsDoc paymentsPT = PaymentTracker.Payments;
            PTPaymentDoc payment;

            if (!paymentsPT.GetNth(paymentNum, out payment))
            {
                return RS.PTD_NO_CHECK;
            }
            if (payment.CheckNumber.Length > 0)
            {
                return RS.PTD_CHECK_INFO(payment.CheckNumber, payment.Date.ToShortDateString(), payment.Amount);
            }
            // Without a check number the text is just the short date and the amount in the current
            // culture's currency format.
            return payment.Date.ToShortDateString() + " " + payment.Amount.ToString("C");
        }

        /// <summary>
        /// An activity with any receipt is never eligible; the ARC lock is ignored only in gtMode.
        /// Each loop below re-tests this, so the compact index i stays in step across passes.
        /// </summary>
        private static bool ActIsUnlockedForARCReplacement([NotNull] PTItemActDoc act, bool gtMode)
        {
            return act.Receipts.Count == 0 && (!act.ARCLocked || gtMode);
        }

        public bool SetActualReplacementCost([NotNull] ItemActIDList itemActIDs, double amount, out double lockedAmount,
                                             out ItemActIDList changedActIDList)
        {
            // Same as the full overload with gtMode false.
            return SetActualReplacementCost(itemActIDs, amount, out lockedAmount, false, out changedActIDList);
        }

        /// <summary>
        /// Spreads a new total ARC over the eligible activities in the list. It returns false with
        /// no changes when the locked-amount count is zero or the amount is below the locked
        /// amount. Otherwise the net is split into one of three bands by comparing it with the
        /// summed ACV and replacement cost, and each share is written through
        /// SetActualReplacementCost(int, double).
        /// </summary>
        public bool SetActualReplacementCost([NotNull] ItemActIDList itemActIDs, double amount, out double lockedAmount,
                                             bool gtMode, out ItemActIDList changedActIDList)
        {
            changedActIDList = new ItemActIDList();
            int itemActIDCount = itemActIDs.Count;
            int missingLockedAmountCount;
            lockedAmount = GetLockedActualReplacementCost(itemActIDs, out missingLockedAmountCount, gtMode);
            if (missingLockedAmountCount == 0)
            {
                return false;
            }

            double netAmount;
            if (!GetNetAmount(amount, lockedAmount, out netAmount))
            {
                return false;
            }

            // find the net, poor boy only algorithm...
            double acv = 0.0,
                   recDepr = 0.0,
                   replacementCost = 0.0;
            PTItemActDoc itemAct;

            // Totals cover only eligible activities; they decide which band applies and how much
            // of the net each stage gets.
            foreach (var itemActID in itemActIDs)
            {
                if (_estData.Get(itemActID, out itemAct) && itemAct != null && ActIsUnlockedForARCReplacement(itemAct, gtMode))
                {
                    acv += itemAct.ACV;
                    recDepr += itemAct.RecDepreciation;
                    replacementCost += itemAct.ReplacementCost;
                }
            }


            // Sized for the whole list but filled only in the first i slots; slots past the
            // eligible count stay zero and null.
            var modifiedVersion = new double[itemActIDCount];
            var constrains = new double?[itemActIDCount];
            int i;
            // Band 1, net at or below total ACV: weights are the modified ACV values, each capped
            // by the lower of ARC at last payment and ACV plus the smaller of RCB paid and
            // recoverable depreciation.
            if (SysMath.CompareDoubles(netAmount, acv) <= 0)
            {
                // Caps to ACV for replacement items
                i = 0;
				for (int index = 0; index < itemActIDCount; index++)
				{
					if (_estData.Get(itemActIDs[index], out itemAct) && ActIsUnlockedForARCReplacement(itemAct, gtMode))
					{
						constrains[i] = Math.Min(itemAct.ARCAtLastPayment, itemAct.ACV + Math.Min(itemAct.RCBPaid, itemAct.RecDepreciation));
						modifiedVersion[i] += itemAct.ModifiedACVForMostExpensiveUpgradeItem;
						i++;
					}
				}
                SysMath.ProportionallyAdjustTotal(modifiedVersion, constrains, netAmount, 2, false);
            }
            else if (SysMath.CompareDoubles(netAmount, replacementCost) <= 0)
            {
                // Caps to ACV + NRD for replacement items
                var nonRecDepreciation = new double[itemActIDCount];
                // Only the part of the net above ACV plus recoverable depreciation goes to
                // non-recoverable depreciation; e.g. ACV 100, recoverable 30, net 150 gives diff
                // 20, while net 120 gives 0.
                double diff = SysMath.CompareDoubles(netAmount, acv + recDepr) > 0 ? netAmount - acv - recDepr : 0.0;

                i = 0;
                for (int index = 0; index < itemActIDCount; index++)
                {
                    if (_estData.Get(itemActIDs[index], out itemAct) && ActIsUnlockedForARCReplacement(itemAct, gtMode))
                    {
                        // Caps each recoverable share at the smaller of RCB paid and recoverable
                        // depreciation, and at what ARC at last payment left above ACV, never
                        // below zero.
                        constrains[i] = Math.Min(Math.Min(itemAct.RCBPaid, itemAct.RecDepreciation), Math.Max(itemAct.ARCAtLastPayment - itemAct.ACV, 0.0));
                        nonRecDepreciation[i] += itemAct.NonRecDepreciation;
                        modifiedVersion[i] += itemAct.ModifiedRecDepreciationForMostExpensiveUpgradeItem;
                        i++;
                    }
                }

                // Non-recoverable depreciation is scaled without caps to exactly diff.
                SysMath.ProportionallyAdjustTotal(nonRecDepreciation, null, diff, 2, false);

                // Whatever is left after ACV and diff goes to recoverable depreciation; in the
                // example, 150 - 100 - 20 = 30.
                SysMath.ProportionallyAdjustTotal(modifiedVersion, constrains, netAmount - acv - diff, 2, false);

                i = 0;
                for (int index = 0; index < itemActIDCount; index++)
                {

                    if (_estData.Get(itemActIDs[index], out itemAct) && ActIsUnlockedForARCReplacement(itemAct, gtMode))
                    {
                        // Final share is full ACV plus this activity's non-recoverable and
                        // recoverable parts.
                        modifiedVersion[i] += itemAct.ACV + nonRecDepreciation[i];
                        i++;
                    }
                }
            }
            else
            {
                // Band 3, net above total replacement cost: activities with no recoverable
                // depreciation take their replacement cost, and the rest share what remains. E.g.
                // net 500 with one such activity at 200 leaves 300 for the others.
                double notRecDepreciation = 0;
                var recDepreciationFound = false;
                i = 0;
                for (int index = 0; index < itemActIDCount; index++)
                {
                    if (_estData.Get(itemActIDs[index], out itemAct) && ActIsUnlockedForARCReplacement(itemAct, gtMode))
                    {
                        if (SysMath.CompareDoubles(itemAct.RecDepreciation, 0.0) == 0)
                        {
                            notRecDepreciation += itemAct.ReplacementCost;
                        }
                        else
                        {
                            // Each activity with recoverable depreciation is capped by the lower
                            // of ARC at last payment and ACV plus RCB paid.
                            constrains[i] = Math.Min(itemAct.ARCAtLastPayment, itemAct.ACV + itemAct.RCBPaid);
                            modifiedVersion[i] += itemAct.ModifiedReplacementCostForMostExpensiveUpgradeItem;
                            recDepreciationFound = true;
                        }
                        i++;
                    }
                }

                if (recDepreciationFound)
                {
                    // Runs before the zero-depreciation slots are filled, so those slots stay out
                    // of this scaling.
                    SysMath.ProportionallyAdjustTotal(modifiedVersion, constrains, netAmount - notRecDepreciation, 2, false);
                }

                i = 0;
                for (int index = 0; index < itemActIDCount; index++)
                {
                    if (_estData.Get(itemActIDs[index], out itemAct) && ActIsUnlockedForARCReplacement(itemAct, gtMode))
                    {
                        if (SysMath.CompareDoubles(itemAct.RecDepreciation, 0.0) == 0)
                        {
                            // Zero-depreciation activities get their modified replacement cost as
                            // is.
                            modifiedVersion[i] = itemAct.ModifiedReplacementCostForMostExpensiveUpgradeItem;
                        }
                        i++;
                    }
                }

                if (!recDepreciationFound)
                {
                    // When no activity has recoverable depreciation, every slot is filled first
                    // and then scaled together to the net.
                    SysMath.ProportionallyAdjustTotal(modifiedVersion, constrains, netAmount, 2, false);
                }
            }



            // Writes back in the same eligible order used to fill the array, so slot i belongs to
            // the i-th eligible ID.
            i = 0;
            for (int index = 0; index < itemActIDCount; index++)
            {
                if (_estData.Get(itemActIDs[index], out itemAct) && ActIsUnlockedForARCReplacement(itemAct, gtMode))
                {
                    int itemActID = itemActIDs[index];
                    // Only activities actually written are reported as changed.
                    changedActIDList.Add(itemActID);
                    SetActualReplacementCost(itemActID, modifiedVersion[i]);
                    i++;
                }

            }

            return true;
        }

        private static bool GetNetAmount(double amount, double lockedAmount, out double netAmount)
        {
            // A zero amount clears the ARC whatever is locked, so net is zero and the call
            // succeeds.
            if (SysMath.CompareDoubles(amount, 0.0) == 0)
            {
                netAmount = 0.0;
            }
            else
            {
                // Example: amount 300 with 100 locked gives 200; amount 50 with 100 locked fails.
                netAmount = amount - lockedAmount;
                if (SysMath.CompareDoubles(netAmount, 0.0) < 0)
                {
                    return false;
                }
            }
            return true;
        }

        public void SetActualReplacementCost(int itemActID, double amount)
        {
            PTItemActDoc itemAct;
            // An unknown ID is ignored; fromRemove is always false on this path.
            if (_estData.Get(itemActID, out itemAct))
            {
                // we do not call itemAct.UpdateFilteredPeriodSensitivesInDetail() because we
                // do not know whether the Auto ARC (in the case of Deductible adjustments, which would be for
                // displaying/resetting auto ARC) is determined by the rules in the SetARC method below.
                SetARC(itemAct, amount, false);
            }
        }

        private static void SetARC([NotNull] PTItemActDoc itemAct, double amount, bool fromRemove)
        {
            // ARC is marked empty only when amount, RCB paid and ARC at last payment are all zero;
            // otherwise even a zero amount is stored.
            bool newIsEmpty = SysMath.CompareDoubles(amount, 0.0) == 0 &&
                              SysMath.CompareDoubles(itemAct.RCBPaid, 0.0) == 0 &&
                              SysMath.CompareDoubles(itemAct.ARCAtLastPayment, 0.0) == 0; // might be entering holdback even in NJ

            // Read before the write so a change can be detected afterwards.
            double currentARC = itemAct.ARC;
            if (newIsEmpty)
            {
                itemAct.SetActualReplacementCostIsEmpty();
            }
            else
            {
                itemAct.ARC = amount;
            }

            bool amountChanged = SysMath.CompareDoubles(amount, currentARC) != 0;

            // Override handling runs on a changed amount, and also whenever the amount is zero
            // even if unchanged.
            if ((amountChanged) || SysMath.CompareDoubles(amount, 0.0) == 0)
            {
                bool clearOverride = false;
                // A positive ARC on an activity whose RCB has already been paid is marked as
                // overridden.
                if ((SysMath.CompareDoubles(amount, 0.0) > 0) &&
                    (SysMath.CompareDoubles(itemAct.RCBPaid, 0.0) > 0))
                {
                    itemAct.ARCOverridden = true;
                    // On the remove path, a nonzero deferred payment is overridden to zero and
                    // that override is kept rather than cleared.
                    if (fromRemove && SysMath.CompareDoubles(itemAct.RCBDeferredPayment, 0.0) != 0)
                    {
                        itemAct.OverrideDeferredAmount(0, null, null, null);
                        clearOverride = true;
                    }
                }

                // In every other case any deferred-amount override is cleared.
                if (!clearOverride)
                {
                    itemAct.ClearOverrideDeferredAmount();
                }
            }
        }

        /// <summary>
        ///  Clears the ARC base of every item activity whose ARC can be set.
        /// </summary>
        /// <param name="itemActIDs"></param>
        public void ClearARCBase([NotNull] ItemActIDList itemActIDs)
        {
            PTItemActDoc itemAct;
            foreach (int itemActID in itemActIDs)
            {
                // Activities that do not resolve or fail CanARCBeSet keep their ARC base.
                if (_estData.Get(itemActID, out itemAct) && CanARCBeSet(itemActID))
                {
                    itemAct.ARCBase = 0;
                }
            }
        }

        #endregion

        #region "Property Region and cleanup methods"



        #endregion

        #endregion
    }
}
