/*
 * Answers report questions about an estimate by walking a chain of ABPair filters. Each pair's
 * question picks a branch, its answer picks a record (a coverage, purchase order item, checklist
 * heading or sublimit), and Next moves one level deeper. When the chain ends, the current
 * QuestionID picks which field of that record goes into _answer. The returned ABStatus tells the
 * caller whether an answer was set (OK), the selected record was missing (NoAnswer), the question
 * is not known here (NotHandled) or a wildcard was refused. Summed additional-coverage lookups
 * keep a per-primary-coverage ID list in _filteredAddlCovIDs across calls.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Core.Data;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.ContactAB;
using Ixrerio.Data.ProjDoc;
using Core.Rpt.Data;
using Core.Rpt.Print;
using Core.Rpt.Res;
using Core.Sys;
using Core.Sys.Drawing;

namespace Ixrerio.Rpt.ProjAB
{
  public partial class ProjAB : AnswerBase, IEstDataAB
  {
    /// <summary>
    /// Returns the price list description for a code, or an empty string when the code is empty,
    /// the tables are absent or the lookup fails.
    /// </summary>
    string GetPLDesc([NotNull] string plCode)
    {
      PriceListRecord plr;
      // The length and null checks short-circuit, so Get runs only with a non-empty code and
      // loaded tables.
      if (plCode.Length > 0 && EstData.Xm8Tables != null && EstData.Xm8Tables.PriceList.Get(plCode, out plr))
      {
        return plr.Description;
      }

      return string.Empty;
    }

    /// <summary>
    /// Entry point for one level below the estimate: the first pair's question chooses the handler,
    /// and NotHandled goes back so the caller can try other sources.
    /// </summary>
    ABStatus GetValueFromEstimateNextLevel([NotNull] ABPair filter)
    {
      switch ((ABID)filter.Question.QuestionID)
      {
        case ABID.CLIENT:
          return GetValueFromClient(filter);

        case ABID.CLAIM_REP:
          return GetValueFromClaimRep(filter);

        case ABID.COV_INFO:
          return GetValueFromCoverageInfo(filter);

        case ABID.ESTIMATOR:
          return GetValueFromEstimator(filter);

        case ABID.SALES_REP:
          return GetValueFromSalesRep(filter);

        case ABID.REFERENCE:
          return GetValueFromReference(filter);

        case ABID.AGENCY:
          return GetValueFromAgency(filter);

        case ABID.CLAIMANT:
          return GetValueFromClaimant(filter);

        case ABID.CONTRACTOR:
          return GetValueFromContractor(filter);

        case ABID.PROPERTY_CONTACT:
          return GetValueFromPropertyContact(filter);

        case ABID.REPORT_TOTALS:
          return GetValueFromReportTotals(filter);

        case ABID.SALES_TAX:
          return GetValueFromSalesTax(filter);

        case ABID.EST_IMAGE:
          return GetValueFromEstImage(filter);

        case ABID.ACT_ACCUM:
          // Activity breakdown and purchase order handlers take their source document here, so the
          // same handlers can be reused with other sources.
          return GetValueFromActivityBreakdown(_projAmounts.Totals, filter);

        case ABID.SF_PURCHASE_ORDER:
          return GetValueFromPurchaseOrder(EstData.SFPurchaseOrder, filter);

        case ABID.UNDERWRITING_CHECKLIST:
          // The checklist pair itself selects nothing, so only the rest of the chain is passed;
          // null there means a question about the whole checklist.
          return GetValueFromUnderwritingChecklist(filter.Next);

        case ABID.STATEMENTOFLOSS:
          return GetValueFromStatementOfLoss(filter);

        case ABID.XPERT_VARS:
          // The remaining chain is resolved by XpertVars into a fresh pair for the current
          // question. On success the answer is copied and control breaks out to the final OK; this
          // is the only case that does not return directly.
          var next = filter.Next;
          var pair = new ABPair(_question, new ABAnswer(0));
          if (EstData.Info.XpertVars.GetAnswer(next, pair))
          {
            _answer = pair.Answer.Answer;
          }
          else
          {
            return ABStatus.NoAnswer;
          }
          break;

        case ABID.KEY:
          // The key branch ignores the filter and is driven only by the current QuestionID.
          return GetValueFromEstimateKey(QuestionID);

        default:
          return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }

    /// <summary>
    /// Handles only DEPR_SPECIFIED_AMOUNT, formatting a resource string with the current region's
    /// currency symbol; every other key gives NotHandled.
    /// </summary>
    ABStatus GetValueFromEstimateKey(ABID keyValue)
    {
      var status = ABStatus.NotHandled;

      switch (keyValue)
      {
        case ABID.DEPR_SPECIFIED_AMOUNT:
          _answer = RS.RES_TOK_18615(RegionInfo.CurrentRegion.CurrencySymbol);

          status = ABStatus.OK;
          break;
      }
      return status;
    }

    /// <summary>
    /// Answers only at the end of the chain. A pair followed by another pair gives NotHandled.
    /// </summary>
    ABStatus GetValueFromPurchaseOrder([NotNull] SFPurchaseOrderDoc doc, [NotNull] ABPair filter)
    {
      ABPair next = filter.Next;
      if (next == null)
      {
        if (QuestionID == ABID.PurchaseOrderClientAddressStreets)
        {
          _answer = doc.ClientAddress.AllStreets("\n");
          return ABStatus.OK;
        }

        if (QuestionID == ABID.PurchaseOrderClientAddress2)
        {
          _answer = doc.ClientAddress.CityStatePostal;
          return ABStatus.OK;
        }

        if (QuestionID == ABID.PurchaseOrderClaimNumber)
        {
          _answer = doc.ClaimNum;
          return ABStatus.OK;
        }

        // Any other question is treated as one about a line item, with the pair's answer as the
        // component ID. For example, answer 7 selects component 7, and the same filter is handed
        // on, so its Next is still null there.
        int componentID = filter.Answer.GetInt();
        PurchaseOrderItemDoc componentDoc;
        doc.Components.FindByID(out componentDoc, componentID);
        if (componentDoc != null)
        {
          return GetValueFromPurchaseOrderItem(componentDoc, filter);
        }
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Maps the current question to one field of a purchase order item; both quantity and unit
    /// questions pass the unit code through the display translator.
    /// </summary>
    ABStatus GetValueFromPurchaseOrderItem([NotNull] PurchaseOrderItemDoc doc, [NotNull] ABPair filter)
    {
      ABPair next = filter.Next;
      if (next == null)
      {
        if (QuestionID == ABID.PurchaseOrderItemQuantity)
        {
          string unit = doc.Unit;
          unit = Translator.UnitCodeToDisplay(unit);

          // The quantity and the display unit are joined by one space; a quantity of 12 with
          // display unit U gives "12 U".
          _answer = doc.Quantity + " " + unit;
          return ABStatus.OK;
        }

        if (QuestionID == ABID.PurchaseOrderItemUnit)
        {
          string unit = doc.Unit;
          unit = Translator.UnitCodeToDisplay(unit);

          _answer = unit;
          return ABStatus.OK;
        }

        if (QuestionID == ABID.Description)
        {
          _answer = doc.Description;
          return ABStatus.OK;
        }

        if (QuestionID == ABID.PurchaseOrderItemSKUNumber)
        {
          _answer = doc.SKUNumber;
          return ABStatus.OK;
        }

        if (QuestionID == ABID.PurchaseOrderItemUnitCost)
        {
          _answer = doc.Price;
          return ABStatus.OK;
        }

        if (QuestionID == ABID.Comment)
        {
          _answer = doc.Comment;
          return ABStatus.OK;
        }
      }
      return ABStatus.NotHandled;
    }

    /// <summary>
    /// The first level of the underwriting checklist. Whole-checklist questions arrive with a null
    /// filter: HAS_DATA reads the checklist structure in UwChecklistDoc, while the comment text
    /// comes from the estimate's own Checklist answers.
    /// </summary>
    ABStatus GetValueFromUnderwritingChecklist([CanBeNull] ABPair filter)
    {
      if (filter == null)
      {
        switch (QuestionID)
        {
          case ABID.HAS_DATA:
            _answer = UwChecklistDoc.ContainsNonEmptyOuterHeadingTitle();
            return ABStatus.OK;

          case ABID.Comment:
            _answer = EstData.Checklist.Comments;
            return ABStatus.OK;

          default:
            return ABStatus.NotHandled;
        }
      }

      // Only a specific outer heading can be drilled into; any other pair type at this level is
      // not handled.
      if (filter.Question.QuestionID == (int)ABID.UnderWritingChecklistForSpecificOuterHeading)
      {
        return GetValueFromUwOuterHeading(filter);
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// The pair's answer is an outer heading title. An unknown title gives NoAnswer, which keeps a
    /// missing heading apart from an unsupported question.
    /// </summary>
    ABStatus GetValueFromUwOuterHeading([NotNull] ABPair filter)
    {
      UnderwritingOuterHeadingDoc outerHeading;
      var outerTitle = filter.Answer.GetString();

      if (!UwChecklistDoc.Get(outerTitle, out outerHeading))
      {
        return ABStatus.NoAnswer;
      }

      if (filter.Next == null)
      {
        if (QuestionID == ABID.Description)
        {
          var ab = outerHeading.Description;
          _answer = Translator.MiscStrToDisplay(ab);
          return ABStatus.OK;
        }
        return ABStatus.NotHandled;
      }

      // Deeper lookups must name a heading inside this outer heading, and only its Headings
      // collection is searched.
      if (filter.Next.Question.QuestionID == (int)ABID.UnderwritingChecklistForSpecificHeading)
      {
        return GetValueFromUwHeading(filter.Next, outerHeading.Headings);
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Same pattern one level down. A null headings collection is treated like an unknown heading
    /// title and gives NoAnswer.
    /// </summary>
    ABStatus GetValueFromUwHeading([NotNull] ABPair filter, [CanBeNull] UnderwritingHeadingsDoc headings)
    {
      var heading = filter.Answer.GetString();
      UnderwritingHeadingDoc headingTitle;
      if (headings == null || !headings.Get(heading, out headingTitle))
      {
        return ABStatus.NoAnswer;
      }

      if (filter.Next == null)
      {
        if (QuestionID == ABID.Description)
        {
          var ab = headingTitle.Description;
          _answer = Translator.MiscStrToDisplay(ab);
          return ABStatus.OK;
        }
        return ABStatus.NotHandled;
      }

      if (filter.Next.Question.QuestionID == (int)ABID.UnderWritingChecklistQuestionsArray)
      {
        return GetValueFromUwQuestion(filter.Next, headingTitle.Questions);
      }

      return ABStatus.NotHandled;
    }

    /// <summary>
    /// The pair's answer is the question key. Get succeeding with a null question is also treated
    /// as no answer.
    /// </summary>
    ABStatus GetValueFromUwQuestion([NotNull] ABPair filter, [CanBeNull] UnderwritingQuestionsDoc questions)
    {
      UnderwritingQuestionDoc question;
      var key = filter.Answer.GetString();
      if (questions == null || !questions.Get(key, out question) || question == null)
      {
        return ABStatus.NoAnswer;
      }

      // Questions are the deepest level, so any further pair gives NotHandled.
      if (filter.Next != null)
      {
        return ABStatus.NotHandled;
      }

      switch (QuestionID)
      {
        case ABID.Description:
          var ab = question.Description;
          _answer = Translator.MiscStrToDisplay(ab);
          return ABStatus.OK;

        case ABID.LineNumber:
          _answer = question.LineNumber;
          return ABStatus.OK;
        
        default:
          // Any question other than description and line number is treated as a request for the
          // question's answer state.
          return GetValueFromUwQuestionAnswer(question);
      }
    }

    /// <summary>
    /// Reads the stored answer by the question's attribute and falls back to DefaultAnswer when the
    /// stored value is null or empty.
    /// </summary>
    ABStatus GetValueFromUwQuestionAnswer([NotNull] UnderwritingQuestionDoc question)
    {
      var answer = EstData.Checklist.GetAnswer(question.Attribute);
      if (string.IsNullOrEmpty(answer))
      {
        answer = question.DefaultAnswer;
      }

      switch (QuestionID)
      {
        // The Yes, No and N/A flags compare exact, case-sensitive strings, so at most one of them
        // is true for a given answer.
        case ABID.UnderWritingChecklistQuestionAnswerYes:
          _answer = answer == "Yes";
          return ABStatus.OK;

        case ABID.UnderWritingChecklistQuestionAnswerNo:
          _answer = answer == "No";
          return ABStatus.OK;

        case ABID.UnderWritingChecklistQuestionAnswerNotApplicable:
          _answer = answer == "N/A";
          return ABStatus.OK;

        case ABID.TYPE_TEXT:
          _answer = question.IsTextAnswer;
          return ABStatus.OK;

        case ABID.UnderWritingChecklistQuestionDefaultAnswer:
          // Despite the question name, this returns the effective answer: the stored value when
          // present, the default only otherwise.
          _answer = answer;
          return ABStatus.OK;

        // Text answers carry a "|Text=|" prefix; "|Text=|Roof ok" gives "Roof ok". Replace removes
        // every occurrence of the marker, and answers without the prefix give an empty string.
        case ABID.TEXT:
          if (answer.Length > 0 && answer.StartsWith("|Text=|"))
          {
            _answer = answer.Replace("|Text=|", "");
          }
          else
          {
            _answer = String.Empty;
          }
          return ABStatus.OK;
      }
      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Resolves a coverage from the pair's answer, then either answers about it or passes the
    /// coverage on to a deeper branch.
    /// </summary>
    ABStatus GetValueFromCoverageInfo([NotNull] ABPair filter)
    {
      if (filter.Answer.AllAnswers)
      {
        return ABStatus.WildcardNotSupported;
      }

      int id;
      // A special "current" answer picks the payment tracker's current coverage. An explicit ID of
      // 0 means the first main coverage.
      if (IsSpecialCurrentAnswer(filter.Answer))
      {
        id = _estData.CurrentPaymentTrackerCov;
      }
      else
      {
        id = filter.Answer.GetInt();
        if (id == 0)
        {
          id = _firstMainCovID;
        }
      }

      CoverageDoc cov;
      if (!EstData.Adm.CoverageLossInfo.Coverages.GetByID(id, out cov) || cov == null)
      {
        // An unknown ID, or a lookup that yields null, gives NoAnswer rather than NotHandled.
        return ABStatus.NoAnswer;
      }

      ABPair next = filter.Next;
      if (next == null)
      {
        switch (QuestionID)
        {
          case ABID.LineNumber:
            // Returns the resolved ID, so a requested 0 reports _firstMainCovID.
            _answer = id;
            return ABStatus.OK;

          case ABID.Name:
          case ABID.CoverageInfoNameForAssociatedCoverage:
            _answer = _estData.GetCovDisplayName(cov);
            return ABStatus.OK;

          case ABID.TYPE:
            _answer = (int)cov.Type;
            return ABStatus.OK;

          case ABID.TYPE_OF_POLICY:
            _answer = Coverage.GetDescriptionFromType(cov.Type);
            return ABStatus.OK;

          case ABID.CoverageInfoPolicyLimit:
            // A coverage tied to a combined coverage reports the combined limit, or 0.0 when that
            // record is missing. Other coverages use EstData's own limit calculation.
            if (cov.CombinedCoverageRefID != 0)
            {
              CombinedCoverageDoc combCov;
              if (EstData.Get(cov.CombinedCoverageRefID, out combCov))
              {
                _answer = combCov.PolicyLimit;
              }
              else
              {
                _answer = 0.0;
              }
            }
            else
            {
              _answer = EstData.GetPolicyLimitAmount(cov);
            }

            return ABStatus.OK;

          case ABID.DEDUCT:
            // DEDUCT comes from the report totals. The accumulator variant below returns the
            // coverage's own deductible, or 0.0 while the accumulator setting is on.
            _answer = _projAmounts.ReportTots.GetDeductByCov(id);
            return ABStatus.OK;

          case ABID.CoverageInfoDeductibleForProjAccumulators:
            _answer = _projAmounts.Settings.TreatRecDeprLikeNonRecPwiLikeNonPwiAndDeductLikeZero
              ? 0.0
              : cov.Deductible;
            return ABStatus.OK;

          case ABID.CoverageInfoIsApplyToBuilding:
            _answer = cov.GetApplyTo() == CovApplyTo.Building;
            return ABStatus.OK;

          case ABID.CoverageInfoIsApplyToItems:
            _answer = cov.GetApplyTo() == CovApplyTo.Rooms;
            return ABStatus.OK;

          case ABID.CoverageInfoIsApplyToPersProp:
            _answer = cov.GetApplyTo() == CovApplyTo.PersonalProperty;
            return ABStatus.OK;

          case ABID.CoverageInfoUsesOLPLimit:
            // True when the report totals say the coverage applies to Building; the same test sets
            // the restrict flag for overage below.
            _answer = _projAmounts.ReportTots.GetCoverageApplyTo(id) == CovApplyTo.Building;
            return ABStatus.OK;

          case ABID.B_AMOUNT:
            _answer = _claimAB.BSAmounts.CovsAmounts[id].BillableAmount;
            return ABStatus.OK;

          case ABID.OVERAGE:
            _answer = _claimAB.BSAmounts.CovsAmounts[id].Overage;
            return ABStatus.OK;

          case ABID.COINSURANCE:
            _answer = cov.CoInsurancePercent;
            return ABStatus.OK;

          case ABID.RESERVE:
            _answer = cov.ReserveAmount;
            return ABStatus.OK;

          case ABID.NOTE:
            _answer = SysConvert.MleAndHtmlToRtf(cov.Note);
            return ABStatus.OK;

          case ABID.REMOVAL:
            _answer = cov.IsRemovalProtection;
            return ABStatus.OK;

          case ABID.PROGRESS_AMOUNT:
            _answer = cov.ProgressItem.Amount;
            return ABStatus.OK;

          case ABID.PROGRESS_CHECKED:
            _answer = cov.ProgressItem.Checked;
            return ABStatus.OK;

          case ABID.SOL_CATEGORY_LABEL:
            _answer = cov.SOLData.CoverageLabel;
            return ABStatus.OK;

          case ABID.SUBLIMIT_USED:
            // linf2 is declared in this section, but C# switch sections share one scope, so the
            // ACV and RCV cases reuse it. Each case assigns it again through its own
            // GetLimitInfoByCov call before reading it.
            LimitInfo linf2;
            _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(id, out linf2)
                      && linf2.HasSublimitsThatHaveItems();
            return ABStatus.OK;

          case ABID.CAUSE_LOSS:
            _answer = cov.CauseOfLoss;
            return ABStatus.OK;

          case ABID.Description:
            // Gives an empty string when both site and coverage code are empty; otherwise the same
            // display name as Name.
            _answer = (cov.Site.Length == 0) && (cov.CoverageCode.Length == 0) ? "" : _estData.GetCovDisplayName(cov);
            return ABStatus.OK;

          case ABID.AGE:
            _answer = _projAmounts.CoverageItemsWithAge.GetAmountByID(id);
            return ABStatus.OK;

          case ABID.HAS_ITEMS:
            _answer = _estData.CoverageInUseByItems(id, true, true, true, true);
            return ABStatus.OK;

          case ABID.CoverageInfoACV:
            _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(id, out linf2) ? linf2.GetSublimitACVAmount() : 0.0;
            return ABStatus.OK;

          case ABID.CoverageInfoRCV:
            _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(id, out linf2) ? linf2.GetSublimitRCAmount() : 0.0;
            return ABStatus.OK;

          case ABID.CoverageInfoOverage:
            LimitInfo linf;
            var coverageApplyTo = _projAmounts.ReportTots.GetCoverageApplyTo(id);
            // The overage is restricted (true) only for coverages that apply to Building, as
            // decided by the report totals.
            var limit = coverageApplyTo == CovApplyTo.Building;

            _answer = _projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(id, out linf)
                      ? linf.GetSublimitOverageAmount(limit)
                      : 0.0;
            return ABStatus.OK;

          case ABID.ADDL_COV_ACV:
          case ABID.ADDL_COV_RC:
          case ABID.CoverageInfoSummedAdditionalCovOverage:
            // All three summed values share one handler, which checks QuestionID again to choose
            // ACV, RC or overage.
            return GetSummedAdditionalCovAmountForCoverage(cov);

          case ABID.ADDL_UPGRADE_COV:
            _answer = cov.IsAdditionalUpgradeCoverage;
            return ABStatus.OK;

          case ABID.ADDL_COV_TYPE:
            _answer = (int)cov.AdditionalCoverageType;
            return ABStatus.OK;

          case ABID.ADDL_COV_TYPE_DESC:
            _answer = Coverage.GetDescriptionFromType(cov.AdditionalCoverageType);
            return ABStatus.OK;

          case ABID.ADDL_COV_NOT_ADDL:
            _answer = cov.AdditionalCoverageSubjectToPrimaryCoverageLimit;
            return ABStatus.OK;

          case ABID.LAST_ADDL_COV:
            _answer = IsLastAdditionalCov(cov);
            return ABStatus.OK;

          case ABID.LIMIT_STRING:
            _answer = _estData.GetPolicyLimitString(cov);
            return ABStatus.OK;

          case ABID.CoverageInfoTaxPercentageFactor:
            _answer = cov.Factor;
            return ABStatus.OK;
        }
        return ABStatus.NotHandled;
      }

      // A further pair sends the lookup into a sub-branch of this coverage, and the resolved id or
      // document is passed along.
      switch ((ABID)next.Question.QuestionID)
      {
        case ABID.SUBLIMIT:
          return GetValueFromSublimit(next, cov);

        case ABID.ADDL_COV:
          return GetValueFromAdditionalCov(next);

        case ABID.ASSOC_COV_INFO:
          // Only an additional coverage has an associated coverage, so primaries give NoAnswer.
          if (!cov.IsAdditionalCoverage)
          {
            return ABStatus.NoAnswer;
          }

          // Copies the next pair and swaps in the associated coverage ID as its answer. The
          // recursive call then resolves the rest of the lookup against that coverage; for
          // example, additional coverage 12 with associated ID 3 answers about coverage 3.
          ABPair newFilter = new ABPair(next);
          newFilter.Assign(next);
          newFilter.Question = new ABQuestion((int)ABID.ASSOC_COV_INFO);
          newFilter.Answer = new ABAnswer(cov.AssociatedCoverageID);

          return GetValueFromCoverageInfo(newFilter);

        case ABID.GROUPING:
          return GetValueFromGrouping(next, id);

        case ABID.LOSS_RECAP:
          return GetValueFromLossRecapLossDoc(cov, next);

        case ABID.STATEMENTOFLOSS:
          return GetValueFromStatementOfLoss(cov, next);

        case ABID.TOTALS:
          // The totals pair itself carries no selection, so the pair after it, which may be null,
          // is passed with the coverage ID.
          next = next.Next;
          return GetValueFromReportTotalsCov(next, id);
      }
      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Sums ACV, RC or overage over a primary coverage's additional coverages that pass the current
    /// filter. Additional coverages themselves give NoAnswer.
    /// </summary>
    ABStatus GetSummedAdditionalCovAmountForCoverage([NotNull] CoverageDoc cov)
    {
      if (cov.IsAdditionalCoverage)
      {
        return ABStatus.NoAnswer;
      }

      if (_filteredAddlCovIDs == null)
      {
        _filteredAddlCovIDs = new Dictionary<int, List<int>>();
      }

      // Add list of (filtered) IDs to the dictionary
      var primaryID = cov.ID;
      List<int> addlIDs;
      // The filtered ID list is built the first time a primary ID is seen and reused for every
      // later question about that primary.
      if (!_filteredAddlCovIDs.TryGetValue(primaryID, out addlIDs))
      {
        var covsDoc = EstData.Adm.CoverageLossInfo.Coverages;
        addlIDs = new List<int>();
        CoverageDoc addlCov;
        if (covsDoc.GetFirstAdditionalCoverage(primaryID, out addlCov) && addlCov != null)
        {
            // Walks additional coverages from first to next and stops when the walk fails or
            // yields null, keeping only those accepted by CoverageIsInFilter.
            do
            {
              if (CoverageIsInFilter(addlCov))
              {
                addlIDs.Add(addlCov.ID);
              }
            } while (covsDoc.GetNextAdditionalCoverage(primaryID, ref addlCov) && addlCov != null);
        }

        _filteredAddlCovIDs.Add(primaryID, addlIDs);
      }

      var value = 0.0;
      LimitInfo linf;
      // An additional coverage without limit info adds nothing, and an empty list gives 0.0. With
      // RC amounts 100 and 250, ADDL_COV_RC gives 350.
      foreach (var addlCovID in addlIDs)
      {
        if (_projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(addlCovID, out linf))
        {
          switch (QuestionID)
          {
            case ABID.ADDL_COV_ACV:
              value += linf.GetACVAmount(false);
              // Inside the loop, continue leaves the switch and moves to the next ID.
              continue;

            case ABID.ADDL_COV_RC:
              value += linf.GetRCAmount(false);
              continue;

            case ABID.CoverageInfoSummedAdditionalCovOverage:
              // The overage restrict flag depends on how the primary coverage applies, not the
              // additional one.
              bool ot = _projAmounts.ReportTots.GetCoverageApplyTo(cov.ID) == CovApplyTo.Building;
              value += linf.GetOverageAmount(ot, false, null);
              continue;
          }
        }
      }

      _answer = value;
      return ABStatus.OK;
    }

    /// <summary>
    /// True when cov is the last additional coverage of its primary that passes the filter and has
    /// a non-zero item total.
    /// </summary>
    bool IsLastAdditionalCov([NotNull] CoverageDoc cov)
    {
      if (!cov.IsAdditionalCoverage)
      {
        return false;
      }

      CoverageDoc lastCov;
      var covDoc = cov.AssociatedCoverageID;
      var covsDoc = EstData.Adm.CoverageLossInfo.Coverages;
      if (!covsDoc.GetLastAdditionalCoverage(covDoc, out lastCov) || lastCov == null)
      {
        return false;
      }

      // Walks backwards from the last additional coverage, skipping ones outside the filter or
      // with a zero item total. With A, B, C where C has no items, B counts as last. If the walk
      // runs out, the result is false.
      while (!CoverageIsInFilter(lastCov) 
      || SysMath.IsZero(_projAmounts.ReportTots.GetItemTotalByCov(lastCov.ID)))
      {
        if (!covsDoc.GetPrevAdditionalCoverage(covDoc, ref lastCov) || lastCov == null)
        {
          return false;
        }
      }

      return lastCov.ID == cov.ID;
    }
 
    /// <summary>
    /// The pair's answer is a sublimit ID of the given coverage. Deeper pairs go to activity
    /// breakdown or grouping, scoped to that coverage and sublimit, without checking that the
    /// sublimit exists.
    /// </summary>
    ABStatus GetValueFromSublimit([NotNull] ABPair filter, [NotNull] CoverageDoc cov)
    {
      if (filter.Answer.AllAnswers)
      {
        return ABStatus.WildcardNotSupported;
      }

      // this answer is the sublimitID
      var sublimitID = filter.Answer.GetInt();
      ABPair next = filter.Next;
      if (next != null)
      {
        switch ((ABID)next.Question.QuestionID)
        {
          case ABID.ACT_ACCUM:
            // The coverage and sublimit IDs are placed on the next pair before the breakdown reads
            // it.
            SetCoverageAndSublimit(next, cov.ID, sublimitID);
            return GetValueFromActivityBreakdown(_projAmounts.Totals, next);
            
          case ABID.GROUPING:
            return GetValueFromGrouping(next, cov.ID, sublimitID);
        }
        return ABStatus.NotHandled;
      }

      SubLimitDoc sublimit;
      // Field questions need the sublimit record itself, so an unknown ID here gives NoAnswer.
      if (!cov.SubLimits.GetByID(sublimitID, out sublimit))
      {
        return ABStatus.NoAnswer;
      }

      switch (QuestionID)
      {
        case ABID.Name:
          _answer = Translator.CoverageDescToDisplay(sublimit.Feature);
          return ABStatus.OK;

        case ABID.SINGLE:
          _answer = sublimit.SingleAmount;
          return ABStatus.OK;

        case ABID.AGGREGATE:
          _answer = sublimit.AggregateAmount;
          return ABStatus.OK;

        case ABID.CoverageInfoSublimitOverage:
          // Computed amounts default to 0.0 (or false for HAS_ITEMS) when the limit info has no
          // entry for this coverage and sublimit, and the status is still OK.
          _answer = 0.0;
          SingleAndAggLimitInfo sinf;
          if (GetSublimitInfo(cov.ID, sublimit.ID, out sinf))
          {
            // As at coverage level, the overage is restricted only when the coverage applies to
            // Building.
            var restrictToItemsTotal = _projAmounts.ReportTots.GetCoverageApplyTo(cov.ID) == CovApplyTo.Building;
            _answer = sinf.GetOverageAmount(restrictToItemsTotal);
          }

          return ABStatus.OK;

        case ABID.CoverageInfoSublimitACV:
          _answer = 0.0;
          SingleAndAggLimitInfo linf;
          if (GetSublimitInfo(cov.ID, sublimit.ID, out linf))
          {
            _answer = linf.ACV;
          }

          return ABStatus.OK;

        case ABID.CoverageInfoSublimitRCV:
          _answer = 0.0;
          SingleAndAggLimitInfo minf;
          if (GetSublimitInfo(cov.ID, sublimit.ID, out minf))
          {
            _answer = minf.RCV;
          }

          return ABStatus.OK;

        case ABID.HAS_ITEMS:
          _answer = false;
          SingleAndAggLimitInfo sn;
          if (GetSublimitInfo(cov.ID, sublimit.ID, out sn))
          {
            _answer = sn.HasItems();
          }

          return ABStatus.OK;

        case ABID.COV_SUBLIMIT_ID:
          _answer = GetCovAndSublimitID(cov.ID, sublimit.ID);
          return ABStatus.OK;
      }
      return ABStatus.NotHandled;
    }

    /// <summary>
    /// Two-step lookup: the coverage's limit info first, then the sublimit inside it. The out value
    /// is null when the coverage step fails; otherwise both the result and the out value come from
    /// GetSublimitInfoByID.
    /// </summary>
    bool GetSublimitInfo(int covID, int sublimitID, out SingleAndAggLimitInfo sublimitInfo)
    {
      LimitInfo cinf;
      if (_projAmounts.PolicyLimitExcessInfo.GetLimitInfoByCov(covID, out cinf))
      {
        return cinf.GetSublimitInfoByID(sublimitID, out sublimitInfo);
      }

      sublimitInfo = null;
      return false;
    }
  }
}
