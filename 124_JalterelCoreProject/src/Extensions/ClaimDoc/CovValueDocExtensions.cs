/*
 * Copies one coverage's valuation figures, from RCV and ACV through deductible and excess to the
 * claim payable, by assigning each of its eleven fields.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// ICovValueDoc extensions.
    /// </summary>
    public static class CovValueDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this ICovValueDoc source, ICovValueDoc dest)
        {
            dest.RCV = source.RCV;
            dest.ACV = source.ACV;
            dest.GrossLoss = source.GrossLoss;
            dest.Damage = source.Damage;
            dest.Removal = source.Removal;
            dest.TotalLoss = source.TotalLoss;
            dest.Salvage = source.Salvage;
            dest.Deductible = source.Deductible;
            dest.Excess = source.Excess;
            // ClaimPayable is copied as a stored value, not recomputed from GrossLoss, Salvage,
            // Deductible or Excess, so dest is only as consistent as the source was.
            dest.ClaimPayable = source.ClaimPayable;
            dest.FromOtherCause = source.FromOtherCause;

        }
    }
}
