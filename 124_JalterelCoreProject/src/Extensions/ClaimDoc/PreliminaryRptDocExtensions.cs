/*
 * Copies a preliminary report: scalar fields such as body of water, distance, edition, form,
 * program and dates by assignment, and each nested section (advance payment, basement, building,
 * contents, enclosures, exterior structure and walls, foundation, occupancy, origin) through that
 * part's own CopyTo with the source part as receiver.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class PreliminaryRptDocExtensions {
        public static void CopyTo(this IPreliminaryRptDoc source, IPreliminaryRptDoc dest) {
            source.AdvancePayment.CopyTo(dest.AdvancePayment);
            source.Basement.CopyTo(dest.Basement);
            dest.BodyOfWater = source.BodyOfWater;
            source.Building.CopyTo(dest.Building);
            source.Contents.CopyTo(dest.Contents);
            dest.CoverageVerifiedFrom = source.CoverageVerifiedFrom;
            dest.Distance = source.Distance;
            dest.Edition = source.Edition;
            source.Enclosures.CopyTo(dest.Enclosures);
            dest.Form = source.Form;
            source.ExteriorStructure.CopyTo(dest.ExteriorStructure);
            source.ExteriorWalls.CopyTo(dest.ExteriorWalls);
            source.Foundation.CopyTo(dest.Foundation);
            source.Occupancy.CopyTo(dest.Occupancy);
            source.Origin.CopyTo(dest.Origin);
            dest.Program = source.Program;
            dest.ReportDate = source.ReportDate;
        }
    }
}
