/*
 * Builds the deductible credit explanation text, choosing the wording by which feature the data
 * provider reports as available.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.AnswerBase
{
    public class DeductibleDiplomat
    {
        public static string GetDeductibleCreditExplanation(IGeneralDataProvider state, double creditAmount, double policyLimit, bool allCovs)
        {
            // The XML-attribute feature is checked first and wins over reward display. Only this
            // branch uses policyLimit, formatting both amounts as currency with no decimals in the
            // current culture.
            if (state.IsAvailable(AvailableEnum.DeductibleCreditBasedOnXmlAttribute))
            {
                var amount = creditAmount.ToString("c0");  //no cents
                var limit = policyLimit.ToString("c0");
                var result = RS.DEDUCTIBLE_REDUCTION_EXPLANATION(amount, limit);
                return result;
            }
            if (state.IsAvailable(AvailableEnum.DeductibleRewardDisplay))
            {
                if (!allCovs)
                    return RS.DEDUCTIBLE_REWARD_EXPLANATION_SINGLE(creditAmount);

                return RS.DEDUCTIBLE_REWARD_EXPLANATION(creditAmount);
            }

            // allCovs picks the multi-coverage wording; false picks the single-coverage variant.
            if (!allCovs)
                return RS.DEDUCTIBLE_CREDIT_EXPLANATION_SINGLE(creditAmount);

            return RS.DEDUCTIBLE_CREDIT_EXPLANATION(creditAmount);
        }
    }
}
