/*
 * Computes and copies the percentage admin fee line of a billing sheet.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSAdminFeeDoc helpers. </summary>
    public static class BSAdminFeeDocExtensions
    {
        /// <summary> Returns the total. </summary>
        public static double GetTotal(this IBSAdminFeeDoc doc)
        {
            // The fee is a percent of the billing amount, rounded to two decimals. Example:
            // BillingAmount 1234.56 and Percent 10 give 123.456, which rounds to 123.46.
            return SysMath.Round(doc.BillingAmount * doc.Percent / 100, 2);
        }

        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSAdminFeeDoc source, IBSAdminFeeDoc dest)
        {
            dest.BillingAmount = source.BillingAmount;
            dest.IsChecked = source.IsChecked;
            dest.IsTaxable = source.IsTaxable;
            dest.Percent = source.Percent;
        }
    }
}
