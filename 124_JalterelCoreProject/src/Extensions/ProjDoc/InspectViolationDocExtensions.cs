/*
 * Copies an inspection violation's rule data, totals and explanation into another violation,
 * filling its before-state and resolution through their own CopyTo. It also works out the base
 * deleted amount from the before and after grand totals.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class InspectViolationDocExtensions
    {
        public static void CopyTo(this IInspectViolationDoc source, IInspectViolationDoc dest)
        {
            dest.RuleName = source.RuleName;
            dest.VelmeRoRuleId = source.VelmeRoRuleId; 
            dest.UniqueViolationId = source.UniqueViolationId; 
            dest.RuleDesc = source.RuleDesc;
            dest.RuleText = source.RuleText;
            dest.IsResolved = source.IsResolved;
            dest.BaseDeletedAmount = source.BaseDeletedAmount;
            dest.ConvertedFromVersion = source.ConvertedFromVersion;
            dest.IgnoredExplanationViolationLevel = source.IgnoredExplanationViolationLevel;
            dest.GrandTotalBefore = source.GrandTotalBefore;
            dest.GrandTotalAfter = source.GrandTotalAfter;
            dest.MaxValue = source.MaxValue;
            dest.XnetDescription = source.XnetDescription;

            // These calls fill dest's existing before-state and resolution objects rather than
            // assigning new ones.
            source.InspectBefore.CopyTo (dest.InspectBefore);
            source.InspectResolution.CopyTo (dest.InspectResolution);
        }

		public static void CalculateBaseDeletedAmount(this IInspectViolationDoc self)
		{
			// The deleted amount is the before total minus the after total, rounded to two places.
			// For example, 120.50 before and 100.25 after stores 20.25. A total that rose gives a
			// negative amount.
			var deletedAmount = self.GrandTotalBefore - self.GrandTotalAfter;
			self.BaseDeletedAmount = SysMath.Round(deletedAmount,2);
		}
    }
}
