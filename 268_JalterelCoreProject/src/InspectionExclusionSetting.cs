/*
 * Whether an item is excluded from inspection rules, and when.
 */
namespace Jalterel.Core.Project
{
    public enum InspectionExclusionSetting
    {
        NoFlag,
        ExcludeFromRules,
        ExcludeFromRulesOnlyIfAllItemsInRuleHaveFlagSet
    }
}
