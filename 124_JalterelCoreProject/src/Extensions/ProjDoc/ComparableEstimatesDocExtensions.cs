/*
 * Replaces dest's comparable estimate items with deep copies of source's, each created by dest and
 * added in source order.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class ComparableEstimatesDocExtensions
	{
		public static void CopyTo(this IComparableEstimatesDoc source, IComparableEstimatesDoc dest)
		{
			dest.Items.Clear();
			foreach (var comparableEstimateDoc in source.Items)
			{
				var destComparableEstimateDoc = dest.CreateItem();
				comparableEstimateDoc.CopyTo(destComparableEstimateDoc);
				dest.Items.Add(destComparableEstimateDoc);
			}
		}
	}
}
