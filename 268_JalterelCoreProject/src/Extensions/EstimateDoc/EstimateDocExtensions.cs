/*
 * Reads an estimate's adjustment fee from the permits-and-fees section of its Prm data, and uses
 * zero when no adjustment record exists.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ProjDoc.SuppEvent;

namespace Jalterel.Core.Project.Extensions.EstimateDoc
{
    public static class EstimateDocExtensions
    {
        public static double GetEstimateAdjustmentFee(IEstimateDoc estData)
        {
            var feeData = estData.Prm.PermitsAndFees.GetAdjustmentDoc();
            // A missing adjustment record counts as no fee, so callers get a plain number without
            // a null check.
            if (feeData != null)
            {
                return feeData.Amount;
            }
            return 0;
        }
    }
}
