/*
 * Copies a permit or fee entry field by field, and tests which calculation types are tied to a
 * coverage. CopyTo overwrites thirteen properties of the destination, ID and ReadOnly included, so
 * the copy also takes the source's identity and edit state. The coverage test looks only at
 * CalculationType.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PermitFeeDocExtensions
    {
        public static void CopyTo(this IPermitFeeDoc source, IPermitFeeDoc dest)
        {
            dest.CalculationType = source.CalculationType;
            dest.ItemList = source.ItemList;
            dest.KnownCoverageID = source.KnownCoverageID;
            dest.CoverageName = source.CoverageName;
            dest.CoverageBaseType = source.CoverageBaseType;
            // ID is copied too, so adding the copy to the collection that holds the source gives
            // two entries with the same ID.
            dest.ID = source.ID;
            dest.Description = source.Description;
            dest.TaxAsType = source.TaxAsType;
            dest.Amount = source.Amount;
            dest.Max = source.Max;
            dest.TagName = source.TagName;
            dest.ApplyAddons = source.ApplyAddons;
            dest.ReadOnly = source.ReadOnly;
        }

        /// <summary>
        /// True only for percent-of-coverage and percent-of-items fees; other calculation types carry no
        /// coverage ID.
        /// </summary>
        public static bool IsCalculationTypeATypeThatHasACoverageID(this IPermitFeeDoc self)
        {
            return self.CalculationType == PermitFeeCalcType.PercentOfCoverage ||
                self.CalculationType == PermitFeeCalcType.PercentOfItems;
        }
    }
}
