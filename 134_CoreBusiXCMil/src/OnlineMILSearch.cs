/*
 * Queries a remote item-search service over HTTP and turns its replies into search results, item
 * attributes, hierarchy records, manufacturer and depreciation lists, and raw data files. Most
 * public async methods capture the caller's culture, ask MILUtils for the service host, and
 * restore the culture on the callback thread. A private overload then builds a list of query
 * parameters, which BuildXCRequestUri joins into a request string for DoXCRequest. DoXCRequest
 * gets a timeout (cached for four hours), starts the request, and aborts it if the timeout
 * elapses. It then runs a static Process method on the response and hands the result, or a
 * fallback, to the callback. The blocking methods wrap their async twins with
 * BlockClearingCallbackWrapper, and the search country lives in the XCSearchOptions shared through
 * ICoreState.
 */
namespace Core.Busi.XCMil
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Threading;
    using System.Web;
    using Core.Data;
    using Core.Data.Search;
    using Core.Data.XCMil;
    using Core.Interface.ITables;
    using Core.Sys;

    /// <summary>
    /// Implements IMILSearch against the online service. One instance keeps the service timeout
    /// cache, the culture list, the category/selector hierarchy cache with its pending callbacks,
    /// and the required-feature type set for its whole lifetime.
    /// </summary>
    internal class OnlineMILSearch : IMILSearch
    {
        /// <summary>
        /// Source of XCSearchOptions. It is null only through the parameterless constructor, in
        /// which case CountryType reports UNKNOWN.
        /// </summary>
        private readonly ICoreState _coreState;
        /// <summary>
        /// Guards _lastSearchTimeout and _lastSearchTimeoutQuery, which are written from MILUtils
        /// callback threads and read by every request that needs the service timeout.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Filled on the first read of CultureList and then reused for the rest of the instance's
        /// life.
        /// </summary>
        private List<MilCulture> _cultureList;
        /// <summary>
        /// Format strings handed to DoXCRequest. When building, sending or processing a request
        /// throws, Log.WriteLog receives the chosen string together with the exception message.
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
        private const string ERROR_ITEM_ADD_DEPR = "Error retrieving AddDeprItems Xm8Online: {0}";
        private const string ERROR_HIERARCHY_FILE = "Error retrieving Hierarchy file Xm8Online: {0}";
        private const string ERROR_TYPE_REPLACEMENTS = "Error retrieving Hierarchy type replacements data Xm8Online: {0}";
        private const string ERROR_SEARCH = "Error retrieving DoMILSearch Xm8Online: {0}";

        public const string MILGroup = "2865";

        /// <summary>
        /// Last timeout value received from MILUtils. DoXCRequestAfterGetTimeout passes it to
        /// RegisterWaitForSingleObject, whose int overload takes milliseconds.
        /// </summary>
        private int _lastSearchTimeout;
        /// <summary>
        /// When the timeout was last fetched. It starts at DateTime.MinValue, so the first request
        /// made by an instance always fetches the timeout.
        /// </summary>
        private DateTime _lastSearchTimeoutQuery;
        /// <summary>
        /// Four hours: once the cached timeout is older than this, it is fetched again before the
        /// next request.
        /// </summary>
        private readonly TimeSpan _refreshSearchTimeout = new TimeSpan(4, 0, 0);

        /// <summary>
        /// Created on the first category/selector lookup with capacity 10. Keys pair the
        /// concatenated category and selector with the country, so switching country does not reuse
        /// another country's record.
        /// </summary>
        private LRUCache<Tuple<string, CountryType>, MILHierarchyRec> _getItemHierarchyByCatSelCache;
        private readonly object _getItemHierarchyByCatSelCacheLock = new object();
        /// <summary>
        /// Callbacks waiting for an in-flight ihbycatsel request, keyed like the cache. An entry
        /// exists only while its request is outstanding, so identical lookups made meanwhile share
        /// one request.
        /// </summary>
        private Dictionary<Tuple<string, CountryType>, List<Action<MILHierarchyRec>>> _getItemHierarchyByCatSelCallbacks = new Dictionary<Tuple<string, CountryType>, List<Action<MILHierarchyRec>>>();
        /// <summary>
        /// Type ids that have required features. It stays null until a requiredfeaturesfile
        /// response has been parsed, and CheckHasRequiredFeaturesAfterLoaded reads it.
        /// </summary>
        private HashSet<decimal> _requiredAttributeTypeIds;

        /// <summary>
        /// Chooses a culture set in this order: the one for the configured search country, else the
        /// one for the current culture's country, else the first configured set. The chosen set's
        /// Country is written back through the CountryType setter, which changes the shared
        /// XCSearchOptions. With no sets configured, the country is left untouched.
        /// </summary>
        internal OnlineMILSearch(ICoreState coreState)
        {
            _coreState = coreState;
            if (_coreState != null && _coreState.XCSearchOptions.MILSearchCultures.Count > 0)
            {
                // Example: with sets for USA and CAN and the configured country CAN, the first
                // lookup matches and CAN is written back unchanged. If the configured country and
                // the current culture's country both have no set, the first set's country becomes
                // the search country.
                MilSearchCultures milSearchCultures = _coreState.XCSearchOptions.MILSearchCultures.FirstOrDefault(searchCultures => searchCultures.Country == CountryType) ??
                                                      _coreState.XCSearchOptions.MILSearchCultures.FirstOrDefault(searchCultures => searchCultures.Country == DefaultCulture.GetCountryFromCulture(Cultures.Current)) ??
                                                      _coreState.XCSearchOptions.MILSearchCultures[0];
                CountryType = milSearchCultures.Country;
            }
        }

        /// <summary>
        /// Leaves _coreState null, so CountryType reports UNKNOWN and CountryCode falls back to the
        /// USA code.
        /// </summary>
        internal OnlineMILSearch()
        {
            _coreState = null;
        }

        /// <summary>
        /// Reads and writes the country stored in the shared XCSearchOptions, so a change is seen
        /// by every holder of the same ICoreState. The getter tolerates a null _coreState; the
        /// setter dereferences it.
        /// </summary>
        private CountryType CountryType
        {
            get
            {
                if (_coreState == null)
                {
                    return CountryType.UNKNOWN;
                }
                return _coreState.XCSearchOptions.XCMILSearchCountry;
            }
            set { _coreState.XCSearchOptions.XCMILSearchCountry = value; }
        }

        /// <summary>
        /// Lists the cultures configured for the current search country, or one default entry for
        /// Cultures.Current when none match. The list is never empty, which GetPreferedCultureName
        /// relies on when it indexes [0].
        /// </summary>
        private List<MilCulture> CultureList
        {
            get
            {
                // Built only once, so a later change of CountryType does not rebuild the list.
                if (_cultureList == null)
                {
                    _cultureList = new List<MilCulture>();
                    if (_coreState.XCSearchOptions.MILSearchCultures != null &&
                        _coreState.XCSearchOptions.MILSearchCultures.Count > 0)
                    {
                        MilSearchCultures milSearchCultures = _coreState.XCSearchOptions.MILSearchCultures.FirstOrDefault(searchCultures => searchCultures.Country == CountryType);
                        if (milSearchCultures != null)
                        {
                            _cultureList.AddRange(milSearchCultures.Cultures);
                        }
                    }
                    if (_cultureList.Count == 0)
                    {
                        // Fallback entry marked IsDefault, so the default lookups in
                        // GetPreferedCultureName find it.
                        _cultureList.Add(new MilCulture {CultureName = Cultures.Current, IsDefault = true});
                    }
                }
                return _cultureList;
            }
        }

        /// <summary>
        /// Maps a requested culture onto a culture name configured for the current country, so the
        /// preferredCulture query parameter always names one the list holds, or the requested name
        /// itself when it is listed.
        /// </summary>
        private string GetPreferedCultureName(CultureInfo preferredCulture)
        {
            // A missing culture, or one with an empty name such as the invariant culture, takes
            // the entry marked default, or the first entry if none is marked.
            if (preferredCulture == null || preferredCulture.Name.IsNullOrEmpty())
            {
                MilCulture milCulture = CultureList.FirstOrDefault(milCul => milCul.IsDefault) ?? CultureList[0];
                return milCulture.CultureName;
            }
            // An exact name match returns the requested name. Otherwise a culture-sensitive
            // comparison is tried, then the default entry, then the first entry. Example: with
            // en-US (default) and fr-CA listed, fr-FR matches neither and yields en-US.
            if (CultureList.FirstOrDefault(milCulture => milCulture.CultureName == preferredCulture.Name) == null)
            {
                MilCulture milCulture = CultureList.FirstOrDefault(milCul => String.Compare(milCul.CultureName, preferredCulture.Name, StringComparison.CurrentCulture) == 0) ??
                                        CultureList.FirstOrDefault(milCul => milCul.IsDefault);
                return milCulture == null ? CultureList[0].CultureName : milCulture.CultureName;
            }
            return preferredCulture.Name;
        }

        /// <summary>
        /// Code sent as the country parameter of nearly every request. It is read while the query
        /// is built, after the host lookup, so it reflects the country at that moment rather than
        /// when the public method was called.
        /// </summary>
        [NotNull]
        private string CountryCode
        {
            get
            {
                CountryType countryType = CountryType;
                // use USA as default if not defined
                return Core.Sys.CountryCode.GetCode2((countryType == CountryType.UNKNOWN) ? CountryType.USA : countryType);
            }
        }

        #region handleAsyncCalls

        /// <summary>
        /// Turns allowNull into a fallback. When nulls are not allowed, a failed, empty or
        /// unprocessable response reaches the callback as new T() instead of null. Types without a
        /// public parameterless constructor, such as string, must use the overload that takes
        /// onNull directly.
        /// </summary>
        [NotNull]
        private void DoXCRequest<T>([NotNull] string requestString,
                               [NotNull] Func<WebResponse, T> processor,
                               [NotNull] Action<T> callback,
                               [NotNull] string errorMsg,
                               bool allowNull,
                               [CanBeNull] MILSearchCancellationHandle cancellationHandle = null,
                               int timeoutOverride = -1) where T : class, new()
        {
            Func<T> onNull = null;
            if (!allowNull)
            {
                onNull = () => new T();
            }

            DoXCRequest(requestString, processor, callback, errorMsg, onNull, cancellationHandle, timeoutOverride);
        }

        /// <summary>
        /// Creates the request and publishes it on the cancellation handle, so
        /// CancelAutoCompleteItems can abort it. It then starts the request, immediately when
        /// timeoutOverride is given, or after fetching the cached service timeout when
        /// timeoutOverride is -1.
        /// </summary>
        [NotNull]
        private void DoXCRequest<T>([NotNull] string requestString,
                               [NotNull] Func<WebResponse, T> processor,
                               [NotNull] Action<T> callback,
                               [NotNull] string errorMsg,
                               Func<T> onNull,
                               [CanBeNull] MILSearchCancellationHandle cancellationHandle = null,
                               int timeoutOverride = -1) where T : class
        {
            try
            {
                // Captured because the timeout callback may run on another thread, and the
                // caller's culture has to be put back there before the request continues.
                CultureInfo parentTheadCulture = Cultures.CurrentInfo;
                HttpWebRequest request = HttpUtils.CreateWebRequest(requestString);
                if (cancellationHandle != null)
                {
                    // Stored before the request starts, so a cancel that arrives while the timeout
                    // is still being fetched can abort it.
                    cancellationHandle.Handle = request;
                }

                if (timeoutOverride == -1)
                {
                    // The timeout fetch is itself asynchronous and may answer from cache at once
                    // or after a MILUtils round trip.
                    GetXactContentsSearchTimeoutAsync(timeout =>
                    {
                        Cultures.CurrentInfo = parentTheadCulture;
                        DoXCRequestAfterGetTimeout(processor, callback, errorMsg, onNull, cancellationHandle, request, timeout);
                    });
                }
                else
                {
                    DoXCRequestAfterGetTimeout(processor, callback, errorMsg, onNull, cancellationHandle, request, timeoutOverride);
                }
            }
            catch (Exception e)
            {
                // Failures while creating or starting the request are logged and still answered
                // through the callback with the fallback, so a blocking wrapper waiting in GetItem
                // is released.
                Log.WriteLog(errorMsg, e.Message);
                callback(onNull != null ? onNull() : null);
            }
        }

        /// <summary>
        /// Arms a thread-pool wait that aborts the request if no response arrives within timeout
        /// milliseconds, then starts the asynchronous response. The response callback disarms the
        /// wait, processes the body, and calls back at most once, skipping the call entirely if the
        /// handle was already cancelled.
        /// </summary>
        private void DoXCRequestAfterGetTimeout<T>(Func<WebResponse, T> processor,
                                              Action<T> callback,
                                              string errorMsg,
                                              Func<T> onNull,
                                              MILSearchCancellationHandle cancellationHandle,
                                              HttpWebRequest request,
                                              int timeout) where T : class
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;

            var resetEvent = new ManualResetEvent(false);
            // executeOnlyOnce is true, so RequestTimeout runs a single time. It runs either when
            // resetEvent is set (timedOut false, nothing happens) or when the interval passes
            // first (timedOut true, the request is aborted).
            RegisteredWaitHandle registeredWait = ThreadPool.RegisterWaitForSingleObject(resetEvent, RequestTimeout, request, timeout, true);

            request.BeginGetResponse(result =>
                                     {
                                         // The response callback runs on a pool thread, so the
                                         // culture captured when the request was armed is restored
                                         // before processing.
                                         Cultures.CurrentInfo = parentThreadCulture;
                                         T item = null;
                                         bool isNotCancelled = true;
                                         // Unregistered first, so the timer cannot abort a request
                                         // whose response is already being read.
                                         registeredWait.Unregister(resetEvent);
                                         try
                                         {
                                             // The first party to touch the handle wins. If a
                                             // cancel already set IsCancelled, the body is never
                                             // read and no callback is made. Otherwise the flag is
                                             // set here, so a later CancelAutoCompleteItems call
                                             // does nothing.
                                             if (cancellationHandle != null)
                                             {
                                                 isNotCancelled = !cancellationHandle.IsCancelled;
                                                 cancellationHandle.IsCancelled = true;
                                             }

                                             if (isNotCancelled)
                                             {
                                                 // EndGetResponse throws after an abort by timeout or
                                                 // cancel. The catch logs it with errorMsg and item
                                                 // stays null. The using block closes the response
                                                 // once the processor has read it.
                                                 using (WebResponse response = request.EndGetResponse(result)) item = processor(response);
                                             }
                                         }
                                         catch (Exception e)
                                         {
                                             Log.WriteLog(errorMsg, e.Message);
                                         }
                                         finally
                                         {
                                             // Runs even when reading or processing threw, so with
                                             // allowNull false the callback still receives an
                                             // empty object rather than null.
                                             if (item == null && onNull != null)
                                             {
                                                 item = onNull();
                                             }
                                             resetEvent.Set();
                                             resetEvent.Dispose();
                                             resetEvent = null;
                                             if (isNotCancelled)
                                             {
                                                 // Skipped for a cancelled handle, so a cancelled
                                                 // autocomplete never reaches its callback.
                                                 callback(item);
                                             }
                                         }
                                     }, null);
        }

        /// <summary>
        /// Wait callback registered in DoXCRequestAfterGetTimeout. state is the HttpWebRequest
        /// given at registration. Aborting makes the pending EndGetResponse throw, which turns the
        /// timeout into the fallback result.
        /// </summary>
        private static void RequestTimeout([NotNull] object state, bool timedOut)
        {
            //if we timed out, stop the client request.
            if (timedOut)
            {
                var request = state as HttpWebRequest;
                if (request != null)
                {
                    request.Abort();
                }
            }
        }
        #endregion

        /// <summary>
        /// Lets a blocking method wait on an async one. BlockClearingCallback stores the result and
        /// sets the event, and GetItem blocks until then with no time limit. The blocking methods
        /// therefore rely on their async path calling back. The event stays set, so a second
        /// GetItem returns the same result at once.
        /// </summary>
        public sealed class BlockClearingCallbackWrapper<T> : IDisposable
        {
            private T _item;
            private ManualResetEvent _complete;
            public BlockClearingCallbackWrapper()
            {
                _complete = new ManualResetEvent(false);
            }

            public void BlockClearingCallback([CanBeNull]T result)
            {
                _item = result;
                _complete.Set();
            }

            public T GetItem()
            {
                _complete.WaitOne();
                return _item;
            }

            /// <summary>
            /// Called by the using blocks after GetItem has returned, when the callback has already
            /// set the event.
            /// </summary>
            public void Dispose()
            {
                if (_complete != null)
                {
                    _complete.Dispose();
                    _complete = null;
                }
            }
        }

        /// <summary>
        /// Serves the service timeout from the cache for up to four hours and otherwise asks
        /// MILUtils for a fresh value. Example: if the value was stored three hours ago, the
        /// callback runs at once with it; after five hours a new query is made and its answer is
        /// stored with the current time.
        /// </summary>
        public void GetXactContentsSearchTimeoutAsync(Action<int> callback)
        {
            bool requeryTimeout;
            // Only the staleness check is locked. Two callers that both see a stale value each
            // start a query, and whichever answer arrives last is kept.
            lock (_sync)
            {
                requeryTimeout = DateTime.Now - _lastSearchTimeoutQuery > _refreshSearchTimeout;
            }
            if (requeryTimeout)
            {
                MILUtils.GetXactContentsSearchTimeoutAsync(searchTimeout =>
                {
                    lock (_sync)
                    {
                        _lastSearchTimeout = searchTimeout;
                        _lastSearchTimeoutQuery = DateTime.Now;
                    }
                    callback(_lastSearchTimeout);
                });
            }
            else
            {
                callback(_lastSearchTimeout);
            }
        }

        /// <summary>
        /// Blocking form. The path allows null, so it returns null when no retired item matches or
        /// the request fails.
        /// </summary>
        [CanBeNull]
        public SearchResultItem GetRetiredItemByID(decimal retiredItemID, [NotNull] string departments)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<SearchResultItem>())
            {
                GetRetiredItemByIDAsync(retiredItemID, departments, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        /// <summary>
        /// Captures the caller's culture and resolves the service host first. The culture is put
        /// back on the host callback's thread before the query is built, so culture-dependent code
        /// on that path, such as the CultureList fallback, sees the caller's culture. The other
        /// public async methods follow the same pattern.
        /// </summary>
        public void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetRetiredItemByIDAsync(retiredItemID, callback, url);
            });
        }

        /// <summary>
        /// Every request resolves the service host through MILUtils with the shared core state and
        /// receives the url via SysAction.RunAction.
        /// </summary>
        private void GetXactContentsQueryHostAsync(Action<string> onComplete)
        {
            Core.Busi.MILUtils.GetXactContentsQueryHostAsync(_coreState, url => SysAction.RunAction(onComplete, url));
        }

        //query paramters are encoded and version is default set to one
        private void GetRetiredItemByIDAsync(decimal retiredItemID, [NotNull] Action<SearchResultItem> callback, [NotNull] string url)
        {
            //even though it's a list we just return the first item.
            string departments = GetShortestDepartmentString();
            // Sends q as the invariant-formatted id, the current country code, and the departments
            // value from GetShortestDepartmentString. Invariant formatting keeps a decimal such as
            // 1234.5 from turning into 1234,5 under a comma-decimal culture.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", retiredItemID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments))
            };
            string requestString = BuildXCRequestUri(url, "retireditembyid", queryParams);

            // allowNull is true, so an empty result list, a failed request or a timeout reaches
            // the callback as null.
            DoXCRequest(requestString, ProcessSearchResultItemListResponseGetFirst, callback, ERROR_RETIRED_ITEM, true);
        }

        /// <summary>
        /// Joins the host, a fixed xcrequest path, the operation, the options and a version into
        /// one request string. It encodes nothing itself, so any value that may hold reserved
        /// characters must be URL-encoded before it is added. Example: url svc/ with operation
        /// ihbyid and options q=5 and country=C gives
        /// svc/xcrequest/?operation=ihbyid&amp;q=5&amp;country=C&amp;v=1.
        /// </summary>
        private string BuildXCRequestUri(string url, string operation, List<KeyValuePair<string, string>> options, string version = "1")
        {
            var builder = new StringBuilder();
            // Only one trailing slash or backslash is removed before the fixed path is appended,
            // so a host given as svc/ does not yield svc//xcrequest/.
            if (url.EndsWith("/") || url.EndsWith(@"\"))
            {
                url = url.Substring(0, url.Length - 1);
            }
            builder.Append(url + "/xcrequest/");
            builder.AppendFormat("?{0}={1}", "operation", operation);
            builder.AppendFormat("&{0}", String.Join("&", options.Select(item => String.Format("{0}={1}", item.Key, item.Value))));
            builder.AppendFormat("&{0}={1}", "v", version);

            return builder.ToString();
        }

        /// <summary>
        /// Fetches every item with this id through the blocking GetItemsByID, with no profile, and
        /// returns the first whose VendorID equals storeID, or null when none does.
        /// </summary>
        [CanBeNull]
        public SearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull] string departments, bool activeOnly = true)
        {
            foreach (SearchResultItem searchResultItem in GetItemsByID(itemID, departments, null, activeOnly))
            {
                if (searchResultItem.VendorID == storeID)
                    return searchResultItem;
            }
            return null;
        }

        /// <summary>
        /// Async form of the store lookup. The callback runs once, with the first matching item or
        /// with null after the whole list has been scanned.
        /// </summary>
        public void GetItemByStoreIDAsync(decimal itemID, decimal storeID, [NotNull] string departments, [NotNull] Action<SearchResultItem> callback, bool activeOnly = true)
        {
            GetItemsByIDAsync(itemID, departments, null, items =>
            {
                foreach (SearchResultItem searchResultItem in items)
                {
                    if (searchResultItem.VendorID == storeID)
                    {
                        callback(searchResultItem);
                        return;
                    }
                }
                callback(null);
            }, activeOnly);
        }

        /// <summary>
        /// Blocking form. Nulls are not allowed on this path, so a failed request still returns an
        /// empty ItemAttrs.
        /// </summary>
        [NotNull]
        public ItemAttrs GetItemAttributesByID(decimal itemID, [NotNull] string departments)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<ItemAttrs>())
            {
                GetItemAttributesByIDAsync(itemID, departments, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        public void GetItemAttributesByIDAsync(decimal itemID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetItemAttributesByIDAsync(itemID, callback, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void GetItemAttributesByIDAsync(decimal itemID, [NotNull] Action<ItemAttrs> callback, [NotNull] String url)
        {
            // Only q and country are sent. This operation carries no departments, profile or
            // culture parameter.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", itemID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode)
            };
            string requestString = BuildXCRequestUri(url, "itemattributesbyid", queryParams);

            // allowNull is false, so a failed or invalid response yields an empty ItemAttrs rather
            // than null.
            DoXCRequest(requestString, ProcessItemAttrsResponse, callback, ERROR_ITEM_ATTR, false);
        }

        /// <summary>
        /// Blocking form for retired items. Like the active-item variant, it never returns null.
        /// </summary>
        [NotNull]
        public ItemAttrs GetRetiredItemAttributesByID(decimal retiredID, [NotNull] string departments)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<ItemAttrs>())
            {
                GetRetiredItemAttributesByIDAsync(retiredID, departments, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        public void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] string departments, [NotNull] Action<ItemAttrs> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetRetiredItemAttributesByIDAsync(retiredID, callback, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void GetRetiredItemAttributesByIDAsync(decimal retiredID, [NotNull] Action<ItemAttrs> callback, [NotNull] string url)
        {
            string departments = GetShortestDepartmentString();
            // Same shape as the retired-item lookup: invariant id, country, and the departments
            // value from GetShortestDepartmentString.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", retiredID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments))
            };
            string requestString = BuildXCRequestUri(url, "retireditemattributesbyid", queryParams);

            DoXCRequest(requestString, ProcessItemAttrsResponse, callback, ERROR_RETIRED_ITEM_ATTR, false);
        }

        /// <summary>
        /// ThrowOnNullPreferredCulture runs inside the host callback, so a null culture raises
        /// ArgumentNullException on that callback's thread rather than in this call.
        /// </summary>
        public void GetItemHierarchyByParentAsync(decimal parentID, [NotNull] Action<List<MILHierarchyRec>> callback, CultureInfo preferredCulture)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetItemHierarchyByParentAsync(parentID, ThrowOnNullPreferredCulture(preferredCulture), callback, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void GetItemHierarchyByParentAsync(decimal parentID, CultureInfo preferredCulture, [NotNull] Action<List<MILHierarchyRec>> callback, [NotNull] string url)
        {
            // GetPreferedCultureName reduces the requested culture to one configured for the
            // current country, so the service is asked only for configured cultures or the
            // requested name when it is listed.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", parentID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("preferredCulture", GetPreferedCultureName(preferredCulture))
            };
            string requestString = BuildXCRequestUri(url, "ihbyparent", queryParams);

            // allowNull is false, so an invalid or failed response gives the callback an empty
            // list.
            DoXCRequest(requestString, ProcessGetItemHierarchyByParentResponse, callback, ERROR_ITEM_HIER_PARENT, false);
        }

        /// <summary>
        /// Resolves a single hierarchy record by id. The preferred culture is checked for null only
        /// after the host is known.
        /// </summary>
        public void GetItemHierarchyByIDAsync(decimal itemID, [NotNull] Action<MILHierarchyRec> callback, CultureInfo preferredCulture)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetItemHierarchyByIDAsync(itemID, ThrowOnNullPreferredCulture(preferredCulture), callback, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void GetItemHierarchyByIDAsync(decimal itemID, CultureInfo preferredCulture, [NotNull] Action<MILHierarchyRec> callback, [NotNull] string url)
        {
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", itemID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("preferredCulture", GetPreferedCultureName(preferredCulture))
            };
            string requestString = BuildXCRequestUri(url, "ihbyid", queryParams);
            // allowNull is true, and ProcessHierarchyResponse returns null for an invalid body or
            // a failed Load, so the callback must accept null.
            DoXCRequest(requestString, ProcessHierarchyResponse, callback, ERROR_ITEM_HIER_ID, true);
        }

        /// <summary>
        /// Blocking form. It returns an empty list rather than null when the request fails.
        /// </summary>
        [NotNull]
        public List<MILManufacturerRec> GetManufacturers(decimal type, [NotNull] string departments)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<List<MILManufacturerRec>>())
            {
                GetManufacturersAsync(type, departments, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        public void GetManufacturersAsync(decimal type, [NotNull] string departments, [NotNull] Action<List<MILManufacturerRec>> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetManufacturersAsync(type, callback, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void GetManufacturersAsync(decimal type, [NotNull] Action<List<MILManufacturerRec>> callback, [NotNull] string url)
        {
            string departments = GetShortestDepartmentString();
            // The type id is sent as q, together with country and the departments value from
            // GetShortestDepartmentString.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", type.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments))
            };
            string requestString = BuildXCRequestUri(url, "manufacturers", queryParams);
            DoXCRequest(requestString, ProcessManufacturersResponse, callback, ERROR_MANUFACTURERS, false);
        }

        /// <summary>
        /// Blocking UPC search. It returns an empty list when nothing matches or the request fails.
        /// </summary>
        [NotNull]
        public List<SearchResultItem> UPCSearch([NotNull] string upcCode, [NotNull] string departments, string profile)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<List<SearchResultItem>>())
            {
                UPCSearchAsync(upcCode, departments, profile, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        public void UPCSearchAsync([NotNull] string upcCode, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                UpcSearchAsync(upcCode, callback, profile, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void UpcSearchAsync([NotNull] string upcCode, [NotNull] Action<List<SearchResultItem>> callback, string profile, [NotNull] string url)
        {
            string departments = GetShortestDepartmentString();
            // upcCode and profile are added without URL encoding, so they reach the query exactly
            // as given. The ToString call on a string returns the same text.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", upcCode.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments)),
                new KeyValuePair<string, string>("p", profile)
            };
            string requestString = BuildXCRequestUri(url, "upcsearch", queryParams);
            DoXCRequest(requestString, ProcessSearchResultItemListResponse, callback, ERROR_UPC, false);
        }

        /// <summary>
        /// Blocking id lookup used by GetItemByStoreID. Several entries may share the id and differ
        /// by vendor.
        /// </summary>
        [NotNull]
        public List<SearchResultItem> GetItemsByID(decimal itemID, [NotNull] string departments, string profile, bool activeOnly = true)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<List<SearchResultItem>>())
            {
                GetItemsByIDAsync(itemID, departments, profile, wrapper.BlockClearingCallback, activeOnly);
                return wrapper.GetItem();
            }
        }

        public void GetItemsByIDAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback, bool activeOnly)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetItemsByIDAsync(itemID, callback, profile, url, activeOnly);
            });
        }

        //query paramters are encoded and version is default set to one
        private void GetItemsByIDAsync(decimal itemID, [NotNull] Action<List<SearchResultItem>> callback, string profile, [NotNull] string url, bool onlyActive)
        {
            string departments = GetShortestDepartmentString();
            // onlyActive is written as True or False by bool.ToString. profile is added as given.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", itemID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments)),
                new KeyValuePair<string, string>("p", profile),
                new KeyValuePair<string, string>("onlyactive", onlyActive.ToString())
            };
            string requestString = BuildXCRequestUri(url, "itemsbyid", queryParams);
            DoXCRequest(requestString, ProcessSearchResultItemListResponse, callback, ERROR_ITEM_ID, false);
        }

        /// <summary>
        /// Blocking form of the type-and-brand lookup. It returns an empty list on failure.
        /// </summary>
        [NotNull]
        public List<SearchResultItem> GetItemsByTypeAndBrand(decimal typeID, decimal brandID, [NotNull] string departments, string profile)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<List<SearchResultItem>>())
            {
                GetItemsByTypeAndBrandAsync(typeID, brandID, departments, profile, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        public void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetItemsByTypeAndBrandAsync(typeID, brandID, callback, profile, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void GetItemsByTypeAndBrandAsync(decimal typeID, decimal brandID, [NotNull] Action<List<SearchResultItem>> callback, string profile, [NotNull] string url)
        {
            string departments = GetShortestDepartmentString();
            // typeID goes in q and brandID in brand, both in invariant format, followed by
            // country, departments and profile.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", typeID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("brand", brandID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments)),
                new KeyValuePair<string, string>("p", profile)
            };
            string requestString = BuildXCRequestUri(url, "itemsbytypeandbrand", queryParams);

            DoXCRequest(requestString, ProcessSearchResultItemListResponse, callback, ERROR_ITEM_TYPEBRAND, false);
        }

        /// <summary>
        /// Blocking form of the paged component-code lookup. The result carries both the returned
        /// page and a total count.
        /// </summary>
        [NotNull]
        public ResultsListWithTotalCount GetItemsByComponentCode([NotNull] string compCode, int startIndex, int count, ComponentCodeSort sort, [NotNull] string departments, string profile)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<ResultsListWithTotalCount>())
            {
                GetItemsByComponentCodeAsync(compCode, startIndex, count, sort, departments, profile, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        public void GetItemsByComponentCodeAsync([NotNull] string compCode, int startIndex, int count, ComponentCodeSort sort, [NotNull] string departments, string profile, [NotNull] Action<ResultsListWithTotalCount> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetItemsByComponentCodeAsync(compCode, startIndex, count, sort, callback, profile, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void GetItemsByComponentCodeAsync([NotNull] string compCode, int startIndex, int count, ComponentCodeSort sort, [NotNull] Action<ResultsListWithTotalCount> callback, string profile, [NotNull] string url)
        {
            string departments = GetShortestDepartmentString();
            // compCode is URL-encoded because it is free text. startIndex and count select the
            // page in invariant format, and sort is sent as its integer value rather than its
            // name.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", HttpUtility.UrlEncode(compCode)),
                new KeyValuePair<string, string>("startIndex", startIndex.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("count", count.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("sort", ((int) sort).ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments)),
                new KeyValuePair<string, string>("p", profile)
            };
            string requestString = BuildXCRequestUri(url, "itemsbycmpcode", queryParams);

            // ProcessSearchResultItemListWithCountResponse keeps the service's total separately
            // from the items.
            DoXCRequest(requestString, ProcessSearchResultItemListWithCountResponse, callback, ERROR_ITEM_COMPONENT, false);
        }

        /// <summary>
        /// Blocking form of the replacement lookup. It returns an empty list when the item has no
        /// replacements or the request fails.
        /// </summary>
        [NotNull]
        public List<SearchResultItem> GetReplacementItems(decimal itemID, [NotNull] string departments, string profile)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<List<SearchResultItem>>())
            {
                GetReplacementItemsAsync(itemID, departments, profile, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        public void GetReplacementItemsAsync(decimal itemID, [NotNull] string departments, string profile, [NotNull] Action<List<SearchResultItem>> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetReplacementItemsAsync(itemID, profile, callback, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void GetReplacementItemsAsync(decimal itemID, string profile, [NotNull] Action<List<SearchResultItem>> callback, [NotNull] string url)
        {
            string departments = GetShortestDepartmentString();
            // The item id goes in q for the retired operation, with country, departments and
            // profile.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", itemID.ToString(CultureInfo.InvariantCulture)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments)),
                new KeyValuePair<string, string>("p", profile)
            };
            string requestString = BuildXCRequestUri(url, "retired", queryParams);

            DoXCRequest(requestString, ProcessSearchResultItemListResponse, callback, ERROR_ITEM_REPLACE, false);
        }

        /// <summary>
        /// Blocking form. It returns an empty list on failure.
        /// </summary>
        [NotNull]
        public List<MILDepreciationRec> GetDeprList([NotNull] string departments)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<List<MILDepreciationRec>>())
            {
                GetDeprListAsync(departments, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        public void GetDeprListAsync([NotNull] string departments, [NotNull] Action<List<MILDepreciationRec>> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                GetDeprListAsync(callback, url);
            });
        }
        //query paramters are encoded and version is default set to one
        private void GetDeprListAsync([NotNull] Action<List<MILDepreciationRec>> callback, [NotNull] string url)
        {
            string departments = GetShortestDepartmentString();
            // Only country and departments are sent. This operation has no q parameter, so the
            // list does not depend on an item.
            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments))
            };
            string requestString = BuildXCRequestUri(url, "deprlist", queryParams);
            DoXCRequest(requestString, ProcessDeprItemsResponse, callback, ERROR_ITEM_ADD_DEPR, false);
        }

        /// <summary>
        /// Blocking search that defaults status to Active and uses the cached service timeout.
        /// </summary>
        [NotNull]
        public List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<List<SearchResultItem>>())
            {
                DoMILSearchAsync(searchOptions, wrapper.BlockClearingCallback, countSearchResults, status);
                return wrapper.GetItem();
            }
        }

        /// <summary>
        /// Skips the MILUtils host lookup. The given URL and timeoutOverride go straight to the
        /// private overload, with status fixed to Active. A timeoutOverride of -1 still falls back
        /// to the cached service timeout.
        /// </summary>
        public List<SearchResultItem> DoMILSearch([NotNull] SearchOptions searchOptions, int countSearchResults, string webServiceURLOverride, int timeoutOverride)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<List<SearchResultItem>>())
            {
                DoMILSearchAsync(searchOptions, wrapper.BlockClearingCallback, countSearchResults, MILStatusEnum.Active, webServiceURLOverride, timeoutOverride);
                return wrapper.GetItem();
            }
        }

        /// <summary>
        /// This async form defaults to MILStatusEnum.Both, while the blocking DoMILSearch defaults
        /// to Active.
        /// </summary>
        public void DoMILSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Both)
        {
            // Passes -1 as timeoutOverride, so the cached service timeout applies.
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                DoMILSearchAsync(searchOptions, callback, countSearchResults, status, url, -1);
            });
        }

        //query paramters are encoded and version is default set to one
        private void DoMILSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback, int countSearchResults, MILStatusEnum status, [NotNull] string url, int timeoutOverride, [CanBeNull] MILSearchCancellationHandle cancellationHandle = null)
        {
            // Adds count, the status enum name, country and departments to the shared search
            // parameters. The optional cancellationHandle is handed on to DoXCRequest; both
            // callers in this class leave it null.
            string departments = GetShortestDepartmentString();
            List<KeyValuePair<string, string>> queryParams = SearchOptionsToParameters(searchOptions);
            queryParams.Add(new KeyValuePair<string, string>("count", countSearchResults.ToString(CultureInfo.InvariantCulture)));
            queryParams.Add(new KeyValuePair<string, string>("status", status.ToString()));
            queryParams.Add(new KeyValuePair<string, string>("country", CountryCode));
            queryParams.Add(new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments)));

            string requestString = BuildXCRequestUri(url, "search", queryParams);
            DoXCRequest(requestString, ProcessSearchResultItemListResponse, callback, ERROR_SEARCH, false, cancellationHandle, timeoutOverride);
        }

        /// <summary>
        /// Builds the parameters shared by the search and autocomplete operations. String values
        /// are URL-encoded here because BuildXCRequestUri does not encode. PreferredCulture must be
        /// non-null, and AlternateCultures are joined with commas before encoding. At most one of
        /// brand, vendor or the price range is added.
        /// </summary>
        private List<KeyValuePair<string, string>> SearchOptionsToParameters(SearchOptions searchOptions)
        {
            //must propagate category name instead of ID.
            string category = searchOptions.SearchCategory ?? String.Empty;

            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("q", HttpUtility.UrlEncode(searchOptions.SearchString)),
                new KeyValuePair<string, string>("cat", HttpUtility.UrlEncode(category)),
                new KeyValuePair<string, string>("p", HttpUtility.UrlEncode(searchOptions.ProfileCode)),
                new KeyValuePair<string, string>("onlyactive", searchOptions.ShowOnlyActive.ToString()),
                new KeyValuePair<string, string>("preferredCulture", HttpUtility.UrlEncode(searchOptions.PreferredCulture.Name)),
                new KeyValuePair<string, string>("altCultures", HttpUtility.UrlEncode(String.Join(",", searchOptions.AlternateCultures)))
            };

            string brand = searchOptions.Brand;
            string vendor = searchOptions.Vendor;

            // Brand wins over vendor, and vendor wins over the price range. Example: with Brand
            // and a price range both set, only brand is sent. With Brand and Vendor null and
            // HasPriceRangeFilter true, both beginprice and endprice are sent.
            if (brand != null)
            {
                queryParams.Add(new KeyValuePair<string, string>("brand", HttpUtility.UrlEncode(brand)));
            }
            else if (vendor != null)
            {
                queryParams.Add(new KeyValuePair<string, string>("vendor", HttpUtility.UrlEncode(vendor)));
            }
            else if (searchOptions.HasPriceRangeFilter)
            {
                queryParams.Add(new KeyValuePair<string, string>("beginprice", searchOptions.BeginPriceRange.ToString(CultureInfo.InvariantCulture)));
                queryParams.Add(new KeyValuePair<string, string>("endprice", searchOptions.EndPriceRange.ToString(CultureInfo.InvariantCulture)));
            }
            return queryParams;
        }

        /// <summary>
        /// Blocking autocomplete. It creates a handle the caller never sees, so this request cannot
        /// be cancelled.
        /// </summary>
        [NotNull]
        public List<SearchResultItem> AutoCompleteItems([NotNull] SearchOptions searchOptions)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<List<SearchResultItem>>())
            {
                AutoCompleteItemsAsync(searchOptions, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        /// <summary>
        /// Returns the handle before the request exists; DoXCRequest fills in handle.Handle later.
        /// Cancelling before then only sets IsCancelled: the request is still sent, but its
        /// response is dropped without calling back.
        /// </summary>
        public MILSearchCancellationHandle AutoCompleteItemsAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>> callback)
        {
            MILSearchCancellationHandle cancellationHandle = new MILSearchCancellationHandle {IsCancelled = false};
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                AutoCompleteItemsAsync(searchOptions, callback, url, cancellationHandle);
            });
            return cancellationHandle;
        }

        //query paramters are encoded and version is default set to one
        private void AutoCompleteItemsAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<List<SearchResultItem>>
 callback, [NotNull] string url, [NotNull] MILSearchCancellationHandle cancellationHandle)
        {
            // Uses the same parameters as a full search minus count and status. The shared handle
            // lets DoXCRequestAfterGetTimeout drop the callback once the handle is cancelled.
            string departments = GetShortestDepartmentString();
            List<KeyValuePair<string, string>> queryParams = SearchOptionsToParameters(searchOptions);
            queryParams.Add(new KeyValuePair<string, string>("country", CountryCode));
            queryParams.Add(new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments)));
            string requestString = BuildXCRequestUri(url, "autocomplete", queryParams);

            DoXCRequest(requestString, ProcessSearchResultItemListResponse, callback, ERROR_ITEM_ADD_DEPR, false, cancellationHandle);
        }

        /// <summary>
        /// Acts only while IsCancelled is still false; once the response callback has claimed the
        /// handle, a cancel is ignored. After an abort, the response callback sees IsCancelled
        /// already true, skips EndGetResponse and never calls back.
        /// </summary>
        public void CancelAutoCompleteItems([NotNull] MILSearchCancellationHandle handle)
        {
            if (handle != null && !handle.IsCancelled)
            {
                handle.IsCancelled = true;
                if (handle.Handle is HttpWebRequest)
                {
                    (handle.Handle as HttpWebRequest).Abort();
                }
            }
        }

        /// <summary>
        /// Blocking form. Nulls are not allowed on this path, so it returns an empty
        /// MILSearchResult on failure.
        /// </summary>
        [NotNull]
        public MILSearchResult DoSearchForHigherScoreNormalItem(decimal itemId, [NotNull] SearchOptions options)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<MILSearchResult>())
            {
                DoSearchForHigherScoreNormalItemAsync(itemId, options, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        public void DoSearchForHigherScoreNormalItemAsync(decimal itemId, [NotNull] SearchOptions options, [NotNull] Action<MILSearchResult> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                DoSearchForHigherScoreNormalItemAsync(itemId, options, callback, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void DoSearchForHigherScoreNormalItemAsync(decimal itemId, [NotNull] SearchOptions searchOptions, [NotNull] Action<MILSearchResult> callback, [NotNull] string url)
        {
            // Uses the feature-search parameters plus itemid and country. No count, status or
            // departments are added for this operation.
            List<KeyValuePair<string, string>> queryParams = FeatureSearchOptionsToParameters(searchOptions);
            queryParams.Add(new KeyValuePair<string, string>("itemid", itemId.ToString(CultureInfo.InvariantCulture)));
            queryParams.Add(new KeyValuePair<string, string>("country", CountryCode));
            string requestString = BuildXCRequestUri(url, "searchhigherscorenormalitem", queryParams);

            DoXCRequest(requestString, ProccessMILSearchResultResponse, callback, ERROR_ITEM_ADD_DEPR, false);
        }

        /// <summary>
        /// Blocking form for retired items. It returns an empty MILSearchResult on failure.
        /// </summary>
        [NotNull]
        public MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, [NotNull] SearchOptions options)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<MILSearchResult>())
            {
                DoSearchForHigherScoreRetiredItemAsync(retiredItemId, options, wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        public void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, [NotNull] SearchOptions options, [NotNull] Action<MILSearchResult> callback)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                DoSearchForHigherScoreRetiredItemAsync(retiredItemId, options, callback, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, [NotNull] SearchOptions searchOptions, [NotNull] Action<MILSearchResult> callback, [NotNull] string url)
        {
            // Same parameters as the normal-item variant, sent to the searchhigherscore operation
            // instead.
            List<KeyValuePair<string, string>> queryParams = FeatureSearchOptionsToParameters(searchOptions);
            queryParams.Add(new KeyValuePair<string, string>("itemid", retiredItemId.ToString(CultureInfo.InvariantCulture)));
            queryParams.Add(new KeyValuePair<string, string>("country", CountryCode));
            string requestString = BuildXCRequestUri(url, "searchhigherscore", queryParams);

            DoXCRequest(requestString, ProccessMILSearchResultResponse, callback, ERROR_ITEM_ADD_DEPR, false);
        }

        /// <summary>
        /// Blocking feature search defaulting to Active and the cached service timeout.
        /// </summary>
        [NotNull]
        public MILSearchResult DoMILFeatureSearch([NotNull] SearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<MILSearchResult>())
            {
                DoMILFeatureSearchAsync(searchOptions, wrapper.BlockClearingCallback, countSearchResults, status);
                return wrapper.GetItem();
            }
        }

        /// <summary>
        /// Like the matching DoMILSearch overload, it bypasses the host lookup and uses the given
        /// URL and timeout with status Active.
        /// </summary>
        public MILSearchResult DoMILFeatureSearch([NotNull] SearchOptions searchOptions, int countSearchResults, string webServiceURLOverride, int timeoutOverride)
        {
            using (var wrapper = new BlockClearingCallbackWrapper<MILSearchResult>())
            {
                DoMILFeatureSearchAsync(searchOptions, wrapper.BlockClearingCallback, countSearchResults, MILStatusEnum.Active, webServiceURLOverride, timeoutOverride);
                return wrapper.GetItem();
            }
        }

        /// <summary>
        /// Unlike DoMILSearchAsync, this async form defaults status to Active.
        /// </summary>
        public void DoMILFeatureSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<MILSearchResult> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.Active)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                DoMILFeatureSearchAsync(searchOptions, callback, countSearchResults, status, url, -1);
            });
        }

        //query paramters are encoded and version is default set to one
        private void DoMILFeatureSearchAsync([NotNull] SearchOptions searchOptions, [NotNull] Action<MILSearchResult> callback, int countSearchResults, MILStatusEnum status, [NotNull] string url, int timeoutOverride, [CanBeNull] MILSearchCancellationHandle cancellationHandle = null)
        {
            string departments = GetShortestDepartmentString();
            // Adds count, status name, country and departments to the feature parameters. The
            // result is parsed as a MILSearchResult rather than a plain list.
            List<KeyValuePair<string, string>> queryParams = FeatureSearchOptionsToParameters(searchOptions);
            queryParams.Add(new KeyValuePair<string, string>("count", countSearchResults.ToString(CultureInfo.InvariantCulture)));
            queryParams.Add(new KeyValuePair<string, string>("status", status.ToString()));
            queryParams.Add(new KeyValuePair<string, string>("country", CountryCode));
            queryParams.Add(new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(departments)));

            string requestString = BuildXCRequestUri(url, "featuresearch", queryParams);
            DoXCRequest(requestString, ProccessMILSearchResultResponse, callback, ERROR_ITEM_ADD_DEPR, false, cancellationHandle, timeoutOverride);
        }

        /// <summary>
        /// Builds the feature-search parameters. Unlike SearchOptionsToParameters, SearchCategory
        /// is not replaced by an empty string, and the two price bounds are added independently,
        /// each only when it is non-zero. Example: BeginPriceRange 0 and EndPriceRange 50 sends
        /// endprice=50 alone.
        /// </summary>
        private List<KeyValuePair<string, string>> FeatureSearchOptionsToParameters(SearchOptions searchOptions)
        {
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
                new KeyValuePair<string, string>("p", HttpUtility.UrlEncode(searchOptions.ProfileCode)),
                new KeyValuePair<string, string>("preferredCulture", HttpUtility.UrlEncode(searchOptions.PreferredCulture.Name)),
                new KeyValuePair<string, string>("altCultures", HttpUtility.UrlEncode(String.Join(",", searchOptions.AlternateCultures)))
            };
            // A bound of 0 is treated as not set, so a range starting at exactly 0 sends only its
            // upper bound.
            if (searchOptions.BeginPriceRange != 0)
            {
                queryParams.Add(new KeyValuePair<string, string>("beginprice", searchOptions.BeginPriceRange.ToString(CultureInfo.InvariantCulture)));
            }

            if (searchOptions.EndPriceRange != 0)
            {
                queryParams.Add(new KeyValuePair<string, string>("endprice", searchOptions.EndPriceRange.ToString(CultureInfo.InvariantCulture)));
            }

            return queryParams;
        }

        /// <summary>
        /// Does not capture the caller's culture itself. The private overload captures whatever
        /// culture the host callback's thread has when it runs.
        /// </summary>
        public void GetItemHierarchyByCatSelAsync([CanBeNull] string category, [CanBeNull] string selector, [NotNull] Action<MILHierarchyRec> callback, CultureInfo preferredCulture)
        {
            GetXactContentsQueryHostAsync(url =>
            {
                GetItemHierarchyByCatSelAsync(category, selector, ThrowOnNullPreferredCulture(preferredCulture), callback, url);
            });
        }

        //query paramters are encoded and version is default set to one
        private void GetItemHierarchyByCatSelAsync([CanBeNull] string category, [CanBeNull] string selector, CultureInfo preferredCulture, [NotNull] Action<MILHierarchyRec> callback, [NotNull] string url)
        {
            // A category equal to the untranslated-text resource is answered with null at once,
            // with no request and no caching.
            if (String.Compare(category, Data.Res.RS.USR_NOT_TRANSLATED) == 0)
            {
                SysAction.RunAction(callback, null);
                return;
            }
            // The key concatenates category and selector and is paired with the country read now,
            // so records fetched for one country are not served for another.
            string key = category + selector;
            CountryType countryType = CountryType;
            var cacheKey = new Tuple<string, CountryType>(key, countryType);
            lock (_getItemHierarchyByCatSelCacheLock)
            {
                // The cache is created on the first call, when there is nothing to look up yet;
                // later calls check it first.
                if (_getItemHierarchyByCatSelCache == null)
                    _getItemHierarchyByCatSelCache = new LRUCache<Tuple<string, CountryType>, MILHierarchyRec>(10);
                else
                {
                    MILHierarchyRec cacheValue;
                    if (_getItemHierarchyByCatSelCache.TryGetValue(cacheKey, out cacheValue))
                    {
                        // A cache hit answers through SysAction.RunAction and returns while still
                        // holding the lock, without touching the pending-callback table.
                        SysAction.RunAction(callback, cacheValue);
                        return;
                    }
                }

                List<Action<MILHierarchyRec>> callbacks;
                // A request for the same key is already in flight, so this callback joins its list
                // and no second request is sent.
                if (_getItemHierarchyByCatSelCallbacks.TryGetValue(cacheKey, out callbacks))
                {
                    callbacks.Add(callback);
                    return;
                }
                // The first caller registers the list under the lock and then sends the request
                // outside it, so the network call never holds the lock.
                _getItemHierarchyByCatSelCallbacks.Add(cacheKey, new List<Action<MILHierarchyRec>> {callback});
            }

            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            // Runs once for the shared request. It caches a usable record and removes the pending
            // list under the lock, then runs every queued callback outside the lock so slow
            // callbacks cannot block other lookups. Records that are null or have HierarchyID 0
            // are passed on but not cached, so the next lookup asks again.
            var parentCallback = new Action<MILHierarchyRec>(rec =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                List<Action<MILHierarchyRec>> callbacks;
                lock (_getItemHierarchyByCatSelCacheLock)
                {
                    if (rec != null && rec.HierarchyID != 0)
                        _getItemHierarchyByCatSelCache.Add(cacheKey, rec);
                    if (!_getItemHierarchyByCatSelCallbacks.TryGetValue(cacheKey, out callbacks))
                        return;
                    _getItemHierarchyByCatSelCallbacks.Remove(cacheKey);
                }

                foreach (Action<MILHierarchyRec> action in callbacks)
                {
                    SysAction.RunAction(action, rec);
                }
            });

            var queryParams = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("cat", HttpUtility.UrlEncode(category)),
                new KeyValuePair<string, string>("sel", HttpUtility.UrlEncode(selector)),
                new KeyValuePair<string, string>("country", CountryCode),
                new KeyValuePair<string, string>("preferredCulture", GetPreferedCultureName(preferredCulture))
            };
            string requestString = BuildXCRequestUri(url, "ihbycatsel", queryParams);

            // allowNull is true, so null from ProcessHierarchyResponse or from a failed request
            // reaches every queued callback.
            DoXCRequest(requestString, ProcessHierarchyResponse, parentCallback, ERROR_ITEM_ADD_DEPR, true);
        }

        /// <summary>
        /// Loads the required-feature type ids on first use and then answers from memory. The load
        /// runs DoXCRequest with T as object: ProccessRequiredFeaturesDataFile fills
        /// _requiredAttributeTypeIds and returns null, the allowNull false fallback turns that into
        /// a new object, and the wrapper ignores it and checks the set.
        /// </summary>
        public void CheckHasRequiredFeaturesAsync(decimal typeId, Action<bool> callback)
        {
            if (_requiredAttributeTypeIds == null)
            {
                // Callers arriving before the set is filled each start their own load. The
                // processor checks for null again, so the first response to arrive fills the set.
                Action<object> checkingCallbackWrapper = unused => CheckHasRequiredFeaturesAfterLoaded(typeId, callback);
                var queryParams = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("country", CountryCode)
                };
                CultureInfo parentThreadCulture = Cultures.CurrentInfo;
                GetXactContentsQueryHostAsync(url =>
                {
                    Cultures.CurrentInfo = parentThreadCulture;
                    string requestString = BuildXCRequestUri(url, "requiredfeaturesfile", queryParams);
                    DoXCRequest(requestString, ProccessRequiredFeaturesDataFile, checkingCallbackWrapper, ERROR_ITEM_ADD_DEPR, false);
                });
                return;
            }
            CheckHasRequiredFeaturesAfterLoaded(typeId, callback);
        }

        /// <summary>
        /// If the set never loaded, for example after an Invalid response or a failed request,
        /// every type is answered with false.
        /// </summary>
        private void CheckHasRequiredFeaturesAfterLoaded(decimal typeId, Action<bool> callback)
        {
            if (_requiredAttributeTypeIds != null)
            {
                SysAction.RunAction(callback, _requiredAttributeTypeIds.Contains(typeId));
            }
            else
            {
                SysAction.RunAction(callback, false);
            }
        }

        /// <summary>
        /// Returns the raw hierarchy file as text. onNull is null, so the callback receives null
        /// when the request fails or the body starts with Invalid.
        /// </summary>
        public void GetItemHierarchyDataFileAsync(Action<string> callback, CultureInfo preferredCulture)
        {
            GetXactContentsQueryHostAsync(url =>
            {
                var queryParams = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("country", CountryCode),
                    new KeyValuePair<string, string>("preferredCulture", GetPreferedCultureName(ThrowOnNullPreferredCulture(preferredCulture)))
                };
                string requestString = BuildXCRequestUri(url, "hierarchyfile", queryParams);
                // Passing null selects the onNull overload. string has no public parameterless
                // constructor, so the allowNull overload cannot serve it.
                DoXCRequest(requestString, ProccessHierarchyDataFile, callback, ERROR_HIERARCHY_FILE, null);
            });
        }

        /// <summary>
        /// Called inside host callbacks, so its exception is thrown on that callback's thread
        /// rather than to the original caller.
        /// </summary>
        private static CultureInfo ThrowOnNullPreferredCulture(CultureInfo preferredCulture)
        {
            if (preferredCulture == null)
            {
                throw new ArgumentNullException("OnlineMILSearch must be provided a CultureInfo parameter");
            }
            return preferredCulture;
        }

        /// <summary>
        /// Blocking form. It waits until the list has been parsed from the downloaded text.
        /// </summary>
        public MilTypeReplacementList GetTypeReplacementsData()
        {
            using (var wrapper = new BlockClearingCallbackWrapper<MilTypeReplacementList>())
            {
                GetTypeReplacementsDataAsync(wrapper.BlockClearingCallback);
                return wrapper.GetItem();
            }
        }

        /// <summary>
        /// Downloads the type-replacement list as text through the hierarchy-file processor. It
        /// strips one exact XML declaration and parses the rest with
        /// MilTypeReplacementList.LoadFromString.
        /// </summary>
        public void GetTypeReplacementsDataAsync(Action<MilTypeReplacementList> callback)
        {
            GetXactContentsQueryHostAsync(url =>
            {
                var queryParams = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("country", CountryCode)
                };
                string requestString = BuildXCRequestUri(url, "typereplacements", queryParams);
                DoXCRequest(requestString, ProccessHierarchyDataFile, data =>
                {
                    // The prefix match is exact, so a declaration with double quotes, different
                    // spacing or leading whitespace is left for LoadFromString. A null or empty
                    // body skips the strip and is passed on unchanged.
                    if (!String.IsNullOrEmpty(data) && data.StartsWith("<?xml version='1.0' encoding='UTF-8' ?>"))
                    {
                        data = data.Substring("<?xml version='1.0' encoding='UTF-8' ?>".Length);
                    }
                    callback(MilTypeReplacementList.LoadFromString(data));
                }, ERROR_TYPE_REPLACEMENTS, null);
            });
        }

        /// <summary>
        /// Here the preferred culture name is URL-encoded. allowNull is true, so although
        /// ProcessFeatureInfosResponse always returns an object, the callback gets null when the
        /// request or its processing throws.
        /// </summary>
        public void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback, CultureInfo cultureInfo)
        {
            CultureInfo parentThreadCulture = Cultures.CurrentInfo;
            GetXactContentsQueryHostAsync(url =>
            {
                Cultures.CurrentInfo = parentThreadCulture;
                var queryParams = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("type", typeId.ToString(CultureInfo.InvariantCulture)),
                    new KeyValuePair<string, string>("country", CountryCode),
                    new KeyValuePair<string, string>("preferredCulture", HttpUtility.UrlEncode(GetPreferedCultureName(ThrowOnNullPreferredCulture(cultureInfo))))
                };
                string requestString = BuildXCRequestUri(url, "featuredatabytype", queryParams);
                DoXCRequest(requestString, ProcessFeatureInfosResponse, callback, ERROR_ITEM_ADD_DEPR, true);
            });
        }

        /// <summary>
        /// Supplies the departments value for every query that sends one; it always returns the
        /// single wildcard.
        /// </summary>
        [NotNull]
        private string GetShortestDepartmentString()
        {
            return "*";
        }

        /// <summary>
        /// Returns the first parsed item, or null for an empty list. The list it reads from is
        /// never null.
        /// </summary>
        [CanBeNull]
        private static SearchResultItem ProcessSearchResultItemListResponseGetFirst([NotNull] WebResponse response)
        {
            List<SearchResultItem> itemList = ProcessSearchResultItemListResponse(response);
            return itemList.Count > 0 ? itemList[0] : null;
        }

        /// <summary>
        /// Reads the whole stream into bytes. A body whose first seven bytes decode to Invalid is
        /// treated as an error message: it is logged in full and false is returned. bytes is filled
        /// either way, and an empty body counts as valid, leaving the caller's Load to decide.
        /// </summary>
        private static bool IsValidResponse(Stream responseStream, out byte[] bytes)
        {
            var ms = new MemoryStream();
            responseStream.CopyTo(ms);
            bytes = ms.ToArray();

            // Seven is the length of Invalid, and Math.Min keeps short bodies in range. Example: a
            // three-byte body decodes only those three bytes and cannot match.
            string temp = Encoding.UTF8.GetString(bytes, 0, Math.Min(7, bytes.Length));
            if (temp.Length > 0 && temp.StartsWith("Invalid"))
            {
                Log.WriteLog(Encoding.UTF8.GetString(bytes, 0, bytes.Length));
                return false;
            }
            return true;
        }

        /// <summary>
        /// An Invalid body, a missing stream or a failed Load all give an empty list. Parsed items
        /// are tagged as coming from OnlineXactContents so later code can tell their source.
        /// </summary>
        [NotNull]
        private static List<SearchResultItem> ProcessSearchResultItemListResponse([NotNull] WebResponse response)
        {
            var results = new List<SearchResultItem>();
            using (Stream resStream = response.GetResponseStream())
            {
                byte[] bytes;
                if (resStream != null && IsValidResponse(resStream, out bytes))
                {
                    var resultItems = new SearchResultItems();
                    if (resultItems.Load(bytes, false))
                    {
                        foreach (SearchResultItem item in resultItems.GetList())
                        {
                            item.Source = SearchResultItem.SourceEnum.OnlineXactContents;
                            results.Add(item);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// TotalCount is taken from the parsed payload rather than from results.Count. It stays 0
        /// when the body is invalid or fails to load.
        /// </summary>
        [NotNull]
        private static ResultsListWithTotalCount ProcessSearchResultItemListWithCountResponse([NotNull] WebResponse response)
        {
            int totalCount = 0;
            var results = new List<SearchResultItem>();
            using (Stream resStream = response.GetResponseStream())
            {
                byte[] bytes;
                if (resStream != null && IsValidResponse(resStream, out bytes))
                {
                    var resultItems = new SearchResultItems();
                    if (resultItems.Load(bytes, false))
                    {
                        totalCount = resultItems.TotalCount;
                        foreach (SearchResultItem item in resultItems.GetList())
                        {
                            item.Source = SearchResultItem.SourceEnum.OnlineXactContents;
                            results.Add(item);
                        }
                    }
                }
            }
            return new ResultsListWithTotalCount {TotalCount = totalCount, SearchResultItems = results};
        }

        /// <summary>
        /// Returns the result object even when the body is invalid or Load fails. The source tag is
        /// applied only after a successful Load.
        /// </summary>
        [NotNull]
        private static MILSearchResult ProccessMILSearchResultResponse([NotNull] WebResponse response)
        {
            var results = new MILSearchResult();
            using (Stream resStream = response.GetResponseStream())
            {
                if (resStream != null)
                {
                    byte[] bytes;
                    if (IsValidResponse(resStream, out bytes))
                    {
                        if (results.Load(bytes, false))
                        {
                            foreach (SearchResultItem searchResultItem in results.SearchResults)
                            {
                                searchResultItem.Source = SearchResultItem.SourceEnum.OnlineXactContents;
                            }
                        }
                    }
                    else
                    {
                        return results;
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Parses a comma-separated list of type ids into _requiredAttributeTypeIds and returns
        /// null; the set is the real result. Example: 12,abc,15 becomes the set {12, 0, 15},
        /// because an entry that does not parse maps to 0.
        /// </summary>
        [CanBeNull]
        private object ProccessRequiredFeaturesDataFile([NotNull] WebResponse response)
        {
            if (_requiredAttributeTypeIds == null)
            {
                using (Stream responseStream = response.GetResponseStream())
                {
                    if (responseStream != null)
                    using (var responseStreamReader = new StreamReader(responseStream))
                    {
                        string dataFile = responseStreamReader.ReadToEnd();
                        // An Invalid body is logged and leaves the set null, so the next
                        // CheckHasRequiredFeaturesAsync call tries to load it again.
                        if (dataFile.Length > 0 && StartsWith(dataFile, "Invalid"))
                        {
                            Log.WriteLog(dataFile);
                            return null;
                        }
                        _requiredAttributeTypeIds = new HashSet<decimal>(dataFile.Split(',').Select((typeString, typeInt) => { decimal parseTemp; return decimal.TryParse(typeString, out parseTemp) ? parseTemp : 0; }));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the body as text, or null when the stream is missing or the body starts with
        /// Invalid. It also serves as the processor for the type-replacement download.
        /// </summary>
        [CanBeNull]
        private string ProccessHierarchyDataFile([NotNull] WebResponse response)
        {
            using (Stream responseStream = response.GetResponseStream())
            {
                if (responseStream != null)
                using (var responseStreamReader = new StreamReader(responseStream))
                {
                    string dataFile = responseStreamReader.ReadToEnd();
                    if (dataFile.Length > 0 && StartsWith(dataFile, "Invalid"))
                    {
                        Log.WriteLog(dataFile);
                        return null;
                    }
                    return dataFile;
                }
            }
            return null;
        }

        /// <summary>
        /// Ordinal, case-sensitive prefix test, with a length check that keeps Substring in range.
        /// Example: hostStr Inv with startsWithStr Invalid returns false without calling Substring.
        /// </summary>
        private static bool StartsWith(string hostStr, string startsWithStr)
        {
            if (hostStr.Length < startsWithStr.Length)
            {
                return false;
            }
            int length = startsWithStr.Length;
            return hostStr.Substring(0, length) == startsWithStr;
        }

        /// <summary>
        /// Always returns an ItemAttrs. An Invalid body leaves it as constructed; otherwise
        /// whatever Load fills in is returned.
        /// </summary>
        [NotNull]
        private static ItemAttrs ProcessItemAttrsResponse([NotNull] WebResponse response)
        {
            var attrs = new ItemAttrs();
            using (Stream resStream = response.GetResponseStream())
            {
                if (resStream != null)
                {
                    byte[] bytes;
                    if (IsValidResponse(resStream, out bytes))
                    {
                        attrs.Load(bytes, false);
                    }
                    else
                    {
                        return attrs;
                    }

                }
            }
            return attrs;
        }

        /// <summary>
        /// Reads the body as text so the Invalid prefix can be checked, then re-encodes it as UTF-8
        /// bytes for MILHierarchyRecs.Load. An Invalid body, a missing stream or a failed Load all
        /// give an empty list.
        /// </summary>
        [NotNull]
        private static List<MILHierarchyRec> ProcessGetItemHierarchyByParentResponse([NotNull] WebResponse response)
        {
            var results = new List<MILHierarchyRec>();
            using (Stream resStream = response.GetResponseStream())
            {
                if (resStream != null)
                {
                    using (var resReader = new StreamReader(resStream))
                    {
                        string quickSearchRes = resReader.ReadToEnd();

                        if (quickSearchRes.Length > 0 && quickSearchRes.StartsWith("Invalid"))
                        {
                            Log.WriteLog(quickSearchRes);
                            return results;
                        }

                        byte[] bytes = Encoding.UTF8.GetBytes(quickSearchRes);
                        var resultItems = new MILHierarchyRecs();
                        if (resultItems.Load(bytes, false))
                        {
                            foreach (MILHierarchyRec item in resultItems.GetList())
                            {
                                results.Add(item);
                            }
                        }
                    }
                }
            }
            return results;
        }


        /// <summary>
        /// Unlike the list processors, returns null for an Invalid body or a failed Load. Its
        /// callers pass allowNull true, so that null reaches their callbacks.
        /// </summary>
        [NotNull]
        private static MILHierarchyRec ProcessHierarchyResponse([NotNull] WebResponse response)
        {
            var item = new MILHierarchyRec();
            using (Stream resStream = response.GetResponseStream())
            {
                if (resStream != null)
                {
                    using (var resReader = new StreamReader(resStream))
                    {
                        string quickSearchRes = resReader.ReadToEnd();

                        if (quickSearchRes.Length > 0 && quickSearchRes.StartsWith("Invalid"))
                        {
                            Log.WriteLog(quickSearchRes);
                            return null;
                        }

                        byte[] bytes = Encoding.UTF8.GetBytes(quickSearchRes);
                        if (!item.Load(bytes, false))
                        {
                            return null;
                        }
                    }
                }
            }
            return item;
        }

        /// <summary>
        /// Same text-then-bytes path as the hierarchy list. Failures give an empty manufacturer
        /// list.
        /// </summary>
        [NotNull]
        private static List<MILManufacturerRec> ProcessManufacturersResponse([NotNull] WebResponse response)
        {
            var results = new List<MILManufacturerRec>();
            using (Stream resStream = response.GetResponseStream())
            {
                if (resStream != null)
                {
                    using (var resReader = new StreamReader(resStream))
                    {
                        string quickSearchRes = resReader.ReadToEnd();

                        if (quickSearchRes.Length > 0 && quickSearchRes.StartsWith("Invalid"))
                        {
                            Log.WriteLog(quickSearchRes);
                            return results;
                        }

                        byte[] bytes = Encoding.UTF8.GetBytes(quickSearchRes);
                        var resultItems = new MILManufacturerRecs();
                        if (resultItems.Load(bytes, false))
                        {
                            foreach (MILManufacturerRec item in resultItems.GetList())
                            {
                                results.Add(item);
                            }
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Same pattern for depreciation records. An Invalid body or a failed Load gives an empty
        /// list.
        /// </summary>
        [NotNull]
        private static List<MILDepreciationRec> ProcessDeprItemsResponse([NotNull] WebResponse response)
        {
            var results = new List<MILDepreciationRec>();
            using (Stream resStream = response.GetResponseStream())
            {
                if (resStream != null)
                {
                    using (var resReader = new StreamReader(resStream))
                    {
                        string quickSearchRes = resReader.ReadToEnd();

                        if (quickSearchRes.Length > 0 && quickSearchRes.StartsWith("Invalid"))
                        {
                            Log.WriteLog(quickSearchRes);
                            return results;
                        }

                        byte[] bytes = Encoding.UTF8.GetBytes(quickSearchRes);
                        var resultItems = new MILDepreciationRecs();
                        if (resultItems.Load(bytes, false))
                        {
                            foreach (MILDepreciationRec item in resultItems.GetList())
                            {
                                results.Add(item);
                            }
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Always returns a FeatureInfos, left empty or partly loaded when the body is Invalid or
        /// Load fails. Null reaches callers only through DoXCRequest's allowNull path when an
        /// exception is thrown.
        /// </summary>
        [NotNull]
        private static FeatureInfos ProcessFeatureInfosResponse([NotNull] WebResponse response)
        {
            var item = new FeatureInfos();
            using (Stream resStream = response.GetResponseStream())
            {
                if (resStream != null)
                {
                    using (var resReader = new StreamReader(resStream))
                    {
                        string quickSearchRes = resReader.ReadToEnd();

                        if (quickSearchRes.Length > 0 && quickSearchRes.StartsWith("Invalid"))
                        {
                            Log.WriteLog(quickSearchRes);
                            return item;
                        }

                        byte[] bytes = Encoding.UTF8.GetBytes(quickSearchRes);
                        if (!item.Load(bytes, false))
                        {
                            return item;
                        }
                    }
                }
            }
            return item;
        }
    }
}
