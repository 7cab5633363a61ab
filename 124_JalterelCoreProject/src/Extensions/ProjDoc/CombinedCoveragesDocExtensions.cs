/*
 * Replaces dest's combined coverage items with deep copies of source's, each created by dest and
 * added in source order.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class CombinedCoveragesDocExtensions
	{
		public static void CopyTo(this ICombinedCoveragesDoc source, ICombinedCoveragesDoc dest)
		{
			dest.Items.Clear();
			foreach (var combinedCoveragDoc in source.Items)
			{
				var destCombinedCoverageDoc = dest.CreateItem();
				combinedCoveragDoc.CopyTo(destCombinedCoverageDoc);
				dest.Items.Add(destCombinedCoverageDoc);
			}
		}
	}
}
