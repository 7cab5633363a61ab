/*
 * Decides, once at construction, whether a coverage's deductible credit should be shown as
 * figures, as an explanation, or neither. Both flags default to false and are only ever set to
 * true.
 */
using System;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.AnswerBase
{
    public class DeductibleCreditDisplayState
    {
        public bool ShowNumbers { get; }
        public bool ShowExplanation { get; }

        public DeductibleCreditDisplayState(ICoverageDoc cov, ICoverageDoc sharedDeductibleCoverage,
            Func<int, double> getDeductibleAmountDue)
        {
            // Credit shows as numbers only when cov has a nonzero credit and its Deductible equals
            // the amount due from the callback, e.g. Deductible 1000 and due 1000. If the amount
            // due is 750 instead, the explanation shows.
            bool hasCreditAmount = cov != null && cov.DeductibleCredit != 0d;
            bool creditAmountEqualsDeductibleAmount = hasCreditAmount
                ? cov.Deductible == getDeductibleAmountDue(cov.ID)
                : true;
            bool creditAmountGreaterThanDeductibleAmount = !creditAmountEqualsDeductibleAmount;

            bool hasSharedDeductibleCoverage = sharedDeductibleCoverage != null;

            bool sharedDeductibleCoverageHasCreditAmount = hasSharedDeductibleCoverage
                ? sharedDeductibleCoverage.DeductibleCredit != 0d
                : false;
            // The callback runs for any non-null shared coverage, even one with zero credit.
            bool sharedDeductibleCoverageCreditEqualsDeductible = hasSharedDeductibleCoverage
                ? sharedDeductibleCoverage.Deductible == getDeductibleAmountDue(sharedDeductibleCoverage.ID)
                : true;
            bool sharedDeductibleCoverageCreditGreaterThanDeductible =
                !sharedDeductibleCoverageCreditEqualsDeductible;

            if (hasCreditAmount && creditAmountEqualsDeductibleAmount)
                ShowNumbers = true;

            if ((hasCreditAmount && creditAmountGreaterThanDeductibleAmount) ||
                (hasSharedDeductibleCoverage && sharedDeductibleCoverageHasCreditAmount &&
                 sharedDeductibleCoverageCreditGreaterThanDeductible))
                ShowExplanation = true;
        }
    }
}
