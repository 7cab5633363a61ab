/*
 * Profile-independent data of a rule: its category, its description, and two flags about
 * calculation runs and reporting.
 */
using System;

namespace Ixrerio.Db.Inspection.Interfaces
{
    public interface IRuleRow
    {
        string RuleId { get; set; }
        InspectionCategory Category { get; set; }
        String Description { get; set; }
        Boolean CanRunRuleOnCalculation { get; set; }
        Boolean SaveViolationForReporting { get; set; }
    }
}
