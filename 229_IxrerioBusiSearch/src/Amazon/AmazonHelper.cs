/*
 * Builds signed ItemSearch request URLs and hands each one to a callback supplied by the caller.
 * GetSearchUrl takes one of two paths: a direct BuildUrl call, or, for a brand filter that has not
 * already failed, an asynchronous lookup against the xcrequest address from GetXCRequestURL. That
 * lookup carries its arguments in a BrandFilterContext. ResponseCompleted and CommunicationError
 * both end in BuildUrl, so the callback runs once the lookup finishes either way. On success it
 * gets the returned search index and brand flag; on error the brand is folded into the keywords.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Web;
using Core.Busi;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;

namespace Ixrerio.Busi.Search.Amazon
{
    public class AmazonHelper
    {
        /// <summary>
        /// Search index used when none is given, and whenever a brand cannot be sent as its own
        /// parameter.
        /// </summary>
        private const string AMAZON_ALL = "All";

        /// <param name="pageNumber">Needs to start at 1 since on the Amazon website the first page is 1.  0 WILL NOT WORK</param>
        /// <param name="onlineSearchGuid">Search_GUID passed by the browser, added to the url request by the client to keep track of Analytics</param>
        /// <param name="onlineCallback">Function name to respond to</param>
        public void GetSearchUrl([NotNull] SearchOptions searchOptions, CountryType countryCode, bool brandFailed, bool json, int pageNumber,
            [CanBeNull] Action<string> callback, [CanBeNull] string onlineSearchGuid = null, [CanBeNull] string onlineCallback = null)
        {
            // A brand filter first needs a lookup to learn whether the brand can go out as a Brand
            // parameter; passing brandFailed true skips that lookup. On the lookup path the
            // callback fires later, from the response or error handler, not before this method
            // returns.
            if (!brandFailed && searchOptions.FilterType == SearchOptions.SearchFilterType.BRAND)
            {
                var context = new BrandFilterContext
                                  {
                                      Country = countryCode,
                                      Json = json,
                                      SearchOptions = searchOptions,
                                      Callback = callback,
                                      PageNumber = pageNumber,
                                      OnlineSearchGuid = onlineSearchGuid,
                                      OnlineCallback = onlineCallback
                                  };
                GetBrandFilter(context);
            }
            else
            {
                // Non-brand filters, and brand filters with brandFailed set, are built at once
                // with canSearchBrand false and the default index.
                BuildUrl(searchOptions, countryCode, json, pageNumber, callback, false, null, onlineSearchGuid, onlineCallback);
            }

        }

        [NotNull]
        public static string GetXCRequestURL(CountryType countryCode, [NotNull] SearchOptions searchOptions)
        {
            // Starts empty and is replaced by the formatted URL inside the callback that receives
            // the query host.
            string retval = string.Empty;
            Core.Data.MILUtils.GetXactContentsQueryHostAsync(url =>
            {
                // The search string is cleaned with CleanSearchString and then URL-encoded, the
                // country is given as CountryCode.GetCode2's code, and the departments are
                // URL-encoded as they are.
                retval = String.Format("{0}/xcrequest/?operation=amazon&q={1}&country={2}&departments={3}&v=1",
                                       url,
                                       HttpUtility.UrlEncode(LuceneUtils.CleanSearchString(searchOptions.SearchString, true)),
                                       CountryCode.GetCode2(countryCode),
                                       HttpUtility.UrlEncode(searchOptions.SearchDepartments));
            });
            return retval;
        }

        private void BuildUrl([NotNull] SearchOptions searchOptions, CountryType countryCode, bool json, int pageNumber,
            [CanBeNull] Action<string> callback, bool canSearchBrand = false, [CanBeNull] string searchIndex = null,
            [CanBeNull] string onlineSearchGuid = null, [CanBeNullAttribute] string onlineCallback = null)
        {
            //GetAmazonServerHost
            string host = "ecs.amazonaws.com";
            // JSON requests go to the transforming xslt hosts and plain requests to the ecs hosts;
            // UK and Canada each get their own host, and every other country keeps the US default.
            if (json)
            {
                host = "xml-us.amznxslt.com";
                if (countryCode == CountryType.UK)
                {
                    host = "xml-uk.amznxslt.com";
                }
                else if (countryCode == CountryType.CANADA)
                {
                    host = "xml-ca.amznxslt.com";
                }
            }
            else
            {
                if (countryCode == CountryType.UK)
                {
                    host = "ecs.amazonaws.co.uk";
                }
                else if (countryCode == CountryType.CANADA)
                {
                    host = "ecs.amazonaws.ca";
                }

            }

            //Brand, Manufacturer
            string criteria = string.Empty;

            // A null or empty index falls back to All; ProcessResponse passes an empty string when
            // the lookup gave no usable answer.
            if (string.IsNullOrEmpty(searchIndex))
            {
                searchIndex = AMAZON_ALL;
            }

            string searchString = searchOptions.SearchString;

            switch (searchOptions.FilterType)
            {
                case SearchOptions.SearchFilterType.BRAND:
                    // When the lookup confirmed the brand is searchable, it is sent as a Brand
                    // parameter inside the given index. Otherwise it is appended to the keywords
                    // and the index is reset to All, e.g. "lamp" with brand "oak" becomes "lamp
                    // oak".
                    if (canSearchBrand)
                    {
                        criteria = string.Format("&Brand={0}", HttpUtility.UrlEncode(searchOptions.Brand));
                    }
                    else
                    {
                        searchString = searchString + string.Format(" {0}", searchOptions.Brand);
                        searchIndex = AMAZON_ALL;
                    }
                    break;
                case SearchOptions.SearchFilterType.VENDOR:
                    //Manufacturer
                    criteria = string.Format("&Manufacturer={0}", HttpUtility.UrlEncode(searchOptions.Vendor));
                    break;
                case SearchOptions.SearchFilterType.PRICE:
                    // InvariantCulture keeps a period as the decimal separator whatever the thread
                    // culture is. Example: begin 10 and end 0 give only "&MinimumPrice=10.00"; an
                    // end of 25.5 also appends "&MaximumPrice=25.50".
                    criteria = string.Format(CultureInfo.InvariantCulture, "&MinimumPrice={0:0.00}", searchOptions.BeginPriceRange);
                    if (searchOptions.EndPriceRange > 0)
                    {
                        criteria = string.Format(CultureInfo.InvariantCulture, "{0}&MaximumPrice={1:0.00}", criteria, searchOptions.EndPriceRange);
                    }
                    break;
                default:
                    break;
            }

            // The keywords are URL-encoded here, as the criteria values above were.
            string path = string.Format("Service=AWSECommerceService&Operation=ItemSearch&SearchIndex={0}&Keywords={1}{2}&ItemPage={3}&ResponseGroup=OfferSummary,Images,ItemAttributes,BrowseNodes&Version={4}", searchIndex, HttpUtility.UrlEncode(searchString), criteria, pageNumber, "2011-08-01");

            if (json)
            {
                // JSON requests ask for a transformed script response and carry the search GUID
                // and the callback name, both URL-encoded, so the client can match the reply.
                path = string.Format("{0}&ContentType=text/javascript&Style=http://test.contents.example/xcrequest/amazon8.xsl&searchGuid={1}&CallBack={2}", path, HttpUtility.UrlEncode(onlineSearchGuid), HttpUtility.UrlEncode(onlineCallback));
            }

            // The path is only signed and delivered when a callback is given; with no callback the
            // built path is dropped. The signer is disposed after Sign returns.
            if (callback != null)
            {
                using (var helper = new SignedRequestHelper("YOUR_ASSOCIATE_TAG",
                    "YOUR_ACCESS_KEY_ID", "YOUR_SECRET_ACCESS_KEY", host))
                {
                    callback(helper.Sign(path));
                }
            }
        }

        /// <summary>
        /// Carries GetSearchUrl's arguments through the asynchronous brand lookup, so either
        /// completion handler can rebuild the same request.
        /// </summary>
        private class BrandFilterContext
        {
            public SearchOptions SearchOptions { get; set; }
            public CountryType Country { get; set; }
            public bool Json { get; set; }
            public int PageNumber { get; set; }
            public Action<string> Callback { get; set; }
            public string OnlineSearchGuid { get; set; }
            public string OnlineCallback { get; set; }
        }

        private void GetBrandFilter(BrandFilterContext context)
        {
            // The lookup uses GetXCRequestURL with a 20000 timeout, and the context comes back to
            // ResponseCompleted or CommunicationError.
            var req = new AsyncWebRequest<BrandFilterContext>(
                HttpUtils.CreateWebRequest(GetXCRequestURL(context.Country, context.SearchOptions)), 20000,
                context, ResponseCompleted, CommunicationError);
            req.BeginGetResponse();
        }

        private void CommunicationError([NotNull] Exception ex, [NotNull] BrandFilterContext context)
        {
            // A failed lookup still lets the search go ahead, treating the brand as not
            // searchable: it joins the keywords and the index is All.
            BuildUrl(context.SearchOptions, context.Country, context.Json, context.PageNumber, context.Callback, false, null, context.OnlineSearchGuid, context.OnlineCallback);
        }

        private void ResponseCompleted([NotNull] WebResponse response, [NotNull] BrandFilterContext context)
        {
            var data = GetResponse((HttpWebResponse)response);
            ProcessResponse(data, context);
        }

        private void ProcessResponse([CanBeNull] string data, [NotNull] BrandFilterContext context)
        {
            string brandFilter = string.Empty;
            bool canSearchBrand = false;
            if (!string.IsNullOrEmpty(data))
            {
                // The reply is expected as two comma-separated values: the search index, then a
                // true/false flag. Example: "Books,true" gives index Books with a Brand parameter.
                // Any other chunk count leaves the index empty and the flag false. An unparsable
                // flag stays false, so BuildUrl resets the index to All.
                string[] chunks = data.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (chunks.Length == 2)
                {
                    brandFilter = chunks[0];
                    bool.TryParse(chunks[1], out canSearchBrand);
                }
            }

            BuildUrl(context.SearchOptions, context.Country, context.Json, context.PageNumber, context.Callback, 
                canSearchBrand, brandFilter, context.OnlineSearchGuid, context.OnlineCallback);
        }

        [NotNull]
        private static string GetResponse([NotNull] HttpWebResponse response)
        {
            using (var stream = response.GetResponseStream())
            {
                // A missing stream yields an empty string, which ProcessResponse treats as no
                // answer.
                if (stream == null)
                {
                    return string.Empty;
                }
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
