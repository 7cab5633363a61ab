/*
 * Search contract that turns one search text into two result sets, super-item results and
 * price-list items, with a cap on query count, in synchronous and Task forms.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.ItemSearch.SuperItems
{
    public interface ISuperItemSearch
    {
        IEnumerable<SuperItemSearchResult> SuperItemSearchResults { get; }
        IEnumerable<PLItem> ItemSearchResults { get; }

        void UpdateSearch(string searchText, CancellationToken token, int searchQueryCount = int.MaxValue);
        Task UpdateSearchAsync(string searchText, CancellationToken token, int searchQueryCount = int.MaxValue);
    }
}
