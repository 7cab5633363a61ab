/*
 * Copies the amount fields of one document onto another. This is also the base step that
 * AmountsExDocExtensions runs after its own fields.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IAmountsDoc helpers. </summary>
    public static class AmountsDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IAmountsDoc source, IAmountsDoc dest)
        {
            dest.APS = source.APS;
            dest.Building = source.Building;
            dest.Contents = source.Contents;
            dest.Other = source.Other;
            dest.Comm1 = source.Comm1;
            dest.Comm2 = source.Comm2;
            dest.Comm3 = source.Comm3;
            dest.Comm4 = source.Comm4;
            dest.CommOther = source.CommOther;
            // Total is copied as stored and not recomputed from the parts, so dest keeps the
            // source's total as is.
            dest.Total = source.Total;
        }
    }
}
