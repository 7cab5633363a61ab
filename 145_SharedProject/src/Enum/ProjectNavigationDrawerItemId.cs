/*
 * Navigation drawer entry identifiers, counting up from 1 in declaration order.
 */
namespace Shared.Project.Enum
{
    public enum ProjectNavigationDrawerItemId
    {
        /// <summary>
        /// Zero, the enum's default value, names no entry.
        /// </summary>
        ClaimInfo = 1,
        AdminInfo,
        Dates,
        Personnel,
        CDM,
        Notes,
        LossInfo,
        Coverage,
        Pricing,
        LaborMinimums,
        BSC,
        AddOns,
        ReportText,
        Sketch,
        Photos,
        Reports,
        RequiredInfo
    }
}
