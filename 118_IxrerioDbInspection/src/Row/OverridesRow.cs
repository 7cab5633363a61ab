/*
 * Plain IOverridesRow holder that OverridesTable.GetInspectionRule can fill instead of an
 * InspectionRule.
 */
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection.Row
{
    public class OverridesRow : IOverridesRow
    {
        public string RuleId { get; set; }
        public string ProfileId { get; set; }
        public double? Maximum { get; set; }
        public string RuleRelatedString { get; set; }
    }
}
