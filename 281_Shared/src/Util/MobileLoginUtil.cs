// Added for the build (not a file of the original): the mobile login's server addresses that 275 (Preferences,
// LoginFragment, AndroidSingleSignOnUtil) names and the tree lacks. Only the members those callers use; the
// addresses are Core.Data's Urls defaults (the servers are not here).
using System.Collections.Generic;
using Core.Data;

namespace Shared.Util
{
    /// <summary>
    /// The mobile app's server addresses, written from 275's callers (Preferences.BaseUrl and SSOAuthorityUrl, the
    /// login page's URL list, AndroidSingleSignOnUtil). The addresses are Core.Data's defaults: the Jalterel web
    /// services as the API, the Fendanex ID site as the sign-in authority (Urls picks the region's from the build and culture).
    /// </summary>
    public static class MobileLoginUtil
    {
        /// <summary>The login page's last URL choice, which opens its own URL field.</summary>
        public const string CustomUrl = "Custom URL";

        /// <summary>No client secret is held here (the client id is a placeholder too); null sends none.</summary>
        public const string ClientSecret = null;

        public static string DefaultBaseUrl => "https://" + Urls.GetDefaultURL(UrlEnum.Jalterel_WebServices);

        public static string DefaultAuthorityUrl => Urls.GetDefaultURL(UrlEnum.Xid_Management);

        /// <summary>
        /// The URLs the login page offers, by name: the Jalterel API (or, for an XactContents instance, the
        /// XactContents services), then the custom entry.
        /// </summary>
        public static Dictionary<string, string> GetBaseUrls(bool xactContents)
        {
            return new Dictionary<string, string>
            {
                { xactContents ? "XactContents" : "Jalterel", xactContents ? Urls.GetDefaultURL(UrlEnum.XactContents) : DefaultBaseUrl },
                { CustomUrl, CustomUrl },
            };
        }

        /// <summary>No earlier address is known to move from here, so the stored one is kept.</summary>
        public static string GetMigratedBaseUrl(string url)
        {
            return url;
        }
    }
}
