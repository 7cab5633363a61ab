/*
 * A preset filter rule for assignments that equals any other instance of its own type; removing it
 * switches the filter model back to showing estimates.
 */
using Shared.Res;
using Ixrerio.Busi;

namespace Shared.Models.Filter
{
    public class AssignmentsFilterRule : FilterRule
    {
    	public override RuleType Type => RuleType.Preset;

        public override string DisplayName => RS.ASSIGNMENTS;

        public override void RemoveFromModel(ProjectFilterModel model)
        {
        	model.ShowEstimates = true;
        }

        public override bool Equals(FilterRule rule)
        {
            return rule is AssignmentsFilterRule;
        }
    }
}
