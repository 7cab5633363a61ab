/*
 * Computes and copies the percent-of-loss fee line of a billing sheet.
 */
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSPctOfLossDoc helpers. </summary>
    public static class BSPctOfLossDocExtensions
    {
        /// <summary> Returns the total. </summary>
        public static double GetTotal(this IBSPctOfLossDoc doc)
        {
            // This result is not rounded. Example: Loss 20000 and Percent 7.5 give 1500; Loss
            // 333.33 and Percent 10 give 33.333.
            return doc.Loss * doc.Percent / 100;
        }

        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSPctOfLossDoc source, IBSPctOfLossDoc dest)
        {
            dest.Loss = source.Loss;
            dest.IsChecked = source.IsChecked;
            dest.IsTaxable = source.IsTaxable;
            dest.Percent = source.Percent;
        }
    }
}
