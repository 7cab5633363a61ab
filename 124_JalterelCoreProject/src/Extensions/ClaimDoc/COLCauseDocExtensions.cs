/*
 * Copies a cause-of-loss record from one ICOLCauseDoc to another by assigning each of its thirteen
 * properties in turn, overwriting whatever the destination held and leaving the source unchanged.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// ICOLCauseDoc extensions.
    /// </summary>
    public static class COLCauseDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this ICOLCauseDoc source, ICOLCauseDoc dest)
        {
            dest.DebrisAccumulation = source.DebrisAccumulation;
			dest.ExcessiveDamWaterRelease = source.ExcessiveDamWaterRelease;
			dest.ExcessiveWaterRelease = source.ExcessiveWaterRelease;
			dest.Explanation = source.Explanation;
			dest.FailureToUsePumps = source.FailureToUsePumps;
			dest.IgnoringFloodplainManagement = source.IgnoringFloodplainManagement;
			dest.ImproperBuilding = source.ImproperBuilding;
			dest.ImproperDiversionOfWater = source.ImproperDiversionOfWater;
			dest.ImproperGrading = source.ImproperGrading;
			dest.InadequatePumps = source.InadequatePumps;
			dest.InadequateSewerLines = source.InadequateSewerLines;
			dest.NegligentMaintenanceOfSewerLines = source.NegligentMaintenanceOfSewerLines;
            // Each assignment stands alone, so the order has no effect; a property added to
            // ICOLCauseDoc needs its own line here or the destination silently keeps its old
            // value.
            dest.OtherFactors = source.OtherFactors;
        }
    }
}
