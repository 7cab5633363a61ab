/*
 * Copies one estimate doc into another by copying the UI portion first and then passing the rest
 * to CopyToInternal, and reads the estimate's adjustment fee from its permits and fees.
 */
using System;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.EstimateDoc
{
    /// <summary>
    /// Extension methods for writing PL info to the estimate doc
    /// </summary>
    public static class EstimateDocExtensions
    {
        public static void CopyTo(this IEstimateDoc source, IEstimateDoc dest)
        {
            source.UI.CopyTo(dest.UI);
            source.CopyToInternal(dest);
        }

        public static double GetEstimateAdjustmentFee(IEstimateDoc estData)
        {
            var ac = estData.Prm.PermitsAndFees.GetAdjustmentDoc();
            // An estimate with no adjustment doc gives a fee of 0.0 instead of failing.
            if (ac != null)
            {
                return ac.Amount;
            }

            return 0.0;
        }
    }
}
