/*
 * Copies and totals food expense documents. The cost and motel fields are handled here, on top of
 * the shared base fields that ALExpenseDocExtensions copies and sums.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IALFoodDoc helpers. </summary>
    public static class ALFoodDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IALFoodDoc source, IALFoodDoc dest)
        {
            dest.CostIncurred = source.CostIncurred;
            dest.CostNormal = source.CostNormal;
            dest.MotelIncurred = source.MotelIncurred;
            dest.MotelNormal = source.MotelNormal;
            // The base fields and AdditionalOther go through the shared helper, so changes to the
            // base interface belong there and not here.
            ALExpenseDocExtensions.CopyToInternal(source, dest);
        }

        /// <summary> Returns the normal total. </summary>
        public static double GetNormalTotal(this IALFoodDoc source)
        {
            // Example: a base normal total of 150 plus CostNormal 40 and MotelNormal 60 gives 250.
            // GetIncurredTotal mirrors this with the incurred fields.
            return ALExpenseDocExtensions.GetNormalTotalInternal(source) + source.CostNormal + source.MotelNormal;
        }

        /// <summary> Returns the incurred total. </summary>
        public static double GetIncurredTotal(this IALFoodDoc source)
        {
            return ALExpenseDocExtensions.GetIncurredTotalInternal(source) + source.CostIncurred + source.MotelIncurred;
        }
    }
}
