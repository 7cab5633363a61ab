/*
 * Copies and totals transport expense documents covering auto, taxi and additional mileage. These
 * sit on top of the shared base fields that ALExpenseDocExtensions copies and sums.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IALTransportDoc helpers. </summary>
    public static class ALTransportDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IALTransportDoc source, IALTransportDoc dest)
        {
            dest.AutoIncurred = source.AutoIncurred;
            dest.AutoNormal = source.AutoNormal;
            dest.TaxiIncurred = source.TaxiIncurred;
            dest.TaxiNormal = source.TaxiNormal;
            // Miles and rate per mile are copied but neither total below reads them. Only the
            // stored AdditionalMileageIncurred amount enters a total.
            dest.AdditionalMileageIncurred = source.AdditionalMileageIncurred;
            dest.AdditionalMileageMiles = source.AdditionalMileageMiles;
            dest.AdditionalMileageRatePerMile = source.AdditionalMileageRatePerMile;
            ALExpenseDocExtensions.CopyToInternal(source, dest);
        }

        /// <summary> Returns the normal total. </summary>
        public static double GetNormalTotal(this IALTransportDoc source)
        {
            // The normal total has no mileage term: it is the base plus AutoNormal plus
            // TaxiNormal.
            return ALExpenseDocExtensions.GetNormalTotalInternal(source) + source.AutoNormal + source.TaxiNormal;
        }

        /// <summary> Returns the incurred total. </summary>
        public static double GetIncurredTotal(this IALTransportDoc source)
        {
            // Example: a base of 150 plus AutoIncurred 80, TaxiIncurred 20 and
            // AdditionalMileageIncurred 30 gives 280.
            return ALExpenseDocExtensions.GetIncurredTotalInternal(source) + source.AutoIncurred + source.TaxiIncurred + source.AdditionalMileageIncurred;
        }
    }
}
