/*
 * Declares a search over the caller's text that exposes both super item results and price-list
 * items, in blocking and async forms with a cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.ItemSearch.SuperItems
{
    public interface ISuperItemSearch
    {
        List<SuperItemSearchResult> SuperItemSearchResults { get; }
        List<PLItem> ItemSearchResults { get; }

        void UpdateSearch(string searchText, CancellationToken token, int searchQueryCount = int.MaxValue);
        Task UpdateSearchAsync(string searchText, CancellationToken token, int searchQueryCount = int.MaxValue);
    }
}
