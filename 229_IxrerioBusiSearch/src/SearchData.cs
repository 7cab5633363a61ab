/*
 * Holds the search items shown in the results grid, capped at BackgroundSearcher.MAX_SEARCHES.
 * Items past the cap are dropped and OverMax is set instead; iteration returns the kept items in
 * the order they were added.
 */
using Core.Sys;
using System.Collections.Generic;

namespace Ixrerio.Busi.Search
{


    // container of search items displayed in
    // the results grid

    public class SearchData : IEnumerable<SearchItem>
    {
        [NotNull]
        private readonly List<SearchItem> _searchItems;
       
        //
        // Properties

        public bool OverMax { get; private set; }
        public int Count { get { return _searchItems.Count; } }

        //
        // ctor

        public SearchData()
        {
            OverMax = false;

            _searchItems = new List<SearchItem>(BackgroundSearcher.MAX_SEARCHES);
        }

        //
        // Methods

        public void Add(SearchItem si)
        {
            // Once the list is full, further items are discarded rather than added, and OverMax
            // then stays true for the life of the instance.
            if (_searchItems.Count < BackgroundSearcher.MAX_SEARCHES)
            {
                _searchItems.Add(si);
            }
            else
            {
                if (!OverMax)
                    OverMax = true;
            }           
        }

        public IEnumerator<SearchItem> GetEnumerator()
        {
            return ((IEnumerable<SearchItem>)_searchItems).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

    }
}
