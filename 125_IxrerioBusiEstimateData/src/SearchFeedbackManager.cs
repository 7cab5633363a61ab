/*
 * Tracks which search types were requested, stores each type's results as they arrive and raises
 * Finished once every requested type has reported. The public properties double as the JSON
 * payload: TransmitData serializes this instance with JSONBuilder and posts it through
 * FeedbackClient. Addition and Replacement post item feedback objects the same way. Identity
 * fields read as null when anonymous, which JSONBuilder writes as empty strings.
 */
using Core.Data;
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Ixrerio.Busi.EstimateData
{
	/// <summary>
	/// sends search data too the server for info on what people are actually searching for.
	/// </summary>
	///
	public class SearchFeedbackManager
	{
		/// <summary>
		/// These two values key the general quote and vendor searches in the lists and dictionary
		/// below.
		/// </summary>
		private const SearchType GeneralQuote = (SearchType)(-1);
		private const SearchType Vendor = (SearchType)(-7);

		public event Action Finished;
		[NotNull] private readonly EstData _ed;

		[NotNull] private readonly List<SearchType> _searchingFor;
		[NotNull] private readonly List<SearchType> _searchFinished;
		[NotNull] private readonly Dictionary<SearchType, SearchResultsSetSubGroup> _searchResults;

		private readonly int _searchSize;
		private bool _anonymous;
		private string _comments;
		private bool _searchComplete;

		// SearchFeedback Constructor
		public SearchFeedbackManager([NotNull] EstData ed)
		{
			_ed = ed;
			_searchingFor = new List<SearchType>();
			_searchFinished = new List<SearchType>();
			_searchResults = new Dictionary<SearchType, SearchResultsSetSubGroup>();
			// Results exposed for transmission are cut to the first five.
			_searchSize = 5;
		}

		public void Reinitialize()
		{
			_searchFinished.Clear();
			_searchResults.Clear();
			_searchingFor.Clear();
		}
		
		#region Fields
		// Estimate methods
		public String MFN
		{ get { return _anonymous ? null : (_ed.XNetInfo.TransactionID ?? "" ); } }

		public String UserID
		{
			get 
			{ 
				if( _anonymous ) return null;

				SessionDoc sessionDoc;
				_ed.SessionStats.GetLast( out sessionDoc );
				// If GetLast leaves no session, the user ID reads as "0".
				return sessionDoc== null ? "0" : sessionDoc.UserID;
			}
		}

		public String RepName
		{ get { return _anonymous ? null : ( _ed.Contacts.ClaimRep.Name ?? "" ); } }

		public String XactNexAddress
		{ get { return _anonymous ? null : (_ed.Info.XactnetAddr ?? "" ); } }

		public CountryType Country
		{ get { return _ed.Xm8State.XCSearchOptions == null ? CountryType.UNKNOWN : _ed.Xm8State.XCSearchOptions.XCMILSearchCountry; } }

		public bool IsAnonymous
		{ get { return _anonymous; } set { _anonymous = value; } }

		public DateTime Date
		{ get { return DateTime.UtcNow; } }

		public String PriceListName
		{ get { return _ed.Prm.PriceList; } }
		    
		
		// Search Feedback Methods
		public string SearchTerm { get; set; }

		public String Comments
		{ get { return _comments ?? ""; } set { _comments = value; } }

		public Boolean IsNoMatchingVendorItem{ get; set; }
		public Boolean IsNoMatchingGeneralQuoteItem { get; set; }
		public Boolean IsPriceMismatch{ get; set; }
		public Boolean IsMissingFeature { get; set; }
		
		// End of Search Feedback Methods
		#endregion


		#region RESULTS

		public IEnumerable<GQResult> GQSearchResults
		{ get { return GQResult.GenerateList( SearchResult( GeneralQuote ) ); } }

		public IEnumerable<VendorResult> VendorSearchResults
		{ get { return VendorResult.GenerateList( SearchResult( Vendor ) ); } }

		/// <summary>
		/// MILResultsSet is preferred over PLResults. Because GQResult reads palette results and
		/// VendorResult reads item results, a type whose results arrive in the other form reports
		/// an empty list, as does a type with nothing stored.
		/// </summary>
		private object SearchResult( SearchType code )
		{
			SearchResultsSetSubGroup res;
			if( _searchResults.TryGetValue( code, out res) && res!=null )
			{
				SearchResultItems results1 = res.MILResultsSet;
				List<PaletteSearchResult> results2 = res.PLResults;
				if( results1!=null )
					return new List<SearchResultItem>( results1.Take( _searchSize ) );
				else if( results2!=null )
					return new List<PaletteSearchResult>( results2.Take( _searchSize ) );
			}
			return null;
		}
		#endregion

		#region Searching Methods
		public void SearchingFor( SearchType code )
		{
			_searchComplete = false;
			_searchingFor.Add(code);
		}
		
		/// <summary>
		/// Besides answering whether the type was requested, this discards any results already
		/// stored for it.
		/// </summary>
		public bool SearchedFor( SearchType code )
		{
			if (_searchResults.ContainsKey(code))
				_searchResults.Remove(code);
			return _searchingFor.Contains(code);
		}

		public bool SearchFinished( SearchType code )
		{
			return _searchFinished.Contains( code );
		}

		public bool GeneralQuoteFinished
		{ get { return SearchFinished(GeneralQuote); } }

		public bool VendorFinished
		{ get { return SearchFinished(Vendor); } }

		public bool SearchingForGeneralQuoteItems
		{
			get { return _searchingFor.Contains( GeneralQuote ); }
			// Setting false does nothing; only Reinitialize clears a request.
			set { if( value ) SearchingFor( GeneralQuote ); }
		}

		public bool SearchingForVendorItems
		{
			get { return _searchingFor.Contains( Vendor ); }
			set { if( value ) SearchingFor( Vendor ); }
		}

		public bool SearchFinished()
		{
			return _searchComplete;
		}

		#endregion

		#region For Transmition

		public void SetResults([NotNull] SearchResultsSetSubGroup result)
		{
			// Results for types that were never requested are ignored.
			if( _searchingFor.Contains(result.SearchType) )
			{
				lock( _searchResults )
				{
					if( _searchResults.ContainsKey(result.SearchType) )
						_searchResults[result.SearchType] = result;
					else
						_searchResults.Add(result.SearchType, result);
				}

				_searchFinished.Add( result.SearchType );
				
				if( _searchFinished.Count == _searchingFor.Count )
				{
					// Finished is raised before _searchComplete is set, so a handler calling
					// SearchFinished() still sees false.
					SysAction.RunAction( Finished );
					_searchComplete = true;
				}
			}
		}

		/// <summary>
		/// Transmits the search data to the server.
		/// </summary>
		///
		public void TransmitData()
		{
			// The JSON is built on the calling thread as the work item's state, so it captures the
			// properties at call time; the pool thread only fetches the host and posts to its
			// /webrequest/?v=8 path.
			ThreadPool.QueueUserWorkItem( (item) =>
			{
				string json = item as string;

				Core.Data.MILUtils.GetXactContentsQueryHostAsync((url)=>((Action)(()=>FeedbackClient.SendData( json, url + "/webrequest/?v=8", "search_feedback" )))());
			}, JSONBuilder.GenerateJSONString(this) );
		}

		public void Replacement( TransferItemDoc newItem, TransferItemDoc oldItem, string searchTerm )
		{
			// Unlike TransmitData, the feedback object is serialized on the pool thread, and the
			// post goes to the v=9 path.
			ThreadPool.QueueUserWorkItem( (item) =>
				{
					string json = JSONBuilder.GenerateJSONString( item ) as string;

					Core.Data.MILUtils.GetXactContentsQueryHostAsync((url)=>((Action)(()=>FeedbackClient.SendData( json, url + "/webrequest/?v=9", "search_feedback" )))());
				}, new ReplaceItemFeedback(newItem, oldItem, searchTerm) );
		}

		public void Addition(TransferItemDoc addedItem, string searchTerm)
		{
			// Sends the same fields as Replacement except OldItemDesc.
			ThreadPool.QueueUserWorkItem( (item) =>
				{
					string json = JSONBuilder.GenerateJSONString( item ) as string;

					Core.Data.MILUtils.GetXactContentsQueryHostAsync((url)=>((Action)(()=>FeedbackClient.SendData( json, url + "/webrequest/?v=9", "search_feedback" )))());
				}, new AddItemFeedback(addedItem, searchTerm) );
		}

		#endregion

	}
}
