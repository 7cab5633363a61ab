/*
 * Copies the fee schedule line of a billing sheet onto an existing destination: fee type, fee,
 * hours, rate, and the checked and taxable flags.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSNfipFeeScheduleDoc helpers. </summary>
    public static class BSNfipFeeScheduleDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSNfipFeeScheduleDoc source, IBSNfipFeeScheduleDoc dest)
        {
            dest.FeeType = source.FeeType;
            dest.Fee = source.Fee;
            dest.Hours = source.Hours;
            dest.IsChecked = source.IsChecked;
            dest.Rate = source.Rate;
            dest.IsTaxable = source.IsTaxable;
        }
    }
}
