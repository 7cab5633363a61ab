/*
 * Fills report answers from totals grouped by coverage base type. A filter's answer either picks
 * one coverage type or, for all answers, leaves it null so the totals getters receive null. At the
 * end of the filter chain, the current QuestionID decides which total is written to _answer. A
 * following CoverageInfo link hands resolution to the coverage-level lookups.
 */
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using System;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB : IEstDataAB
    {
        #region CovType-tables

        /// <summary>
        /// Returns InvalidAnswer for a non-integer specific answer, and NotHandled for unknown
        /// question IDs or unknown next links.
        /// </summary>
        private ABStatus GetValueFromReportTotalsCovType([NotNull] ABPair filter)
        {

            // Null stands for all answers and is passed unchanged to every getter below.
            CovBaseType? cov = null;
            if(!filter.Answer.AllAnswers)
            { 
                // An integer answer is cast straight to the enum, so an answer of 3 becomes
                // (CovBaseType)3 without any range check here.
                if (filter.Answer.Answer is Int32)
                    cov = (CovBaseType)filter.Answer.GetInt();
                else
                    return ABStatus.InvalidAnswer;
            }

            ABPair next = filter.Next;
            // The filter chain ends here, so the report question itself selects the value.
            if (next == null)
            {
                switch (this.QuestionID)
                {
                    case ABID.COVERAGE_TYPE:
                        // The description is an empty string when all coverage types are asked
                        // for.
                        _answer = cov.HasValue ? Coverage.GetDescriptionFromType(cov.Value) : String.Empty;
                        return ABStatus.OK;
                    case ABID.ITEM_TOTAL:
                        _answer = _projAmounts.ReportTots.GetSummedItemTotalByCovType(cov);
                        return ABStatus.OK;
                    case ABID.LIMIT:
                        _answer = _estData.GetSummedPolicyLimit(cov);
                        return ABStatus.OK;
                    case ABID.DEDUCT:
                        _answer = _estData.Adm.CoverageLossInfo.GetSummedDeductible(cov);
                        return ABStatus.OK;
                    case ABID.DEDUCT_ADJUSTED:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetDeductibleAdjusted(cov);
                        return ABStatus.OK;
                    case ABID.REC_DEPREC:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetRecoverableDepr(cov);
                        return ABStatus.OK;
                    case ABID.NON_REC_DEPREC:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetNonRecoverableDepr(cov);
                        return ABStatus.OK;
                    case ABID.CAller_NetClaim:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetNetClaim(cov);
                        return ABStatus.OK;
                    case ABID.RCV:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetRCV(cov); ;
                        return ABStatus.OK;
                    case ABID.ACV:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetACV(cov);
                        return ABStatus.OK;
                    case ABID.OVERAGE:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetOverage(cov);
                        return ABStatus.OK;
                    case ABID.EXCEEDING_LIMITS:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetOverageAdjusted(cov);
                        return ABStatus.OK;
                    default:
                        return ABStatus.NotHandled;
                }
            }
            // Only the next link's question ID is examined; that link is passed on, and this
            // method does not walk the chain past it.
            switch (next.Question.QuestionID)
            {
                case (int)ABID.CoverageInfo:
                    ABStatus status = GetValueFromReportTotalsCov(next);
                    // The report-totals lookup wins unless it returns NotHandled, so its OK or
                    // InvalidAnswer is returned as is.
                    return status == ABStatus.NotHandled ? GetValueFromCoverageInfo(next) : status;
            }
            return ABStatus.NotHandled;
        }

        #endregion
    }
}
