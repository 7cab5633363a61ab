/*
 * Numbers the project navigation drawer entries from 1 to 20; with no member at zero, an unset or
 * default value matches none of them.
 */
namespace Shared.Project.Enum
{
    public enum ProjectNavigationDrawerItemId
    {
        ClaimInfo = 1,
        AdminInfo = 2,
        Dates = 3,
        Personnel = 4,
		CDM = 5,
        Notes = 6,
        LossInfo = 7,
        Coverage = 8,
        Pricing = 9,
		LaborMinimums = 10,
		BSC = 11,
        AddOns = 12,
        ReportText = 13,
        Sketch = 14,
        Photos = 15,
        Reports = 16,
		RequiredInfo = 17,
        TypeOfEstimate = 18,
        XactContents = 19,
		ClaimXperience = 20,
    }
}
