/*
 * Copies the driving time line of a billing sheet (hours, rate, checked and taxable flags) onto an
 * existing destination.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSDrvTimeDoc helpers. </summary>
    public static class BSDrvTimeDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSDrvTimeDoc source, IBSDrvTimeDoc dest)
        {
            dest.Hours = source.Hours;
            dest.IsChecked = source.IsChecked;
            dest.Rate = source.Rate;
            dest.IsTaxable = source.IsTaxable;
        }
    }
}
