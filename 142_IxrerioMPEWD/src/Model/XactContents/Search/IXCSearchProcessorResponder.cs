using Core.Data.Search;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.XactContents.Search
{
	/// <summary>
	/// The four NotSearched methods stand in for their matching Complete call when a category is
	/// skipped. Calling neither leaves a step uncounted.
	/// </summary>
	public interface IXCSearchProcessorResponder
	{
		/// <summary>
		/// Called by the processor when searching external item sources is complete.
		/// </summary>
		/// <param name="externalItemSourceResults">the resulting search set.</param>
		void ExternalItemSourceComplete([NotNull]SearchResultsSetSubGroup externalItemSourceResults);

		/// <summary>
		/// Called when the general quote searching has completed.
		/// </summary>
		/// <param name="generalResults">The search result frm searching general quote items.</param>
		void GeneralQuoteItemsComplete([NotNull]SearchResultsSetSubGroup generalResults);

		/// <summary>
		/// Called when the vendor search is completed.
		/// </summary>
		/// <param name="vendorResults">the resulting search set.</param>
		void VendorItemsComplete([NotNull]SearchResultsSetSubGroup vendorResults);

		/// <summary>
		/// Called when combined search is completed.
		/// </summary>
		/// <param name="combinedResults">the resulting search set.</param>
		void CombinedSearchComplete([NotNull]SearchResultsSetSubGroup combinedResults);

		/// <summary>
		/// Will add the search set provided to the current set.
		/// </summary>
		/// <param name="resultsSet">The result to be added to the current results</param>
		void SearchComplete([NotNull]SearchResultsSet resultsSet);

		/// <summary>
		/// Currently the search is either completed or cancelled.
		/// </summary>
		/// <param name="searchVendor">True to indicate should search for vendor items. False otherwise.</param>
		/// <param name="searchCombined">True to serach the combined list. False otherwise.</param>
		/// <param name="searchGeneralQuote">True to search tne general quote list of items. False otherwise.</param>
		/// <param name="searchExternalItemSource">True to search items from external source. False otherwise.</param>
		void BeforeSearch(bool searchVendor = true, bool searchCombined = true, bool searchGeneralQuote = true, bool searchExternalItemSource = true);

		/// <summary>
		/// If the search category exists but marked ignore, call this to skip a step via count manager.
		/// </summary>
		void ExternalItemSourceNotSearched();

		/// <summary>
		/// If the search category exists but marked ignore, call this to skip a step via count manager.
		/// </summary>
		void GeneralQuoteItemsNotSearched();

		/// <summary>
		/// If the search category exists but marked ignore, call this to skip a step via count manager.
		/// </summary>
		void VendorItemsNotSearched();

		/// <summary>
		/// If the search category exists but marked ignore, call this to skip a step via count manager.
		/// </summary>
		void CombinedSearchNotSearched();
	}
}
