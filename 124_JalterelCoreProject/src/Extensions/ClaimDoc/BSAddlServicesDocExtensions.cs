/*
 * Copies the additional services line of a billing sheet (hours, rate, checked and taxable flags)
 * onto an existing destination.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSAddlServicesDoc helpers. </summary>
    public static class BSAddlServicesDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSAddlServicesDoc source, IBSAddlServicesDoc dest)
        {
            dest.Hours = source.Hours;
            dest.IsChecked = source.IsChecked;
            dest.Rate = source.Rate;
            dest.IsTaxable = source.IsTaxable;
        }
    }
}
