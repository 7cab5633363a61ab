/*
 * Builds NexTag request URLs and recognises NexTag error replies. GetUrl turns SearchOptions into
 * a search URL, adding brand or price filters as query parameters or folding a vendor into the
 * search term. GetDrillDownUrl builds the seller-listing URL for one product ID. HasError matches
 * a response against an error-element pattern and, on a match, deserializes it into
 * NexTagDrillDownError.
 */
using Core.Data.Search;
using Core.Sys;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using System.Xml.Serialization;

namespace Ixrerio.Busi.Search.NexTag
{
    public static class NexTagHelper
    {
        #region CONSTANTS

        /// <summary>
        /// {0} is the URL-encoded search term and {1} the filter parameters, which are appended
        /// right after the version parameter.
        /// </summary>
        private const string URL_FORMAT = "http://xml.nextag.com/buyer/synd.jsp?search={0}&perpage=30&ver=15{1}&pid=YOUR_NEXTAG_PID&token=YOUR_NEXTAG_TOKEN&";
        private const string DRILLDOWN_URL_FORMAT = "http://xml.nextag.com/buyer/synd.jsp?search={0}{1}&perpage=30&ver=15&comp=sellers&pid=YOUR_NEXTAG_PID&token=YOUR_NEXTAG_TOKEN&";
        private const string PID_FORMAT = "&ptitle={0}";

        #endregion CONSTANTS

        #region PUBLIC METHODS

        [NotNull]
        internal static string GetDrillDownUrl(decimal itemID)
        {
            // Example: itemID 123 gives search=X&ptitle=123, followed by the paging, version and
            // sellers comparison parameters.
            return String.Format(DRILLDOWN_URL_FORMAT, "X", String.Format(PID_FORMAT, itemID)); // The weird X is required by the NexTag API...
        }

        [NotNull]
        public static string GetUrl([NotNull] SearchOptions searchOptions)
        {
            string filter = "";
            string searchTerm = searchOptions.SearchString;

            switch (searchOptions.FilterType)
            {
                case SearchOptions.SearchFilterType.BRAND:
                    filter = String.Format("&mfr={0}", HttpUtility.UrlEncode(searchOptions.Brand));
                    break;
                case SearchOptions.SearchFilterType.PRICE:
                    filter = String.Format("&plw={0}", searchOptions.BeginPriceRange);

                    // Example: BeginPriceRange 50 with EndPriceRange 0 yields
                    // &plw=50&phi=2147483647, so a non-positive upper bound means no upper limit.
                    decimal endPriceRange = searchOptions.EndPriceRange <= 0 ? int.MaxValue : searchOptions.EndPriceRange;
                    filter += String.Format("&phi={0}", endPriceRange);
                    break;
                case SearchOptions.SearchFilterType.VENDOR:
                    // Example: term drill with vendor Shop becomes drill +"Shop", so the vendor is
                    // searched as a quoted phrase and no filter parameter is added.
                    searchTerm = String.Format("{0} +\"{1}\"", searchTerm, searchOptions.Vendor);
                    break;
            }

            // "#" is removed before URL encoding; the rest of the term is encoded, as is the brand
            // value, but price values in the filter are not.
            searchTerm = searchTerm.Replace("#", String.Empty);

            return string.Format(URL_FORMAT, HttpUtility.UrlEncode(searchTerm), filter);
        }

        public static bool HasError([NotNull] string response)
        {
            NexTagDrillDownError err;
            return HasError(response, out err);
        }

        public static bool HasError([NotNull] string response, out NexTagDrillDownError error)
        {
            // The pattern only needs an error element with code and message children somewhere in
            // the text. Without RegexOptions.Singleline, a code or message spanning lines does not
            // match.
            Match m = _nexTagErrorReg.Match(response);
            if (m.Success)
            {
                // On a match the whole response is deserialized, which expects an error element as
                // the document root.
                error = ProcessNexTagErrorResponse(response);
                return true;
            }
            
            error = null;
            return false;
        }

        #endregion

        #region PRIVATE METHODS

        [CanBeNull]
        private static NexTagDrillDownError ProcessNexTagErrorResponse([CanBeNull] string xmlResults)
        {
            // Null or empty input returns null without parsing.
            if (string.IsNullOrEmpty(xmlResults))
            {
                return null;
            }

            using (TextReader reader = new StringReader(xmlResults))
            {
                using (XmlReader xReader = XmlReader.Create(reader))
                {
                    var serializer = new XmlSerializer(typeof(NexTagDrillDownError));
                    var response = (NexTagDrillDownError) serializer.Deserialize(xReader);

                    return response;
                }
            }
        }

        #endregion PRIVATE METHODS

        #region PRIVATE FIELDS

        [NotNull]
        static Regex _nexTagErrorReg = new Regex("<error>\\s*<code>.*</code>\\s*<message>.*</message>\\s*</error>", RegexOptions.Compiled);

        #endregion PRIVATE FIELDS
    }
}
