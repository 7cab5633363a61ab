namespace Ixrerio.Busi.Search
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    using static Core.Busi.GlobalXCMILSearch;
    using Core.Data;
    using Core.Data.Search;
    using Core.Interface.ITables;
    using Core.Sys;

    using Interface.ITables;

    using Interfaces;

    using SearchCore;

    /// <summary>
    /// Produces one link for each online search available in the user's search country, not
    /// catalogue results.
    /// </summary>
    public sealed class UrlSearchProvider : BaseSearchProvider
    {

        // Dictionary of URL searches available for use to user
        private Dictionary<string, OnlineSearchDoc> _urlSearches;

        // Search country the cached URL searches were loaded for
        private CountryType _urlSearchesCountry;

        private readonly IUrlSearchDocService _searchDocService;

        public UrlSearchProvider() 
        {
            _searchDocService = new UrlSearchDocService();
            
            // Null here makes the first search load the list; it is then kept until the search
            // country changes.
            _urlSearches = null;
        }
        

        /// <summary>
        /// Links are built fresh each time, so nothing is ever cached.
        /// </summary>
        public override bool CheckCache(string query)
        {
            return false;
        }

        public override void Cleanup() { 
        }
        public override void ClearCache() { }

        protected override void DoSearch(SearchQuery query)
        {
            // An empty list is reloaded on every search until some searches are found.
            CountryType country = query.Xm8State.XCSearchOptions.XCMILSearchCountry;
            if (_urlSearches == null || _urlSearches.Count == 0 || _urlSearchesCountry != country)
            {
                // Only get the url searches that are available for the user's selected search country (incase the user has changed it)
                GetAvailableUrlSearchesAlphabetically(query.Xm8State, _searchDocService, docs =>
                {
                    _urlSearches = docs;
                    _urlSearchesCountry = country;
                    ProcessResults(query);
                });
                return;
            }

            ProcessResults(query);
        }

        [NotNull]
        public static string GetFormatedURL([CanBeNull] OnlineSearchDoc searchDoc, string query)
        {
            string retStr = "";
            if (searchDoc != null)
            {
                string formatString = searchDoc.QueryFormatString;

                // url with format type of 1 - Replace spaces with '-'
                if (searchDoc.FormatType == OnlineSearchDoc.FormatTypes.DashesForSpaces)
                {
                    // Dash format supplies two placeholders: for "red oak", {0} is "red-oak" and
                    // {1} is "redQ20oak", each URL-encoded.
                    string convertQueryToDashes = query.Replace(' ', '-');
                    string convertQuery = query.Replace(" ", "Q20"); // Replace spaces with "Q20"
                    retStr = string.Format(
                        formatString,
                        HttpUtility.UrlEncode(convertQueryToDashes),
                        HttpUtility.UrlEncode(convertQuery));
                }
                else
                {
                    // format is the default format
                    retStr = string.Format(formatString, HttpUtility.UrlEncode(query));
                }
            }

            return retStr;
        }

        /// <summary>
        /// Get List of all URL searches possible for the chosen search country, so they can be added to the search menu alphabetically <br/>
        /// </summary>
        /// <param name="xm8State"> </param>
        /// <param name="searchDocService"> </param>
        /// <param name="callback">Receives the sorted searches</param>
        public static void GetAvailableUrlSearchesAlphabetically(IXm8State xm8State, IUrlSearchDocService searchDocService, Action<Dictionary<string, OnlineSearchDoc>> callback)
        {
            if (callback == null)
            {
                return;
            }

            GetURLSearches(xm8State, searchDocService, urlNameList =>
            {
                Dictionary<string, OnlineSearchDoc> urlNameDict;
                if (urlNameList != null)
                {
                    // Need to de-dup the URL list by name. Since there is currently no way to prevent this from 
                    // happening in the Profile/Xm8Online doc, this should do it for now.
                    Dictionary<string, OnlineSearchDoc> urlNameHash = new Dictionary<string, OnlineSearchDoc>();
                    // When names repeat, the first one met is kept and the others are dropped.
                    foreach (OnlineSearchDoc searchNameDoc in urlNameList.Values)
                    {
                        string name = searchNameDoc.Name;
                        if (!urlNameHash.ContainsKey(name))
                        {
                            urlNameHash.Add(name, searchNameDoc);
                        }
                    }

                    // Ordinal order is relied on because a Dictionary enumerates in insertion
                    // order only while no items are removed.
                    urlNameDict = urlNameHash.OrderBy(kvp => kvp.Key).ToDictionary(pair => pair.Key, pair => pair.Value);
                }
                else
                {
                    urlNameDict = new Dictionary<string, OnlineSearchDoc>();
                }

                callback(urlNameDict);
            });
        }

        /// <summary>
        /// Get URL Searches for the user's selected search country.
        /// </summary>
        /// <param name="xm8State"> </param>
        /// <param name="searchDocService"> </param>
        public static void GetURLSearches(IXm8State xm8State, IUrlSearchDocService searchDocService, Action<Dictionary<int, OnlineSearchDoc>> callback)
        {
            if (callback == null)
            {
                return;
            }

            GetAllOnlineSearchDocs(xm8State, searchDocService, allOnlineSearchDocs =>
            {
                Dictionary<int, OnlineSearchDoc> urlSearches = new Dictionary<int, OnlineSearchDoc>();

                if (allOnlineSearchDocs != null && allOnlineSearchDocs.Count > 0)
                {
                    // Make sure that we're returning a list of OnlineSearch
                    // containing only the user's selected search country.
                    CountryType countryType = xm8State.XCSearchOptions.XCMILSearchCountry;

                    foreach (OnlineSearchDoc searchDoc in allOnlineSearchDocs.Values)
                    {
                        // Each search's country code is compared with the user's chosen country;
                        // non-matching searches are left out.
                        if (countryType == CountryCode.GetFromCode(searchDoc.Country))
                        {
                            urlSearches.Add(searchDoc.ID, searchDoc);
                        }
                    }
                }

                SysAction.RunAction(callback, urlSearches);
            });
        }

        private void ProcessResults(SearchQuery query)
        {
            if (query == null || _urlSearches == null)
            {
                return;
            }

            List<UrlLink> urlPairs = new List<UrlLink>();
            // Links follow the dictionary's alphabetical name order.
            foreach (var search in _urlSearches)
            {
                urlPairs.Add(new UrlLink(search.Key, GetFormatedURL(search.Value, query.SearchOptions.SearchString), false));
            }

            query.ResultsSubGroup.ResultsCompleted(urlPairs);
        }

        /// <summary>
        /// Get all online search docs.
        /// </summary>
        /// <param name="xm8State">Ixrerio state.</param>
        /// <param name="searchDocService">Search doc service.</param>
        /// <param name="callback">Callback</param>
        private static void GetAllOnlineSearchDocs(IXm8State xm8State, [NotNull] IUrlSearchDocService searchDocService, Action<Dictionary<int, OnlineSearchDoc>> callback)
        {
            if (callback == null)
            {
                return;
            }

            searchDocService.GetSearchDoc(xm8State, doc =>
            {
                // the searchDoc is in the profile, which means the structure exists, but there's no guarantee about any data within it
                var allSearches = new Dictionary<int, OnlineSearchDoc>();
                OnlineSearchDoc searchDoc;
                if (doc != null && doc.GetFirst(out searchDoc))
                {
                    do
                    {
                        // A repeated ID throws here and stops the callback from running.
                        allSearches.Add(searchDoc.ID, searchDoc);
                    } while (doc.GetNext(searchDoc, out searchDoc));
                }

                callback(allSearches);
            });
        }
    }
}
