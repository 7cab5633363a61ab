/*
 * Copies the extended amounts document: ALE and FRV here, then every base amount field through
 * AmountsDocExtensions.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IAmountsExDoc helpers. </summary>
    public static class AmountsExDocExtensions
    {
        /// <summary> Copy instance. </summary>
        public static void CopyTo(this IAmountsExDoc source, IAmountsExDoc dest)
        {
            dest.ALE = source.ALE;
            dest.FRV = source.FRV;
            // This is called as a static method on the base type so the IAmountsDoc version copies
            // the inherited fields.
            AmountsDocExtensions.CopyTo(source, dest);
        }
    }
}
