/*
 * Implements IMILSearch by sending search requests over HTTP to a remote query service and parsing
 * the replies into search result objects. Each public asynchronous entry point first resolves the
 * query host, then builds an "/xcrequest/" URI from an operation name and options. It sends that
 * URI with BeginGetResponse, under a timeout that is either passed in or fetched and cached for
 * four hours, and hands the parsed result to a callback. The synchronous methods wrap the
 * asynchronous ones and block until their callback fires. The calling thread's culture is captured
 * before each asynchronous hop and restored inside the callback.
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
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;


namespace Core.Busi.XCMil
{
	/// <summary>
	/// One instance keeps the lazily built culture list and the cached search timeout, so every
	/// call made through the same instance shares them.
	/// </summary>
	internal class OnlineMILSearch : IMILSearch
	{
		private readonly ICoreState _coreState;

		internal OnlineMILSearch(ICoreState coreState)
		{
			_coreState = coreState;

			// Picks a search-culture entry in order of preference: the one for the country already
			// stored in the core state's options, then the one for the current culture's country,
			// then the first entry. With no core state or no entries, the stored country is left
			// as it is.
			if (_coreState != null && _coreState.XCSearchOptions.MILSearchCultures.Count > 0)
			{
				var searchCultures = _coreState.XCSearchOptions.MILSearchCultures.FirstOrDefault( searchCulture => searchCulture.Country == CountryType ) ??
								  _coreState.XCSearchOptions.MILSearchCultures.FirstOrDefault(
									  searchCulture => (searchCulture.Country == DefaultCulture.GetCountryFromCulture(Cultures.Current))) ??
								  _coreState.XCSearchOptions.MILSearchCultures.First();
			
				// Writes through to the shared XCSearchOptions, so other users of the same core
				// state see the country chosen here.
				CountryType = searchCultures.Country;
			}
		}

		#region Properties

		private CountryType CountryType
		{
			// A null core state reads as CountryType.None, which CountryCode later turns into USA.
			get { return _coreState == null ? CountryType.None : _coreState.XCSearchOptions.XCMILSearchCountry; }
			set { _coreState.XCSearchOptions.XCMILSearchCountry = value; }
		}

		private List<MilCulture> _cultureList;
		/// <summary>
		/// Built once on first access and kept for the life of the instance, so a later change of
		/// CountryType does not change this list. It is never empty, which lets the callers index
		/// [0] without a check.
		/// </summary>
		private List<MilCulture> CultureList
		{
			get
			{
				//If its not cached then we need to build it
				if( _cultureList == null )
				{
					//First build our list
					_cultureList = new List<MilCulture>();
					if( _coreState.XCSearchOptions.MILSearchCultures != null && _coreState.XCSearchOptions.MILSearchCultures.Count > 0 )
					{
						var culturesCountry = _coreState.XCSearchOptions.MILSearchCultures.FirstOrDefault( searchCulture => searchCulture.Country == CountryType );
						if( culturesCountry != null )
						{
							_cultureList.AddRange( culturesCountry.Cultures );
						}
					}

					//Then make sure it has at least one in it
					if( _cultureList.Count == 0 )
					{
						// Fallback entry: the current culture marked as default, used when the
						// country has no cultures configured.
						_cultureList.Add( new MilCulture { CultureName = Cultures.Current, IsDefault = true } );
					}
				}

				return _cultureList;
			}
		}

		/// <summary>
		/// Resolves which culture name to send. A null or unnamed culture gets the list's default,
		/// or the first entry. An exact name match returns the given name. Otherwise it tries a
		/// current-culture string comparison, then the default, then the first entry. Example: with
		/// "en-US" (default) and "fr-FR" in the list, "fr-CA" has no exact or culture-sensitive
		/// match, so "en-US" is returned.
		/// </summary>
		private string GetPreferedCultureName( CultureInfo preferredCulture )
		{
			//Case one - is the preferred culture be no preferred culture
			if( preferredCulture == null || string.IsNullOrEmpty( preferredCulture.Name ) )
			{
				//In this case we should return the culture marked as default
				var defaultCulture = CultureList.FirstOrDefault( milCul => milCul.IsDefault );
				//If no default found we should just return the first in the list
				if( defaultCulture == null )
				{
					return CultureList[0].CultureName;
				}
				return defaultCulture.CultureName;
			}

			//If the culture is not in here what should we do?
			if( CultureList.FirstOrDefault( milCulture => milCulture.CultureName == preferredCulture.Name ) == null )
			{
				//If its not exact lets try and match with a culture sensitive comparison
				var cultureMatch = CultureList.FirstOrDefault( milCul => string.Compare( milCul.CultureName, preferredCulture.Name, StringComparison.CurrentCulture ) == 0 );
				//If that doesn't match anything lets just accept the first one marked as default
				if( cultureMatch == null )
				{
					// Reached only when neither the exact nor the culture-sensitive comparison
					// found a match.
					cultureMatch = CultureList.FirstOrDefault( milCul => milCul.IsDefault );
				}

				//If even that isn't there we should just use the first one
				return cultureMatch == null ? CultureList[0].CultureName : cultureMatch.CultureName;
			}

			// An exact match returns the caller's own name rather than the list entry's.
			return preferredCulture.Name;
		}

		[NotNull]
		private string CountryCode
		{
			get
			{
				CountryType country = CountryType;
				// CountryType.None maps to USA before the code lookup, so a country value is
				// always sent.
				return Jalterel.Core.Project.Busi.CountryCode.GetCode2(country == CountryType.None ? CountryType.USA : country);
			}
		}

		#endregion

		#region Helper methods
		/// <summary>
		/// When allowNull is false, a failed or empty request calls back with a new T (for example,
		/// an empty list) instead of null. Callers can then use the result without a null check.
		/// </summary>
		[NotNull]
		private void DoXCRequest<T>([NotNull]string requestString, [NotNull]Func<WebResponse, T> processor, [NotNull]Action<T> callback, [NotNull]string errorMsg, bool allowNull, [CanBeNull]MILSearchCancellationHandle cancellationHandle = null, int timeoutOverride = -1)
			where T : class, new()
		{
			Func<T> onNull = null;
			if (!allowNull)
			{
				onNull = () => new T();
			}

			DoXCRequest(requestString, processor, callback, errorMsg, onNull, cancellationHandle, timeoutOverride);
		}

		/// <summary>
		/// Shared entry for every request. It creates the web request, registers it with the
		/// cancellation handle, and gets a timeout before the send. Errors thrown while setting up
		/// are logged, and the callback still receives the onNull value, or null when onNull is
		/// null.
		/// </summary>
		[NotNull]
		private void DoXCRequest<T>([NotNull]string requestString, [NotNull]Func<WebResponse, T> processor, [NotNull]Action<T> callback, [NotNull]string errorMsg, Func<T> onNull, [CanBeNull]MILSearchCancellationHandle cancellationHandle = null, int timeoutOverride = -1)
			where T : class
		{
			try
			{
				// Captured here because the timeout lookup may call back on another thread, and
				// the culture must be restored there before the request continues.
				CultureInfo parentTheadCulture = Cultures.CurrentInfo;

				var request = HttpUtils.CreateWebRequest(requestString);

				if (cancellationHandle != null)
				{
					// Gives the handle the live request, so code holding the handle can reach it.
					cancellationHandle.Handle = request;
				}

				// A value of -1 means no override, so the cached or freshly fetched service
				// timeout is used.
				if (timeoutOverride == -1)
				{
					GetXactContentsSearchTimeoutAsync((int timeout) =>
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
			catch (Exception ex)
			{
				// Only covers failures before the request is sent. Failures after the send are
				// handled inside the response callback.
				Log.WriteLog(errorMsg, ex.Message);
				callback(onNull != null ? onNull() : null);
			}
		}

		/// <summary>
		/// Sends the request without blocking and runs a timer that aborts it after timeout
		/// milliseconds. The response callback runs on a thread-pool thread, parses the reply with
		/// the processor, and invokes the callback at most once.
		/// </summary>
		private void DoXCRequestAfterGetTimeout<T>(Func<WebResponse, T> processor, Action<T> callback, string errorMsg, Func<T> onNull, MILSearchCancellationHandle cancellationHandle, HttpWebRequest request, int timeout)
			where T : class
		{
			var parentThreadCulture = Cultures.CurrentInfo;

			// The timer waits on this event. Setting it in the response path signals the wait
			// instead of letting it time out, so RequestTimeout sees timedOut false and does not
			// abort.
			var resetEvent = new ManualResetEvent(false);
			//Create a wait handler to cancel the request asynchronously after the search timeout expires
			var registeredWait = ThreadPool.RegisterWaitForSingleObject(resetEvent, RequestTimeout, request, timeout, true);

			//begin(end) get response is used so that the calling thread is not halted
			request.BeginGetResponse(result =>
			{
				// Restores the caller's culture on the thread-pool thread so that parsing and the
				// callback use the same culture as the caller.
				Cultures.CurrentInfo = parentThreadCulture;

				//No need to waste time waiting for the timeout after the callback has been completed
				registeredWait.Unregister(resetEvent);

				T item = null;

				//the success flag will be checked before invoking the callback. This is to prevent extra cancel messages from being sent out as the webhost reaches timeout.
				bool success = true;

				try
				{
					if (cancellationHandle != null)
					{
						//Dont allow the timeout handler to abort the request if its already processing the response.
						success = !cancellationHandle.IsCancelled;
						// Marks the handle as taken once the response arrives. If the handle was
						// already marked cancelled, the response is neither read nor passed on,
						// and the callback is skipped.
						cancellationHandle.IsCancelled = true;
					}

					// EndGetResponse throws if the request was aborted by the timer; the catch
					// below logs that case and item stays null.
					if (success) 
					{
						using (WebResponse response = request.EndGetResponse(result))
						{
							item = processor(response);
						}
					}
				}
				catch (Exception ex)
				{
					Log.WriteLog(errorMsg, ex.Message);
				}
				finally
				{
					// Applies the onNull fallback even after an exception, so allowNull=false
					// callers still get an empty object.
					if (item == null && onNull != null)
					{
						item = onNull();
					}

					if (resetEvent != null)
					{
						// Signalling before disposing releases the timer wait. The event is nulled
						// so it is not used again after disposal.
						resetEvent.Set();
						resetEvent.Dispose();
						resetEvent = null;
					}

					//Only execute the callback if this fires before the timeout
					if (success)
					{
						callback(item);
					}
				}
			}, null);
		}

		/// <summary>
		/// Registered as a one-shot wait callback. State is the request passed at registration, and
		/// timedOut is true only when the wait elapsed before the reset event was set.
		/// </summary>
		private static void RequestTimeout([NotNull]object state, bool timedOut)
		{
			if (timedOut)
			{
				//Cancel the request
				var httpWebRequest = state as HttpWebRequest;

				if (httpWebRequest != null)
				{
					httpWebRequest.Abort();
				}
			}
		}

		/// <summary>
		/// The service-provided timeout is re-fetched at most once per four hours.
		/// </summary>
		private readonly TimeSpan _refreshSearchTimeout = new TimeSpan(0, 4, 0, 0);
		private int _lastSearchTimeout = 0;
		/// <summary>
		/// Starts at DateTime.MinValue, so the first call always fetches the timeout.
		/// </summary>
		private DateTime _lastSearchTimeoutQuery;
		private readonly object _sync = new object();

		/// <summary>
		/// Hands the callback a timeout. It uses the cached value while it is under four hours old
		/// and otherwise fetches a new one through MILUtils. Example: a fetch at 09:00 serves calls
		/// until 13:00, and a call at 13:01 fetches again. The lock guards only the timestamp and
		/// value, so two callers that find it expired at the same time can both fetch.
		/// </summary>
		public void GetXactContentsSearchTimeoutAsync(Action<int> callback)
		{
			bool timedOut;
			lock (_sync)
			{
				timedOut = DateTime.Now - _lastSearchTimeoutQuery > _refreshSearchTimeout;
			}

			if (timedOut)
			{
				MILUtils.GetXactContentsSearchTimeoutAsync(
					searchTimeout =>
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

		private void GetXactContentsQueryHostAsync(Action<string> onComplete)
		{
			MILUtils.GetXactContentsQueryHostAsync(_coreState,
				url =>
				{
					SysAction.RunAction(onComplete, url);
				});
		}

		/// <summary>
		/// Joins the base URL, the operation, the options as given (values are not encoded here;
		/// callers encode them) and a version. Example: url "base/", operation "search", options
		/// q=abc and count=5 give "base/xcrequest/?operation=search&amp;q=abc&amp;count=5&amp;v=1".
		/// A null option value yields an empty value, as in "p=".
		/// </summary>
		private string BuildXCRequestUri(string url, string operation, List<KeyValuePair<string, string>> options, string version = "1")
		{
			var sb = new StringBuilder();
			if (url.EndsWith("/") || url.EndsWith("\\"))
			{
				// Removes a single trailing slash or backslash so that "/xcrequest/" is not
				// doubled.
				url = url.Substring(0, url.Length - 1);
			}

			sb.Append(url + "/xcrequest/");
			sb.AppendFormat("?{0}={1}", "operation", operation);
			sb.AppendFormat("&{0}", string.Join("&", options.Select(item => string.Format("{0}={1}", item.Key, item.Value))));
			sb.AppendFormat("&{0}={1}", "v", version);

			return sb.ToString();
		}

		#endregion

		#region IMILSearch members

		/// <summary>
		/// Runs the blocking ID lookup with no profile and returns the first result whose VendorID
		/// equals storeID, or null when none matches.
		/// </summary>
		[CanBeNull]
		public ISearchResultItem GetItemByStoreID(decimal itemID, decimal storeID, [NotNull]string departments,
			bool activeOnly = true)
		{
			var result = GetItemsByID(itemID, departments, null, activeOnly);
			foreach (ISearchResultItem item in result)
			{
				if (item.VendorID == storeID)
				{
					return item;
				}
			}

			return null;
		}

		[NotNull]
		public List<ISearchResultItem> GetItemsByID(decimal itemID, [NotNull]string departments, string profile,
			bool activeOnly = true)
		{
			// Blocks the calling thread until the asynchronous lookup's callback has run.
			using (var resultWrapper = new BlockClearingCallbackWrapper<List<ISearchResultItem>>())
			{
				GetItemsByIDAsync(itemID, departments, profile, resultWrapper.BlockClearingCallback, activeOnly);

				return resultWrapper.GetItem();
			}
		}

		public void GetItemsByIDAsync(decimal itemID, [NotNull]string departments, string profile,
														   [NotNull] Action<List<ISearchResultItem>> callback, bool activeOnly)
		{
			// Captured so the host callback can restore it before the request is built.
			var parentThreadCulture = Cultures.CurrentInfo;

			GetXactContentsQueryHostAsync(url =>
				{
					Cultures.CurrentInfo = parentThreadCulture;

					GetItemsByIDAsync(itemID, callback, profile, url, activeOnly);
				});
		}

		private void GetItemsByIDAsync(decimal itemID, [NotNull]Action<List<ISearchResultItem>> callback, string profile, [NotNull]string url, bool onlyActive)
		{
			// The departments filter sent is always "*", whatever departments value the caller
			// passed.
			var deps = GetShortestDepartmentString();

			var options = new List<KeyValuePair<string, string>>
				{
				    new KeyValuePair<string, string>("q", itemID.ToString(CultureInfo.InvariantCulture)),
					new KeyValuePair<string, string>("country", CountryCode),
					new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(deps)),
					new KeyValuePair<string, string>("p", profile),
					new KeyValuePair<string, string>("onlyactive", onlyActive.ToString())
				};

			string request = BuildXCRequestUri(url, "itemsbyid", options);
			DoXCRequest(request, ProcessSearchResultItemListResponse, callback, "Error retrieving replacement items Xm8Online: {0}", false);
		}

		/// <summary>
		/// This blocking overload defaults to MILStatusEnum.ActiveOnly, whereas the asynchronous
		/// overload defaults to MILStatusEnum.All.
		/// </summary>
		[NotNull]
		public List<ISearchResultItem> DoMILSearch([NotNull]SearchOptions searchOptions,
												   int countSearchResults = 100,
												   MILStatusEnum status = MILStatusEnum.ActiveOnly)
		{
			using (var resultWrapper = new BlockClearingCallbackWrapper<List<ISearchResultItem>>())
			{
				DoMILSearchAsync(searchOptions, resultWrapper.BlockClearingCallback, countSearchResults, status);

				return resultWrapper.GetItem();
			}
		}

		public void DoMILSearchAsync([NotNull]SearchOptions searchOptions,
												  [NotNull]Action<List<ISearchResultItem>> callback,
												  int countSearchResults = 100,
												  MILStatusEnum status = MILStatusEnum.All)
		{
			var parentThreadCulture = Cultures.CurrentInfo;

			GetXactContentsQueryHostAsync(url =>
				{
					Cultures.CurrentInfo = parentThreadCulture;

					// Passes -1 so the cached service timeout applies and no cancellation handle
					// is used.
					DoMILSearchAsync(searchOptions, callback, countSearchResults, status, url, -1);
				});
		}

		private void DoMILSearchAsync([NotNull]SearchOptions searchOptions,
									  [NotNull]Action<List<ISearchResultItem>> callback,
									  int countSearchResults,
									  MILStatusEnum status, [NotNull]string url, int timeoutOverride, [CanBeNull]MILSearchCancellationHandle cancellationHandle = null)
		{
			var deps = GetShortestDepartmentString();

			var options = SearchOptionsToParameters(searchOptions);
			options.Add(new KeyValuePair<string, string>("count", countSearchResults.ToString(CultureInfo.InvariantCulture)));
			options.Add(new KeyValuePair<string, string>("status", status.ToString()));
			options.Add(new KeyValuePair<string, string>("country", CountryCode));
			options.Add(new KeyValuePair<string, string>("departments", HttpUtility.UrlEncode(deps)));

			string request = BuildXCRequestUri(url, "search", options);
			DoXCRequest(request, ProcessSearchResultItemListResponse, callback, "Error retrieving DoMILSearch Xm8Online: {0}", false, cancellationHandle, timeoutOverride);
		}

		/// <summary>
		/// Encodes the text fields itself, and a null category is sent as an empty value. Booleans
		/// are sent as "True" or "False".
		/// </summary>
		private List<KeyValuePair<string, string>> SearchOptionsToParameters(SearchOptions searchOptions)
		{
			var category = searchOptions.SearchCategory ?? String.Empty;
			var options = new List<KeyValuePair<string, string>>
				{
					new KeyValuePair<string, string>("q", HttpUtility.UrlEncode(searchOptions.SearchString)),
					new KeyValuePair<string, string>("cat", HttpUtility.UrlEncode(category)),
					new KeyValuePair<string, string>("p", HttpUtility.UrlEncode(searchOptions.ProfileCode)),
					new KeyValuePair<string, string>("onlyactive", searchOptions.ShowOnlyActive.ToString()),
					new KeyValuePair<string, string>("preferredCulture", HttpUtility.UrlEncode(searchOptions.PreferredCulture.Name)),
					new KeyValuePair<string, string>("altCultures", HttpUtility.UrlEncode(string.Join(",", searchOptions.AlternateCultures)))
				};

			string brand = searchOptions.Brand;
			string vendor = searchOptions.Vendor;

			// At most one of these filters is sent, in the order brand, vendor, price range.
			// Example: with both brand and vendor set, only brand goes out.
			if (brand != null)
			{
				options.Add(new KeyValuePair<string, string>("brand", HttpUtility.UrlEncode(brand)));
			}
			else if (vendor != null)
			{
				options.Add(new KeyValuePair<string, string>("vendor", HttpUtility.UrlEncode(vendor)));
			}
			else if (searchOptions.HasPriceRangeFilter)
			{
				options.Add(new KeyValuePair<string, string>("beginprice", searchOptions.BeginPriceRange.ToString(CultureInfo.InvariantCulture)));
				options.Add(new KeyValuePair<string, string>("endprice", searchOptions.EndPriceRange.ToString(CultureInfo.InvariantCulture)));
			}

			return options;
		}

		public void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, [NotNull]SearchOptions options, [NotNull]Action<MILSearchResult> callback)
		{
			var parentThreadCulture = Cultures.CurrentInfo;

			GetXactContentsQueryHostAsync(url =>
				{
					Cultures.CurrentInfo = parentThreadCulture;

					DoSearchForHigherScoreRetiredItemAsync(retiredItemId, options, callback, url);
				});
		}

		/// <summary>
		/// Sends the feature-style parameters plus the retired item ID and country. This request
		/// carries no departments filter, unlike the list searches.
		/// </summary>
		private void DoSearchForHigherScoreRetiredItemAsync(decimal retiredItemId, [NotNull]SearchOptions searchOptions, [NotNull]Action<MILSearchResult> callback, [NotNull]string url)
		{
			var options = FeatureSearchOptionsToParameters(searchOptions);
			options.Add(new KeyValuePair<string, string>("itemid", retiredItemId.ToString(CultureInfo.InvariantCulture)));
			options.Add(new KeyValuePair<string, string>("country", CountryCode));

			string request = BuildXCRequestUri(url, "searchhigherscore", options);
			DoXCRequest(request, ProccessMILSearchResultResponse, callback, "Error retrieving AddDeprItems Xm8Online: {0}", false);
		}

		/// <summary>
		/// Builds the parameter set for feature-based searches. It adds hierarchy level, selector,
		/// feature filter and brand-matching flags to the query, category, profile and culture
		/// fields. An unset MatchByBrand is sent as an empty value.
		/// </summary>
		private List<KeyValuePair<string, string>> FeatureSearchOptionsToParameters(SearchOptions searchOptions)
		{
			var options = new List<KeyValuePair<string, string>>
				{
					new KeyValuePair<string, string>("q", HttpUtility.UrlEncode(searchOptions.SearchString)),
					new KeyValuePair<string, string>("type", searchOptions.CurrentHierarchyLevel.ToString(CultureInfo.InvariantCulture)),
					new KeyValuePair<string, string>("cat", HttpUtility.UrlEncode(searchOptions.SearchCategory)),
					new KeyValuePair<string, string>("sel", HttpUtility.UrlEncode(searchOptions.SearchSelector)),
					new KeyValuePair<string, string>("features", HttpUtility.UrlEncode(searchOptions.UrlEncodeFeatureFilter())),
					new KeyValuePair<string, string>("matchbybrand", searchOptions.MatchByBrand.HasValue ? searchOptions.MatchByBrand.ToString() : string.Empty),
					new KeyValuePair<string, string>("matchbybrandfamily", searchOptions.MatchByBrandFamily.ToString()),
					new KeyValuePair<string, string>("onlyactive", searchOptions.ShowOnlyActive.ToString()),
					new KeyValuePair<string, string>("p", HttpUtility.UrlEncode(searchOptions.ProfileCode)),
					new KeyValuePair<string, string>("preferredCulture", HttpUtility.UrlEncode(searchOptions.PreferredCulture.Name)),
					new KeyValuePair<string, string>("altCultures", HttpUtility.UrlEncode(string.Join(",", searchOptions.AlternateCultures)))
				};

			// Each price bound is sent only when non-zero, and independently of the other.
			// Example: begin 0 and end 50 send only endprice=50.
			if (searchOptions.BeginPriceRange != 0m)
			{
				options.Add(new KeyValuePair<string, string>("beginprice", searchOptions.BeginPriceRange.ToString(CultureInfo.InvariantCulture)));
			}

			if (searchOptions.EndPriceRange != 0m)
			{
				options.Add(new KeyValuePair<string, string>("endprice", searchOptions.EndPriceRange.ToString(CultureInfo.InvariantCulture)));
			}

			return options;
		}

		/// <summary>
		/// Turns a callback into a blocking call. The asynchronous code calls
		/// BlockClearingCallback, and GetItem waits on the event until that has happened, then
		/// returns the stored value.
		/// </summary>
		public sealed class BlockClearingCallbackWrapper<T> : IDisposable
		{
			private T _item;
			private ManualResetEvent _complete;

			public BlockClearingCallbackWrapper()
			{
				_complete = new ManualResetEvent(false);
			}

			/// <summary>
			/// Stores the result before setting the event, so GetItem always reads the value
			/// delivered with the signal.
			/// </summary>
			public void BlockClearingCallback([CanBeNull]T result)
			{
				_item = result;
				_complete.Set();
			}

			/// <summary>
			/// Waits with no time limit, and so returns only after BlockClearingCallback has run.
			/// </summary>
			public T GetItem()
			{
				_complete.WaitOne();
				return _item;
			}

			public void Dispose()
			{
				if (_complete != null)
				{
					_complete.Dispose();
					_complete = null;
				}
			}
		}

		private readonly object _getItemHierarchyByCatSelCacheLock = new object();
		private Dictionary<Tuple<string, CountryType>, List<Action<MILHierarchyRec>>> _getItemHierarchyByCatSelCallbacks
			= new Dictionary<Tuple<string, CountryType>, List<Action<MILHierarchyRec>>>();

		/// <summary>
		/// Requests the hierarchy data file for the current country and the resolved culture. A
		/// null preferredCulture is rejected only inside the host callback, after the host lookup
		/// has returned.
		/// </summary>
		public void GetItemHierarchyDataFileAsync(Action<string> callback, CultureInfo preferredCulture)
		{
			GetXactContentsQueryHostAsync(url =>
				{
					var options = new List<KeyValuePair<string, string>>
					{
						new KeyValuePair<string, string>("country", CountryCode),
						new KeyValuePair<string, string>("preferredCulture", GetPreferedCultureName( ThrowOnNullPreferredCulture(preferredCulture) ) )
					};

					string request = BuildXCRequestUri(url, "hierarchyfile", options);
					// Passing a null onNull means a failed or invalid request calls back with null
					// rather than an empty string.
					DoXCRequest(request, ProccessHierarchyDataFile, callback, "Error retrieving Hierarchy file Xm8Online: {0}", (Func<string>)null);
				});
		}

		/// <summary>
		/// Returns the culture unchanged, so the check can sit inline inside the call to
		/// GetPreferedCultureName.
		/// </summary>
		private static CultureInfo ThrowOnNullPreferredCulture( CultureInfo preferredCulture )
		{
			if( preferredCulture == null )
			{
				throw new ArgumentNullException( "OnlineMILSearch must be provided a CultureInfo parameter" );
			}

			return preferredCulture;
		}

		#endregion

		#region Response processors

		/// <summary>
		/// Always "*"; every caller URL-encodes it before sending.
		/// </summary>
		[NotNull]
		private string GetShortestDepartmentString()
		{
			return "*";
		}

		/// <summary>
		/// Reads the whole stream into memory and returns the bytes through the out parameter. A
		/// body whose first seven bytes decode to "Invalid" is treated as a service error and
		/// logged in full.
		/// </summary>
		private static bool IsValidResponse(Stream responseStream, out byte[] bytes)
		{
			var ms = new MemoryStream();
			responseStream.CopyTo(ms);
			bytes = ms.ToArray();
			var formattedString = Encoding.UTF8.GetString(bytes, 0, 7);

			if (formattedString.Length > 0 && formattedString.StartsWith("Invalid"))
			{
				Log.WriteLog(Encoding.UTF8.GetString(bytes, 0, bytes.Length));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns an empty list when there is no stream, the service reports an error, or loading
		/// fails. Every loaded item is tagged as an online result.
		/// </summary>
		[NotNull]
		private static List<ISearchResultItem> ProcessSearchResultItemListResponse([NotNull]WebResponse response)
		{
			var result = new List<ISearchResultItem>();
			using (var responseStream = response.GetResponseStream())
			{
				byte[] bytes;
				if (responseStream != null && IsValidResponse(responseStream, out bytes))
				{
					var tmp = new SearchResultItems();
					if (tmp.Load(bytes, false))
					{
						foreach (ISearchResultItem item in tmp.Items)
						{
							item.Source = SourceEnum.Online;
							result.Add(item);
						}
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Both the error path and the success path return a MILSearchResult. On error it is the
		/// fresh, unloaded one, and on success its items are tagged as online results.
		/// </summary>
		[NotNull]
		private static MILSearchResult ProccessMILSearchResultResponse([NotNull]WebResponse response)
		{
			var result = new MILSearchResult();
			using (Stream responseStream = response.GetResponseStream())
			{
				if (responseStream != null)
				{
					byte[] bytes;
					if (IsValidResponse(responseStream, out bytes))
					{
						if (result.Load(bytes, false))
						{
							foreach (ISearchResultItem item in result.SearchResults.Items)
							{
								item.Source = SourceEnum.Online;
							}
						}
					}
					else
					{
						return result;
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Reads the body as text. It returns null when there is no stream or the text starts with
		/// "Invalid", after logging it.
		/// </summary>
		[CanBeNull]
		private string ProccessHierarchyDataFile([NotNull]WebResponse response)
		{
			using (Stream stream = response.GetResponseStream())
			{
				if (stream != null)
				{
					using (var streamReader = new StreamReader(stream))
					{
						string formattedString = streamReader.ReadToEnd();

						if (formattedString.Length > 0 && StartsWith(formattedString, "Invalid"))
						{
							Log.WriteLog(formattedString);
							return null;
						}

						return formattedString;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Compares the prefix with ordinal string equality. The length guard stops Substring from
		/// throwing on bodies shorter than the prefix.
		/// </summary>
		private static bool StartsWith(string hostStr, string startsWithStr)
		{
			if (hostStr.Length < startsWithStr.Length)
			{
				return false;
			}

			int substringLength = startsWithStr.Length;
			return hostStr.Substring(0, substringLength) == startsWithStr;
		}

		#endregion
	}
}
