/*
 * Enumerates project types with explicit values and a display Description for each.
 */
using System.ComponentModel;

namespace Ixrerio.Models.Projects
{
    /// <summary>
    /// Represents the different Jalterel project types.
    /// </summary>
    public enum ProjectType
    {
        /// <summary>
        /// Unknown is -1 and the rest run 0 to 6, so default(ProjectType) is Standard, not Unknown.
        /// </summary>
        [Description("Unknown")]
        Unknown = -1,

        [Description("Standard")]
        Standard = 0,

        [Description("Valuation")]
        Valuation = 1,

        [Description("Work Order")]
        WorkOrder = 2,

        [Description("XactInfo")]
        XactInfo = 3,

        [Description("Pricing Task")]
        PricingTask = 4,

        [Description("Valuation 360")]
        Valuation360 = 5,

        [Description("Fema Flood")]
        FemaFlood = 6
    }
}
