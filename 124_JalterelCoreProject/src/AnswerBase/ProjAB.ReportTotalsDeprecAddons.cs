/*
 * Answers report-total questions about depreciation, taxes, addons, per-category subtotals and the
 * trade summary, for a single coverage or, in the addon-category path, for all coverages when
 * covID is -1. Each entry point receives the filter as a chain of ABPair nodes linked through
 * Next. It reads the pairs one at a time to pick the next helper and uses the class's QuestionID
 * to choose which ReportTotals getter supplies the value. Every helper writes its result into the
 * shared _answer field and returns an ABStatus. OK means _answer was set; NotHandled, NotFound and
 * InvalidAnswerType leave the caller to handle or reject the question.
 */
#region Using Directives

using System; 
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Accumulation;
using Sketch.CoreEnumerations;

#endregion // Using Directives


namespace Jalterel.Core.Project.AnswerBase
{
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region Private Methods

        #region GetValue

        #region ReportTotals for Covs

        #region Direct reportTotals (non-trade summary)

        #region FactoredTaxes
        /// <summary>
        /// Returns the factored sales tax without PWI for one coverage and one tax number. Unlike
        /// the depreciation helpers, it does not call CheckFilter and always reports OK.
        /// </summary>
        ABStatus GetValueFromReportTotalsFactoredTaxes(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            // The tax number comes from Convert.ToInt32 on the answer object. A null answer
            // becomes tax 0, a numeric string such as "2" becomes 2, and a non-numeric string
            // throws FormatException rather than returning a status.
            int taxNum = Convert.ToInt32(filter.Answer.Answer);
            /* unused */ Convert.ToString(filter.Answer.Answer).ToUpper();
            // Tax-by-coverage lookup: the result is whatever the report totals hold for this
            // coverage and tax index, with no range check done here.
            _answer = _projAmounts.ReportTots.GetFactoredSalesTaxNoPwiAmountByCovByTax(covID, taxNum);
            return ABStatus.OK;
        }
        #endregion

        #region Depreciation
        /// <summary>
        /// Depreciation with no taxes, split by QuestionID into recoverable, non-recoverable or
        /// total for the coverage. Any other question is NotHandled, so the caller can try another
        /// path.
        /// </summary>
        ABStatus GetValueFromReportTotalsDeprecNoTaxes(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            ABStatus status;
            // If CheckFilter refuses the filter, the status it produced is returned unchanged and
            // _answer is not touched.
            if (!CheckFilter(filter, /* base */ true, /* margin */ false, out status))
                return status;

            ReportTotals rt = _projAmounts.ReportTots;
            // QuestionID is the final question of the whole symbol, not a pair in the filter
            // chain, so the same filter can yield three different depreciation figures.
            switch ((ABID)QuestionID)
            {
                case ABID.RECOVERABLE:
                    _answer = rt.GetRecDeprecNoTaxesByCov(covID);
                    return ABStatus.OK;
                case ABID.NON_RECOVERABLE:
                    _answer = rt.GetNonRecDeprecNoTaxesByCov(covID);
                    return ABStatus.OK;
                case ABID.TOTAL:
                    _answer = rt.GetTotalDeprecNoTaxesByCov(covID);
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Same three-way split as the no-tax variant, but it reads depreciation that includes
        /// addons together with the taxes on those addons.
        /// </summary>
        ABStatus GetValueFromReportTotalsDeprecWithAddonsOnTaxTaxes(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            ABStatus status;
            if (!CheckFilter(filter, /* base */ true, /* margin */ false, out status))
                return status;

            ReportTotals rt = _projAmounts.ReportTots;
            switch ((ABID)QuestionID)
            {
                case ABID.NON_RECOVERABLE:
                    _answer = rt.GetNonRecDeprecWithAddonsOnTaxTaxesByCov(covID);
                    return ABStatus.OK;
                case ABID.TOTAL:
                    _answer = rt.GetTotalDeprecWithAddonsOnTaxTaxesByCov(covID);
                    return ABStatus.OK;
                case ABID.RECOVERABLE:
                    _answer = rt.GetRecDeprecWithAddonsOnTaxTaxesByCov(covID);
                    return ABStatus.OK; 
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Plain depreciation by coverage, split three ways by QuestionID after the standard filter
        /// check.
        /// </summary>
        ABStatus GetValueFromReportTotalsDeprec(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            ABStatus status;
            if (!CheckFilter(filter, /* base */ true, /* margin */ false, out status))
                return status;

            ReportTotals rt = _projAmounts.ReportTots;
            switch ((ABID)QuestionID)
            {
                case ABID.RECOVERABLE:
                    _answer = rt.GetRecoverableDeprecByCov(covID);
                    return ABStatus.OK;
                case ABID.TOTAL:
                    _answer = rt.GetTotalDeprecByCov(covID);
                    return ABStatus.OK;
                case ABID.NON_RECOVERABLE:
                    _answer = rt.GetNonRecoverableDeprecByCov(covID);
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Depreciation including addons. Besides the usual total, recoverable and non-recoverable
        /// questions, it also answers EBRCB_RECOVERABLE.
        /// </summary>
        ABStatus GetValueFromReportTotalsDeprecWithAddons(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            ABStatus status;
            if (!CheckFilter(filter, /* base */ true, /* margin */ false, out status))
                return status;

            ReportTotals rt = _projAmounts.ReportTots;
            switch ((ABID)QuestionID)
            {
                case ABID.TOTAL:
                    _answer = rt.GetTotalDeprecWithAddonsByCov(covID);
                    return ABStatus.OK;
                case ABID.RECOVERABLE:
                    _answer = rt.GetRecoverableDeprecWithAddonsByCov(covID); 
                    return ABStatus.OK;
                case ABID.NON_RECOVERABLE:
                    _answer = rt.GetNonRecoverableDeprecWithAddonsByCov(covID);
                    return ABStatus.OK;
                // EBRCB_RECOVERABLE is accepted only in this with-addons variant; the other
                // depreciation helpers return NotHandled for it.
                case ABID.EBRCB_RECOVERABLE:
                    _answer = rt.GetEBRCBRecDepreciationByCov(covID);
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Reads from the nested ReportTotalsWithOpAsPwi totals instead of the main ReportTotals
        /// getters. It answers a different set of questions: the recoverable subtotal, the residual
        /// over limits and the total recoverable amount.
        /// </summary>
        ABStatus GetValueFromReportTotalsDeprecWithOpAsPwi(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            ABStatus status;
            if (!CheckFilter(filter, /* base */ true, /* margin */ false, out status))
                return status;

            // Plain TOTAL and NON_RECOVERABLE are not handled here, so those questions fall
            // through to NotHandled on this path.
            ReportTotals rt = _projAmounts.ReportTots;
            switch ((ABID)QuestionID)
            {
                case ABID.RECOVERABLE:
                    _answer = rt.ReportTotalsWithOpAsPwi.GetSubtotalOfRecoverableAmounts(covID);
                    return ABStatus.OK;
                case ABID.RC_EXCEEDING_LIMITS_RES_ADJ:
                    _answer = rt.ReportTotalsWithOpAsPwi.GetRCVResidualAmtOverLimits(covID);
                    return ABStatus.OK;
                case ABID.TOTAL_REC_DEPREC:
                    _answer = rt.ReportTotalsWithOpAsPwi.GetTotalRecoverableAmount(covID);
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        #endregion

        #region Addons

        /// <summary>
        /// Entry point for the ADDONS branch. Two fixed answer IDs, 2497 and 2498, go straight to
        /// the factored helpers without looking further down the chain. Otherwise the next pair
        /// must be CATEGORY or TYPE, and that pair is passed on as the new filter.
        /// </summary>
        ABStatus GetValueFromReportTotalsAddons(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            // At this point, we got trade summary, taxes, and reportTotals details check but the factored addons
            if ((int)filter.Answer.AnswerID == 2497)
                return GetValueFromReportTotalsFactoredAddons1(covID, filter);
            // The factored helpers ignore the rest of the chain and QuestionID, so any further
            // pairs after these two answer IDs have no effect.
            if ((int)filter.Answer.AnswerID == 2498)
                return GetValueFromReportTotalsFactoredAddons2(covID, filter);
            // ok we are here - now then Addons needs to have .TYPE  and then we either are @ addons1 or addons2
            ABSymbolTree3Doc.ABPair next = filter.Next;
            // ADDONS on its own, with no CATEGORY or TYPE pair after it, cannot be answered.
            if (next == null)
                return ABStatus.NotHandled;
            switch ((ABID)next.Question.QuestionID)
            {
                case ABID.CATEGORY:
                    return GetValueFromReportTotalsAddonsCategory(covID, next);
                case ABID.TYPE:
                    return GetValueFromReportTotalsAddonsType(covID, next);
            }
            return ABStatus.NotHandled;
        }
        /// <summary>
        /// Handles ADDONS.TYPE. OVERHEAD, MARGIN and MARKUP read the Addons1 totals, PROFIT reads
        /// the Addons2 totals, and an all-answers type adds the two together.
        /// </summary>
        ABStatus GetValueFromReportTotalsAddonsType(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            // The Addons1 and Addons2 helpers read filter.Next as their sub-total pair, so a TYPE
            // with nothing after it is rejected up front.
            if (filter.Next == null)
                return ABStatus.NotHandled;
            
            ABStatus status;
            // if we are in the AllAnswers, means we will grab the value from both
            if (filter.Answer.AllAnswers) 
            {
                // first we get from addons1
                status = GetValueFromReportTotalsAddons1(covID, filter);
                // If Addons1 fails, its status is returned at once and Addons2 is never queried,
                // so a partial sum is never produced.
                if (status != ABStatus.OK)
                    return status;
                // As The margin involves a string, get out of the loop
                if (QuestionID == ABID.MARGIN_CALC)
                    return ABStatus.OK;
                // The Addons1 result is saved here because the Addons2 call overwrites _answer.
                // For example, Addons1 = 120.5 and Addons2 = 30.0 give _answer = 150.5.
                double prevAnswer = (double)_answer;
                // then we get from addons2
                status = GetValueFromReportTotalsAddons2(covID, filter);
                // A failure in Addons2 is returned as is, and _answer is left holding the Addons2
                // attempt rather than the saved Addons1 value.
                if (status != ABStatus.OK)
                    return status;
                // and then add the 2 values
                _answer = ((double)_answer + prevAnswer);
                // The combined amount is reported as OK; the branch for MARGIN_CALC has already
                // returned with only the Addons1 string.
                return ABStatus.OK;
            }
            // if we are here then there are specifically Addons1 or Addons2
            switch ((ABID)filter.Answer.AnswerID)
            {
                // The three Addons1 types share one branch, so the same Addons1 totals answer
                // OVERHEAD, MARGIN and MARKUP alike.
                case ABID.OVERHEAD: // fall thru
                case ABID.MARGIN: // fall thru
                case ABID.MARKUP:
                    return GetValueFromReportTotalsAddons1(covID, filter);
                case ABID.PROFIT:
                    return GetValueFromReportTotalsAddons2(covID, filter);

            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Reads Addons1 totals for one coverage. The pair after the type names the subset, such as
        /// ITEMS_TAXES, BSC, W_DEPREC or PWI. QuestionID then picks the base, the amount, or a
        /// margin-calculation string built from the base.
        /// </summary>
        ABStatus GetValueFromReportTotalsAddons1(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            ABSymbolTree3Doc.ABPair question = filter.Next;
            if (question == null)
                return ABStatus.NotHandled;
            ABStatus status;
            bool isBase;
            // The setup rejects the request unless the subset pair's question is BASE and
            // QuestionID is BASE, AMOUNT or MARGIN_CALC. It also sets isBase to true only for
            // BASE.
            if (!SetupGetValueFromReportTotalsAddons(question, out status, out isBase))
                return status;

          
            ReportTotals rt = _projAmounts.ReportTots;
            // For most subsets, MARGIN_CALC yields a string from GetMarginCalculationString of the
            // subset's base, while BASE and AMOUNT yield the matching numeric getter. For example,
            // QuestionID AMOUNT with subset BSC reads GetAddons1BSCAmountByCov.
            switch ((ABID)question.Answer.AnswerID)
            {
                case ABID.ITEMS_TAXES:
                    // Under MARGIN_CALC, _answer holds a string instead of a number. This is why
                    // the all-answers path in the TYPE handler stops before casting _answer to
                    // double.
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1BaseByCov(covID));
                    }
                    else
                    { 
                    _answer = (isBase ? rt.GetAddons1BaseByCov(covID): rt.GetAddons1AmountByCov(covID));
                    }
                    return ABStatus.OK; 
                // This subset has only an amount getter, so both the base and margin-calculation
                // requests are NotHandled.
                case ABID.ITEMS_TAXES_NO_PWI:
                    if (QuestionID == ABID.MARGIN_CALC || isBase)
                        return ABStatus.NotHandled;
                    _answer = rt.GetAddons1NoPWIAmountByCov(covID);
                    return ABStatus.OK; 
                case ABID.BSC:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1BSCBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1BSCBaseByCov(covID) : rt.GetAddons1BSCAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.W_PMT_AND_FEES:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1WithPermitAndFeesBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1WithPermitAndFeesBaseByCov(covID) : rt.GetAddons1WithPermitAndFeesAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.W_PMT_AND_FEES_NO_PWI:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1WithPermitAndFeesNoPwiBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1WithPermitAndFeesNoPwiBaseByCov(covID) : rt.GetAddons1WithPermitAndFeesNoPwiAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.W_DEPREC:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1WithDeprecBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1WithDeprecBaseByCov(covID) : rt.GetAddons1WithDeprecAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.NO_PWI_W_DEPREC:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1NoPWIWithDeprecBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1NoPWIWithDeprecBaseByCov(covID) : rt.GetAddons1NoPWIWithDeprecAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.RECOVERABLE:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1RecoverableBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1RecoverableBaseByCov(covID) : rt.GetAddons1RecoverableAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.NON_RECOVERABLE:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1NonRecoverableBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1NonRecoverableBaseByCov(covID) : rt.GetAddons1NonRecoverableAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.W_NON_RECOVERABLE:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1WithNonRecoverableDeprecBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1WithNonRecoverableDeprecBaseByCov(covID) : rt.GetAddons1WithNonRecoverableDeprecAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.NO_PWI_W_NON_RECOVERABLE:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1NoPWIWithNonRecoverableDeprecBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1NoPWIWithNonRecoverableDeprecBaseByCov(covID) : rt.GetAddons1NoPWIWithNonRecoverableDeprecAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.PWI:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1PWIBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1PWIBaseByCov(covID) : rt.GetAddons1PWIAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.ON_DEPREC:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1OnDeprecBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1OnDeprecBaseByCov(covID) : rt.GetAddons1OnDeprecAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                case ABID.PERMIT:
                    if (QuestionID == ABID.MARGIN_CALC)
                    {
                        _answer = this.GetMarginCalculationString(rt.GetAddons1PermitAndFeesBaseByCov(covID));
                    }
                    else
                    {
                        _answer = (isBase ? rt.GetAddons1PermitAndFeesBaseByCov(covID) : rt.GetAddons1PermitAndFeesAmountByCov(covID));
                    }
                    return ABStatus.OK; 
                // The no-permit-and-fees subsets and ADDL_CHARGES below also have only amount
                // getters and reject BASE and MARGIN_CALC in the same way.
                case ABID.NO_PF_NO_PWI_NO_BSC:
                    if (QuestionID == ABID.MARGIN_CALC || isBase)
                        return ABStatus.NotHandled;
                    _answer = rt.GetAddons1NoPwiNoPermitAndFeesNoBscAmountByCov(covID);
                    return ABStatus.OK; 
                case ABID.NO_PF_PWI_ONLY_NO_BSC:
                    if (QuestionID == ABID.MARGIN_CALC || isBase)
                        return ABStatus.NotHandled;
                    _answer = rt.GetAddons1PwiOnlyNoPermitAndFeesNoBscAmountByCov(covID);
                    return ABStatus.OK; 
                case ABID.NO_PF_NO_BSC:
                    if (QuestionID == ABID.MARGIN_CALC || isBase)
                        return ABStatus.NotHandled;
                    _answer = rt.GetAddons1NoPermitAndFeesNoBscAmountByCov(covID);
                    return ABStatus.OK; 
                case ABID.ADDL_CHARGES:
                    if (QuestionID == ABID.MARGIN_CALC || isBase)
                        return ABStatus.NotHandled;
                    _answer = rt.GetAddons1AdditionalChargesAmountByCov(covID);
                    return ABStatus.OK; 
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Returns the factored Addons1 amount with permit and fees but without PWI for the
        /// coverage. The filter parameter is not read and the result is always OK.
        /// </summary>
        ABStatus GetValueFromReportTotalsFactoredAddons1(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            ReportTotals rt = _projAmounts.ReportTots;
            _answer = rt.GetFactoredAddons1WithPermitAndFeesNoPwiAmountByCov(covID);
            return ABStatus.OK; 
        }
        /// <summary>
        /// Addons2 counterpart of the factored Addons1 helper, also independent of the filter and
        /// QuestionID.
        /// </summary>
        ABStatus GetValueFromReportTotalsFactoredAddons2(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            ReportTotals rt = _projAmounts.ReportTots;
            _answer = rt.GetFactoredAddons2WithPermitAndFeesNoPwiAmountByCov(covID);
            return ABStatus.OK;
        }
        /// <summary>
        /// Shared precondition check for the Addons1 and Addons2 readers. It returns true with
        /// status OK only when the request can be served, and otherwise false with the status the
        /// caller should pass back.
        /// </summary>
        bool SetupGetValueFromReportTotalsAddons(ABSymbolTree3Doc.ABPair filter, out ABStatus status, out bool isBase)
        {
            // isBase is cleared first so it has a defined value on every early return, as an out
            // parameter requires.
            isBase = false;
            if (!CheckFilter(filter, /* base */ true, /* margin */ false, out status))
                return false;
            // The pair handed in, which is the subset pair, must carry the BASE question. Any
            // other question at this position is NotHandled even if CheckFilter accepted it.
            if ((ABID)filter.Question.QuestionID != ABID.BASE)
            {
                status = ABStatus.NotHandled;
                return false;
            }
            // QuestionID BASE gives isBase true. AMOUNT and MARGIN_CALC give false and pass the
            // next test. For example, QuestionID TOTAL gives false and returns NotHandled.
            isBase = (QuestionID == ABID.BASE);
            if (!isBase && QuestionID != ABID.AMOUNT && QuestionID != ABID.MARGIN_CALC)
            {
                status = ABStatus.NotHandled;
                return false;
            }
            status = ABStatus.OK;
            return true;
        }
        /// <summary>
        /// Addons2 reader with the same subset switch as Addons1, except that it offers no
        /// margin-calculation strings at all.
        /// </summary>
        ABStatus GetValueFromReportTotalsAddons2(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            ABSymbolTree3Doc.ABPair question = filter.Next;
            if (question == null)
                return ABStatus.NotHandled;
            ABStatus status;
            bool isBase;
            if (!SetupGetValueFromReportTotalsAddons(question, out status, out isBase))
                return status;
            // MARGIN_CALC is refused for every Addons2 subset, so a PROFIT type never produces a
            // margin string.
            if (QuestionID == ABID.MARGIN_CALC)
                return ABStatus.NotHandled;

            ReportTotals rt = _projAmounts.ReportTots;
            switch ((ABID)question.Answer.AnswerID)
            {
                case ABID.ITEMS_TAXES:
                    _answer = (isBase ? rt.GetAddons2BaseByCov(covID) : rt.GetAddons2AmountByCov(covID));
                    return ABStatus.OK; 
                // Amount-only subset: Addons2 keeps no base figure for it, so a BASE request is
                // NotHandled.
                case ABID.ITEMS_TAXES_NO_PWI:
                    if (isBase)
                        return ABStatus.NotHandled;
                    _answer = rt.GetAddons2NoPWIAmountByCov(covID);
                    return ABStatus.OK; 
                case ABID.BSC:
                    _answer = (isBase ? rt.GetAddons2BSCBaseByCov(covID) : rt.GetAddons2BSCAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.W_PMT_AND_FEES:
                    _answer = (isBase ? rt.GetAddons2WithPermitAndFeesBaseByCov(covID) : rt.GetAddons2WithPermitAndFeesAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.W_PMT_AND_FEES_NO_PWI:
                    _answer = (isBase ? rt.GetAddons2WithPermitAndFeesNoPwiBaseByCov(covID) : rt.GetAddons2WithPermitAndFeesNoPwiAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.W_DEPREC:
                    _answer = (isBase ? rt.GetAddons2WithDeprecBaseByCov(covID) : rt.GetAddons2WithDeprecAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.NO_PWI_W_DEPREC:
                    _answer = (isBase ? rt.GetAddons2NoPWIWithDeprecBaseByCov(covID) : rt.GetAddons2NoPWIWithDeprecAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.RECOVERABLE:
                    _answer = (isBase ? rt.GetAddons2RecoverableBaseByCov(covID) : rt.GetAddons2RecoverableAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.NON_RECOVERABLE:
                    _answer = (isBase ? rt.GetAddons2NonRecoverableBaseByCov(covID) : rt.GetAddons2NonRecoverableAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.W_NON_RECOVERABLE:
                    _answer = (isBase ? rt.GetAddons2WithNonRecoverableDeprecBaseByCov(covID) : rt.GetAddons2WithNonRecoverableDeprecAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.NO_PWI_W_NON_RECOVERABLE:
                    _answer = (isBase ? rt.GetAddons2NoPWIWithNonRecoverableDeprecBaseByCov(covID) : rt.GetAddons2NoPWIWithNonRecoverableDeprecAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.PWI:
                    _answer = (isBase ? rt.GetAddons2PWIBaseByCov(covID) : rt.GetAddons2PWIAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.ON_DEPREC:
                    _answer = (isBase ? rt.GetAddons2OnDeprecBaseByCov(covID) : rt.GetAddons2OnDeprecAmountByCov(covID));
                    return ABStatus.OK; 
                case ABID.PERMIT:
                    _answer = (isBase ? rt.GetAddons2PermitAndFeesBaseByCov(covID) : rt.GetAddons2PermitAndFeesAmountByCov(covID));
                    return ABStatus.OK; 
                // These four subsets mirror the amount-only cases in Addons1 and reject BASE
                // requests.
                case ABID.NO_PF_NO_PWI_NO_BSC:
                    if (isBase)
                        return ABStatus.NotHandled;
                    _answer = rt.GetAddons2NoPwiNoPermitAndFeesNoBscAmountByCov(covID);
                    return ABStatus.OK; 
                case ABID.NO_PF_PWI_ONLY_NO_BSC:
                    if (isBase)
                        return ABStatus.NotHandled;
                    _answer = rt.GetAddons2PwiOnlyNoPermitAndFeesNoBscAmountByCov(covID);
                    return ABStatus.OK;
                case ABID.NO_PF_NO_BSC:
                    if (isBase)
                        return ABStatus.NotHandled;
                    _answer = rt.GetAddons2NoPermitAndFeesNoBscAmountByCov(covID);
                    return ABStatus.OK; 
                case ABID.ADDL_CHARGES:
                    if (isBase)
                        return ABStatus.NotHandled;
                    _answer = rt.GetAddons2AdditionalChargesAmountByCov(covID);
                    return ABStatus.OK; 
                default:
                    return ABStatus.NotHandled;
            }
        }

        /// <summary>
        /// Handles ADDONS.CATEGORY. It resolves the category from the pair after it, given either
        /// as a code or as a position. It answers display code, description and percent, then base,
        /// amount or margin values either for all coverages or for the given coverage.
        /// </summary>
        ABStatus GetValueFromReportTotalsAddonsCategory(int covID, ABSymbolTree3Doc.ABPair filter)
        {
            // Filter: ADDONS.CATEGORY.[NTH_CATEGORY(int), TYPE(enum)].CODE
            ABID id = (ABID)filter.Answer.AnswerID;
            // Only the all-answers form or the three Addons1 types are allowed. PROFIT and other
            // answer IDs are NotHandled, so every amount read here comes from the Addons1 totals.
            if (!filter.Answer.AllAnswers && id != ABID.OVERHEAD && id != ABID.MARGIN && id != ABID.MARKUP)
                return ABStatus.NotHandled;
            ABSymbolTree3Doc.ABPair question = filter.Next;
            if (question == null)
                return ABStatus.NotHandled;
            // The category must be given by a CAT pair directly after CATEGORY; nothing else is
            // accepted at that position.
            if ((ABID)question.Question.QuestionID != ABID.CAT)
                return ABStatus.NotHandled;

            // CheckAddonsByCatEPD runs before the cache is read. If _cachedAddonsByCatEPD is still
            // null afterwards, no category can be resolved and NotFound is returned.
            CheckAddonsByCatEPD();
            if (_cachedAddonsByCatEPD == null)
                return ABStatus.NotFound;
            string catID;
            int catNum;
            // A string answer is a category code, which is mapped to its addon number. Any other
            // answer is read as an integer position, which is mapped to its code. Either way both
            // catID and catNum are filled from the cache's out parameters.
            if (question.Answer.Answer is string)
            {
                catID = question.Answer.GetString();
                _cachedAddonsByCatEPD.GetAddonNumFromCategory(catID, out catNum);
            }
            else
            {
                catNum = question.Answer.GetInt();
                _cachedAddonsByCatEPD.GetNthAddonCategory(catNum, out catID);
            }
            // An unresolved category, meaning a null or empty code, ends the lookup with NotFound
            // before any total is read.
            if (String.IsNullOrEmpty(catID))
                return ABStatus.NotFound;
            // CODE, DESC and PERCENT depend only on the category code. The remaining questions use
            // the numeric catNum and branch on whether a coverage was given.
            switch ((ABID)QuestionID)
            {
                case ABID.CODE:
                    string catIDDisp = Translator.CatCodeToDisplay(catID, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                    _answer = catIDDisp;
                    return ABStatus.OK;
                // A description is taken from the category document found by
                // LaborMinimumVirtualizor. If there is none and the code matches the estimate's
                // CategoryForRemove, a resource string is used instead. Any other unknown code is
                // NotFound.
                case ABID.DESC:
                    if (catID.Length > 0)
                    {
                        ICategoryDoc catDoc;
                        if (LaborMinimumVirtualizor.Get(catID, out catDoc))
                        {
                            string catDescDisplay = Translator.CatDescToDisplay(catID, catDoc.Desc, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                            _answer = catDescDisplay;
                            return ABStatus.OK;
                        }
                        else if (catID == EstData.Estimate.EmbeddedPL.CategoryForRemove)
                        {
                            string catDescDisplay = Translator.CatDescToDisplay(catID, Jalterel.Core.ResourceStrings.Data.RS.PRAB_GEN_DMO, EstData.Estimate.EmbeddedPL.NonEnglishBased);
                            _answer = catDescDisplay;
                            return ABStatus.OK;
                        }
                        else
                            return ABStatus.NotFound;
                    }
                    return ABStatus.NotFound;
                // The percent comes from the extended-price addon settings keyed by the category
                // code, not from the report totals.
                case ABID.PERCENT:
                    _answer = _projAmounts.Settings.ExtPriceCalc.Addons.GetPercentPerCategory(catID);
                    return ABStatus.OK;
                default:
                    // A covID of -1 selects totals across all coverages for the category; any
                    // other value reads the same figure restricted to that coverage.
                    if (covID == -1)
                    {
                        switch ((ABID)QuestionID)
                        {
                            case ABID.BASE:
                                _answer = _projAmounts.ReportTots.GetAddons1BaseByCategory(catNum);
                                return ABStatus.OK;
                            case ABID.TOTAL_BASE:
                                _answer = _projAmounts.ReportTots.GetAddons1BaseTotalByCategory(catNum);
                                return ABStatus.OK;
                            case ABID.AMOUNT:
                                _answer = _projAmounts.ReportTots.GetAddons1AmountByCategory(catNum);
                                return ABStatus.OK;
                            case ABID.TOTAL:
                                _answer = _projAmounts.ReportTots.GetAddons1AmountTotalByCategory(catNum);
                                return ABStatus.OK;
                            // A margin-calculation string is produced only when the CATEGORY
                            // answer is MARGIN. It combines the category base with the category's
                            // configured percent. With OVERHEAD, MARKUP or all answers, this
                            // question is NotHandled.
                            case ABID.MARGIN_CALC:
                                if ((ABID)filter.Answer.AnswerID == ABID.MARGIN)
                                {
                                    _answer = GetMarginCalculationString (_projAmounts.ReportTots.GetAddons1BaseByCategory(catNum), _projAmounts.Settings.ExtPriceCalc.Addons.GetPercentPerCategory(catID));
                                    return ABStatus.OK;
                                }
                                return ABStatus.NotHandled;
                            case ABID.TOTAL_MARGIN_CALC:
                                if ((ABID)filter.Answer.AnswerID == ABID.MARGIN)
                                {
                                    _answer = GetMarginCalculationString(_projAmounts.ReportTots.GetAddons1BaseTotalByCategory(catNum), _projAmounts.Settings.ExtPriceCalc.Addons.GetPercentPerCategory(catID));
                                    return ABStatus.OK;
                                }
                                return ABStatus.NotHandled;
                            default:
                                return ABStatus.NotHandled;
                        }
                    }
                    else
                    {
                        // Per-coverage mirror of the all-coverage switch, passing covID along with
                        // catNum to each getter and applying the same MARGIN-only rule for margin
                        // strings.
                        switch ((ABID)QuestionID)
                        {
                            case ABID.BASE:
                                _answer = _projAmounts.ReportTots.GetAddons1BaseByCategoryByCov(catNum, covID);
                                return ABStatus.OK; 
                            case ABID.TOTAL_BASE:
                                _answer = _projAmounts.ReportTots.GetAddons1BaseTotalByCategoryByCov(catNum, covID);
                                return ABStatus.OK; 
                            case ABID.AMOUNT:
                                _answer = _projAmounts.ReportTots.GetAddons1AmountByCategoryByCov(catNum, covID);
                                return ABStatus.OK; 
                            case ABID.TOTAL:
                                _answer = _projAmounts.ReportTots.GetAddons1AmountTotalByCategoryByCov(catNum, covID);
                                return ABStatus.OK; 
                            case ABID.MARGIN_CALC:
                                if ((ABID)filter.Answer.AnswerID == ABID.MARGIN)
                                {
                                    _answer = GetMarginCalculationString(_projAmounts.ReportTots.GetAddons1BaseByCategoryByCov(catNum, covID) , _projAmounts.Settings.ExtPriceCalc.Addons.GetPercentPerCategory(catID));
                                    return ABStatus.OK;
                                }
                                return ABStatus.NotHandled;
                            case ABID.TOTAL_MARGIN_CALC:
                                if ((ABID)filter.Answer.AnswerID == ABID.MARGIN)
                                {
                                    _answer = GetMarginCalculationString(_projAmounts.ReportTots.GetAddons1BaseTotalByCategoryByCov(catNum, covID), _projAmounts.Settings.ExtPriceCalc.Addons.GetPercentPerCategory(catID));
                                    return ABStatus.OK;
                                }
                                return ABStatus.NotHandled;
                            default:
                                return ABStatus.NotHandled;
                        }
                    }
            }
        }
        #endregion

        #region Category section

        /// <summary>
        /// Handles CATEGORY with a category code. With nothing after it, QuestionID picks a
        /// subtotal from that category's report totals instance; an ADDONS pair after it goes on to
        /// the category's addon amounts.
        /// </summary>
        ABStatus GetValueFromReportTotalsCategory(ABSymbolTree3Doc.ABPair filter)
        {
            // ReportTotals.CATEGORY.cat_id.[SUBTOTAL|SUBTOTAL_W_ADDONS|ADDONS.[category|type].code]
            if (!(filter.Answer.Answer is String))
                return ABStatus.InvalidAnswerType;
            string catID = filter.Answer.GetString();
            // A null instance from CategoryTotals for this code gives NotFound. Numeric category
            // answers were already rejected above with InvalidAnswerType.
            ReportTotalsInstance crti = _projAmounts.ReportTots.CategoryTotals[catID];
            if (crti == null)
                return ABStatus.NotFound;
            ABSymbolTree3Doc.ABPair nextStep = filter.Next;
            // With no further pair, only the three subtotal questions are answered: plain, with
            // addons, and without PWI.
            if (nextStep == null)
            {
                switch ((ABID)QuestionID)
                {
                    case ABID.SUBTOTAL:
                        _answer = crti.ItemTotal;
                        return ABStatus.OK;
                    case ABID.SUBTOTAL_W_ADDONS:
                        _answer = crti.GetItemTotalWithAddons();
                        return ABStatus.OK; 
                    case ABID.SUBTOTAL_NO_PWI:
                        _answer = crti.ItemTotalNoPwi;
                        return ABStatus.OK;  
                    default:
                        return ABStatus.NotHandled;
                }
            }
            // ADDONS is the only further step accepted after a category code; any other pair is
            // NotHandled.
            switch ((ABID)nextStep.Question.QuestionID)
            {
                case ABID.ADDONS:
                    return GetValueFromReportTotalsCategoryAddons(nextStep, crti);
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Picks the addon group for a single category from the ADDONS answer. OVERHEAD, MARKUP and
        /// MARGIN map to Addons1 and PROFIT to Addons2. Any other answer ID is reported as
        /// InvalidAnswerType rather than NotHandled.
        /// </summary>
        ABStatus GetValueFromReportTotalsCategoryAddons(ABSymbolTree3Doc.ABPair filter, ReportTotalsInstance crti)
        {
            // ADDONS must be the last pair in the chain here; a longer chain is NotHandled.
            if (filter.Next != null)
                return ABStatus.NotHandled;
            // ADDONS.[CATEGORY.TYPE.code(overhead/margin/profit)|TYPE.CATEGORY.category.code]
            ABID id = (ABID)filter.Answer.AnswerID;
            switch (id)
            {
                case ABID.OVERHEAD: // both fall thru
                case ABID.MARKUP: // both fall thru
                case ABID.MARGIN: // both fall thru
                    return GetValueFromReportTotalsCategoryAddons1(crti);
                case ABID.PROFIT:
                    return GetValueFromReportTotalsCategoryAddons2(crti);
                default:
                    return ABStatus.InvalidAnswerType;
            }
        }
        /// <summary>
        /// Only AMOUNT is answered, with the instance's Addons1 value; the category addon path has
        /// no base or margin reads.
        /// </summary>
        ABStatus GetValueFromReportTotalsCategoryAddons1(ReportTotalsInstance crti)
        {
            ABID id = (ABID)QuestionID;
            switch (id)
            {
                case ABID.AMOUNT:
                    _answer = crti.Addons1;
                    return ABStatus.OK; 
                default:
                    return ABStatus.NotHandled;
            }
        }
        /// <summary>
        /// PROFIT counterpart: AMOUNT gives the instance's Addons2 value and every other question
        /// is NotHandled.
        /// </summary>
        ABStatus GetValueFromReportTotalsCategoryAddons2(ReportTotalsInstance crti)
        {
            ABID id = (ABID)QuestionID;
            switch (id)
            {
                case ABID.AMOUNT:
                    _answer = crti.Addons2;
                    return ABStatus.OK;
                default:
                    return ABStatus.NotHandled;
            }
        }

        #endregion
        #region TradeSummary
        /// <summary>
        /// Handles TRADE_SUMMARY. The next pair selects one slice of the trade summary: OP, non-OP,
        /// both or homeowner. That slice is handed on with the pair so the following pair can be
        /// read, while SUBTOTAL and TOTAL read a summary row directly.
        /// </summary>
        ABStatus GetValueFromReportTotalsTradeSummary(ABSymbolTree3Doc.ABPair filter)
        {
            ABSymbolTree3Doc.ABPair question1 = (ABSymbolTree3Doc.ABPair)filter.Next;
            ReportTotals rt = _projAmounts.ReportTots;
            if (question1 != null)
            {
                // With no pair after the trade summary, or with an unrecognised one, the result is
                // NotHandled.
                switch ((ABID)question1.Question.QuestionID)
                {
                    case ABID.OP:
                        return GetValueFromReportTotalsTradeSummaryByOP(question1, rt.TradeSummary.OP);
                    case ABID.NON_OP:
                        return GetValueFromReportTotalsTradeSummaryByOP(question1, rt.TradeSummary.NonOP);
                    case ABID.BOTH:
                        return GetValueFromReportTotalsTradeSummaryByOP(question1, rt.TradeSummary.OPAndNonOP);
                    case ABID.HOMEOWNER:
                        return GetValueFromReportTotalsTradeSummaryByOP(question1, rt.TradeSummary.Homeowner);
                    // SUBTOTAL and TOTAL are whole-summary rows, so they skip the per-slice helper
                    // and any pairs after them.
                    case ABID.SUBTOTAL:
                        return GetValueFromReportTotalsTradeSummaryRowInfo(rt.TradeSummary.SubTotal);
                    case ABID.TOTAL:
                        return GetValueFromReportTotalsTradeSummaryRowInfo(rt.TradeSummary.Total);
                }
            }
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Within one trade summary slice, the next pair selects the category, taxes or addons
        /// detail helper, or that slice's subtotal row. The pair is passed on so the helpers can
        /// keep walking the chain.
        /// </summary>
        ABStatus GetValueFromReportTotalsTradeSummaryByOP(ABSymbolTree3Doc.ABPair filter, TradeSummaryByOP tradeSumByOP)
        {
            ABSymbolTree3Doc.ABPair question2 = (ABSymbolTree3Doc.ABPair)filter.Next;
            if (question2 != null)
            {
                // A missing or unrecognised pair at this position is NotHandled, so a slice cannot
                // be answered on its own without a further step.
                switch ((ABID)question2.Question.QuestionID)
                {
                    case ABID.CAT:
                        return GetValueFromReportTotalsTradeSummaryCat(question2, tradeSumByOP);
                    case ABID.TAXES:
                        return GetValueFromReportTotalsTradeSummaryTaxes(question2, tradeSumByOP);
                    case ABID.ADDONS:
                        return GetValueFromReportTotalsTradeSummaryAddons(question2, tradeSumByOP);
                    case ABID.SUBTOTAL:
                        return GetValueFromReportTotalsTradeSummaryRowInfo(tradeSumByOP.Subtotal);
                    default:
                        return ABStatus.NotHandled;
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
}
