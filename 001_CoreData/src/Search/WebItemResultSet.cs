/*
 * Holds one page of web store results: the items, the web page number it stands for, the store's
 * search type, a one-based start index and any alternate spelling. SearchResultsSetSubGroup keeps
 * these in arrival order and reads LastWebPageNumber and StartIndex from the newest to compute the
 * next page or index.
 */
using System;

namespace Core.Data.Search
{
    [Serializable]
    public class WebItemResultSet
    {
        int _firstWebPage;
        int _lastWebPage;
        /// <summary>
        /// Defaults to 1 so sets built without a start index still hold a valid one-based index.
        /// </summary>
        int _startIndex = 1;
        SearchType _type;
        private SearchResultItems _searchResultItems = new SearchResultItems();
        string _alternateSpellText = string.Empty;

        public WebItemResultSet() { }

        public WebItemResultSet(int pageRepresented, SearchType type)
        {
            _firstWebPage = pageRepresented;
            // A new set covers a single page, so first and last page start equal;
            // LastWebPageNumber can be raised later.
            _lastWebPage = pageRepresented;
            _type = type;
        }

        public WebItemResultSet(int pageRepresented, int startIndex, SearchType type)
        {
            _firstWebPage = pageRepresented;
            _lastWebPage = pageRepresented;
            _startIndex = startIndex;
            _type = type;
        }

        public int LastWebPageNumber
        {
            get { return _lastWebPage; }
            set { _lastWebPage = value; }
        }

        /// <summary>
        /// Useful for eBay's findItemsByKeywords operation, it starts at 1.
        /// </summary>
        public int StartIndex
        {
            get { return _startIndex; }
        }

        public SearchResultItems Results
        {
            get { return _searchResultItems; }
        }

        public string AlternateSpellText
        {
            get { return _alternateSpellText; }
            set { _alternateSpellText = value; }
        }

        public SearchType Type
        {
            get { return _type; }
        }
    }
}
