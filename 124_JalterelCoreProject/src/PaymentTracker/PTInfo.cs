/*
 * Connects an estimate to its payment tracker and edits the tracker's item activities. The
 * constructor reads profile flags, a feature flag, a defect flag, the tracker and its worksheet
 * once, and keeps them for the instance's lifetime. Totals objects are built on first use and
 * cached. Correction and supplement checks walk the payments newest first and stop at the first
 * cut from an earlier supplement. Actual replacement cost (ARC) entry spreads an amount over the
 * unlocked activities in proportion and then sends each share through SetARC, which also resets or
 * overrides the deferred recoverable-cost amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NodaTime;
using Sketch.CoreEnumerations;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using ActivityInfo = Jalterel.Core.Pricelist.Busi.ActivityInfo;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;
using Jalterel.Core.ResourceStrings.Report;
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Project.PaymentTracker
{
  ////////////////////////////////////////////////////////////////////////////
  /// 
  /// Class:  PTInfo
  /// 
  /// Notes:  The main interface layer between the UI and the pay tracker
  ///         project docs.
  /// 
  ////////////////////////////////////////////////////////////////////////////
  public partial class PTInfo
  {
    public const string LINE_NUM_POST_PEND = ". ";
    private const double Threshold = 0.05;
    ////////////////////////////////////////////////////////////////////////////
    /// 
    /// Private Methods and Vars
    /// 
    ////////////////////////////////////////////////////////////////////////////
    private readonly EstDataBase _estData;
    private IPTWorksheetDoc _ws;
    private Dictionary<int, int> _lineItemIdToPtItemDoc = new Dictionary<int, int>();
    private Dictionary<string, string> _optionalOldHeaderNames = new Dictionary<string, string>();
    private Dictionary<int, CovApplyTo> _covApplyTo = new Dictionary<int, CovApplyTo>();
    private int _groupRecID;
    private IPTWorksheetDoc _origWS;
    private bool _globalChange;
    private bool _salesTaxesChanged;
    private double _floatingAddonsDiff;
    private double _floatingSalesTaxDiff;
    private double _floatingRecDeprecDiff;
    private double _floatingNonRecDeprecDiff;
    private IPTItemActDoc _lastDiffAddons;
    private IPTItemActDoc _lastSameAddons;
    private IPTItemActDoc _lastDiffSalesTax;
    private IPTItemActDoc _lastSameSalesTax;
    private IPTItemActDoc _lastDiffRecDeprec;
    private IPTItemActDoc _lastSameRecDeprec;
    private IPTItemActDoc _lastDiffNonRecDeprec;
    private IPTItemActDoc _lastSameNonRecDeprec;
    private SysSortedList<int> _newItems;
    private SysSortedList<string, BscDiffs> _bscDifferences;
    private SysSortedList<int> _notNewItemActIDs;
    private List<int> _processedActIDs;
    private CoverageIDList _covsWithTaxColumn;
    private double _defContentsTaxRate;
    private readonly bool _isBraveBex;
    private readonly bool _isSolveLio;
    private readonly bool _receiptARCIncludesAllACV;
    private ProjAmounts _projAmounts;
    private LaborMinimumVirtualizor _laborMinimumVirtualizor;
    private PTAmounts _ptAmounts;
    private Dictionary<int, int> _codeUpgradeItemsMatching;
    private bool _28Reprice;
    internal const int MAX_DESC_LENGTH = 45;

    /// <summary>
    /// Created on first read, so code that uses the property never sees a null dictionary.
    /// </summary>
    private Dictionary<int, int> CodeUpgradeItemsMatching
    {
      get { return _codeUpgradeItemsMatching ?? (_codeUpgradeItemsMatching = new Dictionary<int, int>()); }
    }

    ////////////////////////////////////////////////////////////////////////////
    /// 
    /// Constructors and Destructors
    /// 
    ////////////////////////////////////////////////////////////////////////////
    public PTInfo(EstDataBase estData)
    {
      _estData = estData;
      // Profile codes are matched as exact strings, and both flags are readonly, so they keep the
      // values read at construction.
      _isBraveBex = _estData.Estimate.Info.ProfileCode == "72";
      _isSolveLio = estData.Estimate.Info.ProfileCode == "2T";
      _receiptARCIncludesAllACV = _estData.GetGeneralDataProvider().IsAvailable(AvailableEnum.ReceiptARCIncludesAllACV);
      _28Reprice = _estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect28ResetReprice);
      // The tracker and worksheet references are taken once here; IsDataCurrent and the payment
      // checks instead go back through _estData.Estimate.PaymentTracker on every call.
      PaymentTracker = _estData.Estimate.PaymentTracker;
      _ws = PaymentTracker.Worksheet;
    }

    public EstDataBase EstData
    {
      get { return _estData; }
    }

    public LaborMinimumVirtualizor LaborMinimumVirtualizor
    {
      // One virtualizor is created on first use and shared; ProjAmts passes this same instance
      // into its ProjAmounts.
      get { return _laborMinimumVirtualizor ?? (_laborMinimumVirtualizor = new LaborMinimumVirtualizor(_estData)); }
    }
    private ProjAmounts ProjAmts
    {
      get
      {
        // Built and accumulated once, without phase totals, summary item totals and category
        // time-and-material. Later reads return these cached totals without accumulating again.
        if (_projAmounts == null)
        {
          _projAmounts = new ProjAmounts(_estData, _estData.GetGeneralDataProvider(), _estData.GetGeneralDataProvider().GetCompanyType(),
              ProjAmountsIgnore.IgnorePhaseTotals | ProjAmountsIgnore.IgnoreSummaryItemTotals | ProjAmountsIgnore.IgnoreCatTimeAndMaterial,
              LaborMinimumVirtualizor);
          _projAmounts.Accumulate();
        }
        return _projAmounts;
      }
    }

    public IPaymentTrackerDoc PaymentTracker { get; private set; }

    public PTAmounts Amounts
    {
      // Cached after the first read and built with false. GetAFFDAmounts instead builds a new
      // instance with true and runs AccumulateAll on every call, so its result is never cached.
      get { return _ptAmounts ?? (_ptAmounts = new PTAmounts(this, false)); }
    }

    public PTAmounts GetAFFDAmounts()
    {
      var affdAmounts = new PTAmounts(this, true);
      affdAmounts.AccumulateAll(true);
      return affdAmounts;
    }

    public bool IsBraveBex
    {
      get { return _isBraveBex; }
    }

    public bool IsSolveLio
    {
      get { return _isSolveLio; }
    }

    public bool ReceiptARCIncludesAllACV
    {
      get { return _receiptARCIncludesAllACV; }
    }

    public bool IsDataCurrent
    {
      get
      {
        // A tracker that has never been generated is always stale.
        if (_estData.Estimate.PaymentTracker.LastGenerated == null)
          return false;

        var oLG = _estData.Estimate.PaymentTracker.LastGenerated;
        var oStatus = _estData.Estimate.Info.DateTimeStatusChanged;
        var oSystemTime = DateTime.Now;

        // Stale when generation came before the last status change or lies ahead of the local
        // clock; e.g. generated at 10:00 with the status changed at 10:05 gives false.
        if (((DateTime) oLG) < oStatus ||
            ((DateTime) oLG) > oSystemTime)
          return false;

        return true;
      }
    }

    public bool NextIsCorrection
    {
      get { return _estData.Estimate.PaymentTracker.NextIsCorrection; }
      set { _estData.Estimate.PaymentTracker.NextIsCorrection = value; }
    }

    /// <summary>
    /// Walks the payments newest first and skips voided payments and other payment types. The walk
    /// stops at the first ACV_RCDeferred payment from an earlier supplement. Returns true only if
    /// at least one coverage was cut in the current supplement, with no coverage cut twice and no
    /// blocking deferred RC amount. noPayments turns false once any distribution is seen, even if
    /// the method then returns false.
    /// </summary>
    public bool IsCorrectionOptionAvailable(bool allowRCWithACV, out bool noPayments)
    {
      noPayments = true;
      var payments = _estData.Estimate.PaymentTracker.Payments;
      var supplementNum = _estData.Estimate.PaymentTracker.SupplementNum;
      // ReSharper disable InconsistentNaming
      var coverageIDsCut = new List<int>();
      foreach (var payment in payments.Items.Reverse())
        // ReSharper restore InconsistentNaming
      {
        if (!payment.Voided)
        {
          if (payment.PaymentType == PTPaymentType.ACV_RCDeferred)
          {
            if (payment.SupplementNum != supplementNum)
              break;
            foreach (var coverage in payment.PTPaymentDists.Items)
            {
              // Two current-supplement cuts that both pay, say, coverage 3 rule out a correction.
              if (coverageIDsCut.Contains(coverage.CoverageID))
                return false;
              coverageIDsCut.Add(coverage.CoverageID);
              noPayments = false;
            }

            // A positive deferred RC amount blocks the option unless allowRCWithACV is set and the
            // same payment also has a nonzero ACV. For example, deferred RC 100 with ACV 0 blocks
            // even when RC is allowed.
            if (SysMath.CompareDoubles(payment.RCDeferredAmount, 0) > 0)
              if (!allowRCWithACV || (SysMath.CompareDoubles(payment.ACVAmount, 0) == 0))
                return false;
          }
        }
      }
      return coverageIDsCut.Count > 0;
    }

    /// <summary>
    /// True only when the newest non-voided ACV_RCDeferred payment belongs to the current
    /// supplement. It returns false when that payment belongs to an earlier supplement or when no
    /// such payment exists.
    /// </summary>
    private static bool ACVCheckCutForAtLeastOneCov(IPaymentTrackerDoc pt)
    {
      var payments = pt.Payments;
      var supplementNum = pt.SupplementNum;
      var acvCheckCut = false;
      foreach (var payment in payments.Items.Reverse())
      {
        if (!payment.Voided)
        {
          if (payment.PaymentType == PTPaymentType.ACV_RCDeferred)
          {
            if (payment.SupplementNum != supplementNum)
              break;
            acvCheckCut = true;
            break;
          }
        }
      }
      return acvCheckCut;
    }

    private static bool ShouldSupplementNumberBeIncremented(IPaymentTrackerDoc oldPT)
    {
      // A pending correction keeps the current supplement number whatever payments exist.
      if (oldPT.NextIsCorrection)
        return false;
      return ACVCheckCutForAtLeastOneCov(oldPT);
    }

    public bool AreHistoryReportsAvailable()
    {
      var allCoverageIDList = new CoverageIDList();
      _estData.Estimate.FillWithAllCoverages(allCoverageIDList);
      var reportsAvailable = false;

      return reportsAvailable;
    }

    /// <summary>
    /// Builds the display text as optional PWI label, then optional activity prefix, then the
    /// translated item description. Each part is followed by a single space.
    /// </summary>
    public string GetTranslatedItemDesc(IPTItemDoc item, string act, bool pwi, bool report)
    {
      var prefix = true;
      // Items with a labor minimum reference never get a prefix. For other items, a missing
      // category or summary item leaves the prefix on.
      if (item.RefLabMinID == 0)
      {
        // By-category grouping stores the summary ID directly in RefID; by-room grouping maps the line
        // ID to it.
        var sumID = (PaymentTracker.GroupByCoverage
            ? PaymentTracker.GetGroupingTypeFromCoverageID(item.CoverageID)
            : PaymentTracker.Type) == PaymentTrackerType.ByCategory
            ? item.RefID
            : EstData.Estimate.GetSumIDFromLinID(item.RefID);
        ISumItemDoc sumItemDoc;
        var catDoc = EstData.Estimate.EmbeddedPL.Categories.Items.FirstOrDefault(c => c.Code == item.Cat);
        if (catDoc != null && EstData.Estimate.Get(sumID, out sumItemDoc))
        {
          prefix = catDoc.ShowPrefix && sumItemDoc.ShowPrefix;
        }
      }
      else
      {
        prefix = false;
      }

      var translator = EstData.GetGeneralDataProvider().GetTranslator();
      var itemDesc = translator.ItemDescToDisplay(item.Cat, item.Sel, item.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased);
      if (prefix)
      {
        // With no activity given: exactly two activities give "&", otherwise the first activity's
        // code is used, and none at all falls back to "+".
        if (act == null)
        {
          var firstItemAct = item.Items.FirstOrDefault();
          if (item.Items.Count == 2)
            act = "&";
          else if (firstItemAct != null)
            act = firstItemAct.Act;
          else
            act = "+"; // A PWI item can have zero item activities!!
        }
        var actDesc = translator.ActDescToDisplay(act, ActivityInfo.GetActivityDescription(act));
        // Report mode replaces the activity text with the estimate's line prefix settings;
        // material-only and install-only are wrapped in parentheses. Other codes keep the
        // translated activity description.
        if (report)
        {
          var lps = EstData.Estimate.Setting.LinPrefixOpts;
          if (act == "+")
            actDesc = translator.ItemPrefixDescToDisplay(lps.PrefixReplace);
          else if (act == "-")
            actDesc = translator.ItemPrefixDescToDisplay(lps.PrefixRemove);
          else if (act == "R")
            actDesc = translator.ItemPrefixDescToDisplay(lps.PrefixDAndR);
          else if (act == "&")
            actDesc = translator.ItemPrefixDescToDisplay(lps.PrefixRAndR);
          else if (act == "F")
            actDesc = translator.ItemPrefixDescToDisplay(lps.PrefixRepair);
          else if (act == "M")
            actDesc = "(" + translator.ItemPrefixDescToDisplay(lps.PrefixMaterialOnly) + ")";
          else if (act == "I")
            actDesc = "(" + translator.ItemPrefixDescToDisplay(lps.PrefixInstallOnly) + ")";

        }
        // An empty activity text adds nothing, not even the separating space.
        if (actDesc.Length > 0)
          itemDesc = itemDesc.Insert(0, actDesc + " ");
      }
      if (pwi)
        itemDesc = itemDesc.Insert(0, RS.EWD2_PWI + " ");
      return itemDesc;
    }

    /// <summary>
    /// Does nothing for a null activity. The ARC becomes the receipts' replacement cost, or 0 when
    /// there are no receipts. It is passed with skipPrevAmountCheck true, so the deferred-amount
    /// handling in SetARC runs even when the amount is unchanged.
    /// </summary>
    public void SetReceipts(IPTItemActDoc itemAct, IPTReceiptsDoc receipts)
    {
      if (itemAct != null)
      {
        var countBefore = itemAct.Receipts.Items.Count;
        // The receipts are copied into the activity's own receipts, as PTRowData.Receipts does.
        if (!ReferenceEquals(receipts, itemAct.Receipts))
          receipts.CopyTo(itemAct.Receipts);
        var countAfter = itemAct.Receipts.Items.Count;
        var amount = itemAct.Receipts.Items.Count == 0 ? 0 : itemAct.GetActualReplacementCost(PaymentTracker, itemAct.Receipts);
        SetARC(itemAct, amount, false, true);

        var total = itemAct.Receipts.GetTotalQuantity();
        // Partial only when some receipt quantity exists and it is below the activity quantity;
        // e.g. quantity 10 with receipts for 4 is partial, while receipts for 0 are not.
        itemAct.IsPartial = SysMath.CompareDoubles(itemAct.Quantity, total) > 0 && total > 0;
        // Highlight changes only when the receipt count changed: it is turned on when receipts
        // remain and off when all were removed.
        if (countBefore != countAfter)
          itemAct.Highlight = countAfter > 0;
      }
    }

    public void PayRCBenefits(ItemActIDList itemActIDs)
    {
      // IDs that do not resolve are ignored. Deleted, direct-replacement and hidden activities are
      // also skipped.
      foreach (var actID in itemActIDs)
      {
        IPTItemActDoc itemAct;
        if (_estData.Estimate.Get(actID, out itemAct))
        {
          if (!itemAct.Deleted && itemAct.IsDirectReplacement == false && itemAct.Show())
          {
            // Skips activities with no positive recoverable depreciation whose ARC is already set.
            if (SysMath.CompareDoubles(itemAct.RecDepreciation, 0) <= 0 && itemAct.ARC.HasValue)
              continue;
            itemAct.PayRCBenefits();
          }
        }
      }
    }

    /// <summary>
    /// True as soon as any ID qualifies; an empty list gives false.
    /// </summary>
    public bool IsPayRCBenefitsOptionAvailable(ItemActIDList itemActIDs)
    {
      foreach (var actID in itemActIDs)
      {
        if (IsPayRCBenefitsOptionAvailable(actID))
          return true;
      }
      return false;
    }

    public bool IsPayRCBenefitsOptionAvailable(int itemActID)
    {
      IPTItemActDoc itemAct;
      // An ID that does not resolve, or a deleted or direct-replacement activity, never qualifies;
      // otherwise the activity's own check decides.
      if (_estData.Estimate.Get(itemActID, out itemAct))
      {
        // If an item was previously priced in the PTD and now a line is entered to estimate 
        // but left the 'cut' price and clicked on 'Pay RCB', it will incorrectly use that 'cut' price and pay the line item. 
        if (!itemAct.Deleted && (itemAct.IsDirectReplacement == false) && itemAct.IsPayRCBenefitsOptionAvailable())
          return true;
      }
      return false;
    }

    public string GetCheckInfoForReceipt(IPTReceiptDoc receipt)
    {
      // PaidByCheck is 1-based into the payments list and 0 means unpaid; e.g. 3 reads the payment
      // at index 2.
      if (receipt.PaidByCheck == 0)
        return RS.PTD_UNPAID;
      var index = receipt.PaidByCheck - 1;
      var payment = PaymentTracker.Payments.Items.ElementAtOrDefault(index);
      // An index past the end of the list gives the no-check text rather than an exception.
      if (payment == null)
        return RS.PTD_NO_CHECK;
      if (payment.CheckNumber.Length > 0)
        return RS.PTD_CHECK_INFO(payment.CheckNumber, payment.Date.ToShortDateString(), payment.GetAmount());
      // Without a check number, the text is the date and the amount in the current culture's
      // currency format.
      return payment.Date.ToShortDateString() + " " + payment.GetAmount().ToString("C");
    }

    private static bool ActIsUnlockedForARCReplacement(IPTItemActDoc act, bool gtMode)
    {
      // Activities with receipts are never open to ARC entry; gtMode ignores only the ARC lock.
      return act.Receipts.Items.Count == 0 && (!act.ARCLocked || gtMode);
    }

    public bool SetActualReplacementCost(ItemActIDList itemActIDs, double amount, out double lockedAmount, out ItemActIDList changedActIDList)
    {
      return SetActualReplacementCost(itemActIDs, amount, out lockedAmount, false, out changedActIDList);
    }

    /// <summary>
    /// Returns false without changing anything when the locked count is 0 or the amount is below
    /// the locked amount. Otherwise it spreads the net amount over the unlocked activities in one
    /// of three bands and returns true.
    /// </summary>
    public bool SetActualReplacementCost(ItemActIDList itemActIDs, double amount, out double lockedAmount, bool gtMode, out ItemActIDList changedActIDList)
    {
      changedActIDList = new ItemActIDList();
      var count = itemActIDs.Count;
      int locked;
      lockedAmount = GetLockedActualReplacementCost(itemActIDs, out locked, gtMode);
      // The locked count comes from GetLockedActualReplacementCost; a count of 0 ends the call
      // here with no ARC set.
      if (locked == 0)
        return false;
      double netAmount;
      if (!GetNetAmount(amount, lockedAmount, out netAmount))
        return false;
      var totalACV = 0.0;
      var totalRecDepreciation = 0.0;
      var totalReplacementCost = 0.0;
      // The totals cover only activities that resolve and are unlocked; they select the band
      // below.
      foreach (var actID in itemActIDs)
      {
        IPTItemActDoc itemAct;
        if (_estData.Estimate.Get(actID, out itemAct))
        {
          if (itemAct != null && ActIsUnlockedForARCReplacement(itemAct, gtMode))
          {
            totalACV += itemAct.GetACV();
            totalRecDepreciation += itemAct.RecDepreciation;
            totalReplacementCost += itemAct.GetReplacementCost();
          }
        }
      }
      // j advances only for unlocked activities, so the arrays are packed in ID order. Every later
      // pass repeats the same lookup and unlock test so its indexes line up with k in the final
      // loop.
      var newValues = new double[count];
      var maxValues = new double?[count];
      // The net amount fits within ACV. Each share starts from its modified ACV, is capped at the
      // smaller of ARC at last payment and ACV plus the paid part of recoverable depreciation, and
      // is scaled to the net amount at 2 decimals.
      if (SysMath.CompareDoubles(netAmount, totalACV) <= 0)
      {
        var j = 0;
        for (var i = 0; i < count; i++)
        {
          IPTItemActDoc itemAct;
          if (_estData.Estimate.Get(itemActIDs[i], out itemAct))
          {
            if (ActIsUnlockedForARCReplacement(itemAct, gtMode))
            {
              maxValues[j] = Math.Min(itemAct.ARCAtLastPayment, itemAct.GetACV() + Math.Min(itemAct.RCBPaid, itemAct.RecDepreciation));
              newValues[j++] += itemAct.ModifiedACVForMostExpensiveUpgradeItem();
            }
          }
        }
        SysMath.ProportionallyAdjustTotal(newValues, maxValues, netAmount, 2, false);
      }
      else if (SysMath.CompareDoubles(netAmount, totalReplacementCost) <= 0)
      {
        var recVals = new double[count];
        // The part above ACV plus recoverable depreciation is non-recoverable. For example, ACV
        // 100, recoverable 50 and net 170 give 20 here, leaving 50 for recoverable shares.
        var nonRecAmount = SysMath.CompareDoubles(netAmount, totalACV + totalRecDepreciation) > 0 ? netAmount - totalACV - totalRecDepreciation : 0;
        var j = 0;
        for (var i = 0; i < count; i++)
        {
          IPTItemActDoc itemAct;
          if (_estData.Estimate.Get(itemActIDs[i], out itemAct))
          {
            if (ActIsUnlockedForARCReplacement(itemAct, gtMode))
            {
              maxValues[j] = Math.Min(Math.Min(itemAct.RCBPaid, itemAct.RecDepreciation), Math.Max(itemAct.ARCAtLastPayment - itemAct.GetACV(), 0));
              recVals[j] += itemAct.NonRecDepreciation;
              newValues[j++] += itemAct.ModifiedRecDepreciationForMostExpensiveUpgradeItem();
            }
          }
        }
        // The non-recoverable part is split by each activity's non-recoverable depreciation. The
        // recoverable remainder is split by each activity's modified recoverable depreciation,
        // capped at its recoverable amount paid and its ARC headroom above ACV.
        SysMath.ProportionallyAdjustTotal(recVals, null, nonRecAmount, 2, false);
        SysMath.ProportionallyAdjustTotal(newValues, maxValues, netAmount - totalACV - nonRecAmount, 2, false);
        j = 0;
        for (var i = 0; i < count; i++)
        {
          IPTItemActDoc itemAct;
          if (_estData.Estimate.Get(itemActIDs[i], out itemAct))
          {
            if (ActIsUnlockedForARCReplacement(itemAct, gtMode))
            {
              // Each share becomes ACV plus its recoverable and non-recoverable parts.
              newValues[j] += itemAct.GetACV() + recVals[j];
              j++;
            }
          }
        }
      }
      else
      {
        // Above full replacement cost, activities with no recoverable depreciation are fixed at
        // their modified replacement cost. Their cost is taken out of the amount that the others
        // share.
        var substractValue = 0.0;
        var replacementCostAdjusted = false;
        var j = 0;
        for (var i = 0; i < count; i++)
        {
          IPTItemActDoc itemAct;
          if (_estData.Estimate.Get(itemActIDs[i], out itemAct))
          {
            if (ActIsUnlockedForARCReplacement(itemAct, gtMode))
            {
              if (SysMath.CompareDoubles(itemAct.RecDepreciation, 0) == 0)
              {
                substractValue += itemAct.GetReplacementCost();
              }
              else
              {
                maxValues[j] = Math.Min(itemAct.ARCAtLastPayment, itemAct.GetACV() + itemAct.RCBPaid);
                newValues[j] += itemAct.GetModifiedReplacementCostForMostExpensiveUpgradeItem();
                replacementCostAdjusted = true;
              }
              j++;
            }
          }
        }
        // Activities with recoverable depreciation share what remains, each capped at ARC at last
        // payment or ACV plus RCB paid.
        if (replacementCostAdjusted)
        {
          SysMath.ProportionallyAdjustTotal(newValues, maxValues, netAmount - substractValue, 2, false);
        }
        j = 0;
        for (var i = 0; i < count; i++)
        {
          IPTItemActDoc itemAct;
          if (_estData.Estimate.Get(itemActIDs[i], out itemAct))
          {
            if (ActIsUnlockedForARCReplacement(itemAct, gtMode))
            {
              if (SysMath.CompareDoubles(itemAct.RecDepreciation, 0) == 0)
                newValues[j] = itemAct.GetModifiedReplacementCostForMostExpensiveUpgradeItem();
              j++;
            }
          }
        }
        // When no activity has recoverable depreciation, the fixed replacement costs themselves
        // are scaled to the net amount.
        if (!replacementCostAdjusted)
          SysMath.ProportionallyAdjustTotal(newValues, maxValues, netAmount, 2, false);
      }
      // Each unlocked activity receives its share through SetARC and is reported in
      // changedActIDList.
      var k = 0;
      for (var i = 0; i < count; i++)
      {
        IPTItemActDoc itemAct;
        if (_estData.Estimate.Get(itemActIDs[i], out itemAct))
        {
          if (ActIsUnlockedForARCReplacement(itemAct, gtMode))
          {
            var itemActID = itemActIDs[i];
            changedActIDList.Add(itemActID);
            SetActualReplacementCost(itemActID, newValues[k++]);
          }
        }
      }
      return true;
    }

    /// <summary>
    /// An amount of 0 clears ARC, so the net is 0 even when locked amounts exist. A nonzero amount
    /// below the locked total fails; e.g. amount 80 with 100 locked gives -20 and false.
    /// </summary>
    private static bool GetNetAmount(double amount, double lockedAmount, out double netAmount)
    {
      if (SysMath.CompareDoubles(amount, 0) == 0)
      {
        netAmount = 0;
      }
      else
      {
        netAmount = amount - lockedAmount;
        if (SysMath.CompareDoubles(netAmount, 0) < 0)
          return false;
      }
      return true;
    }

    public void SetActualReplacementCost(int itemActID, double amount)
    {
      IPTItemActDoc itemAct;
      if (_estData.Estimate.Get(itemActID, out itemAct))
        SetARC(itemAct, amount, false, false);
    }

    public void SetActualReplacementCost(IPTItemActDoc itemAct, double amount)
    {
      SetARC(itemAct, amount, false, false);
    }

    /// <summary>
    /// ARC becomes null only when the amount, RCB paid and ARC at last payment are all zero;
    /// otherwise even 0 is stored.
    /// </summary>
    public void SetARC(IPTItemActDoc itemAct, double amount, bool fromRemove, bool skipPrevAmountCheck = false)
    {
      var orgAmount = itemAct.ARC ?? 0;
      if (SysMath.CompareDoubles(amount, 0) == 0 && SysMath.CompareDoubles(itemAct.RCBPaid, 0) == 0 && SysMath.CompareDoubles(itemAct.ARCAtLastPayment, 0) == 0)
        itemAct.ARC = null;
      else
        itemAct.ARC = amount;
      // Deferred-amount handling runs when forced, when the amount changed, or when it is zero. A
      // null ARC counts as 0 in the comparison.
      if (skipPrevAmountCheck || SysMath.CompareDoubles(amount, orgAmount) != 0 || SysMath.CompareDoubles(amount, 0) == 0)
      {
        var arcOverridden = false;

        // Done for Defect 4019 "When an estimate is first calulated, the ACV amount on a line item receipt is incorrect".
        if (SysMath.CompareDoubles(amount, 0) > 0 && SysMath.CompareDoubles(itemAct.RCBPaid, 0) > 0)
        {
          // The ARCOverridden flag is only ever set here, never cleared.
          itemAct.ARCOverridden = true;
          // A removal that leaves a nonzero deferred RCB payment forces the deferred amount to 0.
          if (fromRemove && SysMath.CompareDoubles(itemAct.GetRCBDeferredPayment(PaymentTracker), 0) != 0)
          {
            itemAct.OverrideDeferredAmount(0, null, null, null);
            arcOverridden = true;
          }
        }
        // If any receipt carries a user-entered allowed overage, the deferred amount is
        // overridden. It becomes the receipts' summed RC benefits minus RCB paid; e.g. benefits 60
        // and 40 with 30 paid give 70.
        if (itemAct.Receipts.Items.Count > 0)
        {
          var totalRCB = 0d;
          var hasOverAmount = false;
          foreach (var receiptDoc in itemAct.Receipts.Items)
          {
            var hasPreviousOverage = SysMath.CompareDoubles(receiptDoc.TotalAllowedOverageUserEntered, 0) > 0;
            hasOverAmount = hasOverAmount | hasPreviousOverage;
            totalRCB += itemAct.GetRCBenefits(itemAct.Receipts, receiptDoc, PaymentTracker);
          }
          totalRCB -= itemAct.RCBPaid;
          if (hasOverAmount)
          {
            itemAct.OverrideDeferredAmount(totalRCB, null, null, null);
            arcOverridden = true;
          }
        }
        // Without either override above, any earlier deferred override is removed.
        if (!arcOverridden)
        {
          itemAct.ClearOverrideDeferredAmount();
        }
      }
    }

    /// <summary>
    /// IDs that do not resolve are skipped; a resolved activity has its ARC base reset to 0 only
    /// when CanARCBeSet allows it for that ID.
    /// </summary>
    public void ClearARCBase(ItemActIDList itemActIDs)
    {
      foreach (var actID in itemActIDs)
      {
        IPTItemActDoc itemAct;
        if (_estData.Estimate.Get(actID, out itemAct))
        {
          if (CanARCBeSet(actID))
            itemAct.ARCBase = 0;
        }
      }
    }
  }
}
