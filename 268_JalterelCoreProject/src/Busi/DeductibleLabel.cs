namespace Jalterel.Core.Project.Busi
{
    using Jalterel.Core.ResourceStrings.Data;

    public class DeductibleLabel
    {
        /// <summary>
        /// Get the multi-state specific Deductible Credit label
        /// </summary>
        /// <param name="state">The data provider state instance to use</param>
        /// <param name="isReportDRA">The optional isReportDRA locali qualifier</param>
        /// <returns>The resource string appropriate for the given DRA state</returns>
        public static string GetDeductibleCreditLabel(IGeneralDataProvider state, bool isReportDRA = false)
        {
            // When the report flag and DRA mode are both set, the reduction-amount label takes
            // precedence over the applied-DRA label.
            if (isReportDRA && state.IsAvailable(AvailableEnum.DeductibleCreditBasedOnXmlAttribute))
            {
                return RS.DEDUCTIBLE_REDUCTION_AMOUNT;
            }

            // Without DRA mode, the reward display option chooses between reward and credit
            // labels.
            if (!state.IsAvailable(AvailableEnum.DeductibleCreditBasedOnXmlAttribute))
            {
                return state.IsAvailable(AvailableEnum.DeductibleRewardDisplay) ? RS.DEDUCTIBLE_REWARD : RS.DEDUCTIBLE_CREDIT;
            }

            return RS.APPLIED_DRA;
        }

        /// <summary>
        /// Get the "Available dra" or "Available credit" locali, depending on whether the state is DRA or not
        /// </summary>
        public static string GetDeductibleCreditAvailableLabel(IGeneralDataProvider state)
        {
            // Uses the same DRA availability check as the label method above, so the two labels
            // stay consistent for a given state.
            return state.IsAvailable(AvailableEnum.DeductibleCreditBasedOnXmlAttribute) ? RS.AVAILABLE_DRA : RS.AVAILABLE_DEDUCTIBLE_CREDIT;
        }
    }
}
