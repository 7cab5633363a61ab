/*
 * Copies the miles line of a billing sheet (total, free count, price, checked and taxable flags)
 * onto an existing destination.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSMilesDoc helpers. </summary>
    public static class BSMilesDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSMilesDoc source, IBSMilesDoc dest)
        {
            dest.Free = source.Free;
            dest.IsChecked = source.IsChecked;
            dest.Price = source.Price;
            dest.Total = source.Total;
            dest.IsTaxable = source.IsTaxable;
        }
    }
}
