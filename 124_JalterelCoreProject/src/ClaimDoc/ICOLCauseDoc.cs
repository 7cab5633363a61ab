/*
 * A cause of loss checklist, with one flag per contributing factor and an Explanation text.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface ICOLCauseDoc
    {
        bool DebrisAccumulation { get; set; }
        bool ExcessiveDamWaterRelease { get; set; }
        bool ExcessiveWaterRelease { get; set; }
        string Explanation { get; set; }
        bool FailureToUsePumps { get; set; }
        bool IgnoringFloodplainManagement { get; set; }
        bool ImproperBuilding { get; set; }
        bool ImproperDiversionOfWater { get; set; }
        bool ImproperGrading { get; set; }
        bool InadequatePumps { get; set; }
        bool InadequateSewerLines { get; set; }
        bool NegligentMaintenanceOfSewerLines { get; set; }
        /// <summary>
        /// OtherFactors has no text of its own; Explanation is the only text field in this
        /// checklist.
        /// </summary>
        bool OtherFactors { get; set; }
    }
}
