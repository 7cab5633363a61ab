/*
 * Copies the flat-rate fee line of a billing sheet (fee, checked and taxable flags) onto an
 * existing destination.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSFlatRateDoc helpers. </summary>
    public static class BSFlatRateDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSFlatRateDoc source, IBSFlatRateDoc dest)
        {
            dest.IsChecked = source.IsChecked;
            dest.Fee = source.Fee;
            dest.IsTaxable = source.IsTaxable;
        }
    }
}
