/*
 * Builds the payment-tracker worksheet from estimate data, fills its coverage-level figures,
 * answers payment questions and reverses payments. AddRoomItem turns one estimate line item into a
 * tracker item with one activity per distributed activity. It takes amounts from
 * FillPTItemActFromItemDist and the attached-note text from GetNotesForItem. It reads
 * _defContentsTaxRate, so the rate set by the last SetDefTaxRate call is the one applied. The Fill
 * helpers copy tax, permit, salvage, deductible and global settings into PaymentTracker. The query
 * methods compute the combined ACV/RC-deferred check and coverage-limit excess, and the Undo
 * methods back out a payment and free the receipts tied to its check position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist.Extensions;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.PaymentTracker
{
  public partial class PTInfo
  {
    #region Public and private methods

    #region Action methods

    /// <summary>
    /// Throws if the line item has no summary reference or its summary item cannot be found.
    /// Returns without adding anything when the item's coverage is not in a non-null coverageIDs
    /// filter. The tracker item is added to the header before its activities are built. It is
    /// removed again at the end if no activity had distributed amounts.
    /// </summary>
    private void AddRoomItem(IPTHeaderDoc ptHeader, IItemDoc item, IGroupingDoc group, int order, List<int> coverageIDs)
    {
      IPTItemDoc ptItem = ptHeader.CreateItem();
      ptItem.RefID = item.ID;

      IItemSummaryRefDoc retSumRef;
      if (!item.GetSummaryRef(out retSumRef))
        throw new Exception("Line item is not a price type");

      Int32 sumRef = retSumRef.SumRef;

      ISumItemDoc retSumItem;
      if (!LaborMinimumVirtualizor.Get(sumRef, out retSumItem))
        throw new Exception("Summary item not found");

      Int32 coverageID = retSumItem.CoverageID;

      //coverage has been filtered so check for existence
      if (coverageIDs != null && !coverageIDs.Contains(coverageID))
        return;

      // The ID is taken only after the coverage filter, so items that are filtered out never
      // consume a tracker ID.
      ptItem.ID = PaymentTracker.GetNextAvailPTID();

      //get the labor min detail it uses if any
      Int32 retLabMinID;
      if (LaborMinimumVirtualizor.IsItemLaborMinimum(item.ID, out retLabMinID))
        ptItem.RefLabMinID = retLabMinID;

      ptItem.LineNumber = retSumRef.LineNumber;
      ptItem.Condition = retSumRef.DepreciationCondition;
      string desc;
      // Builds the display description from the group, the summary description, calc, age,
      // depreciation condition and tags; the result comes back through desc.
      _estData.ExpandDesc(group.ID, retSumItem.Desc, retSumRef.Calc, retSumRef.Age, retSumRef.DepreciationCondition,
        retSumRef.Tags.ToList(), out desc);
      string notes;
      Int32 notesCount;
      // The same notes text is copied onto every kept activity below.
      GetNotesForItem(ptItem.RefID, out notes, out notesCount);
      ptItem.Cat = retSumItem.Cat;
      ptItem.Sel = retSumItem.Sel;
      ptItem.Desc = desc;
      ptItem.Unit = retSumItem.Unit;
      ptItem.CoverageID = coverageID;
      ptItem.SubCoverage = retSumItem.SublimitCoverage;
      ptItem.IsMIL = retSumItem.IsFromMIL();
      bool markedForReplacement = item.MarkedForReplacement;
      ptItem.Notes = notes;
      ptItem.NotesCount = notesCount;
      ptHeader.Items.Add(ptItem);
      Boolean itemsAdded = false;

      IReadOnlySet<int> replacedBy;
      ItemReplacedByType replacedByType;
      _estData.GetReplacedBy(item.ID, out replacedBy, out replacedByType);

      // Only upgrade or upgraded items carry replacement links, and CodeUpgradeItemsMatching
      // records the estimate item ID against the new tracker item ID.
      if (Extensions.ProjDoc.ItemDocExtensions.IsUpgradeItem(item.Availability) || Extensions.ProjDoc.ItemDocExtensions.IsUpgradedItem(replacedByType))
      {
        ptItem.Availability = item.Availability;
        ptItem.ReplacedByType = replacedByType;
        ptItem.Replaces = item.Replaces;
        ptItem.ReplacedBy = replacedBy;
        CodeUpgradeItemsMatching.Add(item.ID, ptItem.ID);
      }

      // Holds the activity whose code is "+" so it is appended after all other activities and gets
      // its ID last. If several activities have that code, only the last one seen is kept.
      IPTItemActDoc plusSubAct = null;
      foreach (ISumActivityDoc sumActivity in retSumItem.SumActivities.Items)
      {
        IPTItemActDoc ptItemAct = ptItem.CreateItem();
        ptItemAct.Act = sumActivity.Act;
        // Every activity of this item gets the same order value passed in by the caller.
        ptItemAct.Order = order;
        // IsPWI must be set before FillPTItemActFromItemDist, which branches on it to place
        // depreciation.
        ptItemAct.IsPWI = retSumItem.PaidIfIncurred;
        ptItemAct.IsDirectReplacement = markedForReplacement;

        // A null result means the activity has no distributed amounts, so it is skipped and never
        // added.
        ItemDistributed mIDist = ProjAmts.ItemDistributedAmounts.GetLinInfo(item.ID, sumActivity.Act);

        if (mIDist != null)
        {
          FillPTItemActFromItemDist(ptItemAct, mIDist, coverageID);

          // Either condition sets ARCTax: the activity carries sales tax, or the summary item is
          // taxable. Each also requires a non-zero default contents rate, and both assign the same
          // rate.
          if ((SysMath.CompareDoubles(ptItemAct.GetSalesTax(), 0) != 0) &&
              (SysMath.CompareDoubles(_defContentsTaxRate, 0) != 0))
            ptItemAct.ARCTax = _defContentsTaxRate;

          if ((retSumItem.Taxable) && (SysMath.CompareDoubles(_defContentsTaxRate, 0) != 0))
            ptItemAct.ARCTax = _defContentsTaxRate;

          if (ptItemAct.Act == "+")
            plusSubAct = ptItemAct;
          else
          {
            ptItemAct.ID = PaymentTracker.GetNextAvailPTID();
            ptItem.Items.Add(ptItemAct);
            itemsAdded = true;
          }

          // Set after the activity is added; it is the same object, so the notes still reach the
          // stored activity.
          ptItemAct.Notes = notes;
        }
      }

      if (plusSubAct != null)
      {
        plusSubAct.ID = PaymentTracker.GetNextAvailPTID();
        ptItem.Items.Add(plusSubAct);
        itemsAdded = true;
      }

      if (!itemsAdded)
        ptHeader.Items.Remove(ptItem);
    }

    /// <summary>
    /// Collects the notes, images and sounds attached directly after the item in its group and
    /// stops at the first unattached item. Entries are numbered from 1, joined as number,
    /// LINE_NUM_POST_PEND, text, with a line break between entries. Example: two attached notes "A"
    /// and "B" give "1" + suffix + "A", a newline, then "2" + suffix + "B", with count 2. If the
    /// item is not found, the result is an empty string and 0.
    /// </summary>
    public void GetNotesForItem(int id, out string notes, out int notesCount)
    {
      notes = string.Empty;
      notesCount = 0;

      IItemDoc item;
      IGroupingDoc group;
      if (EstData.Estimate.Get(id, out item, out group))
      {
        var sb = new StringBuilder();
        var count = 0;
        // Skip starts just past the line item's own position in the group's item list.
        foreach (var itm in group.Items.Items.Skip(group.Items.Items.IndexOf(item) + 1))
        {
          if (!itm.Attached)
            break;

          // The line break goes before each entry except the first, so there is no trailing
          // newline.
          if (sb.Length != 0)
            sb.AppendLine();

          count++;
          var note = string.Empty;
          switch (itm.Type)
          {
            case ItemDocType.Note:
              IItemNoteDoc noteDoc;
              if (itm.GetNote(out noteDoc))
                note = noteDoc.Text;
              break;

            case ItemDocType.Image:
              IItemImageDoc imgDoc;
              if (itm.GetImage(out imgDoc))
              {
                note = imgDoc.Desc;
                // A blank image description falls back to the image Type.
                if (string.IsNullOrWhiteSpace(note))
                  note = imgDoc.Type;
              }
              break;

            case ItemDocType.Sound:
              IItemSoundDoc soundDoc;
              if (itm.GetSound(out soundDoc))
                note = soundDoc.Desc;
              break;

            default:
              note = string.Empty;
              break;
          }

          // Converts RTF to plain text and trims trailing CR/LF before expanding placeholders. The
          // expansion is skipped when _estData is null.
          var retStr = RtfParser.PlainTextFromRtf(note);
          retStr = retStr.TrimEnd('\r', '\n');
          if (_estData != null)
            retStr = _estData.ExpandNote(retStr, item, group);

          // Text longer than MAX_DESC_LENGTH is cut to that many characters and "..." is appended,
          // so the final length is MAX_DESC_LENGTH + 3.
          if (retStr.Length > 0)
          {
            Boolean truncated = false;
            Int32 len = Math.Min(retStr.Length, MAX_DESC_LENGTH);
            if (retStr.Length > MAX_DESC_LENGTH)
              truncated = true;

            retStr = retStr.Substring(0, len);
            if (truncated)
              retStr += "...";
          }

          // The number comes from count, so entries whose text ended up empty still take a number.
          sb.Append(count.ToString());
          sb.Append(LINE_NUM_POST_PEND);
          sb.Append(retStr);
        }

        notes = sb.ToString();
        notesCount = count;
      }
    }

    /// <summary>
    /// Copies one activity's distributed amounts and stamps the current supplement number as both
    /// its supplement and added-on supplement. The coverage apply-to setting defaults to RCV when
    /// the coverage has no entry in _covApplyTo.
    /// </summary>
    private void FillPTItemActFromItemDist(IPTItemActDoc ptItemAct, ItemDistributed itemDist, int coverageID)
    {
      var covApplyTo = _covApplyTo.Keys.Contains(coverageID)
        ? _covApplyTo[coverageID]
        : CovApplyTo.RCV;

      ptItemAct.CovApplyTo = covApplyTo;

      ptItemAct.SupplementNum = PaymentTracker.SupplementNum;
      ptItemAct.AddedOnSupplement = PaymentTracker.SupplementNum;
      ptItemAct.BaseAmount = itemDist.Base;
      ptItemAct.BSCAmount = itemDist.BSCAmount;
      ptItemAct.BSCCode = itemDist.BSCCode;
      ptItemAct.BaseSalesTax = itemDist.Tax;
      ptItemAct.SalesTaxOnBSC = itemDist.TaxOnBSC;
      ptItemAct.BaseAddons = itemDist.Addons;
      ptItemAct.AddonsOnBSC = itemDist.AddonsOnBSC;

      // Paid-if-incurred activities put their whole replacement cost into recoverable depreciation
      // and none into non-recoverable.
      if (ptItemAct.IsPWI)
      {
        //place all gross in rec depreciation
        ptItemAct.RecDepreciation = ptItemAct.GetReplacementCost();
        ptItemAct.NonRecDepreciation = 0.0;
      }
      else
      {
        // With _28Reprice on and the coverage applied as ACV, recoverable depreciation is folded
        // into non-recoverable. Example: rec 30 and non-rec 20 become non-rec 50 and rec 0.
        if (_28Reprice && covApplyTo == CovApplyTo.ACV)
        {
          //all depreciation is now non recoverable
          ptItemAct.NonRecDepreciation = itemDist.NonRecDepreciation + itemDist.RecDepreciation;
          ptItemAct.RecDepreciation = 0.0;
        }
        else
        {
          ptItemAct.RecDepreciation = itemDist.RecDepreciation;
          ptItemAct.NonRecDepreciation = itemDist.NonRecDepreciation;
        }
      }

      ptItemAct.SalvageInsured = itemDist.SalvagedInsured;
      // Example: salvaged total 100 with 60 insured gives SalvageOther 40.
      ptItemAct.SalvageOther = itemDist.SalvagedTotal - itemDist.SalvagedInsured;
      ptItemAct.Quantity = itemDist.Qty;
    }

    /// <summary>
    /// For each worksheet item that is replaced and is an upgrade or upgraded item, it picks the
    /// replacing item. That is the first ReplacedBy ID, or the most expensive upgrade when several
    /// exist and ProjAmts has that info. Each of the picked item's activities is then flagged and
    /// given its own replacement cost plus the replaced item's total.
    /// </summary>
    private void SetModifiedReplacementCostForMostExpensiveUpgradeItems()
    {
      foreach (var room in _ws.Items)
      {
        foreach (var rmItm in room.Items)
        {
          var replacedBy = rmItm.ReplacedBy;
          if (replacedBy.Count > 0)
          {
            if (Extensions.ProjDoc.ItemDocExtensions.IsUpgradeItem(rmItm.Availability) || Extensions.ProjDoc.ItemDocExtensions.IsUpgradedItem(rmItm.ReplacedByType))
            {
              var itmID = replacedBy.FirstOrDefault();

              SingleOrigToMultUpgradeInfo multInfo;
              // The most-expensive lookup is used only when more than one item replaces this one
              // and ProjAmts has an entry for it.
              if (replacedBy.Count > 1 && ProjAmts.OrigItemReplacedByMultUpgrdItems.TryGetValue(rmItm.ID, out multInfo))
                itmID = multInfo.MostExpensiveUpgrdItmID;

              IPTItemDoc rmItm2;
              if (EstData.Estimate.Get(itmID, out rmItm2))
              {
                foreach (var replaces in rmItm2.Replaces)
                {
                  // Reset for each replaced item; if that item is not found, the total stays 0 and
                  // only the upgrade's own cost is stored.
                  double origItmRCV = 0.0;
                  IPTItemDoc replacedItm;
                  if (EstData.Estimate.Get(replaces, out replacedItm))
                  {
                    foreach (var itmAct in replacedItm.Items)
                    {
                      origItmRCV += itmAct.GetReplacementCost();
                    }
                  }

                  // Each pass over Replaces overwrites these values, so with several replaced
                  // items the last one's total is what remains.
                  foreach (var itmAct in rmItm2.Items)
                  {
                    itmAct.MostExpensiveUpgradeItem = true;
                    itmAct.ReplacementCostForMostExpensiveUpgradeItem = itmAct.GetReplacementCost() + origItmRCV;
                  }
                }
              }
            }
          }
        }
      }
    }
    #endregion

    #region Helper methods
    /// <summary>
    /// Uses the first sales tax in list order with a positive rate. If there is none, the rate is
    /// 0, which turns off the ARCTax assignments in AddRoomItem.
    /// </summary>
    private void SetDefTaxRate()
    {
      _defContentsTaxRate = 0.0;
      var salesTax = EstData.Estimate.Prm.SalesTaxes.Items.FirstOrDefault(x => x.Rate > 0);
      if (salesTax != null)
      {
        _defContentsTaxRate = salesTax.Rate;
      }
      _defContentsTaxRate = SysMath.Round(_defContentsTaxRate, 3);
    }

    /// <summary>
    /// When the Defect27_5ResetReprice fix is not in use, it asks ReportTots with -1 instead of a
    /// coverage ID and stores one rounded total. Otherwise it rounds each coverage's amount to 2
    /// places and writes it to that coverage's additional-charges entry, creating the entry if
    /// missing.
    /// </summary>
    private void FillPermitsAndFees()
    {
      if (!_estData.Estimate.UseFixedCodeForDefect(DefectFlags.Defect27_5ResetReprice)) // old way
      {
        PaymentTracker.PermitsAndFees = SysMath.Round(ProjAmts.ReportTots.GetPermitAndFeesWithAddonsAndTaxesByCov(-1), 2);
      }
      else
      {
        foreach (var covDoc in EstData.Estimate.Adm.CoverageLossInfo.Coverages.GetList(true))
        {
          var covID = covDoc.ID;
          var amount = SysMath.Round(ProjAmts.ReportTots.GetPermitAndFeesWithAddonsAndTaxesByCov(covID), 2);
          var addCharges = PaymentTracker.AdditionalChargesAmts.GetByIDCreateIfNecessary(covID);
          addCharges.Amount = amount;
        }
      }
    }

    private void FillLumpSalvage()
    {
      // Lump salvage is only carried under the LumpSum option; otherwise it is 0.
      PaymentTracker.LumpSalvage = (_estData.Estimate.Prm.SalvageOption == SalvageOptionEnum.LumpSum) ? _estData.Estimate.Prm.SalvageRetention : 0.0;
    }

    /// <summary>
    /// Creates or updates one deductible record per coverage with deductible, coinsurance,
    /// over-limit, absorbed and settlement-factor figures. It then adds ACV/RC overages and one
    /// sub-record per sublimit from the policy-limit info.
    /// </summary>
    private void FillDeducts()
    {
      var covs = EstData.Estimate.Adm.CoverageLossInfo.Coverages;
      var paAmounts = ProjAmts.ReportTots;
      foreach (var covDoc in covs.GetList(true))
      {
        var covID = covDoc.ID;
        var deduct = PaymentTracker.Deducts.GetByIDCreateIfNecessary(covID);

        deduct.Deduct = paAmounts.GetDeductByCov(covID);
        deduct.CoInsACV = paAmounts.GetCoinsuranceACVAdjustedByCov(covID);
        deduct.CoInsRC = paAmounts.GetCoinsuranceRCAdjustedByCov(covID);
        deduct.ExcessACV = paAmounts.GetAmountOverLimitsAdjByCov(covID);
        deduct.ExcessRC = paAmounts.GetAmountOverLimitsResidualByCov(covID);
        deduct.DeductAbsorbed = paAmounts.GetDeductAbsorbedByCov(covID);
        deduct.SettlementFactor = paAmounts.GetFactorDeductionByCov(covID);

        var isApplyToBoth = false;
        // When a coverage applies to BOTH and the totals treat it as ACV, the RC coinsurance and
        // excess are cleared and the flag is raised so sublimit RC excess is zeroed too. Otherwise
        // only the ACV coinsurance is cleared.
        if (covs.GetApplyTo(covDoc) == CovApplyTo.BOTH)
        {
          if (paAmounts.GetCoverageApplyTo(covDoc) == CovApplyTo.ACV)
          {
            deduct.CoInsRC = 0.0;
            deduct.ExcessRC = 0.0;
            isApplyToBoth = true;
          }
          else
          {
            deduct.CoInsACV = 0.0;
          }
        }

        LimitInfo limInfo;
        if (ProjAmts.PolicyLimitExcessInfo.GetLimitInfoByCov(covID, out limInfo))
        {
          // The first argument is false for the ACV overage and true for the RC overage, as the
          // assignments below show.
          var overageACV = limInfo.GetOverageAmount(false, true, null);
          var overageRC = limInfo.GetOverageAmount(true, true, null);
          deduct.ACVOverage = overageACV;
          deduct.RCOverage = overageRC;

          foreach (var subCovID in limInfo.Sublimits.Keys)
          {
            var aggSingleLimit = limInfo.Sublimits[subCovID];
            var subDeduct = deduct.SubDeductsDoc.GetByIDCreateIfNecessary(subCovID);
            subDeduct.ExcessACV = aggSingleLimit.ACVOverageAmount;
            // RC excess is forced to 0 only for the BOTH-applied-as-ACV case above.
            subDeduct.ExcessRC = isApplyToBoth ? 0 : aggSingleLimit.RCOverageAmount;
            subDeduct.SingleLimit = aggSingleLimit.SingleLimit;
            subDeduct.AggregateLimit = aggSingleLimit.AggregateLimit;

            var overageSubACV = aggSingleLimit.GetOverageAmount(false);
            var overageSubRC = aggSingleLimit.GetOverageAmount(true);
            var acvAtAggLmt = aggSingleLimit.AcvAtAggregateLimit;
            var rcAtAggLmt = aggSingleLimit.RcAtAggregateLimit;
            subDeduct.ACVOverage = overageSubACV;
            subDeduct.RCOverage = overageSubRC;
            subDeduct.AcvAtAggregateLimit = acvAtAggLmt;
            subDeduct.RcAtAggregateLimit = rcAtAggLmt;
          }
        }
      }
    }

    /// <summary>
    /// Copies sales taxes, overhead, profit, cumulative O&amp;P and price adjustments from the
    /// estimate. It then flags that the tracker holds O&amp;P/tax info.
    /// </summary>
    private void FillGlobals()
    {
      _estData.Estimate.Prm.SalesTaxes.CopyTo(PaymentTracker.SalesTaxes);
      PaymentTracker.Overhead = _estData.Estimate.Prm.Overhead;
      PaymentTracker.Profit = _estData.Estimate.Prm.Profit;
      PaymentTracker.CumulativeOP = _estData.Estimate.Prm.CumulativeOP;
      _estData.Estimate.PriceAdjustments.CopyTo(PaymentTracker.PriceAdjustments);
      PaymentTracker.HasOPTaxInfo = true;
    }

    /// <summary>
    /// The check amount is ACV plus deferred minus overpayment, rounded to 2 places. Example: acv
    /// 1000.004, deferred 250 and overage 50.5 give 1199.50. Deferred comes from the RCB deferred
    /// amount, or, when benefits stay within coverage, from pending payments minus RC already paid.
    /// </summary>
    public void GetCombinedACVRCDeferredPaymentsAmounts(CoverageIDList covIDList, out double acv, out double deferred, out double overage, out double checkAmount, out double sfAmountDueCustomer)
    {
      var wsAmounts = Amounts.WSAmounts;
      acv = wsAmounts.GetOutstandingACVSettlementCov(covIDList);
      if (!wsAmounts.PTBenefitsWithinCoverage)
        deferred = wsAmounts.GetRCBDeferredPaymentCovIgnoreACV(covIDList);
      else
        deferred = wsAmounts.PTBenefitsWithinCoverageItems.GetTotalPendingPayment(covIDList) - wsAmounts.GetRCPaid(covIDList);

      overage = wsAmounts.GetOverpayment(covIDList);
      checkAmount = SysMath.Round(acv + deferred - overage, 2);
      sfAmountDueCustomer = wsAmounts.GetTotalPaymentPending(covIDList);
    }

    /// <summary>
    /// True when the combined check would be positive, when any activity in the listed coverages
    /// has ARC adjusted below ACV, or when any group receipt has a negative PaidOnCheck. The
    /// receipt test covers all groups, whatever their coverage.
    /// </summary>
    public bool CombinedACVRCDeferredPaymentIsPossible(CoverageIDList covIDList)
    {
      double acv;
      double deferred;
      double overage;
      double amount;
      double sfAmountDueCustomer;
      GetCombinedACVRCDeferredPaymentsAmounts(covIDList, out acv, out deferred, out overage, out amount, out sfAmountDueCustomer);

      if (SysMath.CompareDoubles(amount, 0.0) > 0.0)
        return true;

      foreach (var ptHeader in PaymentTracker.Worksheet.Items)
        foreach (var ptItem in ptHeader.Items)
          if (covIDList.Contains(ptItem.CoverageID))
            foreach (var ptItemAct in ptItem.Items)
              if (ptItemAct.ARCAdjustedBelowACV)
                return true;

      // UnsetGroupReceiptsWithPaidCheck resets PaidOnCheck to -1, so receipts freed by an undo
      // satisfy this test.
      foreach (var ptGroup in PaymentTracker.GroupReceipts.Items)
        foreach (var ptReceipt in ptGroup.Items)
          if (ptReceipt.PaidOnCheck < 0)
            return true;

      return false;
    }

    /// <summary>
    /// Returns false with a null list right away when the coverages apply limits or
    /// CollapseOldTOLOnPrint is set. Otherwise the list is created only when the first excess is
    /// found, and the result is true exactly when it exists.
    /// </summary>
    public bool WillCombinedACVRCDeferredPaymentExceedCoverageLimits(CoverageIDList covIDs, out PTExceedsCoverageLimitList exceedsList)
    {
      exceedsList = null;

      if ((EstData.Estimate.Adm.CoverageLossInfo.Coverages.ApplyLimits) || ((EstData.Estimate.Adm.CoverageLossInfo.CollapseOldTOLOnPrint)))
        return false;

      var ptCovLst = GetCoverageList();
      foreach (var covID in covIDs)
      {
        var ptCovInfo = ptCovLst.GetFromCoverageID(covID);

        if (ptCovInfo.NoLimit == false)
        {
          //check coverage limit
          if (SysMath.CompareDoubles(ptCovInfo.TotalOutstanding, 0.0) > 0.0)
          {
            // Excess is outstanding plus already applied minus the effective limit. Example: 3000
            // outstanding, 8000 applied and a 10000 limit give 1000.
            var dAmount = ptCovInfo.TotalOutstanding + ptCovInfo.AmountAlreadyApplied - ptCovInfo.EffectiveLimit;
            if (SysMath.CompareDoubles(dAmount, 0.0) > 0.0)
            {
              if (exceedsList == null)
                exceedsList = new PTExceedsCoverageLimitList();

              var limInfo = new PTExceedsCoverageLimitInfo();
              limInfo._covID = covID;
              limInfo._amount = dAmount;
              exceedsList.Add(limInfo);
            }
          }
        }

        var subCovCnt = ptCovInfo.SubCoverageCount;
        for (var k = 0; k < subCovCnt; k++)
        {
          var ptSubCovInfo = ptCovInfo.GetNthSubCoverageInfo(k);
          var subCovID = ptSubCovInfo.SubCoverageID;
          var totOutstanding = ptSubCovInfo.TotalOutstanding;

          PTExceedsCoverageLimitInfo limInfo = null;
          if (ptSubCovInfo.NoAggregateLimit == false)
          {
            if (SysMath.CompareDoubles(totOutstanding, 0.0) > 0.0)
            {
              // Same formula against the sub-coverage aggregate limit; limInfo keeps that entry so
              // single-limit items can attach to it.
              var exceedsSubCvrAggLimit = totOutstanding + ptSubCovInfo.AmountAlreadyApplied - ptSubCovInfo.AggregateLimit;
              if (SysMath.CompareDoubles(exceedsSubCvrAggLimit, 0.0) > 0.0)
              {
                if (exceedsList == null)
                  exceedsList = new PTExceedsCoverageLimitList();

                limInfo = new PTExceedsCoverageLimitInfo();
                limInfo._covID = covID;
                limInfo._subCovID = subCovID;
                limInfo._amount = exceedsSubCvrAggLimit;
                exceedsList.Add(limInfo);
              }
            }
          }

          if (ptSubCovInfo.NoSingleLimit == false)
          {
            if (SysMath.CompareDoubles(totOutstanding, 0.0) > 0.0)
            {
              CollectItemsThatExceedSingleCoverageLimit(ptSubCovInfo);
              if (ptSubCovInfo._itemsExceedingSingleLimit != null)
              {
                if (exceedsList == null)
                  exceedsList = new PTExceedsCoverageLimitList();

                // Without an aggregate excess, a zero-amount entry is made just to carry the items
                // over the single limit.
                if (limInfo == null)
                {
                  limInfo = new PTExceedsCoverageLimitInfo();
                  limInfo._covID = covID;
                  limInfo._subCovID = subCovID;
                  limInfo._amount = 0.0;
                  exceedsList.Add(limInfo);
                }

                limInfo._itemsExceedingSingleLimit = ptSubCovInfo._itemsExceedingSingleLimit;
              }
            }
          }
        }
      }

      return (exceedsList != null);
    }

    /// <summary>
    /// For each worksheet item in the sub-coverage, it sums cost per unit over non-deleted
    /// activities with positive quantity. The sum is rounded to the estimate's unit-price decimal
    /// places. The item is reported when that cost exceeds the single limit and at least one
    /// counted activity has not been warned.
    /// </summary>
    private void CollectItemsThatExceedSingleCoverageLimit(PTSubCoverageInfo subCovInfo)
    {
      var subCovID = subCovInfo._subCoverageID;
      var singleLimit = subCovInfo.SingleLimit;

      var paRmsDoc = PaymentTracker.Worksheet;
      foreach (var ptRoomDoc in paRmsDoc.Items)
      {
        foreach (var ptItemDoc in ptRoomDoc.Items)
        {
          if (ptItemDoc.SubCoverage == subCovID)
          {
            var costPerUnit = 0.0;
            // Starts true, so an item with no non-deleted activities counts as fully warned and is
            // never reported.
            var allItemsWarned = true;

            foreach (var ptItemActDoc in ptItemDoc.Items)
            {
              if (ptItemActDoc.Deleted == false)
              {
                var itemAct = ptItemActDoc;
                if (SysMath.CompareDoubles(itemAct.Quantity, 0) > 0)
                {
                  // Takes the larger of the adjusted total and the effective ARC, or the adjusted
                  // total when ARC is null. Example: adjusted 600 for qty 2 plus adjusted 300 for
                  // qty 1 gives 600 per unit, which is reported against a 500 limit.
                  if (itemAct.ARC == null || SysMath.CompareDoubles(itemAct.AdjustedTotal(), itemAct.GetEffectiveARC()) >= 0)
                    costPerUnit += (itemAct.AdjustedTotal())/itemAct.Quantity;
                  else
                    costPerUnit += (itemAct.GetEffectiveARC())/itemAct.Quantity;
                }

                if (!itemAct.SingleLimitWarned)
                  allItemsWarned = false;
              }
            }

            costPerUnit = SysMath.Round(costPerUnit, EstData.GetUnitPriceDecPlaces());
            if ((SysMath.CompareDoubles(costPerUnit, singleLimit) > 0) && (!allItemsWarned))
            {
              var info = new PTSubCoverageSingleLimitInfo();
              info._itemID = ptItemDoc.ID;
              info._desc = ptItemDoc.Desc;
              info._costPerUnit = costPerUnit;

              subCovInfo.AddItemExceedingSingleLimit(info);
            }
          }
        }
      }
    }

    /// <summary>
    /// Builds one line per receipt that is found; receipts that are not found are skipped. A group
    /// with more than one receipt is labelled as updated, otherwise as added. The header is
    /// prepended only when at least one line exists, so nothing found gives an empty string.
    /// </summary>
    public string GetGroupReceiptNotes(List<int> recIDs)
    {
      var notesStr = string.Empty;
      foreach (var recID in recIDs)
      {
        IPTGroupReceiptDoc retRec;
        IPTGroupReceiptGroupDoc retGrp;
        if (EstData.Estimate.Get(recID, out retRec, out retGrp))
        {
          notesStr += string.Format("\r\n{0} {1}",
            retGrp.Items.Count > 1 ? RS.PTD_UPDATED : RS.PTD_ADD,
            retGrp.Name);
        }
      }

      if (notesStr.Length > 0)
        notesStr = notesStr.Insert(0, RS.PTD_GR_HEADER);

      return notesStr;
    }

    public void OverrideDeferredAmount(IPTItemActDoc itemAct, double amount, string note, string overrideReason, string overrideReasonOther)
    {
      // Prefixes the note with the estimate user, a colon, the current local time in default
      // string form, and a newline.
      note = string.Concat(_estData.Estimate.Info.User, ":", DateTime.Now, "\n", note);
      itemAct.OverrideDeferredAmount(amount, note, overrideReason, overrideReasonOther);
    }

    public bool HasCheckNumberBeenUsed(string checkNum)
    {
      // Exact, case-sensitive string match against every recorded payment.
      foreach (var pmt in PaymentTracker.Payments.Items)
      {
        if (pmt.CheckNumber == checkNum)
          return true;
      }

      return false;
    }
    #endregion

    #region Undo Payment methods
    /// <summary>
    /// For each activity the payment references, it backs out the paid amount and restores the ARC
    /// flags saved in the reference. It then clears receipt links to this check across the
    /// worksheet and group receipts. ACV-paid flags are cleared only when the payment's flags
    /// include ACV, Supplement or PrintSupp.
    /// </summary>
    private void UndoACV_RCDeferredPayment(IPTPaymentDoc payment)
    {
      //remove the RCV and initialize the record
      foreach (var refDoc in payment.PTPaymentRefs.Items)
      {
        var ptID = refDoc.refID;

        IPTItemActDoc ptItemAct;
        if (_estData.Estimate.Get(ptID, out ptItemAct))
        {
          var v = ptItemAct.ARC;
          // If ARC is null the lifted comparison is false, so the activity is not highlighted.
          if (v > 0.0 && ptItemAct.GetReplacementCost() > 0)
            ptItemAct.Highlight = true;

          ptItemAct.GetBackoutRCBPayment(refDoc.Amount);

          ptItemAct.ARCAdjustedBelowACV = refDoc.ARCAdjustedBelowACV;
          ptItemAct.ARCAtLastPayment = refDoc.ARCAtLastPayment;
        }
      }

      // One-based position, the value receipts store in PaidByCheck and PaidOnCheck.
      var checkPos = payment.GetPosition(PaymentTracker.Payments) + 1;
      var covList = new CoverageIDList();
      foreach (var distDoc in payment.PTPaymentDists.Items)
      {
        var amount = distDoc.Amount;
        var distCovID = distDoc.CoverageID;
        // Only coverages that got a positive amount from this payment go into the flag lookup.
        if (amount > 0)
        {
          covList.Add(distCovID);
        }
      }

      string checkNumber;
      var flags = GetPaymentFlags(this, covList, payment, out checkNumber);
      var checkForACV = (((PTPayTypeFlags.ACV & flags) == PTPayTypeFlags.ACV) ||
                         ((PTPayTypeFlags.Supplement & flags) == PTPayTypeFlags.Supplement) ||
                         ((PTPayTypeFlags.PrintSupp & flags) == PTPayTypeFlags.PrintSupp));

      foreach (var ptHdrDoc in PaymentTracker.Worksheet.Items)
      {
        foreach (var ptItemDoc in ptHdrDoc.Items)
        {
          foreach (var ptItemActDoc in ptItemDoc.Items)
          {
            UnsetReceiptsWithPaidCheck(ptItemActDoc, checkPos);

            if (checkForACV)
            {
              ResetACVPaidFlag(payment, ptItemActDoc);
            }
          }
        }
      }

      UnsetGroupReceiptsWithPaidCheck(checkPos);
    }

    /// <summary>
    /// Only activities from the same supplement as the payment lose their ACV-paid mark.
    /// </summary>
    private void ResetACVPaidFlag(IPTPaymentDoc payment, IPTItemActDoc itemAct)
    {
      if (payment.SupplementNum == itemAct.SupplementNum)
        itemAct.ACVPaid = false;
    }

    /// <summary>
    /// Item receipts paid by this check go back to 0, unlike group receipts, which go to -1.
    /// </summary>
    private void UnsetReceiptsWithPaidCheck(IPTItemActDoc itemAct, int checkPos)
    {
      foreach (var ptReceiptDoc in itemAct.Receipts.Items)
        if (ptReceiptDoc.PaidByCheck == checkPos)
          ptReceiptDoc.PaidByCheck = 0;
    }

    private void UnsetGroupReceiptsWithPaidCheck(int checkPos)
    {
      foreach (var ptGroupRecGroupDoc in PaymentTracker.GroupReceipts.Items)
        foreach (var ptReceiptDoc in ptGroupRecGroupDoc.Items)
          if (ptReceiptDoc.PaidOnCheck == checkPos)
            ptReceiptDoc.PaidOnCheck = -1;
    }

    /// <summary>
    /// Only Advanced, ACV_RCDeferred and LossOfUse payments are reversed; any other type leaves the
    /// tracker unchanged.
    /// </summary>
    private void UndoPayment(IPTPaymentDoc payment)
    {
      switch (payment.PaymentType)
      {
        case PTPaymentType.Advanced:
        case PTPaymentType.ACV_RCDeferred:
        case PTPaymentType.LossOfUse:
          UndoACV_RCDeferredPayment(payment);
          break;
      }
    }
    #endregion

    #endregion
  }
}
