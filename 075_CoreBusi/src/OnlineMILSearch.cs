/*
 * Each public Async method turns its arguments into a list of query pairs and passes it to
 * RequestAsync, together with an operation name, a response processor and an error text. From
 * there control passes through two asynchronous lookups, first the query host and then the
 * timeout, before DoXCRequestAfterGetTimeout sends the GET. The processor then turns the buffered
 * body, screened by ReadValidResponse, into a search document. Callbacks run on whichever thread
 * answers, which is why the caller's culture is carried along at each step. The only state kept
 * between calls is the required-feature set, which CheckHasRequiredFeaturesAsync fills once;
 * autocomplete requests can also be dropped through the cancellation handle they return.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi
{
    /// <summary>
    /// The online MIL search that MILSearchManager uses in MILSearchMode.Online. Every query is one
    /// GET to the XactContents query host (MILUtils.GetXactContentsQueryHostAsync), of the form
    /// "host/xcrequest/?operation=name&amp;...&amp;v=1", and its XML reply is loaded into the Core.Data
    /// search documents; the blocking forms wait for their Async forms. A failed request or an
    /// "Invalid..." reply is logged and answers null for one item, an empty list or document
    /// otherwise. Core.Busi.XCMil holds later versions of this class (with search cultures and
    /// paging), which speak the same protocol.
    /// </summary>
    internal class OnlineMILSearch : IMILSearch
    {
        /// <summary>
        /// These texts are only logged, together with the exception message, and never returned. A
        /// caller learns of a failure only through the null, empty list or fresh document its
        /// callback receives.
        /// </summary>
        private const string ERROR_RETIRED_ITEM = "Error retrieving replacement items Xm8Online: {0}";
        private const string ERROR_ITEM_ATTR = "Error retrieving replacement items Xm8Online: {0}";
        private const string ERROR_RETIRED_ITEM_ATTR = "Error retrieving replacement items Xm8Online: {0}";
        private const string ERROR_ITEM_HIER_PARENT = "Error retrieving replacement items Xm8Online: {0}";
        private const string ERROR_ITEM_HIER_ID = "Error retrieving replacement items Xm8Online: {0}";
        private const string ERROR_MANUFACTURERS = "Error retrieving replacement items Xm8Online: {0}";
        private const string ERROR_UPC = "Error retrieving replacement items Xm8Online: {0}";
        private const string ERROR_ITEM_ID = "Error retrieving replacement items Xm8Online: {0}";
        private const string ERROR_ITEM_TYPEBRAND = "Error retrieving replacement items Xm8Online: {0}";
        private const string ERROR_ITEM_COMPONENT = "Error retrieving replacement items Xm8Online: {0}";
        private const string ERROR_ITEM_REPLACE = "Error retrieving replacement items Xm8Online: {0}";
        /// <summary>
        /// Besides the depreciation list, this text is passed by autocomplete, the feature and
        /// higher-score searches, the category and selector hierarchy lookup, feature data and the
        /// required-features download.
        /// </summary>
        private const string ERROR_ITEM_ADD_DEPR = "Error retrieving AddDeprItems Xm8Online: {0}";
        /// <summary>
        /// Passed only by DoMILSearchAsync.
        /// </summary>
        private const string ERROR_SEARCH = "Error retrieving DoMILSearch Xm8Online: {0}";

        /// <summary>
        /// Every request asks for all departments, whatever departments argument the public
        /// methods are given.
        /// </summary>
        private const string ALL_DEPARTMENTS = "*";

        /// <summary>
        /// May be null; CountryCode then falls back to the USA, and the same reference is handed to
        /// the MILUtils host lookup on every request.
        /// </summary>
        private readonly ICoreState _coreState;

        /// <summary>
        /// Null until the required-features file has been loaded successfully.
        /// </summary>
        private HashSet<decimal> _requiredAttributeTypeIds;

        /// <summary>
        /// Only stores the core state; nothing is requested until a search method runs, and the
        /// required-feature set starts out null.
        /// </summary>
        internal OnlineMILSearch(ICoreState coreState)
        {
            _coreState = coreState;
        }

        /// <summary>
        /// The search country of the core state; without one (or with none chosen) the requests
        /// carry the USA code.
        /// </summary>
        [NotNull]
        private string CountryCode
        {
            get
            {
                // Read again for every request, so a change of search country applies to the next
                // query. For example, a core state whose XCMILSearchCountry is UNKNOWN takes the
                // same path as a null core state and asks GetCode2 for the USA code.
                CountryType countryType = _coreState == null ? CountryType.UNKNOWN : _coreState.XCSearchOptions.XCMILSearchCountry;
                return Core.Sys.CountryCode.GetCode2(countryType == CountryType.UNKNOWN ? CountryType.USA : countryType);
            }
        }

        #region handleAsyncCalls

        /// <summary>
        /// Looks up the query host, then sends the operation there. The host lookup may complete
        /// on another thread, so the caller's culture is applied again before the request is built.
        /// </summary>
        private void RequestAsync<T>([NotNull] string operation,
                                     [NotNull] List<KeyValuePair<string, string>> queryParams,
                                     [NotNull] Func<WebResponse, T> processor,
                                     [NotNull] Action<T> callback,
                                     [NotNull] string errorMsg,
                                     bool allowNull,
                                     [CanBeNull] MILSearchCancellationHandle cancellationHandle = null) where T : class, new()
        {
            // Captured on the calling thread before anything asynchronous starts; the lambda
            // closes over it.
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            MILUtils.GetXactContentsQueryHostAsync(_coreState, url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                // The query list is read only here, inside the host callback, so the caller must
                // not change it after RequestAsync returns. Every public method builds a fresh
                // list for each call.
                DoXCRequest(BuildXCRequestUri(url, operation, queryParams), processor, callback, errorMsg, allowNull, cancellationHandle);
            });
        }

        /// <summary>
        /// Builds base + "/xcrequest/?operation=" + op + "&amp;" + options + "&amp;v=" + version.
        /// Values are appended as given, so callers encode them first. Example: base "host/",
        /// operation "ihbyid", options q=5 and country=US give
        /// "host/xcrequest/?operation=ihbyid&amp;q=5&amp;country=US&amp;v=1".
        /// </summary>
        private static string BuildXCRequestUri(string url, string operation, List<KeyValuePair<string, string>> options, string version = "1")
        {
            var builder = new StringBuilder();
            // Removes one trailing slash or backslash so the path does not contain a doubled
            // separator.
            if (url.EndsWith("/") || url.EndsWith(@"\"))
            {
                // Only one separator is removed: "host//" becomes "host/", and the request path
                // then becomes "host//xcrequest/".
                url = url.Substring(0, url.Length - 1);
            }
            builder.Append(url + "/xcrequest/");
            builder.AppendFormat("?{0}={1}", "operation", operation);
            // Pairs are joined with "&" and written as key=value, and a null value prints as
            // nothing, so a null profile gives "p=". An empty list would leave "&&" before the
            // version; each list built here has at least a country pair.
            builder.AppendFormat("&{0}", String.Join("&", options.Select(item => String.Format("{0}={1}", item.Key, item.Value))));
            // Every caller takes the default version, so every request ends in "&v=1".
            builder.AppendFormat("&{0}={1}", "v", version);

            return builder.ToString();
        }

        /// <summary>
        /// When allowNull is true, a failed or empty response reaches the callback as null;
        /// otherwise the callback gets a fresh default T. The request is aborted after the
        /// XactContents search timeout (MILUtils.GetXactContentsSearchTimeoutAsync).
        /// </summary>
        private void DoXCRequest<T>([NotNull] string requestString,
                                    [NotNull] Func<WebResponse, T> processor,
                                    [NotNull] Action<T> callback,
                                    [NotNull] string errorMsg,
                                    bool allowNull,
                                    [CanBeNull] MILSearchCancellationHandle cancellationHandle) where T : class, new()
        {
            try
            {
                // This method itself runs in the host lookup's callback, with the culture that
                // RequestAsync restored. It is captured again for the timeout callback.
                CultureInfo parentThreadCulture = Cultures.CurrentInfo;
                // Any exception thrown while creating the request, attaching it or starting the
                // timeout lookup lands in the catch below; exceptions from the later callbacks do
                // not.
                HttpWebRequest request = HttpUtils.CreateWebRequest(requestString);
                if (cancellationHandle != null)
                {
                    // The request is attached before any response can arrive, so from here on
                    // CancelAutoCompleteItems can abort it; before this line a cancel only sets
                    // the flag.
                    cancellationHandle.Handle = request;
                }

                MILUtils.GetXactContentsSearchTimeoutAsync(timeout =>
                {
                    Cultures.CurrentInfo = parentThreadCulture;
                    DoXCRequestAfterGetTimeout(processor, callback, errorMsg, allowNull, cancellationHandle, request, timeout);
                });
            }
            catch (Exception e)
            {
                Log.WriteLog(errorMsg, e.Message);
                // On this path the callback runs before DoXCRequest returns, and always with the
                // default answer: null when allowNull is true, otherwise a new T.
                callback(allowNull ? null : new T());
            }
        }

        private void DoXCRequestAfterGetTimeout<T>(Func<WebResponse, T> processor,
                                                   Action<T> callback,
                                                   string errorMsg,
                                                   bool allowNull,
                                                   MILSearchCancellationHandle cancellationHandle,
                                                   HttpWebRequest request,
                                                   int timeout) where T : class, new()
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;

            // Starts unsignalled. The timeout wait watches it, and the response callback sets and
            // disposes it when finished.
            var resetEvent = new ManualResetEvent(false);
            // Arms a one-shot wait that aborts the request if resetEvent is not set within the
            // timeout in milliseconds. An aborted request still reaches the BeginGetResponse
            // callback: EndGetResponse throws there, the exception is logged, and the default
            // answer applies.
            RegisteredWaitHandle registeredWait = ThreadPool.RegisterWaitForSingleObject(resetEvent, RequestTimeout, request, timeout, true);

            // The response callback runs on a pool thread, so the caller's culture is restored
            // first.
            request.BeginGetResponse(result =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                // Stays null when the handle was already cancelled or when reading or processing
                // throws; the finally block then picks the default.
                T item = null;
                // Requests without a handle, which means every operation except autocomplete,
                // count as not cancelled and always deliver.
                bool isNotCancelled = true;
                // Unregisters the timeout wait before any processing, so a slow processor or
                // callback cannot abort a request that has already answered.
                registeredWait.Unregister(resetEvent);
                try
                {
                    // The cancellation handle is a one-shot flag. Whichever of this callback and
                    // CancelAutoCompleteItems sets IsCancelled first wins. When the cancel wins,
                    // the response is neither read nor delivered.
                    if (cancellationHandle != null)
                    {
                        // Example: a response that arrives first reads IsCancelled as false, so
                        // isNotCancelled is true and the flag is now set; a later
                        // CancelAutoCompleteItems finds the flag set and does nothing. A cancel
                        // that arrives first leaves the flag true, so isNotCancelled becomes false
                        // here.
                        isNotCancelled = !cancellationHandle.IsCancelled;
                        cancellationHandle.IsCancelled = true;
                    }

                    if (isNotCancelled)
                    {
                        // EndGetResponse throws for an aborted or timed-out request and, as
                        // HttpWebRequest does, for an HTTP error status, so all of these end in
                        // the catch. The response is disposed as soon as the processor returns, so
                        // a processor must finish reading before it returns, as ReadValidResponse
                        // does by buffering the body.
                        using (WebResponse response = request.EndGetResponse(result)) item = processor(response);
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged and not rethrown; the callback still runs in the
                    // finally block.
                    Log.WriteLog(errorMsg, e.Message);
                }
                finally
                {
                    if (item == null && !allowNull)
                    {
                        // This also runs when the cancel won, but that new T is never delivered.
                        item = new T();
                    }
                    resetEvent.Set();
                    // Disposed only after Set, so each request's event lives until its response
                    // callback ends.
                    resetEvent.Dispose();
                    // A cancelled request never calls the callback.
                    if (isNotCancelled)
                    {
                        // Runs on the response thread with the restored culture. An exception
                        // thrown by the callback is not caught in this method.
                        callback(item);
                    }
                }
            }, null);
        }

        /// <summary>
        /// Runs from the thread pool's registered wait. It acts only when timedOut is true, because
        /// Unregister can also end the wait without a timeout.
        /// </summary>
        private static void RequestTimeout([NotNull] object state, bool timedOut)
        {
            //if we timed out, stop the client request.
            if (timedOut)
            {
                // The state object is the request passed to RegisterWaitForSingleObject above, so
                // the cast matches for each wait registered there.
                var request = state as HttpWebRequest;
                if (request != null)
                {
                    // Abort makes the pending EndGetResponse throw, which sends a timed-out
                    // request through the usual logging and default answer.
                    request.Abort();
                }
            }
        }

        /// <summary>
        /// Turns an Async form into a blocking call: waits with no timeout until the callback has
        /// been called once.
        /// </summary>
        private static T WaitFor<T>([NotNull] Action<Action<T>> asyncCall)
        {
            // Written on the callback's thread and read after WaitOne, which orders the write
            // before the read.
            T result = default(T);
            using (var complete = new ManualResetEvent(false))
            {
                // The callback may run before WaitOne is reached. The manual-reset event then
                // stays set, and WaitOne returns at once.
                asyncCall(item =>
                {
                    result = item;
                    complete.Set();
                });
                // Blocks the calling thread across the host lookup, the timeout lookup and the
                // request. The request timeout bounds only the last of these, since an aborted
                // request still reaches the callback.
                complete.WaitOne();
            }
            return result;
        }

        #endregion

        #region retired item searches

        [CanBeNull]
        public SearchResultItem GetRetiredItemByID(decimal retiredItemID, [NotNull] string departments)
        {
            // Null when the reply holds no item or the request fails, because this lookup passes
            // allowNull as true.
            return WaitFor<SearchResultItem>(callback => GetRetiredItemByIDAsync(retiredItemID, departments, callback));
        }

        //query paramters are encoded and version is default set to one
        public void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback)
        {
            //even though it's a list we just return the first item.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", retiredItemID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS))
            };
            // allowNull is true, so an unknown ID reaches the callback as null.
            RequestAsync("retireditembyid", queryParams, ProcessSearchResultItemListResponseGetFirst, callback, ERROR_RETIRED_ITEM, true);
        }

        #endregion

        #region item searches

        [CanBeNull]
        public SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly = true)
        {
            // Filters client-side by VendorID and returns the first match, or null.
            return GetItemsByID(itemID, departments, null, activeOnly).FirstOrDefault(item => item.VendorID == storeID);
        }

        public void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback, bool activeOnly = true)
        {
            // profile is null here, so the request carries an empty "p=". The callback gets null
            // when no returned item has the store's VendorID, including when the request failed
            // and the list is empty.
            GetItemsByIDAsync(itemID, departments, null, items => callback(items.FirstOrDefault(item => item.VendorID == storeID)), activeOnly);
        }

        [NotNull]
        public ItemAttrs GetItemAttributesByID(decimal itemID, [NotNull] string departments)
        {
            // Never null: a failed request gives an empty ItemAttrs.
            return WaitFor<ItemAttrs>(callback => GetItemAttributesByIDAsync(itemID, departments, callback));
        }

        public void GetItemAttributesByIDAsync(decimal itemID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", itemID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode)
            };
            // Unlike the retired-item form, this request sends no departments pair.
            RequestAsync("itemattributesbyid", queryParams, ProcessItemAttrsResponse, callback, ERROR_ITEM_ATTR, false);
        }

        [NotNull]
        public ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [NotNull] string departments)
        {
            return WaitFor<ItemAttrs>(callback => GetRetiredItemAttributesByIDAsync(retiredID, departments, callback));
        }

        public void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", retiredID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS))
            };
            RequestAsync("retireditemattributesbyid", queryParams, ProcessItemAttrsResponse, callback, ERROR_RETIRED_ITEM_ATTR, false);
        }

        [NotNull]
        public List<MILHierarchyRec> GetItemHierarchyByParent(decimal parentID)
        {
            // Returns an empty list, never null, when the request fails or the reply does not
            // load.
            return WaitFor<List<MILHierarchyRec>>(callback => GetItemHierarchyByParentAsync(parentID, callback));
        }

        public void GetItemHierarchyByParentAsync(decimal parentID, [NotNull] Action<List<MILHierarchyRec>> callback)
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", parentID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode)
            };
            RequestAsync("ihbyparent", queryParams, ProcessHierarchyListResponse, callback, ERROR_ITEM_HIER_PARENT, false);
        }

        [CanBeNull]
        public MILHierarchyRec GetItemHierarchyByID(decimal itemID)
        {
            return WaitFor<MILHierarchyRec>(callback => GetItemHierarchyByIDAsync(itemID, callback));
        }

        public void GetItemHierarchyByIDAsync(decimal itemID, [NotNull] Action<MILHierarchyRec> callback)
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", itemID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode)
            };
            // allowNull is true, so a missing or unloadable hierarchy record reaches the callback
            // as null, and the blocking form returns that null.
            RequestAsync("ihbyid", queryParams, ProcessHierarchyResponse, callback, ERROR_ITEM_HIER_ID, true);
        }

        [NotNull]
        public List<MILManufacturerRec> GetManufacturers(decimal type, [NotNull] string departments)
        {
            return WaitFor<List<MILManufacturerRec>>(callback => GetManufacturersAsync(type, departments, callback));
        }

        public void GetManufacturersAsync(decimal type, [NotNull] string departments, [NotNull] Action<List<MILManufacturerRec>> callback)
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", type.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS))
            };
            // The type id is sent as q in invariant form; for example, 12.5m gives "12.5" whatever
            // the current culture.
            RequestAsync("manufacturers", queryParams, ProcessManufacturersResponse, callback, ERROR_MANUFACTURERS, false);
        }

        [NotNull]
        public List<SearchResultItem> UPCSearch([NotNull] string upcCode, [NotNull] string departments, string profile)
        {
            return WaitFor<List<SearchResultItem>>(callback => UPCSearchAsync(upcCode, departments, profile, callback));
        }

        public void UPCSearchAsync([NotNull] string upcCode, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            // upcCode and profile are placed in the URL as given, not passed through
            // HttpUtility.UrlEncode, so they must already be URL-safe.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", upcCode),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS)),
                new KeyValuePair<string, string>("p", profile)
            };
            RequestAsync("upcsearch", queryParams, ProcessSearchResultItemListResponse, callback, ERROR_UPC, false);
        }

        [NotNull]
        public List<SearchResultItem> GetItemsByID(decimal itemID, [NotNull] string departments, string profile, bool activeOnly)
        {
            return WaitFor<List<SearchResultItem>>(callback => GetItemsByIDAsync(itemID, departments, profile, callback, activeOnly));
        }

        public void GetItemsByIDAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback, bool activeOnly)
        {
            // bool.ToString gives "True" or "False", so onlyactive carries that capitalised text.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", itemID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS)),
                new KeyValuePair<string, string>("p", profile),
                new KeyValuePair<string, string>("onlyactive", activeOnly.ToString())
            };
            RequestAsync("itemsbyid", queryParams, ProcessSearchResultItemListResponse, callback, ERROR_ITEM_ID, false);
        }

        [NotNull]
        public List<SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [NotNull] string departments, string profile)
        {
            return WaitFor<List<SearchResultItem>>(callback => GetItemsByTypeAndBrandAsync(typeID, brandID, departments, profile, callback));
        }

        public void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", typeID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("brand", brandID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS)),
                new KeyValuePair<string, string>("p", profile)
            };
            RequestAsync("itemsbytypeandbrand", queryParams, ProcessSearchResultItemListResponse, callback, ERROR_ITEM_TYPEBRAND, false);
        }

        [NotNull]
        public List<SearchResultItem> GetItemsByComponentCode([NotNull] string compCode, [NotNull] string departments, string profile)
        {
            return WaitFor<List<SearchResultItem>>(callback => GetItemsByComponentCodeAsync(compCode, departments, profile, callback));
        }

        public void GetItemsByComponentCodeAsync([NotNull] string compCode, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            // The component code is encoded, so a space in it is sent as "+" and an ampersand as
            // "%26".
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", HttpUtility.UrlEncode(compCode)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS)),
                new KeyValuePair<string, string>("p", profile)
            };
            RequestAsync("itemsbycmpcode", queryParams, ProcessSearchResultItemListResponse, callback, ERROR_ITEM_COMPONENT, false);
        }

        [NotNull]
        public List<SearchResultItem> GetReplacementItems(decimal itemID, [NotNull] string departments, string profile)
        {
            return WaitFor<List<SearchResultItem>>(callback => GetReplacementItemsAsync(itemID, departments, profile, callback));
        }

        public void GetReplacementItemsAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", itemID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS)),
                new KeyValuePair<string, string>("p", profile)
            };
            // The operation "retired" asks for the replacements of itemID; an empty list means
            // none came back or the request failed.
            RequestAsync("retired", queryParams, ProcessSearchResultItemListResponse, callback, ERROR_ITEM_REPLACE, false);
        }

        [NotNull]
        public List<MILDepreciationRec> GetDeprList([NotNull] string departments)
        {
            return WaitFor<List<MILDepreciationRec>>(callback => GetDeprListAsync(departments, callback));
        }

        public void GetDeprListAsync([NotNull] string departments, [NotNull] Action<List<MILDepreciationRec>> callback)
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS))
            };
            // The only request with no q pair: it asks for the whole depreciation list of the
            // country.
            RequestAsync("deprlist", queryParams, ProcessDeprItemsResponse, callback, ERROR_ITEM_ADD_DEPR, false);
        }

        #endregion

        #region searches

        [NotNull]
        public List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            return WaitFor<List<SearchResultItem>>(callback => DoMILSearchAsync(searchOptions, callback, countSearchResults, status));
        }

        public void DoMILSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            List<KeyValuePair<string, string>> queryParams = SearchOptionsToParameters(searchOptions);
            // Appended after the option pairs. status.ToString sends the enum's name, for example
            // "Active" for the default.
            queryParams.Add(new KeyValuePair<string, string>("count", countSearchResults.ToString(CultureInfo.InvariantCulture)));
            queryParams.Add(new KeyValuePair<string, string>("status", status.ToString()));
            queryParams.Add(new KeyValuePair<string, string>("country", CountryCode));
            // HttpUtility.UrlEncode leaves "*" unchanged, so every such request sends
            // "departments=*".
            queryParams.Add(new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS)));
            RequestAsync("search", queryParams, ProcessSearchResultItemListResponse, callback, ERROR_SEARCH, false);
        }

        /// <summary>
        /// The brand, vendor and price filters are mutually exclusive, with brand first. When a
        /// brand is set, any vendor or price range on the options is not sent.
        /// </summary>
        private static List<KeyValuePair<string, string>> SearchOptionsToParameters([NotNull] SearchOptions searchOptions)
        {
            // HttpUtility.UrlEncode returns null for null input, and a null value prints as
            // nothing, so a missing search string, category or profile is sent as an empty pair
            // such as "cat=". PreferredCulture is dereferenced for its Name, so it must be set.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", HttpUtility.UrlEncode(searchOptions.SearchString)),
                new KeyValuePair<string, string>("cat", HttpUtility.UrlEncode(searchOptions.SearchCategory)),
                new KeyValuePair<string, string>("p", HttpUtility.UrlEncode(searchOptions.ProfileCode)),
                new KeyValuePair<string, string>("onlyactive", searchOptions.ShowOnlyActive.ToString()),
                new KeyValuePair<string, string>("preferredCulture", HttpUtility.UrlEncode(searchOptions.PreferredCulture.Name)),
                new KeyValuePair<string, string>("altCultures", HttpUtility.UrlEncode(String.Join(",", searchOptions.AlternateCultures)))
            };

            // Only null skips a filter. An empty Brand still wins and sends "brand=", so the
            // vendor and price range are dropped in that case too.
            if (searchOptions.Brand != null)
            {
                queryParams.Add(new KeyValuePair<string, string>("brand", HttpUtility.UrlEncode(searchOptions.Brand)));
            }
            else if (searchOptions.Vendor != null)
            {
                queryParams.Add(new KeyValuePair<string, string>("vendor", HttpUtility.UrlEncode(searchOptions.Vendor)));
            }
            else if (searchOptions.HasPriceRangeFilter)
            {
                // Both limits are sent whenever HasPriceRangeFilter is true, a limit of 0
                // included, unlike the feature search below.
                queryParams.Add(new KeyValuePair<string, string>("beginprice", searchOptions.BeginPriceRange.ToString(CultureInfo.InvariantCulture)));
                queryParams.Add(new KeyValuePair<string, string>("endprice", searchOptions.EndPriceRange.ToString(CultureInfo.InvariantCulture)));
            }
            return queryParams;
        }

        [NotNull]
        public List<SearchResultItem> AutoCompleteItems([NotNull] string searchText, [CanBeNull] string searchCat, [NotNull] string departments, string profile)
        {
            return WaitFor<List<SearchResultItem>>(callback => AutoCompleteItemsAsync(searchText, searchCat, departments, profile, callback));
        }

        /// <summary>
        /// The request is attached to the returned handle once the host lookup completes; a cancel
        /// before then just sets the flag, and the later response is dropped.
        /// </summary>
        public MILSearchCancellationHandle AutoCompleteItemsAsync([NotNull] string searchText, [CanBeNull] string searchCat, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            // A fresh handle for each call; the caller keeps it to pass to
            // CancelAutoCompleteItems.
            var cancellationHandle = new MILSearchCancellationHandle { IsCancelled = false };
            // Only these four options are set. SearchDepartments is not read when the pairs are
            // built, and every other filter keeps the SearchOptions default that
            // SearchOptionsToParameters then reads.
            var options = new SearchOptions { SearchString = searchText, SearchCategory = searchCat, SearchDepartments = departments, ProfileCode = profile };
            List<KeyValuePair<string, string>> queryParams = SearchOptionsToParameters(options);
            queryParams.Add(new KeyValuePair<string, string>("country", CountryCode));
            queryParams.Add(new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS)));
            RequestAsync("autocomplete", queryParams, ProcessSearchResultItemListResponse, callback, ERROR_ITEM_ADD_DEPR, false, cancellationHandle);
            // Returned before the host lookup has finished, so Handle may still be null when the
            // caller cancels.
            return cancellationHandle;
        }

        /// <summary>
        /// Marks the handle cancelled first, so a response arriving during Abort is discarded by
        /// the response callback.
        /// </summary>
        public void CancelAutoCompleteItems([NotNull] MILSearchCancellationHandle handle)
        {
            // Acts only on the first cancel, and only if the response callback has not claimed the
            // handle. Once that callback has set IsCancelled, this method does nothing and the
            // results are delivered.
            if (handle != null && !handle.IsCancelled)
            {
                handle.IsCancelled = true;
                (handle.Handle as HttpWebRequest)?.Abort();
            }
        }

        [NotNull]
        public MILSearchResult DoSearchForHigherScoreNormalItem(decimal itemId, [NotNull] FeatureSearchOptions options)
        {
            // The request holds the feature-search pairs plus itemid and country, with no
            // departments pair.
            return WaitFor<MILSearchResult>(callback => DoSearchForHigherScoreNormalItemAsync(itemId, options, callback));
        }

        public void DoSearchForHigherScoreNormalItemAsync(decimal itemId, [NotNull] FeatureSearchOptions options, [NotNull] Action<MILSearchResult> callback)
        {
            List<KeyValuePair<string, string>> queryParams = FeatureSearchOptionsToParameters(options);
            queryParams.Add(new KeyValuePair<string, string>("itemid", itemId.ToString(CultureInfo.InvariantCulture)));
            queryParams.Add(new KeyValuePair<string, string>("country", CountryCode));
            RequestAsync("searchhigherscorenormalitem", queryParams, ProccessMILSearchResultResponse, callback, ERROR_ITEM_ADD_DEPR, false);
        }

        [NotNull]
        public MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, [NotNull] FeatureSearchOptions options)
        {
            return WaitFor<MILSearchResult>(callback => DoSearchForHigherScoreRetiredItemAsync(retiredItemId, options, callback));
        }

        public void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, [NotNull] FeatureSearchOptions options, [NotNull] Action<MILSearchResult> callback)
        {
            List<KeyValuePair<string, string>> queryParams = FeatureSearchOptionsToParameters(options);
            queryParams.Add(new KeyValuePair<string, string>("itemid", retiredItemId.ToString(CultureInfo.InvariantCulture)));
            queryParams.Add(new KeyValuePair<string, string>("country", CountryCode));
            // Same pairs as the normal-item form; only the operation name differs.
            RequestAsync("searchhigherscore", queryParams, ProccessMILSearchResultResponse, callback, ERROR_ITEM_ADD_DEPR, false);
        }

        [NotNull]
        public MILSearchResult DoMILFeatureSearch([NotNull] FeatureSearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            return WaitFor<MILSearchResult>(callback => DoMILFeatureSearchAsync(searchOptions, callback, countSearchResults, status));
        }

        public void DoMILFeatureSearchAsync([NotNull] FeatureSearchOptions searchOptions, [NotNull] Action<MILSearchResult> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            List<KeyValuePair<string, string>> queryParams = FeatureSearchOptionsToParameters(searchOptions);
            queryParams.Add(new KeyValuePair<string, string>("count", countSearchResults.ToString(CultureInfo.InvariantCulture)));
            queryParams.Add(new KeyValuePair<string, string>("status", status.ToString()));
            queryParams.Add(new KeyValuePair<string, string>("country", CountryCode));
            queryParams.Add(new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(ALL_DEPARTMENTS)));
            RequestAsync("featuresearch", queryParams, ProccessMILSearchResultResponse, callback, ERROR_ITEM_ADD_DEPR, false);
        }

        private static List<KeyValuePair<string, string>> FeatureSearchOptionsToParameters([NotNull] FeatureSearchOptions searchOptions)
        {
            // MatchByBrand sends "True" or "False", or an empty string when it has no value. The
            // hierarchy level goes as an invariant number.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", HttpUtility.UrlEncode(searchOptions.SearchString)),
                new KeyValuePair<string, string>("type", searchOptions.CurrentHierarchyLevel.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("cat", HttpUtility.UrlEncode(searchOptions.SearchCategory)),
                new KeyValuePair<string, string>("sel", HttpUtility.UrlEncode(searchOptions.SearchSelector)),
                new KeyValuePair<string, string>("features", HttpUtility.UrlEncode(searchOptions.UrlEncodeFeatureFilter())),
                new KeyValuePair<string, string>("matchbybrand", searchOptions.MatchByBrand.HasValue ? searchOptions.MatchByBrand.ToString() : String.Empty),
                new KeyValuePair<string, string>("matchbybrandfamily", searchOptions.MatchByBrandFamily.ToString()),
                new KeyValuePair<string, string>("onlyactive", searchOptions.ShowOnlyActive.ToString()),
                new KeyValuePair<string, string>("p", HttpUtility.UrlEncode(searchOptions.ProfileCode))
            };
            // Zero means no bound here, so a price range starting or ending at 0 sends only the
            // other limit.
            if (searchOptions.BeginPriceRange != 0)
            {
                // Example: a range of 0 to 500 sends only endprice=500, and a range of 0 to 0
                // sends no price pair at all.
                queryParams.Add(new KeyValuePair<string, string>("beginprice", searchOptions.BeginPriceRange.ToString(CultureInfo.InvariantCulture)));
            }

            if (searchOptions.EndPriceRange != 0)
            {
                queryParams.Add(new KeyValuePair<string, string>("endprice", searchOptions.EndPriceRange.ToString(CultureInfo.InvariantCulture)));
            }

            return queryParams;
        }

        #endregion

        #region hierarchy and features

        [CanBeNull]
        public MILHierarchyRec GetItemHierarchyByCatSel([CanBeNull] string category, [CanBeNull] string selector)
        {
            return WaitFor<MILHierarchyRec>(callback => GetItemHierarchyByCatSelAsync(category, selector, callback));
        }

        public void GetItemHierarchyByCatSelAsync([CanBeNull] string category, [CanBeNull] string selector, [NotNull] Action<MILHierarchyRec> callback)
        {
            // The untranslated placeholder category is answered with null immediately, without a
            // request.
            if (String.Compare(category, Data.Res.RS.USR_NOT_TRANSLATED) == 0)
            {
                // The callback gets null without any request, and allowNull plays no part on this
                // path.
                SysAction.RunAction(callback, null);
                return;
            }

            // A null category is not equal to the placeholder, since String.Compare ranks null
            // below any string. It therefore reaches this request and is sent as an empty cat
            // pair.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("cat", HttpUtility.UrlEncode(category)),
                new KeyValuePair<string, string>("sel", HttpUtility.UrlEncode(selector)),
                new KeyValuePair<string, string>("country", CountryCode)
            };
            // allowNull is true, so an invalid or failed response reaches the callback as null.
            RequestAsync("ihbycatsel", queryParams, ProcessHierarchyResponse, callback, ERROR_ITEM_ADD_DEPR, true);
        }

        /// <summary>
        /// The required-feature list is downloaded once. Until _requiredAttributeTypeIds is set,
        /// every call issues its own download; the first result that arrives wins, and later ones
        /// are skipped by the null check in the processor.
        /// </summary>
        public void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback)
        {
            if (_requiredAttributeTypeIds == null)
            {
                var queryParams = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("country", CountryCode)
                };
                // The processor fills _requiredAttributeTypeIds as a side effect and returns null,
                // so the callback ignores its argument and reads the set.
                RequestAsync<object>("requiredfeaturesfile", queryParams, ProccessRequiredFeaturesDataFile, unused => CheckHasRequiredFeaturesAfterLoaded(typeId, callback), ERROR_ITEM_ADD_DEPR, false);
                // Return here, since the set is read in the download's callback, not now.
                return;
            }
            // The set is already loaded, so the answer comes without a request.
            CheckHasRequiredFeaturesAfterLoaded(typeId, callback);
        }

        /// <summary>
        /// When the download failed or was invalid, the set is still null and the answer is false.
        /// </summary>
        private void CheckHasRequiredFeaturesAfterLoaded(decimal typeId, Action<bool> callback)
        {
            // Because entries that do not parse are stored as 0, a typeId of 0 answers true
            // whenever the file had such an entry.
            SysAction.RunAction(callback, _requiredAttributeTypeIds != null && _requiredAttributeTypeIds.Contains(typeId));
        }

        [CanBeNull]
        public FeatureInfos GetFeatureDataByTypeID(decimal typeId)
        {
            // Null only when the request itself fails or throws. An "Invalid" or unloadable reply
            // still gives a FeatureInfos, because its processor returns one in every case.
            return WaitFor<FeatureInfos>(callback => GetFeatureDataByTypeIDAsync(typeId, callback));
        }

        public void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback)
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("type", typeId.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode)
            };
            RequestAsync("featuredatabytype", queryParams, ProcessFeatureInfosResponse, callback, ERROR_ITEM_ADD_DEPR, true);
        }

        #endregion

        #region response processing

        /// <summary>
        /// Buffers the whole body. A body beginning with "Invalid" is an error reply: it is logged
        /// in full and null is returned, as for a missing stream. An empty body counts as valid.
        /// </summary>
        [CanBeNull]
        private static byte[] ReadValidResponse([NotNull] WebResponse response)
        {
            using (Stream resStream = response.GetResponseStream())
            {
                // A null stream is treated like an "Invalid" reply but is not logged.
                if (resStream == null)
                    return null;

                var ms = new MemoryStream();
                resStream.CopyTo(ms);
                byte[] bytes = ms.ToArray();
                // "Invalid" has seven characters, so at most the first seven bytes are decoded for
                // the test. For example, "Invalid country" is logged and gives null, while "Inv"
                // decodes to three characters, fails StartsWith and is returned as data.
                if (Encoding.UTF8.GetString(bytes, 0, Math.Min(7, bytes.Length)).StartsWith("Invalid"))
                {
                    // The whole reply is logged as text without an errorMsg prefix, because this
                    // static helper is not given one.
                    Log.WriteLog(Encoding.UTF8.GetString(bytes, 0, bytes.Length));
                    return null;
                }
                return bytes;
            }
        }

        [NotNull]
        private static List<SearchResultItem> ProcessSearchResultItemListResponse([NotNull] WebResponse response)
        {
            var results = new List<SearchResultItem>();
            byte[] bytes = ReadValidResponse(response);
            var resultItems = new SearchResultItems();
            // When Load fails, the list stays empty even if Load had read some items.
            if (bytes != null && resultItems.Load(bytes, false))
            {
                foreach (SearchResultItem item in resultItems.GetList())
                {
                    // Marks every item as coming from this online source.
                    item.Source = SearchResultItem.SourceEnum.OnlineXactContents;
                    results.Add(item);
                }
            }
            return results;
        }

        /// <summary>
        /// Returns only the first item, or null for an empty list.
        /// </summary>
        [CanBeNull]
        private static SearchResultItem ProcessSearchResultItemListResponseGetFirst([NotNull] WebResponse response)
        {
            // Used only for the retired-item lookup, so any further items in the reply are
            // dropped.
            return ProcessSearchResultItemListResponse(response).FirstOrDefault();
        }

        [NotNull]
        private static MILSearchResult ProccessMILSearchResultResponse([NotNull] WebResponse response)
        {
            var results = new MILSearchResult();
            byte[] bytes = ReadValidResponse(response);
            // The MILSearchResult is returned even when Load fails, so callers always get an
            // object; Source is set only after a successful load.
            if (bytes != null && results.Load(bytes, false))
            {
                foreach (SearchResultItem searchResultItem in results.SearchResults)
                {
                    searchResultItem.Source = SearchResultItem.SourceEnum.OnlineXactContents;
                }
            }
            return results;
        }

        [NotNull]
        private static ItemAttrs ProcessItemAttrsResponse([NotNull] WebResponse response)
        {
            var attrs = new ItemAttrs();
            byte[] bytes = ReadValidResponse(response);
            if (bytes != null)
            {
                // The Load result is ignored, so a reply that does not load gives whatever
                // ItemAttrs holds after the attempt.
                attrs.Load(bytes, false);
            }
            return attrs;
        }

        [NotNull]
        private static List<MILHierarchyRec> ProcessHierarchyListResponse([NotNull] WebResponse response)
        {
            byte[] bytes = ReadValidResponse(response);
            var resultItems = new MILHierarchyRecs();
            // Each list processor follows this pattern: a fresh empty list unless the bytes exist
            // and load.
            return bytes != null && resultItems.Load(bytes, false) ? resultItems.GetList() : new List<MILHierarchyRec>();
        }

        /// <summary>
        /// Returns null for an "Invalid" reply or a failed load; both callers pass allowNull true,
        /// so null reaches their callbacks.
        /// </summary>
        [CanBeNull]
        private static MILHierarchyRec ProcessHierarchyResponse([NotNull] WebResponse response)
        {
            byte[] bytes = ReadValidResponse(response);
            var item = new MILHierarchyRec();
            return bytes != null && item.Load(bytes, false) ? item : null;
        }

        [NotNull]
        private static List<MILManufacturerRec> ProcessManufacturersResponse([NotNull] WebResponse response)
        {
            byte[] bytes = ReadValidResponse(response);
            var resultItems = new MILManufacturerRecs();
            return bytes != null && resultItems.Load(bytes, false) ? resultItems.GetList() : new List<MILManufacturerRec>();
        }

        [NotNull]
        private static List<MILDepreciationRec> ProcessDeprItemsResponse([NotNull] WebResponse response)
        {
            byte[] bytes = ReadValidResponse(response);
            var resultItems = new MILDepreciationRecs();
            return bytes != null && resultItems.Load(bytes, false) ? resultItems.GetList() : new List<MILDepreciationRec>();
        }

        /// <summary>
        /// A failed load returns the partly filled object rather than null.
        /// </summary>
        [NotNull]
        private static FeatureInfos ProcessFeatureInfosResponse([NotNull] WebResponse response)
        {
            var item = new FeatureInfos();
            byte[] bytes = ReadValidResponse(response);
            if (bytes != null)
            {
                item.Load(bytes, false);
            }
            return item;
        }

        /// <summary>
        /// An instance method, unlike the other processors, because it writes
        /// _requiredAttributeTypeIds. It runs on the response thread.
        /// </summary>
        [CanBeNull]
        private object ProccessRequiredFeaturesDataFile([NotNull] WebResponse response)
        {
            // Skips parsing when another download already filled the set.
            if (_requiredAttributeTypeIds == null)
            {
                byte[] bytes = ReadValidResponse(response);
                if (bytes != null)
                {
                    // Splits the comma-separated list. An entry that does not parse becomes 0,
                    // so 0 can appear in the set. Example: "12,x,40" gives {12, 0, 40}.
                    string dataFile = Encoding.UTF8.GetString(bytes);
                    // decimal.TryParse uses the current thread culture and accepts leading and
                    // trailing spaces, so "12, 40" gives {12, 40}. An empty entry left by a
                    // trailing comma, as in "12,", becomes 0.
                    _requiredAttributeTypeIds = new HashSet<decimal>(dataFile.Split(',').Select(typeString => { decimal parseTemp; return decimal.TryParse(typeString, out parseTemp) ? parseTemp : 0; }));
                }
            }
            // Always null. Since allowNull is false, the callback receives a new object, which the
            // lambda in CheckHasRequiredFeaturesAsync ignores.
            return null;
        }

        #endregion
    }
}
