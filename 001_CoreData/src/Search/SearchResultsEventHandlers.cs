/*
 * Declares callback signatures for reporting a finished search or result group, a sub-group added
 * to a set, and starting a combined refined search.
 */
namespace Core.Data.Search
{
  public delegate void SearchCompletedHandler(string id, int resultCount);

  /// <summary>
  /// The x-of-y progress text arrives already formatted as a string, separate from the numeric
  /// result count.
  /// </summary>
  public delegate void SearchGroupCompletedHandler(SearchResultsSetSubGroup group, string searchName, int resultCount, string xOfYResults);

  public delegate void SearchSubGroupAddedHandler(SearchResultsSet set, SearchResultsSetSubGroup subGroup);

  public delegate void StartCombinedRefinedSearchHandler(SearchResultsSet set);
}
