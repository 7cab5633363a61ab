/*
 * Copies the photos line of a billing sheet (total, free count, price, checked and taxable flags)
 * onto an existing destination.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSPhotosDoc helpers. </summary>
    public static class BSPhotosDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSPhotosDoc source, IBSPhotosDoc dest)
        {
            dest.Free = source.Free;
            dest.IsChecked = source.IsChecked;
            dest.Price = source.Price;
            dest.Total = source.Total;
            dest.IsTaxable = source.IsTaxable;
        }
    }
}
