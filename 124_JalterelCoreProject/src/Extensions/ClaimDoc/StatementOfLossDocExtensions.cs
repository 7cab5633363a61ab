/*
 * Copies the statement-of-loss labels and coverage flag, then rebuilds dest's items as fresh
 * objects from dest.CreateItem, each filled from a source item.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    public static class StatementOfLossDocExtensions
    {
        public static void CopyTo(this IStatementOfLossDoc source, IStatementOfLossDoc dest)
        {
            dest.CoverageLabel = source.CoverageLabel;
            dest.CoinsLabel = source.CoinsLabel;
            dest.ValidCoverage = source.ValidCoverage;

            // Clearing before the loop leaves dest with one item per source item, in source order.
            dest.Items.Clear();

            foreach (var item in source.Items)
            {
                var destItem = dest.CreateItem();
                item.CopyTo(destItem);
                dest.Items.Add(destItem);
            }
        }
    }
}
