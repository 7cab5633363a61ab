/*
 * Copies one deductible record onto another, including its nested sub-deducts collection and all
 * the per-coverage amounts, factors and overages.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTDeductDocExtensions
    {
        #region Extension Methods
        public static void CopyTo(this IPTDeductDoc source, IPTDeductDoc dest)
        {
            // The nested collection is copied first through its own CopyTo. Each scalar field is
            // then assigned directly, so dest ends up holding the source's values for every listed
            // field.
            source.SubDeductsDoc.CopyTo(dest.SubDeductsDoc);
            dest.CovID = source.CovID;
            dest.Deduct = source.Deduct;
            dest.DeductAbsorbed = source.DeductAbsorbed;
            dest.DeductAtLastSupplement = source.DeductAtLastSupplement;
            dest.CoInsACV = source.CoInsACV;
            dest.CoInsRC = source.CoInsRC;
            dest.ExcessACV = source.ExcessACV;
            dest.ExcessRC = source.ExcessRC;
            dest.SettlementFactor = source.SettlementFactor;
            dest.SettlementFactorAtLastSupplement = source.SettlementFactorAtLastSupplement;
            dest.ACVOverage = source.ACVOverage;
            dest.RCOverage = source.RCOverage;
        }//EndCopyTo
        #endregion

    }//EndStaticClass


}//EndNameSpace
