/*
 * A collection of burden tax entries, with operations for the accumulated rate and for resetting a
 * cached rate.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
	public interface IBurdenTaxesDoc : ICollectionDoc<IBurdenTaxDoc>
	{
		double GetAccumulatedRate();
		void ResetCachedRate();
	}
}
