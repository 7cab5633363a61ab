/*
 * Plain IRuleRow holder that RuleTable.GetInspectionRule can fill with a rule's category,
 * description and flags instead of an InspectionRule.
 */
using Ixrerio.Db.Inspection.Interfaces;

namespace Ixrerio.Db.Inspection.Row
{
    public class RuleRow : IRuleRow
    {
        public string RuleId { get; set; }
        public InspectionCategory Category { get; set; }
        public string Description { get; set; }
        public bool CanRunRuleOnCalculation { get; set; }
        public bool SaveViolationForReporting { get; set; }
    }
}
