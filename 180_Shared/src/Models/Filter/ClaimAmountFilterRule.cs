/*
 * A preset filter rule for claim amount that equals any other instance of its type; removing it
 * clears both the minimum and maximum total bounds from the filter model.
 */
using Shared.Res;

namespace Shared.Models.Filter
{
    public class ClaimAmountFilterRule : FilterRule
    {
    	public override RuleType Type => RuleType.Preset;

        public override string DisplayName => RS.CLAIM_AMOUNT;

        public override void RemoveFromModel(ProjectFilterModel model)
        {
        	model.MinTotal = null;
        	model.MaxTotal = null;
        }

        public override bool Equals(FilterRule rule)
        {
            return rule is ClaimAmountFilterRule;
        }
    }
}
