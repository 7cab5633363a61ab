/*
 * Resolves a project-level answer for a coverage-base-type filter. The first filter pair either
 * names one coverage base type or asks for all answers. If no pair follows it, the current
 * question ID picks which value is stored in _answer: a coverage description, a summed total, a
 * limit, a deductible or an adjusted amount. If another pair follows and its question ID is 203,
 * that pair is handed first to the report-totals coverage lookup and then to the coverage-info
 * lookup. Any other case returns NotHandled.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using System;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project.AnswerBase
{
    /// <summary>
    /// Project Level AnswerBase
    /// </summary>
    public partial class ProjAB : AnswerBase, IEstDataAB
    {
        #region Value From Totals Cov Type

        private ABStatus GetValueFromReportTotalsCovType(ABSymbolTree3Doc.ABPair filter)
        {
            // Stays null when the filter covers all answers, and that null is passed unchanged to
            // each totals getter below.
            CovBaseType? covBaseType = null;
            if (!filter.Answer.AllAnswers)
            {
                // Only an int answer is accepted. Any other answer type returns InvalidAnswerType
                // before the next pair is looked at.
                if (filter.Answer.Answer is int)
                {
                    covBaseType = (CovBaseType)filter.Answer.GetInt();
                }
                else
                {
                    return ABStatus.InvalidAnswerType;
                }
            }

            ABSymbolTree3Doc.ABPair trueFilter = filter.Next;
            if (trueFilter == null)
            {
                switch (QuestionID)
                {
                    case ABID.COVERAGE_TYPE:
                        // With no specific coverage type the description is an empty string rather
                        // than a combined one.
                        _answer = covBaseType == null ? String.Empty : Coverage.GetDescriptionFromType(covBaseType.Value);
                        return ABStatus.OK;
                    case ABID.ITEM_TOTAL:
                        _answer = _projAmounts.ReportTots.GetSummedItemTotalByCovType(covBaseType);
                        return ABStatus.OK;
                    case ABID.LIMIT:
                        _answer = _estData.GetSummedPolicyLimit(covBaseType);
                        return ABStatus.OK;
                    case ABID.DEDUCT:
                        _answer = _estData.Estimate.Adm.CoverageLossInfo.GetSummedDeductible(covBaseType);
                        return ABStatus.OK;
                    case ABID.DEDUCT_ADJUSTED:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetDeductibleAdjusted(covBaseType);
                        return ABStatus.OK;
                    case ABID.RCV_W_PF_AND_ADDONS_NO_PWI:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetRCV(covBaseType);
                        return ABStatus.OK;
                    case ABID.REC_DEPREC:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetRecoverableDepr(covBaseType);
                        return ABStatus.OK;
                    case ABID.NON_REC_DEPREC:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetNonRecoverableDepr(covBaseType);
                        return ABStatus.OK;
                    case ABID.ACV_W_PF_AND_ADDONS_NO_PWI:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetACV(covBaseType);
                        return ABStatus.OK;
                    case ABID.OVERAGE:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetOverage(covBaseType);
                        return ABStatus.OK;
                    case ABID.EXCEEDING_LIMITS:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetOverageAdjusted(covBaseType);
                        return ABStatus.OK;
                    case ABID.NET_CLAIM:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetNetClaim(covBaseType);
                        return ABStatus.OK;
                }

                // Question IDs not listed in the switch are left for other resolvers.
                return ABStatus.NotHandled;
            }
            else
            {
                // The next pair is passed on whole, so the coverage type parsed above is not used
                // on this path.
                if (trueFilter.Question.QuestionID == 203)
                {
                    ABStatus status = GetValueFromReportTotalsCov(trueFilter);
                    if (status != ABStatus.NotHandled)
                    {
                        return status;
                    }
                    else
                    {
                        // Runs only when the report-totals lookup returned NotHandled.
                        return GetValueFromCoverageInfo(trueFilter);
                    }
                }
                // A following pair whose question ID is not 203 is not resolved here.
                return ABStatus.NotHandled;
            }
        }
        #endregion
    }
}
