/*
 * Copies a sub-limit's feature, single and aggregate amounts, ID, deductible and additional-limit
 * settings, and ProjectSettingsSubLimitID onto another sub-limit document.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using Jalterel.Core.Project.ProjDoc;

    public static class SubLimitDocExtensions
    {
        public static void CopyTo(this ISubLimitDoc source, ISubLimitDoc dest)
        {
            dest.Feature = source.Feature;
            dest.SingleAmount = source.SingleAmount;
            dest.AggregateAmount = source.AggregateAmount;
            // The copy takes the source's ID, so lookups by ID cannot tell the two apart.
            dest.ID = source.ID;
            dest.AbsorbDeductible = source.AbsorbDeductible;
            dest.IsAdditionalAmountLimit = source.IsAdditionalAmountLimit;
            dest.ProjectSettingsSubLimitID = source.ProjectSettingsSubLimitID;
        }
    }
}
