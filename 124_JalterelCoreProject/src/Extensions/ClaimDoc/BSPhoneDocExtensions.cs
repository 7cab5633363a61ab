/*
 * Copies the phone line of a billing sheet (total, checked and taxable flags) onto an existing
 * destination.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSPhoneDoc helpers. </summary>
    public static class BSPhoneDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSPhoneDoc source, IBSPhoneDoc dest)
        {
            dest.IsChecked = source.IsChecked;
            dest.IsTaxable = source.IsTaxable;
            dest.Total = source.Total;
        }
    }
}
