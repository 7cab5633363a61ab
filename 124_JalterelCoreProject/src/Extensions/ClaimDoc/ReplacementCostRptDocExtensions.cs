/*
 * Copies a replacement cost report's filing terms, repair and deductible amounts, property type,
 * disclaimer, coverage inclusion flags and agent details onto another report.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class ReplacementCostRptDocExtensions
    {
        public static void CopyTo(this IReplacementCostRptDoc source, IReplacementCostRptDoc dest)
        {
            dest.DaysToFile = source.DaysToFile;
            dest.FiledUnits = source.FiledUnits;
            dest.FullRepair = source.FullRepair;
            dest.Deductibles = source.Deductibles;
            dest.PropertyType = source.PropertyType;
            dest.AgentName = source.AgentName;
            dest.AgentStreet = source.AgentStreet;
            dest.AgentCSZ = source.AgentCSZ;
            // Both the current and the Old agent street and CSZ values are copied, so dest keeps
            // both address sets.
            dest.OldAgentStreet = source.OldAgentStreet;
            dest.OldAgentCSZ = source.OldAgentCSZ;
            dest.Disclaimer = source.Disclaimer;
            dest.IncludeOtherStructures = source.IncludeOtherStructures;
            dest.AddlAmountInsurance = source.AddlAmountInsurance;
            dest.IncludeContents = source.IncludeContents;
        }
    }
}
