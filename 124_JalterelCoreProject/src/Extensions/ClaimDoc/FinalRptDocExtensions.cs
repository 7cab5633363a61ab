/*
 * Copies one final-report document into another in place. Plain values are assigned directly. Each
 * nested part, such as alterations, building and contents sections, certification, documents,
 * exclusions, other insurance and prior losses, goes through its own CopyTo, so dest keeps its own
 * child objects and only their contents change.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class FinalRptDocExtensions
    {
        public static void CopyTo(this IFinalRptDoc source, IFinalRptDoc dest)
        {
            source.Alterations.CopyTo(dest.Alterations);
            source.BldgMain.CopyTo(dest.BldgMain);
            source.BldgUnit.CopyTo(dest.BldgUnit);
            // Only the members listed here reach dest; a property added to IFinalRptDoc keeps
            // dest's old value until it gets its own line.
            dest.Cause = source.Cause;
            source.OldCertification.CopyTo(dest.OldCertification);
            source.CntsMain.CopyTo(dest.CntsMain);
            source.CntsUnit.CopyTo(dest.CntsUnit);
            dest.DateConstructed = source.DateConstructed;
            source.Documents.CopyTo(dest.Documents);
            source.Excluded.CopyTo(dest.Excluded);
            dest.MainBuildingRCV = source.MainBuildingRCV;
            source.OtherInsurance.CopyTo(dest.OtherInsurance);
            source.PriorLosses.CopyTo(dest.PriorLosses);
            dest.QualifiesForRC = source.QualifiesForRC;
            dest.RCClaim = source.RCClaim;
            dest.ReportDate = source.ReportDate;
            dest.InsuredAtPremiseDate = source.InsuredAtPremiseDate;
            dest.TotalBuildingClaim = source.TotalBuildingClaim;
            dest.Uninhabitable = source.Uninhabitable;
        }
    }
}
