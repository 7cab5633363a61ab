/*
 * Answers report-total questions for a project. Each method walks a chain of ABPair filters, reads
 * the question asked from QuestionID, writes the chosen figure into the shared _answer field and
 * returns an ABStatus. The figures come from _projAmounts.ReportTots: depreciation totals, add-on
 * 1 and add-on 2 totals by coverage or by category, per-category totals and trade summary rows.
 * Add-on requests enter through GetValueFromReportTotalsAddons, which looks at the next filter's
 * question and hands the same filter to the type or category handler. Those handlers then read
 * filter.Next themselves, so every level re-reads the chain from the pair it was given. NotHandled
 * means the question and filter combination is not served here; NotFound means a category or
 * cached table lookup gave nothing.
 */
namespace Ixrerio.Rpt.ProjAB {
  using Core.Sys;
  using Core.Data;
  using Core.Rpt.Data;
  using Core.Interface.ITables;
  using Ixrerio.Data.ProjDoc;
  using Ixrerio.Busi.ProjAccum;
  using Ixrerio.Busi.Transfer;
  #region Query
  public partial class ProjAB: AnswerBase, IEstDataAB {
    #region Properties
    #region Reports
    #region Rene
    #region Report totals
    #region Deprec with no taxes
    /// <summary>
    /// Gives one coverage's depreciation without taxes as a recoverable, non-recoverable or total
    /// figure, chosen by QuestionID. If CheckFilter rejects the filter, its status is passed back
    /// unchanged. A question outside the three returns NotHandled and leaves _answer as it was.
    /// </summary>
    private ABStatus GetValueFromReportTotalsDeprecNoTaxes(
      int covID, ABPair filter
    ) {
      // CheckFilter is called with (true, false), as in the other depreciation handlers; its out
      // status is what the caller sees when it fails.
      if (CheckFilter(filter, true, false, out var status) == false) return
        status;
      
      var rt = _projAmounts.ReportTots;
      
      // Each case maps one question to one coverage getter, so adding a question means adding one
      // case with its getter.
      switch (QuestionID) {
      case ABID.RECOVERABLE:
      _answer = rt.GetRecDeprecNoTaxesByCov(covID);
      break;
      
      case ABID.NON_RECOVERABLE:
      _answer = rt.GetNonRecDeprecNoTaxesByCov(covID);
      break;

      case ABID.TOTAL:
      _answer = rt.GetTotalDeprecNoTaxesByCov(covID);
      break;

      default: return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }
    
    /// <summary>
    /// Same three-way choice as the no-taxes handler, but for depreciation with add-ons on taxes.
    /// The cases are in a different order, yet each question still maps to exactly one getter, so
    /// the order has no effect.
    /// </summary>
    private ABStatus GetValueFromReportTotalsDeprecWithAddonsOnTaxTaxes(
      int covID, ABPair filter
    ) {
      if (CheckFilter(filter, true, false, out var status) == false)
        return status;
      
      var rt = _projAmounts.ReportTots;

      switch (QuestionID) {
      case ABID.NON_RECOVERABLE:
      _answer = rt.GetNonRecDeprecWithAddonsOnTaxTaxesByCov(covID);
      break;
      
      case ABID.TOTAL:
      _answer = rt.GetTotalDeprecWithAddonsOnTaxTaxesByCov(covID);
      break;
      
      case ABID.RECOVERABLE:
      _answer = rt.GetRecDeprecWithAddonsOnTaxTaxesByCov(covID);
      break;
      
      default: return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }
    #endregion
    
    
    #region Deprec
    /// <summary>
    /// Plain depreciation for one coverage, split into recoverable, non-recoverable or total by
    /// QuestionID, with the same CheckFilter gate as its neighbours.
    /// </summary>
    private ABStatus GetValueFromReportTotalsDeprec(
      int covID, ABPair filter
    ) {
      if (CheckFilter(filter, true, false, out var status) == false) return
        status;
      
      var rt = _projAmounts.ReportTots;

      switch (QuestionID) {
      case ABID.RECOVERABLE:
      _answer = rt.GetRecoverableDeprecByCov(covID);
      break;

      case ABID.TOTAL:
      _answer = rt.GetTotalDeprecByCov(covID);
      break;

      case ABID.NON_RECOVERABLE:
      _answer = rt.GetNonRecoverableDeprecByCov(covID);
      break;

      default: return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }
    
    /// <summary>
    /// Depreciation with add-ons for one coverage. Among the depreciation handlers in this file,
    /// only this one also answers EBRCB_RECOVERABLE. For that question it reads the EBRCB
    /// recoverable depreciation getter rather than an add-on variant.
    /// </summary>
    private ABStatus GetValueFromReportTotalsDeprecWithAddons(
      int covID, ABPair filter
    ) {
      if (CheckFilter(filter, true, false, out var status) == false) return
        status;
      
      var rt = _projAmounts.ReportTots;

      switch (QuestionID) {
      case ABID.TOTAL:
      _answer = rt.GetTotalDeprecWithAddonsByCov(covID);
      break;
      
      case ABID.RECOVERABLE:
      _answer = rt.GetRecoverableDeprecWithAddonsByCov(covID);
      break;
      
      case ABID.NON_RECOVERABLE:
      _answer = rt.GetNonRecoverableDeprecWithAddonsByCov(covID);
      break;
      
      case ABID.EBRCB_RECOVERABLE:
      _answer = rt.GetEBRCBRecDepreciationByCov(covID);
      break;
      
      default: return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }
    #endregion
    
    
    #region Addons
    /// <summary>
    /// Routes an add-on request by the question of the next filter: TYPE goes to the type handler
    /// and CATEGORY to the category handler. The current filter, not next, is passed on, because
    /// each callee checks filter.Answer and then reads filter.Next again. With no next filter there
    /// is nothing to route, so the result is NotHandled.
    /// </summary>
    private ABStatus GetValueFromReportTotalsAddons(
      int covID, [NotNull] ABPair filter
    ) {
      var next = filter.Next;
      
      if (next == null) return ABStatus.NotHandled;
      
      switch ((ABID)next.Question.QuestionID) {      
      case ABID.TYPE:
      return GetValueFromReportTotalsAddonsType(covID, filter);

      case ABID.CATEGORY:
      return GetValueFromReportTotalsAddonsCategory(covID, filter);

      default:
      return ABStatus.NotHandled;
      }
    }
    
    /// <summary>
    /// filter.Answer names the add-on type. The three add-on 1 step variants go to the add-on 1
    /// handler, and PROFIT goes to the add-on 2 handler. An AllAnswers filter asks for both, and
    /// the two results are summed. The next filter, checked here only for null, is what the add-on
    /// handlers validate in detail.
    /// </summary>
    private ABStatus GetValueFromReportTotalsAddonsType(
      int covID, [NotNull] ABPair filter
    ) {
      var next = filter.Next;
      
      if (next == null) return ABStatus.NotHandled;
      
      // Example: if add-on 1 yields 120.0 and add-on 2 yields 30.0 for the coverage, _answer ends
      // as 150.0. If either call fails, its status is returned and no sum is formed.
      if (filter.Answer.AllAnswers) {
        var firstStatus = GetValueFromReportTotalsAddons1(covID, filter);
        if (firstStatus != ABStatus.OK)
          return firstStatus;
        
        // For the margin question the add-on 1 result is a calculation string, and the add-on 2
        // handler returns NotHandled for that question anyway. In that case the add-on 1 string is
        // returned on its own.
        if (QuestionID != ABID.GEN_MARGIN_AND_CALCULATION) {
          // The add-on 1 value is kept aside here because the add-on 2 call overwrites _answer.
          var first = (double)_answer;

          var secondStatus = GetValueFromReportTotalsAddons2(covID, filter);
          if (secondStatus != ABStatus.OK)
            return secondStatus;
          
          _answer = (double)_answer + first;
        }
        
        return ABStatus.OK;
      }
      
      // The add-on 1 handler never looks at filter.Answer, so the plain, RI and NRI variants all
      // yield the same figures on this path.
      switch ((ABID)filter.Answer.AnswerID) {
      case ABID.GEN_ADDONS_1_STEP_1:
      case ABID.GEN_ADDONS_1_STEP_1_RI:
      case ABID.GEN_ADDONS_1_STEP_1_NRI:
      return GetValueFromReportTotalsAddons1(covID, filter);

      case ABID.PROFIT:
      return GetValueFromReportTotalsAddons2(covID, filter);
      
      default: return ABStatus.NotHandled;
      }
    }
    
    /// <summary>
    /// Gives an add-on 1 figure for one coverage. The next filter's answer picks which slice of
    /// add-on 1 is wanted (all, recoverable, PWI, BSC, permits and fees, the depreciation mixes and
    /// so on). QuestionID picks the form: the amount, the base it was charged on, or a margin
    /// calculation string. The setup step validates the next filter and tells the two numeric forms
    /// apart.
    /// </summary>
    private ABStatus GetValueFromReportTotalsAddons1(
      int covID, [NotNull] ABPair filter
    ) {
      var next = filter.Next;
      
      if (next == null) return ABStatus.NotHandled;
      
      ABStatus status;
      bool isBase;
      // When setup returns false, its status is already set to the failing CheckFilter status or
      // NotHandled.
      if (!SetupGetValueFromReportTotalsAddons(next, out status, out isBase))
        return status;
      
      var rt = _projAmounts.ReportTots;

      // Most cases follow one pattern. For the margin question the string is built from the base
      // getter; otherwise isBase chooses between the base getter and the amount getter for the
      // same slice.
      switch ((ABID)next.Answer.AnswerID) {
      case ABID.GEN_ADDONS_ALL:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        // The margin string always takes the base figure, never the amount, in this and every
        // following margin branch.
        _answer = GetMarginCalculationString(rt.GetAddons1BaseByCov(covID));
      }
      else {
        _answer = isBase == false?
          rt.GetAddons1AmountByCov(covID): rt.GetAddons1BaseByCov(covID);
      }
      break;

      case ABID.GEN_ADDONS_1_STEP_1_RECOVERABLE:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1NoPWIWithDeprecBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false? rt.GetAddons1NoPWIWithDeprecAmountByCov(
          covID
        ): rt.GetAddons1NoPWIWithDeprecBaseByCov(covID);
      }
      break;

      case ABID.RECOVERABLE:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1RecoverableBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false? rt.GetAddons1RecoverableAmountByCov(
          covID
        ): rt.GetAddons1RecoverableBaseByCov(covID);
      }
      break;

      case ABID.NON_RECOVERABLE:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1NonRecoverableBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false? rt.GetAddons1NonRecoverableAmountByCov(
          covID
        ): rt.GetAddons1NonRecoverableBaseByCov(covID);
      }
      break;

      case ABID.GEN_ADDONS_1_STEP_1_NON_RECOVERABLE_DEPREC_AND_NO_PWI:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1NoPWIWithNonRecoverableDeprecBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false? rt.GetAddons1NoPWIWithNonRecoverableDeprecAmountByCov(
          covID
        ): rt.GetAddons1NoPWIWithNonRecoverableDeprecBaseByCov(covID);
      }
      break;

      case ABID.GEN_ADDONS_1_STEP_1_ON_DEPREC:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1OnDeprecBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false? rt.GetAddons1OnDeprecAmountByCov(
          covID
        ): rt.GetAddons1OnDeprecBaseByCov(covID);
      }
      break;

      case ABID.GEN_ADDONS_1_STEP_1_PERMIT_AND_FEES:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1PermitAndFeesBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false? rt.GetAddons1PermitAndFeesAmountByCov(
          covID
        ): rt.GetAddons1PermitAndFeesBaseByCov(covID);
      }
      break;

      case ABID.GEN_ADDONS_1_STEP_1_PERMIT_AND_FEES_NO_PWI:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1WithPermitAndFeesNoPwiBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false?
          rt.GetAddons1WithPermitAndFeesNoPwiAmountByCov(
          covID): rt.GetAddons1WithPermitAndFeesNoPwiBaseByCov(covID);
      }
      break;

      case ABID.GEN_ADDONS_1_STEP_1_PERMIT_AND_FEES_DEPREC:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1WithPermitAndFeesBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false? rt.GetAddons1WithPermitAndFeesAmountByCov(
          covID
        ): rt.GetAddons1WithPermitAndFeesBaseByCov(covID);
      }
      break;

      case ABID.GEN_ADDONS_1_STEP_1_DEPREC:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1WithDeprecBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false? rt.GetAddons1WithDeprecAmountByCov(
          covID
        ): rt.GetAddons1WithDeprecBaseByCov(covID);
      }
      break;

      case ABID.GEN_ADDONS_1_STEP_1_NON_RECOVERABLE_DEPREC:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1WithNonRecoverableDeprecBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false?
          rt.GetAddons1WithNonRecoverableDeprecAmountByCov(
          covID): rt.GetAddons1WithNonRecoverableDeprecBaseByCov(covID);
      }
      break;

      case ABID.GEN_ADDONS_1_STEP_1_PWI:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1PWIBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false? rt.GetAddons1PWIAmountByCov(
          covID
        ): rt.GetAddons1PWIBaseByCov(covID);
      }
      break;

      case ABID.GEN_ADDONS_1_STEP_1_BSC:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) {
        _answer = GetMarginCalculationString(
          rt.GetAddons1BSCBaseByCov(covID)
        );
      }
      else {
        _answer = isBase == false? rt.GetAddons1BSCAmountByCov(
          covID
        ): rt.GetAddons1BSCBaseByCov(covID);
      }
      break;

      // This slice has only an amount getter, so the base and margin forms report NotHandled
      // instead of falling back to another figure.
      case ABID.ITEMS_TAXES_NO_PWI:
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION || isBase)
        return ABStatus.NotHandled;
      _answer = rt.GetAddons1NoPWIAmountByCov(covID);
      break;

      // Inside the nested ifs, break leaves the switch and reaches the final return OK. The
      // NotHandled return below the ifs is reached only when the question is the margin one or a
      // base is asked for.
      case ABID.NO_PF_NO_PWI_NO_BSC:
      if (QuestionID != ABID.GEN_MARGIN_AND_CALCULATION) {
        if (!isBase) {
          _answer = rt.GetAddons1NoPwiNoPermitAndFeesNoBscAmountByCov(
            covID
          );
          break;
        }
      }
      return ABStatus.NotHandled;

      // Amount-only slice, guarded the same way as the case above.
      case ABID.NO_PF_PWI_ONLY_NO_BSC:
      if (QuestionID != ABID.GEN_MARGIN_AND_CALCULATION) {
        if (!isBase) {
          _answer = rt.GetAddons1PwiOnlyNoPermitAndFeesNoBscAmountByCov(
            covID
          );
          break;
        }
      }
      return ABStatus.NotHandled;

      // Amount-only slice with the same guard.
      case ABID.NO_PF_NO_BSC:
      if (QuestionID != ABID.GEN_MARGIN_AND_CALCULATION) {
        if (!isBase) {
          _answer = rt.GetAddons1NoPermitAndFeesNoBscAmountByCov(
            covID
          );
          break;
        }
      }
      return ABStatus.NotHandled;

      // Additional charges exist only as an amount, with the same guard against base and margin
      // requests.
      case ABID.ADDL_CHARGES:
      if (QuestionID != ABID.GEN_MARGIN_AND_CALCULATION) {
        if (!isBase) {
          _answer = rt.GetAddons1AdditionalChargesAmountByCov(
            covID
          );
          break;
        }
      }
      return ABStatus.NotHandled;

      default: return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }
    
    /// <summary>
    /// Shared validation for both add-on handlers. The pair passed in must pass CheckFilter and
    /// must carry the TYPE question. QuestionID must be GEN_BASE_ITEMS, AMOUNT or the margin
    /// question. Only GEN_BASE_ITEMS sets isBase to true. Example: AMOUNT gives isBase false,
    /// status OK and a true return.
    /// </summary>
    private bool SetupGetValueFromReportTotalsAddons(
      [NotNull] ABPair filter, out ABStatus status, out bool isBase
    ) {
      // Out parameters must be set before any return, so isBase gets its default first; every
      // false return leaves it false.
      isBase = false;
      if (CheckFilter(filter, true, false, out status) == false) return false;
      
      if (filter.Question.QuestionID != (int) ABID.TYPE) {
        status = ABStatus.NotHandled;
        return false;
      }
      
      // isBase is worked out before the range check so that the check can accept GEN_BASE_ITEMS
      // through it.
      isBase = QuestionID == ABID.GEN_BASE_ITEMS;
      if (
        !isBase && QuestionID != ABID.AMOUNT &&
          QuestionID != ABID.GEN_MARGIN_AND_CALCULATION
      ) {
        status = ABStatus.NotHandled;
        return false;
      }
      
      status = ABStatus.OK;
      return true;
    }
    
    /// <summary>
    /// Add-on 2 counterpart of the add-on 1 handler. It uses the same slices and the same setup
    /// step, but the add-on 2 getters, and it has no margin string form.
    /// </summary>
    private ABStatus GetValueFromReportTotalsAddons2(
      int covID, [NotNull] ABPair filter
    ) {
      var next = filter.Next;
      
      if (next == null) return ABStatus.NotHandled;
      
      ABStatus status;
      bool isBase;
      if (!SetupGetValueFromReportTotalsAddons(next, out status, out isBase))
        return status;
      
      // Margin requests stop here. This is what lets the AllAnswers sum in the type handler skip
      // add-on 2 for that question.
      if (QuestionID == ABID.GEN_MARGIN_AND_CALCULATION) return ABStatus.NotHandled;
      
      var rt = _projAmounts.ReportTots;

      // Every case picks the base getter when isBase is true, and the amount getter otherwise, for
      // the matching add-on 2 slice.
      switch ((ABID)next.Answer.AnswerID) {
      case ABID.GEN_ADDONS_ALL:
      _answer = isBase == false? rt.GetAddons2AmountByCov(
        covID
      ): rt.GetAddons2BaseByCov(covID);
      break;

      case ABID.GEN_ADDONS_1_STEP_1_RECOVERABLE:
      _answer = isBase == false? rt.GetAddons2NoPWIWithDeprecAmountByCov(
        covID
      ): rt.GetAddons2NoPWIWithDeprecBaseByCov(covID);
      break;

      case ABID.RECOVERABLE:
      _answer = isBase == false? rt.GetAddons2RecoverableAmountByCov(
        covID
      ): rt.GetAddons2RecoverableBaseByCov(covID);
      break;

      case ABID.NON_RECOVERABLE:
      _answer = isBase == false? rt.GetAddons2NonRecoverableAmountByCov(
        covID
      ): rt.GetAddons2NonRecoverableBaseByCov(covID);
      break;

      case ABID.GEN_ADDONS_1_STEP_1_NON_RECOVERABLE_DEPREC_AND_NO_PWI:
      _answer = isBase == false? rt.GetAddons2NoPWIWithNonRecoverableDeprecAmountByCov(
        covID
      ): rt.GetAddons2NoPWIWithNonRecoverableDeprecBaseByCov(covID);
      break;

      case ABID.GEN_ADDONS_1_STEP_1_ON_DEPREC:
      _answer = isBase == false? rt.GetAddons2OnDeprecAmountByCov(
        covID
      ): rt.GetAddons2OnDeprecBaseByCov(covID);
      break;

      case ABID.GEN_ADDONS_1_STEP_1_PERMIT_AND_FEES:
      _answer = isBase == false? rt.GetAddons2PermitAndFeesAmountByCov(
        covID
      ): rt.GetAddons2PermitAndFeesBaseByCov(covID);
      break;

      case ABID.GEN_ADDONS_1_STEP_1_PERMIT_AND_FEES_NO_PWI:
      _answer = isBase == false?
        rt.GetAddons2WithPermitAndFeesNoPwiAmountByCov(
        covID): rt.GetAddons2WithPermitAndFeesNoPwiBaseByCov(covID);
      break;

      case ABID.GEN_ADDONS_1_STEP_1_PERMIT_AND_FEES_DEPREC:
      _answer = isBase == false? rt.GetAddons2WithPermitAndFeesAmountByCov(
        covID
      ): rt.GetAddons2WithPermitAndFeesBaseByCov(covID);
      break;

      case ABID.GEN_ADDONS_1_STEP_1_DEPREC:
      _answer = isBase == false? rt.GetAddons2WithDeprecAmountByCov(
        covID
      ): rt.GetAddons2WithDeprecBaseByCov(covID);
      break;

      case ABID.GEN_ADDONS_1_STEP_1_NON_RECOVERABLE_DEPREC:
      _answer = isBase == false?
        rt.GetAddons2WithNonRecoverableDeprecAmountByCov(
        covID): rt.GetAddons2WithNonRecoverableDeprecBaseByCov(covID);
      break;

      case ABID.GEN_ADDONS_1_STEP_1_PWI:
      _answer = isBase == false? rt.GetAddons2PWIAmountByCov(
        covID
      ): rt.GetAddons2PWIBaseByCov(covID);
      break;

      case ABID.GEN_ADDONS_1_STEP_1_BSC:
      _answer = isBase == false? rt.GetAddons2BSCAmountByCov(
        covID
      ): rt.GetAddons2BSCBaseByCov(covID);
      break;

      // Amount-only slice, so a base request is NotHandled.
      case ABID.ITEMS_TAXES_NO_PWI:
      if (isBase) return ABStatus.NotHandled;
      _answer = rt.GetAddons2NoPWIAmountByCov(covID);
      break;

      // The else branch returns before the break, so a base request never reaches the OK return.
      case ABID.NO_PF_NO_PWI_NO_BSC:
      if (!isBase) {
        _answer = rt.GetAddons2NoPwiNoPermitAndFeesNoBscAmountByCov(
          covID
        );
      }
      else return ABStatus.NotHandled;
      break;

      case ABID.NO_PF_PWI_ONLY_NO_BSC:
      if (!isBase) {
        _answer = rt.GetAddons2PwiOnlyNoPermitAndFeesNoBscAmountByCov(
          covID
        );
      }
      else return ABStatus.NotHandled;
      break;

      case ABID.NO_PF_NO_BSC:
      if (!isBase) {
        _answer = rt.GetAddons2NoPermitAndFeesNoBscAmountByCov(
          covID
        );
      }
      else return ABStatus.NotHandled;
      break;

      // Additional charges exist only as an amount for add-on 2 as well.
      case ABID.ADDL_CHARGES:
      if (!isBase) {
        _answer = rt.GetAddons2AdditionalChargesAmountByCov(
          covID
        );
      }
      else return ABStatus.NotHandled;
      break;
      
      default: return ABStatus.NotHandled;
      }

      return ABStatus.OK;
    }
    
    /// <summary>
    /// Gives per-category add-on 1 data. The type answer must be AllAnswers or one of the add-on 1
    /// step variants; PROFIT is refused, so categories are served for add-on 1 only. The next
    /// filter must carry the CATEGORY question. Its answer identifies the category either by code
    /// or by position, and the cached table translates it into the other form. QuestionID then
    /// picks a display name, a description, a percentage, or a base, amount or margin figure,
    /// overall or for one coverage.
    /// </summary>
    private ABStatus GetValueFromReportTotalsAddonsCategory(
      int covID, [NotNull] ABPair filter
    ) {
      var type = (ABID) filter.Answer.AnswerID;
      if (
        !filter.Answer.AllAnswers &&
          type != ABID.GEN_ADDONS_1_STEP_1 &&
            type != ABID.GEN_ADDONS_1_STEP_1_RI &&
              type != ABID.GEN_ADDONS_1_STEP_1_NRI
      ) return ABStatus.NotHandled;
      
      var next = filter.Next;
      if (next == null) return ABStatus.NotHandled;

      if (next.Question.QuestionID != (int) ABID.CATEGORY)
        return ABStatus.NotHandled;
      
      // This builds the cached add-on-by-category table; it stays null when the root group has
      // no accumulated amounts.
      CheckAddonsByCatEPD();
      // The table is read only after the check has run, so it reflects the current accumulated
      // amounts; a null table means there is nothing to look up.
      var epdac = _cachedAddonsByCatEPD;
      if (epdac == null) return ABStatus.NotFound;

      string category;
      int addonNum;
      // A string answer is taken as a category code and turned into its add-on number. Any other
      // answer is read as an integer position and turned into the category code.
      if (next.Answer.Answer is string) {
        category = next.Answer.GetString();
        epdac.GetAddonNumFromCategory(category, out addonNum);
      }
      else {
        addonNum = next.Answer.GetInt();
        epdac.GetNthAddonCategory(addonNum, out category);
      }

      // If the lookup gives a null or empty category, the request is NotFound, whichever form the
      // answer came in.
      if (string.IsNullOrEmpty(category))
        return ABStatus.NotFound;

      // Both the percentage settings and the report totals are read up front so that every case
      // below can use them.
      var ec = _projAmounts.Settings.ExtPriceCalc;
      var rt = _projAmounts.ReportTots;
      
      // The first three questions depend only on the category and ignore covID. Every other
      // question falls into the default branch, where the coverage matters.
      switch (QuestionID) {
      case ABID.REP_BASE_ADDONS_1_CATEGORIES:
      _answer = ((Translator)this.Translator).CatCodeToDisplay(category);
      return ABStatus.OK;

      case ABID.REP_BASE_ADDONS_1_CATEGORIES_DESC:
      if (category.Length > 0) {
        CategoryDoc d;
        // The description comes from LaborMinimumVirtualizor when the category is known there. The
        // DMO code has a fallback resource text. Any other unknown code is NotFound.
        if (LaborMinimumVirtualizor.Get(category, out d)) {
          _answer = ((Translator)this.Translator).CatDescToDisplay(
            category, d.Desc);
          return ABStatus.OK;
        }
        else if (category == "DMO") {
          _answer = ((Translator)this.Translator).CatDescToDisplay(
            category, Ixrerio.Data.Res.RS.PRAB_GEN_DMO);
          return ABStatus.OK;
        }
        return ABStatus.NotFound;
      }
      return ABStatus.NotFound;

      // The percentage is taken from the price calculation settings for the category code, not
      // from the report totals.
      case ABID.REP_BASE_PERCENT_PER_CATEGORY:
      _answer = ec.Addons.GetPercentPerCategory(category);
      return ABStatus.OK;

      default:
      // A covID of -1 selects the getters that take only the add-on number, giving figures across
      // coverages. Any other value selects the ByCov getters for that one coverage.
      if (covID == -1) {
        switch (QuestionID) {
        case ABID.GEN_BASE_ITEMS:
        _answer = rt.GetAddons1BaseByCategory(addonNum);
        return ABStatus.OK;

        case ABID.REP_REN_ADDONS_1_TOT:
        _answer = rt.GetAddons1BaseTotalByCategory(addonNum);
        return ABStatus.OK;

        case ABID.AMOUNT:
        _answer = rt.GetAddons1AmountByCategory(addonNum);
        return ABStatus.OK;

        case ABID.TOTAL:
        _answer = rt.GetAddons1AmountTotalByCategory(addonNum);
        return ABStatus.OK;

        // The margin string is produced only when the type answer is the RI variant. It combines
        // the category base with the category percentage; every other type gives NotHandled.
        case ABID.GEN_MARGIN_AND_CALCULATION:
        if (filter.Answer.AnswerID == (int) ABID.GEN_ADDONS_1_STEP_1_RI) {
          _answer = GetMarginCalculationString(
            rt.GetAddons1BaseByCategory(addonNum), 
            ec.Addons.GetPercentPerCategory(category)
          );
          return ABStatus.OK;
        }
        return ABStatus.NotHandled;
        
        // GEN_SUBTOTAL1 uses the same margin string format, but built from the category base total
        // instead of the base.
        case ABID.GEN_SUBTOTAL1:
        if (filter.Answer.AnswerID == (int) ABID.GEN_ADDONS_1_STEP_1_RI) {
          _answer = GetMarginCalculationString(
            rt.GetAddons1BaseTotalByCategory(addonNum), 
            ec.Addons.GetPercentPerCategory(category)
          );
          return ABStatus.OK;
        }
        return ABStatus.NotHandled;


        default: return ABStatus.NotHandled;
        }
      }
      else {
        // Same question mapping as the overall branch, each getter narrowed to covID.
        switch (QuestionID) {
        case ABID.GEN_BASE_ITEMS:
        _answer = rt.GetAddons1BaseByCategoryByCov(addonNum, covID);
        return ABStatus.OK;

        case ABID.REP_REN_ADDONS_1_TOT:
        _answer = rt.GetAddons1BaseTotalByCategoryByCov(addonNum, covID);
        return ABStatus.OK;

        case ABID.AMOUNT:
        _answer = rt.GetAddons1AmountByCategoryByCov(addonNum, covID);
        return ABStatus.OK;

        case ABID.TOTAL:
        _answer = rt.GetAddons1AmountTotalByCategoryByCov(addonNum, covID);
        return ABStatus.OK;

        case ABID.GEN_MARGIN_AND_CALCULATION:
        if (filter.Answer.AnswerID == (int) ABID.GEN_ADDONS_1_STEP_1_RI) {
          _answer = GetMarginCalculationString(
            rt.GetAddons1BaseByCategoryByCov(addonNum, covID), 
            ec.Addons.GetPercentPerCategory(category)
          );
          return ABStatus.OK;
        }
        return ABStatus.NotHandled;

        case ABID.GEN_SUBTOTAL1:
        if (filter.Answer.AnswerID == (int) ABID.GEN_ADDONS_1_STEP_1_RI) {
          _answer = GetMarginCalculationString(
            rt.GetAddons1BaseTotalByCategoryByCov(addonNum, covID), 
            ec.Addons.GetPercentPerCategory(category)
          );
          return ABStatus.OK;
        }
        return ABStatus.NotHandled;

        default: return ABStatus.NotHandled;
        }
      }
      }
    }
    #endregion
    
    
    #region Category
    /// <summary>
    /// Gives totals for one category named by a string code in filter.Answer; an answer of any
    /// other type is NotHandled. With no next filter, QuestionID picks the item subtotal, the
    /// subtotal with add-ons, or the subtotal without PWI. A next filter carrying the ADDONS
    /// question leads to the category's add-on amounts.
    /// </summary>
    private ABStatus GetValueFromReportTotalsCategory(
      [NotNull] ABPair filter
    ) {
      if (filter.Answer.Answer is string == false) return ABStatus.NotHandled;
      var category = filter.Answer.GetString();

      // A category with no entry in CategoryTotals gives NotFound before any question is
      // considered.
      var crti = _projAmounts.ReportTots.CategoryTotals[category];      
      if (crti == null) return ABStatus.NotFound;

      var next = filter.Next;
      if (next == null) {
        switch (QuestionID) {
        case ABID.SUBTOTAL:
        _answer = crti.ItemTotal;
        break;
        
        case ABID.SUBTOTAL_W_ADDONS:
        _answer = crti.GetItemTotalWithAddons();
        break;
        
        case ABID.REP_BASE_ITEMS_NO_PWI:
        _answer = crti.ItemTotalNoPwi;
        break;

        default: return ABStatus.NotHandled;
        }
        return ABStatus.OK;
      }
      switch ((ABID)next.Question.QuestionID) {
      case ABID.ADDONS:
      return GetValueFromReportTotalsCategoryAddons(next, crti);

      default: return ABStatus.NotHandled;
      }
    }
    
    /// <summary>
    /// The ADDONS pair must be the last in the chain; any further filter gives NotHandled. Its
    /// answer picks add-on 1 for the three step variants, or add-on 2 for PROFIT.
    /// </summary>
    private ABStatus GetValueFromReportTotalsCategoryAddons(
      [NotNull] ABPair filter, [NotNull] ReportTotalsInstance crti
    ) {
      var next = filter.Next;
      if (next != null) return ABStatus.NotHandled;

      switch ((ABID) filter.Answer.AnswerID) {
      case ABID.GEN_ADDONS_1_STEP_1:
      case ABID.GEN_ADDONS_1_STEP_1_RI:
      case ABID.GEN_ADDONS_1_STEP_1_NRI:
      return GetValueFromReportTotalsCategoryAddons1(crti);

      case ABID.PROFIT:
      return GetValueFromReportTotalsCategoryAddons2(crti);

      default: return ABStatus.NotHandled;
      }
    }

    /// <summary>
    /// Only the AMOUNT question is answered, with the category's stored add-on 1 total.
    /// </summary>
    private ABStatus GetValueFromReportTotalsCategoryAddons1(
      [NotNull] ReportTotalsInstance crti
    ) {
      switch (QuestionID) {
      case ABID.AMOUNT:
      _answer = crti.Addons1;
      return ABStatus.OK;
      
      default: return ABStatus.NotHandled;
      }
    }
    
    /// <summary>
    /// Only the AMOUNT question is answered, with the category's stored add-on 2 total.
    /// </summary>
    private ABStatus GetValueFromReportTotalsCategoryAddons2(
      [NotNull] ReportTotalsInstance crti
    ) {
      switch (QuestionID) {
      case ABID.AMOUNT:
      _answer = crti.Addons2;
      return ABStatus.OK;
      
      default: return ABStatus.NotHandled;
      }
    }
    #endregion
    
    
    #region Trade Summary
    /// <summary>
    /// Gives a trade summary row chosen by the next filter's question. The homeowner, OP, non-OP
    /// and combined rows go to the by-OP handler together with that next filter, so it can narrow
    /// further. SUBTOTAL and TOTAL go straight to the row info handler. With no next filter there
    /// is no row to choose, so the result is NotHandled.
    /// </summary>
    private ABStatus GetValueFromReportTotalsTradeSummary(
      [NotNull] ABPair filter
    ) {
      var next = filter.Next;
      var rt = _projAmounts.ReportTots;

      if (next != null) {
        switch ((ABID) next.Question.QuestionID) {
        case ABID.HOMEOWNER:
        return GetValueFromReportTotalsTradeSummaryByOP(
          next, rt.TradeSummary.Homeowner);

        case ABID.SUBTOTAL:
        return GetValueFromReportTotalsTradeSummaryRowInfo(
          rt.TradeSummary.SubTotal);

        case ABID.OP:
        return GetValueFromReportTotalsTradeSummaryByOP(
          next, rt.TradeSummary.OP);

        case ABID.NON_OP:
        return GetValueFromReportTotalsTradeSummaryByOP(
          next, rt.TradeSummary.NonOP);

        case ABID.BOTH:
        return GetValueFromReportTotalsTradeSummaryByOP(
          next, rt.TradeSummary.OPAndNonOP);

        case ABID.TOTAL:
        return GetValueFromReportTotalsTradeSummaryRowInfo(
          rt.TradeSummary.Total);
        
        default: return ABStatus.NotHandled;
        }
      }
      return ABStatus.NotHandled;
    }
    #endregion
    #endregion
    #endregion
    #endregion
    #endregion
  }
  #endregion
}
