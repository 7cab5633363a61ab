/*
 * Copies the other-expenses line of a billing sheet (description, total, checked and taxable
 * flags) onto an existing destination.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSOtherExpDoc helpers. </summary>
    public static class BSOtherExpDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IBSOtherExpDoc source, IBSOtherExpDoc dest)
        {
            dest.Desc = source.Desc;
            dest.IsChecked = source.IsChecked;
            dest.IsTaxable = source.IsTaxable;
            dest.Total = source.Total;
        }
    }
}
