using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi
{
	/// <summary>
	/// Raised when a page of smart list rows is ready; as a CancelEventArgs a handler can set
	/// Cancel to stop the consumer.
	/// </summary>
	public class GetPagedDataCompletedEventArgs : CancelEventArgs
	{
		/// <param name="rowsToReturn">Arbitrary length collection of smart list rows</param>
		/// <param name="queryParams">Query Args. This object can be modified consumer of GetPagedData</param>
		public GetPagedDataCompletedEventArgs(
			ObservableCollection<IPagedSmartListRow> rowsToReturn, PagedQueryParams queryParams)
			: base()
		{
			ReturnRows = rowsToReturn;
			// Kept by reference, so a consumer that changes the query params changes the caller's
			// object too.
			QueryParams = queryParams;
		}

		public ObservableCollection<IPagedSmartListRow> ReturnRows { get; private set; }
		public PagedQueryParams QueryParams { get; private set; }
	}

	/// <summary>
	/// 
	/// Global Context - Handle global XC windows like set up.
	/// 
	/// </summary>
	public static class GlobalWindowManager
	{
		public static bool CloseAllWindowsOverride { get; set; }
	}

	/// <summary>
	/// GlobalXCMILSearch
	/// 
	/// Manages the XC Search instance
	/// 
	/// </summary>
	public static class GlobalXCMILSearch
	{
		private static readonly Object _initLock = new Object();
		private static MILSearchManager _milSearch;

		public static MILSearchManager MILSearch
		{
			get
			{
				if (_milSearch != null)
				{
					return _milSearch;
				}
				// The getter never creates the instance; Initialize must run first or every read
				// throws.
				Log.WriteLog("GlobalXCMILSearch not initialized, call GlobalXCMILSearch.Initialize(...) Throwing InvalidOperationException");
				throw new InvalidOperationException("GlobalXCMILSearch not initialized, call GlobalXCMILSearch.Initialize(...)");
			}
			set
			{
				_milSearch = value;
			}
		}

		public static Boolean IsInitialized
		{
			get
			{
				return _milSearch != null;
			}
		}

		public static void Initialize([NotNull] ICoreState coreState)
		{
			lock (_initLock)
			{
				// Only the first Initialize under the lock builds the manager; later calls keep
				// the existing instance.
				if (_milSearch == null)
				{
					_milSearch = new MILSearchManager(coreState);
				}
			}
		}

		/// <summary>
		/// default version, we're using directory paths from the global XCMil paths.
		/// </summary>
		/// <param name="xcMilPaths"></param>
		public static void Initialize([NotNull] XCMilPaths xcMilPaths)
		{
			lock (_initLock)
			{
				if (_milSearch == null)
				{
					_milSearch = new MILSearchManager(xcMilPaths);
				}
				// Unlike the ICoreState overload, this always replaces the paths, even on an
				// instance that already exists.
				_milSearch.XCMILPaths = xcMilPaths;
			}
		}
	}

	/// <summary>
	/// GSuggestResult
	/// 
	/// NB: Issues with native XmlTextReader etc. are due to the Google XML not necessarily having a root tag
	/// This is by-design, and why many parsers choke on it
	/// </summary>
	internal class GSuggestResult : IComparable
	{
		private readonly string _result;
		private readonly int _numQueries;

		/// <summary>
		/// GSuggestResult
		/// </summary>
		/// <param name="result">Actual result</param>
		/// <param name="numQueries">Number of queries against this result</param>
		public GSuggestResult(string result, int numQueries)
		{
			// Stored already HTML-decoded, so Result and ToString return plain text.
			_result = System.Web.HttpUtility.HtmlDecode(result);
			_numQueries = numQueries;
		}

		/// <summary>
		/// Result
		/// </summary>
		public string Result
		{
			get { return _result; }
		}

		/// <summary>
		/// NumQueries
		/// </summary>
		public int NumQueries
		{
			get { return _numQueries; }
		}

		public override string ToString()
		{
			return _result;
		}

		public int CompareTo(object obj)
		{
			var asGSR = obj as GSuggestResult;
			if (asGSR != null)
			{
				// The argument and this object are swapped, so CompareTo gives descending order by
				// query count and List.Sort puts the most searched phrase first.
				return asGSR.NumQueries.CompareTo(_numQueries);
			}
			
			throw new Exception("The passed in object is not of type GSuggestResult");
		}
	}

	/// <summary>
	/// GSearchSuggest
	/// 
	/// Interface to Google Suggestions API
	/// http://suggestqueries.google.com/complete/search?hl=en&ds=yt&client=youtube&hjson=t&jsonp=gossip_gen.al_ac&q=[TERM]
	/// This can also return RSS or other XML results!!
	/// </summary>
	public static class GSearchSuggest
	{
		//hidden feature - doesn't show up in normal suggestions (which are XML
		//but rather in a proprietary (but simple) format
		private const string GOOGLE_URL = @"http://clients1.google.com/complete/search?q={0}&hl={1}&hjson=t&calc=t&spell=t&client=toolbar&types=t";

		/// <summary>
		/// GetSuggestedSearches API.
		/// </summary>
		/// <param name="input">The search string</param>
		/// <param name="language">A country code of two characters: ""en" or "fr-CA"</param>
		/// <returns>A pipe-delimited (yay finally something obvious delimiter) list of results (empty if none).</returns>
		public static string GetSuggestedSearches(string input, string language)
		{
			//ok, we're going to check for language here, and REALLY simplify
			//the number of cases
			if (string.IsNullOrEmpty(input))
				return string.Empty;

			if (string.IsNullOrEmpty(language))
				language = "en"; //most common

			// These four codes skip the culture scan; any other code is kept only if it exactly
			// matches a known culture name, else it falls back to "en".
			if (!language.Equals("en")
				&& !language.Equals("en-US")
				&& !language.Equals("es-MX")
				&& !language.Equals("fr-CA"))
			{
				// Exact case-sensitive match: "EN-us" is not found here and becomes "en".
				var allCultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
				var foundMatch = false;
				foreach (var ci in allCultures)
				{
					if (language.Equals(ci.Name))
					{
						foundMatch = true;
						break;
					}
				}

				if (! foundMatch)
					language = "en"; //default to English
			}

			var results = QueryGoogle(input, language);
			return ProcessResults(results);
		}

		private static string QueryGoogle(string input, string language)
		{
			var url = string.Empty;

			try
			{
				// Only the search term is URL-encoded; the language goes into the URL as given,
				// which is why it is checked against known cultures first.
				input = System.Web.HttpUtility.UrlEncode(input);
				url = string.Format(GOOGLE_URL, input, language);
				var request = (HttpWebRequest)WebRequest.Create(url);
				request.Method = "GET";
				using (var response = (HttpWebResponse)request.GetResponse())
				{
					using (var stream = response.GetResponseStream())
					{
						var reader = new StreamReader(stream);
						// Any failure gives an empty string, and ProcessResults then returns an
						// empty list.
						return reader.ReadToEnd();
					}
				}
			}
			catch (Exception)
			{
				// Don't flip out if something goes wrong
				return string.Empty;
			}
		}

		internal static string ProcessResults(string results)
		{
			// A regex is used instead of an XML reader because the response may have no root
			// element.
			var expression =
				 @"
					data=""                # Beginning of the data attribute
					(?<data>.+?)           # The data (this is the suggested search phrase)
					""/>                   # Close of the data attribute
					.*?					   # Just in case something ends up in between the two elements
					<num_queries[ ]int=""  # Beginning of the num_queries attribute
					(?<num>.+?)            # The number of queries (this is the number of times that phrase has been searched for)
					""/>                   # Close of the num_queries attribute
					";
			var r = new Regex(expression,
									 RegexOptions.IgnoreCase
									 | RegexOptions.Compiled
									 | RegexOptions.IgnorePatternWhitespace);

			var dataMatches = r.Matches(results);
			var gsrs = new List<GSuggestResult>();

			for (var i = 0; i < dataMatches.Count; i++)
			{
				var grp = dataMatches[i].Groups;

				// Three groups are the whole match plus "data" and "num"; a match without both is
				// skipped.
				if (dataMatches[i].Success
					&& grp.Count == 3)
				{
					var numQueríes = 0;
					if (!int.TryParse(grp[r.GroupNumberFromName("num")].Value, out numQueríes))
						numQueríes = 0; //oh well, handle it

					gsrs.Add(new GSuggestResult(grp[r.GroupNumberFromName("data")].Value, numQueríes));
				}
			}

			gsrs.Sort(); //sorts dexcending

			var options = new StringBuilder();

			foreach (var gsr in gsrs)
			{
				// IndexOf finds the first equal item, which here is the same object, so only the
				// true last item gets no trailing pipe. For three results the output is "a|b|c".
				if (gsrs.IndexOf(gsr) == gsrs.Count - 1) //are we on the last item
				{
					options.Append(gsr);
				}
				else
				{
					options.Append(gsr).Append("|"); //pipe delimited
				}
			}

			return options.ToString();
		}
	}
}
