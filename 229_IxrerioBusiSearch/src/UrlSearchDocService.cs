/*
 * Supplies the document of online URL search formats, preferring a copy cached in the profile
 * data. A cached copy retrieved today is used as is. Otherwise, when an internet connection is
 * present, a fresh copy is fetched over HTTP from an asynchronously resolved host. That copy is
 * stored back into the profile and returned, with the cached copy as the fallback on failure. The
 * static synchronous wrapper returns whatever the callback has delivered by the time GetSearchDocs
 * returns.
 */
namespace Ixrerio.Busi.Search
{
    using System;
    using System.Net;
    using System.IO;

    using Core.Busi;
    using Core.Data;
    using Core.Sys;
    using Core.Sys.ScaledXML;

    using Interface.ITables;

    using Interfaces;

    public class UrlSearchDocService : IUrlSearchDocService
    {
        public void GetSearchDoc([NotNull] IXm8State xm8State, [NotNull] Action<OnlineSearchesDoc> callback)
        {
            GetSearchDocs(xm8State, callback);
        }

        [NotNull]
        public static OnlineSearchesDoc GetAllOnlineSearchDocs([NotNull] IXm8State xm8State)
        {
            // Sees a result only if the callback has run before GetSearchDocs returns. When the
            // online fetch finishes later, or nothing is delivered, an empty document is returned
            // instead.
            OnlineSearchesDoc retval = null;

            GetSearchDocs(xm8State, searchesDoc => retval = searchesDoc);

            if (retval == null)
            {
                retval = new OnlineSearchesDoc();
            }

            return retval;
        }

        /// <summary>
        /// Get all search docs.
        /// </summary>
        /// <param name="xm8State">Ixrerio state.</param>
        /// <param name="callback">Callback.</param>
        private static void GetSearchDocs([CanBeNull] IXm8State xm8State, [CanBeNull] Action<OnlineSearchesDoc> callback)
        {
            // Returns without invoking the callback when either argument is null, so the caller
            // then receives nothing at all.
            if (callback == null || xm8State == null)
            {
                return;
            }

            bool shouldRetrieveOnlineCopy = true;

            // Starts empty so that, when the profile holds no entry, the callback still receives a
            // document rather than null.
            OnlineSearchesDoc searchesDoc = new OnlineSearchesDoc();
            XactDoc partialDoc;
            bool exists = xm8State.Xm8Tables.ProfileData.Get(ProfileDataTypes.OnlineSearch, out partialDoc);
            if (exists)
            {
                searchesDoc.Assign(partialDoc);
                // Compares dates only, so any retrieval during today counts as fresh. For example,
                // a copy fetched at 08:00 is reused at 23:59 but is refetched just after midnight.
                if (searchesDoc.RetrievalDate.Date == DateTime.Today)
                {
                    shouldRetrieveOnlineCopy = false;
                }
            }

            // get any Internet information before adding to Profile data
            var hasConnection = InternetConnection.Current.HasConnection;

            // A stale or missing copy with no connection falls through to the final callback,
            // which returns the stale or empty document.
            if (shouldRetrieveOnlineCopy && hasConnection)
            {
                GetSearchesDocFromXm8Online(
                    newSearchesDoc =>
                        {
                            if (newSearchesDoc != null)
                            {
                                searchesDoc = newSearchesDoc;
                                // Passes exists so the profile entry is updated when it was found
                                // and added otherwise.
                                xm8State.Xm8Tables.ProfileData.AddOrUpdate(exists, ProfileDataTypes.OnlineSearch, searchesDoc);
                            }

                            // if newSearchesDoc is null, return the one in the profile (which has been assigned to maintain the data)
                            callback(searchesDoc);
                        }
                    );
                // Returns here because the callback is invoked inside the asynchronous lambda.
                // Falling through would call it a second time with the cached copy.
                return;
            }

            callback(searchesDoc);
        }

        private static void GetSearchesDocFromXm8Online([CanBeNull] Action<OnlineSearchesDoc> callback)
        {
            if (callback == null)
            {
                return;
            }

             Core.Data.MILUtils.GetXactContentsQueryHostAsync(
                 url =>
                     {
                         // Appends the request path and a version parameter to the resolved host.
                         // For example, a host "base" gives "base/webrequest/?v=2".
                         string url2 = $"{url}/webrequest/";
                         string urlRequest = $"{url2}?v={"2"}";
                         OnlineSearchesDoc searchesDoc = null;

                         try
                         {
                             // Retrieve Search Format strings from Xm8Online Web Site and assign them to an OnlineSearchesDoc
                             WebRequest webRequest = HttpUtils.CreateWebRequest(urlRequest);
                             using (HttpWebResponse httpResponse = (HttpWebResponse)webRequest.GetResponse())
                             {
                                 // Created only after a response arrives; an exception anywhere in
                                 // the request resets it to null.
                                 searchesDoc = new OnlineSearchesDoc();
                                 using (StreamReader streamReader = new StreamReader(httpResponse.GetResponseStream()))
                                 {
                                     string content = streamReader.ReadToEnd();
                                     Document xmlDoc = new Document();
                                     xmlDoc.ReadFromString(content);
                                     XactDoc container = new XactDoc(xmlDoc);
                                     searchesDoc.Assign(container);
                                 }

                                 // Stamps today's date so the freshness check in GetSearchDocs
                                 // skips refetching for the rest of the day.
                                 searchesDoc.RetrievalDate = new XWDateTime(DateTime.Today);
                             }
                         }
                         catch (Exception ex)
                         {
                             Log.WriteLog("Error retrieving Url format strings from Xm8Online: {0}", ex.Message);
                             searchesDoc = null;
                             // There was a failure retrieving the URLs for searches so do nothing and return
                         }
                         finally
                         {
                             // Runs in finally so the callback fires on success and on failure
                             // alike. Null tells GetSearchDocs to keep the profile copy.
                             callback(searchesDoc);
                         }
                     }
                );
        }
    }
}
