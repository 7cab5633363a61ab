using Core.Sys;
using System;

namespace Core.Data
{
    public class MILUtils
    {
        [CanBeNull]
        public static string XCQueryURL { get; set; }

        public static string XssQueryURL { get; set; }

        public static string ModelDisplayText([NotNull] string model)
        {
            // Any model whose text starts with "unavailable", in any letter case, is shown as
            // "N/A".
            if( model.ToLower().StartsWith( "unavailable" ) )
                return "N/A";
            else
                return model;
        }

        //this function sits here because we have to evaluate the protocol based on xctnet or not xctnet. it's unfortunate but was unable to punch
        //this into xactnet.js
        public static void GetXactContentsSearchTimeoutAsync([NotNull] Action<int> onComplete)
        {
            onComplete(DataIni.GetXactContentsSearchTimeout());
        }

        /// <summary> called directly by client-side code. The URL is looked up on the first call and cached afterwards.
        /// </summary>
        public static void GetXactContentsQueryHostAsync([NotNull] Action<string> onComplete)
        {
	        // The URL is resolved once and then reused from the static property until that
	        // property is set again.
	        onComplete(XCQueryURL ?? (XCQueryURL = Urls.GetURL(UrlEnum.XactContents, UrlPrefixEnum.None, BuildProductEnum.Unknown)));
        }

		public static void GetXssQueryHostAsync([NotNull] Action<string> onComplete)
		{
			onComplete(XssQueryURL ?? (XssQueryURL = Urls.GetURL(UrlEnum.XactStorageServer, UrlPrefixEnum.None, BuildProductEnum.Unknown)));
		}

		/// <summary>
		/// Unlike the async variant, this resolves the URL on every call and does not fill the
		/// cache.
		/// </summary>
		public static string GetXactContentsQueryHost()
		{
			string host = Urls.GetURL(UrlEnum.XactContents,UrlPrefixEnum.None,BuildProductEnum.Unknown);
			return host;
		}

		public static string GetXssQueryHost()
		{
			string xsHost = Urls.GetURL(UrlEnum.XactStorageServer, UrlPrefixEnum.None, BuildProductEnum.Unknown);
			return xsHost;
		} 
    }
}
