using Core.Data;
using Core.Sys;
using Core.Sys.Validation;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.Worksheet;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Note;
using Ixrerio.Data.ProjDoc;
using System;
using Ixrerio.Data.Photo;

namespace Ixrerio.Rpt.ProjAB
{
    public partial class ProjAB : IEstDataAB
    {
        #region CovType-tables

        /// <summary>
        /// Resolves one report answer for a coverage filter; the filter selects either one coverage
        /// base type or all coverages, and any further link in the chain is a nested coverage
        /// question.
        /// </summary>
        private ABStatus GetValueFromReportTotalsCovType([NotNull] ABPair filter)
        {

            // Null means "all coverages" and is passed unchanged to every total lookup below, so
            // each lookup must accept a null coverage.
            CovBaseType? cov = null;
            if(!filter.Answer.AllAnswers)
            { 
                // A single-coverage filter must carry an Int32 answer; any other type is rejected
                // as invalid rather than treated as all coverages.
                if (filter.Answer.Answer is Int32)
                    cov = (CovBaseType)filter.Answer.GetInt();
                else
                    return ABStatus.InvalidArguement;
            }

            ABPair next = filter.Next;
            if (next == null)
            {
                switch (this.QuestionID)
                {
                    case ABID.CoverageType:
                        // With all coverages there is no single description, so the answer is an
                        // empty string.
                        _answer = cov.HasValue ? Coverage.GetDescriptionFromType(cov.Value) : String.Empty;
                        return ABStatus.Success;
                    case ABID.SummedItemTotalByCovType:
                        _answer = _projAmounts.ReportTots.GetSummedItemTotalByCovType(cov);
                        return ABStatus.Success;
                    case ABID.SummedPolicyLimit:
                        _answer = _estData.GetSummedPolicyLimit(cov);
                        return ABStatus.Success;
                    case ABID.SummedDeductible:
                        _answer = _estData.Adm.CoverageLossInfo.GetSummedDeductible(cov);
                        return ABStatus.Success;
                    case ABID.Deductible_Adjusted:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetDeductibleAdjusted(cov);
                        return ABStatus.Success;
                    case ABID.CAller_TotalRecoverableDepreciation:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetRecoverableDepr(cov);
                        return ABStatus.Success;
                    case ABID.CAller_TotalNonRecoverableDepreciation:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetNonRecoverableDepr(cov);
                        return ABStatus.Success;
                    case ABID.CAller_NetClaim:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetNetClaim(cov);
                        return ABStatus.Success;
                    case ABID.RCV:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetRCV(cov); ;
                        return ABStatus.Success;
                    case ABID.ACV:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetACV(cov);
                        return ABStatus.Success;
                    case ABID.Overage:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetOverage(cov);
                        return ABStatus.Success;
                    case ABID.Overage_Adjusted:
                        _answer = _projAmounts.ReportTots.TotalsByCoverageBaseType.GetOverageAdjusted(cov);
                        return ABStatus.Success;
                    // Any other question is not a coverage total, so the caller gets Fail.
                    default:
                        return ABStatus.Fail;
                }
            }
            // For a nested coverage question, the report totals are tried first; only a Fail falls
            // back to the coverage info lookup, so InvalidArguement and Success are returned as
            // they are.
            switch (next.Question.QuestionID)
            {
                case ABID.CoverageInfo:
                    ABStatus status = GetValueFromReportTotalsCov(next);
                    return status == ABStatus.Fail ? GetValueFromCoverageInfo(next) : status;
            }
            // A nested question other than CoverageInfo is not handled here.
            return ABStatus.Fail;
        }

        #endregion
    }
}
