/*
 * Copies the admin fee block that chooses between a percentage fee and a flat fee.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSNewAdminFeeDoc helpers. </summary>
    public static class BSNewAdminFeeDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSNewAdminFeeDoc source, IBSNewAdminFeeDoc dest)
        {
            // Both fee options are copied, whichever is active. PercentChecked decides which one
            // the billing totals read.
            source.PercentFee.CopyTo(dest.PercentFee);
            source.FlatRate.CopyTo(dest.FlatRate);
            dest.PercentChecked = source.PercentChecked;
            dest.IsChecked = source.IsChecked;
        }
    }
}
