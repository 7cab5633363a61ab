/*
 * Builds the request URL for the Google shopping products search from a country, search options
 * and a start index. The query-based overload reads these from the query and, for JSON, adds an
 * empty guid and a fixed callback name. Both paths end in the core overload, which appends the
 * country, the sanitised query text, the restriction filters, paging and format parameters in a
 * fixed order.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Core.Data;
using Core.Data.Search;
using Ixrerio.Busi.Search.Interfaces;
using Core.Sys;

namespace Ixrerio.Busi.Search.Google
{
    public static class GoogleHelper
    {
        [NotNull]
        public static string GetUrl(bool json, [NotNull] SearchQuery query)
        {
            // The country comes from the state's search options rather than SearchOptions, and the
            // start index is read from the query's current web result set, so WebItemResults must
            // be non-null here.
            var country = query.Xm8State.XCSearchOptions.XCMILSearchCountry;

            if (json)
            {
                // The JSON form always passes an empty session guid, so the URL ends with
                // &guid=&callback=OnGoogleSearchRequestComplete.
                return GetUrl(
                    country,
                    query.SearchOptions,
                    query.WebItemResults.StartIndex,
                    true,
                    string.Empty,
                    "OnGoogleSearchRequestComplete");
            }

            return GetUrl(country, query.SearchOptions, query.WebItemResults.StartIndex, false);
        }

        [NotNull]
        public static string GetUrl(
            CountryType countryCode,
            [NotNull] SearchOptions searchOptions,
            int startIndex,
            bool json,
            [NotNull] string sessionGuid,
            [NotNull] string googleCallback)
        {
            var url = GetUrl(countryCode, searchOptions, startIndex, json);

            url = url + "&guid=" + sessionGuid;
            url += string.Format("&callback={0}", googleCallback);

            return url;
        }

        [NotNull]
        public static string GetUrl(
            CountryType countryCode,
            [NotNull] SearchOptions searchOptions,
            int startIndex,
            bool json)
        {
            StringBuilder sb = new StringBuilder("https://");
            sb.Append("www.googleapis.com/shopping/search/v1/public/products");

            // UK maps to GB, CANADA to CA, and every other country falls back to US.
            if (countryCode == CountryType.UK)
            {
                sb.Append("?country=GB");
            }
            else if (countryCode == CountryType.CANADA)
            {
                sb.Append("?country=CA");
            }
            else
            {
                sb.Append("?country=US");
            }

            sb.Append("&q=");

            // A vendor filter quotes the vendor after a plus, so search tv with vendor Acme
            // becomes tv +"Acme" before encoding; stripping special characters first keeps a quote
            // inside either value from breaking the phrase.
            if (searchOptions.FilterType == SearchOptions.SearchFilterType.VENDOR)
            {
                sb.Append(HttpUtility.UrlEncode(string.Format("{0} +\"{1}\"", RemoveGoogleBaseSpecialChars(searchOptions.SearchString), RemoveGoogleBaseSpecialChars(searchOptions.Vendor))));
            }
            else
            {
                sb.Append(HttpUtility.UrlEncode(RemoveGoogleBaseSpecialChars(searchOptions.SearchString)));
            }

            // The encoded exclusion term is added straight onto q; GoogleRequest trims the same
            // term off spelling suggestions.
            sb.Append(HttpUtility.UrlEncode(" -ebay"));
            // The price and brand cases below append to this restrictBy value with a comma, so
            // they must come directly after it.
            sb.Append("&restrictBy=condition=new");
            switch (searchOptions.FilterType)
            {
                case SearchOptions.SearchFilterType.PRICE:
                    // A zero begin price means no lower bound and a zero end price means no upper
                    // bound: 0 and 50 give [0,50], and 20 and 0 give [20,*]. When both are zero
                    // the first branch wins and gives [0,0].
                    if (searchOptions.BeginPriceRange == 0M)
                    {
                        sb.Append(string.Format(",price=[0,{0}]", searchOptions.EndPriceRange));
                    }
                    else if (searchOptions.EndPriceRange == 0M)
                    {
                        sb.Append(string.Format(",price=[{0},*]", searchOptions.BeginPriceRange));
                    }
                    else
                    {
                        sb.Append(string.Format(",price=[{0},{1}]", searchOptions.BeginPriceRange, searchOptions.EndPriceRange));
                    }

                    break;
                case SearchOptions.SearchFilterType.BRAND:
                    sb.Append(string.Format(",brand={0}", HttpUtility.UrlEncode(searchOptions.Brand)));
                    break;
            }

            sb.AppendFormat("&maxResults={0}", 30);
            sb.AppendFormat("&startIndex={0}", startIndex);
            sb.Append("&key=YOUR_GOOGLE_API_KEY");
            sb.Append("&spelling.enabled=true");
            // Only the non-JSON form asks for the Atom feed, which is the form GoogleRequest
            // parses.
            if (!json)
            {
                sb.Append("&alt=atom");
            }

            return sb.ToString();
        }

        [CanBeNull]
        private static string RemoveGoogleBaseSpecialChars([CanBeNull] string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            // Null or empty text is returned unchanged. Otherwise pipes, hyphens, colons, equals
            // signs, both quote kinds, backslashes, square and round brackets, asterisks, hashes,
            // angle brackets and commas are removed, so 4K-TV (55") becomes 4KTV 55.
            const string pattern = @"\||-|:|=|\""|\\|\[|\]|\(|\)|\*|\#|<|>|'|,";
            Regex regex = new Regex(pattern);

            text = regex.Replace(text, string.Empty);

            return text;
        }
    }
}
