using System;
using System.Collections.Generic;
using System.Web;

namespace IdentityModel.WPF
{
    /// <summary>
    /// Builds a request URI by merging parameters into the query of a base address. The object
    /// overload flattens its argument with ToDictionary and hands off to the dictionary overload.
    /// That overload parses any existing query, sets each key, and writes the query back.
    /// </summary>
    public static class UriHelper
    {
        public static string CreateRequestUri(string relativePath, object routeValues = null)
        {
            var parameters = routeValues.ToDictionary();
            return CreateRequestUri(relativePath, parameters);
        }

        public static string CreateRequestUri(string path, IDictionary<string, string> parameters = null)
        {
            var uriBuilder = new UriBuilder(path);
            var query = HttpUtility.ParseQueryString(uriBuilder.Query);

            if (parameters != null)
            {
                foreach (var parameter in parameters)
                {
                    // The indexer replaces an existing key, so a parameter already in the base URL
                    // is overwritten rather than duplicated.
                    query[parameter.Key] = parameter.Value;
                }
            }

            // The collection from ParseQueryString URL-encodes the values when turned back into a
            // string.
            uriBuilder.Query = query.ToString();
            return uriBuilder.ToString();
        }
    }
}
