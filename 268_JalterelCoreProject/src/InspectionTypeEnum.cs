using Sketch.CoreEnumerations;

namespace Jalterel.Core.Project
{
    [XamlGenerateEnum]
    public enum InspectionTypeEnum
    {
        EMPTY,
        INSPECTION_ONLY,
        INSPECTION_AND_REPAIR,
        /// <summary>
        /// COUNT holds the number of real values, 3 here, and must stay last.
        /// </summary>
        COUNT//count always goes at end
    }
}
