/*
 * Contract for an object that supplies search text and runs price-refined searches.
 */
using System;
using Core.Data.Search;
using Ixrerio.MP.EWD.ViewModel.XactContents;

namespace Ixrerio.MP.EWD.Model.XactContents.Search
{
	public interface ISearchTextProvider
	{
		string SearchText { get; }

		/// <summary>
		/// GetPriceRange is an event of a Func type; if several handlers subscribe, raising it
		/// returns only the last handler's PriceRangeViewModel.
		/// </summary>
		event Func<PriceRangeViewModel> GetPriceRange;

		void RunPriceRefinedSearch(FeatureSearchOptions featureSearchOptions);
	}
}
