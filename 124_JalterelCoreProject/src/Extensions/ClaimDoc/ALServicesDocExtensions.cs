/*
 * Copies and totals services expense documents. The laundry and dry-cleaning amounts are handled
 * here, and the base fields and AdditionalOther are delegated to ALExpenseDocExtensions.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IALServicesDoc helpers. </summary>
    public static class ALServicesDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IALServicesDoc source, IALServicesDoc dest)
        {
            dest.LaundryIncurred = source.LaundryIncurred;
            dest.LaundryNormal = source.LaundryNormal;
            dest.DryCleanIncurred = source.DryCleanIncurred;
            dest.DryCleanNormal = source.DryCleanNormal;
            // The shared base copy runs after the service fields, and dest's AdditionalOther is
            // filled in place.
            ALExpenseDocExtensions.CopyToInternal(source, dest);
        }

        /// <summary> Returns the normal total. </summary>
        public static double GetNormalTotal(this IALServicesDoc source)
        {
            // Example: a base total of 150 plus LaundryNormal 25 and DryCleanNormal 15 gives 190.
            // The incurred total adds the matching incurred fields in the same way.
            return ALExpenseDocExtensions.GetNormalTotalInternal(source) + source.LaundryNormal + source.DryCleanNormal;
        }

        /// <summary> Returns the incurred total. </summary>
        public static double GetIncurredTotal(this IALServicesDoc source)
        {
            return ALExpenseDocExtensions.GetIncurredTotalInternal(source) + source.LaundryIncurred + source.DryCleanIncurred;
        }
    }
}
