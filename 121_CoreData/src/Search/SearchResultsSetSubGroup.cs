/*
 * Holds one source's share of a search: its type and name, the result containers each kind of
 * source fills, its counts, a "matching items" text and a completion flag. A source calls one of
 * the ResultsCompleted overloads, MILResultsCompleted or CombinedResultsCompleted. Each stores the
 * results under a lock, marks the group complete and calls OnSearchCompleted, which raises
 * SearchCompleted for the owning SearchResultsSet. Web results arrive page by page as
 * WebItemResultSet entries, and the next page number or start index is derived from the last entry
 * stored. Serialize and Deserialize write and read the result state in one fixed order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Data.Res;
using Core.Sys;

namespace Core.Data.Search
{
	[Serializable]
	public class SearchResultsSetSubGroup : ICustomBinarySerializable
	{
		public event SearchGroupCompletedHandler SearchCompleted;
		/// <summary>
		/// These locks are static, so each one is shared by every instance; each completion
		/// overload takes its own lock, so calls to different overloads do not exclude each other.
		/// </summary>
		private static readonly object _lockResultsCompleted = new object();
		private static readonly object _lockResultsCompleted1 = new object();
		private static readonly object _lockResultsCompleted2 = new object();
		private static readonly object _lockResultsCompleted3 = new object();
		private static readonly object _lockResultsCompleted4 = new object();
		private static readonly object _lockResultsCompleted5 = new object();
		private static readonly object _lockResultsCompleted6 = new object();

		/// <summary>
		/// SearchResultsSet.GetGroup(string) matches on this name.
		/// </summary>
		public string Name => SetName;

		/// <summary>
		/// Returns the last web page number of the most recently stored page, or 0 when no page is
		/// stored.
		/// </summary>
		public int LastResultsPage
		{
			get
			{
				if (_webItemResultsDocList != null && _webItemResultsDocList.Count > 0)
				{
					return _webItemResultsDocList[_webItemResultsDocList.Count - 1].LastWebPageNumber;
				}
				return 0;
			}
		}
		/// <summary>
		/// Counts stored pages, which are WebItemResultSet entries, not individual items.
		/// </summary>
		public int WebItemResultCount
		{
			get
			{
				if (_webItemResultsDocList != null)
				{
					return _webItemResultsDocList.Count;
				}
				return 0;
			}
		}
		[NotNull]
		public string SetName { get; private set; }

		public SearchType SearchType { get; private set; }
		public SearchResultItems MILResultsSet { get; private set; }
		public List<SearchResultItem> XactContentsCombinedResults { get; private set; }
		public RefinedSearchOptions RefineResultsByResults { get; private set; }
		public bool IsComplete { get; private set; }
		public bool IsPLSearch { get; private set; }
		/// <summary>
		/// Has a public setter because SearchResultsSet writes TamItem contents results here for a
		/// skipped PriceListItems group.
		/// </summary>
		public List<PaletteSearchResult> PLResults { get; set; }
		public List<decimal> MILDepartments { get; set; }
		public List<UrlLink> UrlLinks { get; private set; }
		public int ResultCount { get; private set; }
		public int TotalPossible { get; private set; }
		public string XOfYResultsString { get; private set; }
		public bool NeedToDownloadMIL { get; private set; }
		public SearchOptions SearchOptions { get; set; }
		public string SearchID { get; set; }
		private List<WebItemResultSet> _webItemResultsDocList;

		public enum ErrorCode
		{
			Success,
			APILimitReached,
			ProxyNameResolutionFailure,
			ProtocolError,
			ConnectFailure,
			NameResolutionFailure,
			ServiceUnavailable,
			InternalServerError,
			// Named by 142 (Ixrerio.MP.EWD: the contents and price list searches), which no version of the enum held; added at the end, no number moved.
			NoSearch,
			UserCanceled,
		}

		public ErrorCode Error { get; set; }
		public string AlternateSpellText { get; private set; }

		public bool CanSearchBrand { get; set; }
		/// <summary>
		/// When set on a PriceListItems group, the owning set fills the group from TamItem results
		/// instead of waiting for its own search.
		/// </summary>
		public bool Skip { get; set; }

		/// <summary>
		/// Used before Deserialize. SetName stays null, SearchType keeps its default, and Error is
		/// Success because that is the enum's zero value.
		/// </summary>
		public SearchResultsSetSubGroup() { }

		public SearchResultsSetSubGroup(SearchType searchType, string name)
		{
			Error = ErrorCode.Success;
			SearchType = searchType;
			SetName = name;
		}

		public SearchResultsSetSubGroup(SearchType searchType, string name, SearchOptions searchOptions)
			: this(searchType, name)
		{
			SearchOptions = searchOptions;
		}

		/// <summary>
		/// Copies references, so lists and result containers are shared with the source.
		/// SearchOptions, AlternateSpellText, NeedToDownloadMIL, CanSearchBrand and event
		/// subscribers are not copied.
		/// </summary>
		public SearchResultsSetSubGroup([NotNull] SearchResultsSetSubGroup group)
		{
			SearchType = group.SearchType;
			SetName = group.SetName;
			SearchID = group.SearchID;
			MILResultsSet = group.MILResultsSet;
			XactContentsCombinedResults = group.XactContentsCombinedResults;
			RefineResultsByResults = group.RefineResultsByResults;
			MILDepartments = group.MILDepartments;
			_webItemResultsDocList = group._webItemResultsDocList;
			XOfYResultsString = group.XOfYResultsString;
			ResultCount = group.ResultCount;
			TotalPossible = group.TotalPossible;
			UrlLinks = group.UrlLinks;
			PLResults = group.PLResults;
			IsComplete = group.IsComplete;
			IsPLSearch = group.IsPLSearch;
			Error = group.Error;
			Skip = group.Skip;
		}
		/// <summary>
		/// Keeps this group's own type, name, SearchID and Skip; SearchOptions is copied only when
		/// fillSearchOptions is true.
		/// </summary>
		internal void FillFromGroup([NotNull] SearchResultsSetSubGroup group, [NotNull]bool fillSearchOptions)
		{
			MILResultsSet = group.MILResultsSet;
			XactContentsCombinedResults = group.XactContentsCombinedResults;
			RefineResultsByResults = group.RefineResultsByResults;
			MILDepartments = group.MILDepartments;
			_webItemResultsDocList = group._webItemResultsDocList;
			XOfYResultsString = group.XOfYResultsString;
			ResultCount = group.ResultCount;
			TotalPossible = group.TotalPossible;
			UrlLinks = group.UrlLinks;
			PLResults = group.PLResults;
			IsComplete = group.IsComplete;
			IsPLSearch = group.IsPLSearch;
			Error = group.Error;
			if (fillSearchOptions)
			{
				SearchOptions = group.SearchOptions;
			}
		}
		public override string ToString()
		{
			return $"{Name} complete:{IsComplete}";
		}

		/// <summary>
		/// Leaves Error, IsPLSearch, AlternateSpellText, SearchOptions and SearchID unchanged.
		/// </summary>
		public void Reset()
		{
			MILResultsSet = null;
			XactContentsCombinedResults = null;
			RefineResultsByResults = null;
			MILDepartments = null;
			_webItemResultsDocList = null;
			XOfYResultsString = null;
			ResultCount = 0;
			TotalPossible = 0;
			UrlLinks = null;
			PLResults = null;
			NeedToDownloadMIL = false;
			IsComplete = false;
			Skip = false;
		}

		/// <summary>
		/// Throws when no one is subscribed, unless the group is a combined or refine group. A
		/// group of any other type therefore has to be added to a SearchResultsSet, or otherwise
		/// subscribed, before it completes.
		/// </summary>
		internal void OnSearchCompleted([NotNull] SearchResultsSetSubGroup subGroup, string setName, int resultCount, string xOfYResults)
		{
			var handler = SearchCompleted;
			if (handler != null)
			{
				handler(subGroup, setName, resultCount, xOfYResults);
			}
			else if (subGroup.SearchType != SearchType.XactContentsCombined && subGroup.SearchType != SearchType.RefineResultsBy)
			{
				throw new Exception($"SearchCompleted event not handled: {setName}");
			}
		}
		/// <summary>
		/// A null list throws at urls.Count; the matching-items text passed on is empty.
		/// </summary>
		public void ResultsCompleted(List<UrlLink> urls)
		{
			lock (_lockResultsCompleted)
			{
				IsComplete = true;
				UrlLinks = urls;
				ResultCount = urls.Count;
			}
			OnSearchCompleted(this, SetName, ResultCount, "");
		}
		public void ResultsCompleted(SearchOptions searchOptions, bool isPLSearch, int resultCount)
		{
			lock (_lockResultsCompleted1)
			{
				IsPLSearch = isPLSearch;
				IsComplete = true;
				SearchOptions = searchOptions;
				ResultCount = resultCount;
				XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);
			}
			OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
		}

		/// <summary>
		/// Appends a page and adds its item count, so pages of 20 and 15 items give a ResultCount
		/// of 35.
		/// </summary>
		public void ResultsCompleted([NotNull] WebItemResultSet webItemResults)
		{
			lock (_lockResultsCompleted2)
			{
				if (_webItemResultsDocList == null)
				{
					_webItemResultsDocList = new List<WebItemResultSet>();
				}
				_webItemResultsDocList.Add(webItemResults);
				IsComplete = true;
				ResultCount += webItemResults.Results.Count;
				XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);
				if (!string.IsNullOrEmpty(webItemResults.AlternateSpellText))
				{
					AlternateSpellText = webItemResults.AlternateSpellText;
				}
			}
			OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
		}
		/// <summary>
		/// While the group is incomplete, ResultCount becomes this page's count and TotalPossible
		/// is raised to totalResultCount. If ResultCount exceeds that, or enough results were
		/// found, TotalPossible becomes ResultCount. For example, 20 items with a total of 500 give
		/// 20 and 500, or 20 and 20 when enough is true. Only when enoughResultsFound is true is
		/// the page stored, the group completed and the event raised.
		/// </summary>
		public void ResultsCompleted([NotNull] WebItemResultSet webItemResults, int totalResultCount, bool enoughResultsFound)
		{
			lock (_lockResultsCompleted3)
			{
				if (!IsComplete)
				{
					{
						ResultCount = webItemResults.Results.Count;
						if (totalResultCount > TotalPossible)
						{
							TotalPossible = totalResultCount;
						}
						if (ResultCount > TotalPossible || enoughResultsFound)
						{
							TotalPossible = ResultCount;
						}
					}
				}
			}
			if (enoughResultsFound)
			{
				lock (_lockResultsCompleted3)
				{
					if (_webItemResultsDocList == null)
					{
						_webItemResultsDocList = new List<WebItemResultSet>();
					}

					var resultItems = new List<SearchResultItem>();
					foreach (SearchResultItem item in webItemResults.Results)
					{
						resultItems.Add(item);
					}
					XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);

					_webItemResultsDocList.Add(webItemResults);
					if (!string.IsNullOrEmpty(webItemResults.AlternateSpellText))
					{
						AlternateSpellText = webItemResults.AlternateSpellText;
					}
					IsComplete = true;
				}
				OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
			}
		}

		/// <summary>
		/// A null set still completes the group, with a count of 0.
		/// </summary>
		public void MILResultsCompleted(SearchResultItems resultsSet)
		{
			lock (_lockResultsCompleted4)
			{
				MILResultsSet = resultsSet;
				IsComplete = true;
				ResultCount = 0;
				if (resultsSet != null)
				{
					ResultCount = resultsSet.Count;
				}
				XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);
			}
			OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
		}

		public void CombinedResultsCompleted(List<SearchResultItem> resultsSet)
		{
			lock (_lockResultsCompleted5)
			{
				XactContentsCombinedResults = resultsSet;
				IsComplete = true;
				ResultCount = 0;
				if (resultsSet != null)
				{
					ResultCount = resultsSet.Count;
				}
				XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);
			}
			OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
		}

		/// <summary>
		/// The count is the sum of the brand, price group and vendor counts; for example, 3 + 2 + 4
		/// gives 9.
		/// </summary>
		public void ResultsCompleted(RefinedSearchOptions resultsSet)
		{
			lock (_lockResultsCompleted6)
			{
				RefineResultsByResults = resultsSet;
				IsComplete = true;
				ResultCount = 0;
				if (resultsSet != null)
				{
					ResultCount = resultsSet.BrandCount + resultsSet.PriceGroupCount + resultsSet.VendorCount;
				}
				XOfYResultsString = RS._0_MATCHING_ITEMS(ResultCount);
			}
			OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
		}
		/// <summary>
		/// The flag is set before MILResultsCompleted raises the event, so handlers already see it.
		/// </summary>
		public void ResultsCompleted(SearchResultItems resultsSet, bool needToDownloadMIL)
		{
			NeedToDownloadMIL = needToDownloadMIL;
			MILResultsCompleted(resultsSet);
		}
		/// <summary>
		/// Completes with no results and takes no lock.
		/// </summary>
		public void ResultsCompleted()
		{
			IsComplete = true;
			ResultCount = 0;
			XOfYResultsString = RS._0_MATCHING_ITEMS(0);
			OnSearchCompleted(this, SetName, ResultCount, XOfYResultsString);
		}
		/// <summary>
		/// The page argument is a zero-based index into the stored pages, not a web page number; an
		/// index past the end returns null.
		/// </summary>
		public WebItemResultSet GetWebItemResultsForPage(int page)
		{
			WebItemResultSet results = null;
			if (_webItemResultsDocList != null && _webItemResultsDocList.Count > page)
			{
				results = _webItemResultsDocList[page];
			}
			return results;
		}
		/// <summary>
		/// Returns 1 when no page is stored; otherwise it returns the last page number plus one.
		/// For SearchType.Amazon, a last page of 10 gives 11, which is capped to 10.
		/// </summary>
		public int GetNextWebItemPageNumber()
		{
			if (_webItemResultsDocList == null || _webItemResultsDocList.Count < 1)
			{
				return 1;
			}
			WebItemResultSet set = _webItemResultsDocList[_webItemResultsDocList.Count - 1];
			int nextPage = set.LastWebPageNumber + 1;
			if (set.Type == SearchType.Amazon)
			{
				nextPage = nextPage > 10 ? 10 : nextPage; // Hard limit for now.
			}
			return nextPage;
		}

		/// <summary>
		/// Returns 1 when nothing is stored. Otherwise it adds MAX_GOOGLE_RESULTS, or
		/// MAX_EBAY_RESULTS for an Ebay search, to the last start index, so both turn 1 into 251.
		/// The caller's searchType is used, not the stored set's type.
		/// </summary>
		public int GetNextWebItemStartIndex(SearchType searchType)
		{
			if (_webItemResultsDocList == null || _webItemResultsDocList.Count < 1)
			{
				return 1;
			}
			var set = _webItemResultsDocList[_webItemResultsDocList.Count - 1];
			int nextStart = set.StartIndex + WebItemResultSet.MAX_GOOGLE_RESULTS;
			if (searchType == SearchType.Ebay)
			{
				nextStart = set.StartIndex + WebItemResultSet.MAX_EBAY_RESULTS;
			}
			return nextStart;
		}
		/// <summary>
		/// The order must match Deserialize. SetName, SearchType, SearchID, MILDepartments, Error,
		/// Skip and CanSearchBrand are not written, so after a read they keep whatever the instance
		/// already held.
		/// </summary>
		public void Serialize([NotNull] BinaryWriter writer)
		{
			writer.Write(AlternateSpellText, true);
			writer.Write(IsComplete);
			writer.Write(IsPLSearch);
			writer.Write(NeedToDownloadMIL);
			writer.Write(ResultCount);
			writer.Write(TotalPossible);
			writer.WriteObjectList(UrlLinks);
			writer.Write(XOfYResultsString, true);
			writer.WriteObject(SearchOptions);
			writer.WriteObject(RefineResultsByResults);
			writer.WriteObjectList(_webItemResultsDocList);
			writer.WriteValueList(PLResults);
			writer.WriteXactDoc(MILResultsSet);
			writer.WriteXactDocList(XactContentsCombinedResults);
		}

		public void Deserialize([NotNull] BinaryReader reader)
		{
			AlternateSpellText = reader.ReadString(true);
			IsComplete = reader.ReadBoolean();
			IsPLSearch = reader.ReadBoolean();
			NeedToDownloadMIL = reader.ReadBoolean();
			ResultCount = reader.ReadInt32();
			TotalPossible = reader.ReadInt32();
			UrlLinks = reader.ReadObjectList<UrlLink>();
			XOfYResultsString = reader.ReadString(true);
			SearchOptions = reader.ReadObject<SearchOptions>();
			RefineResultsByResults = reader.ReadObject<RefinedSearchOptions>();
			_webItemResultsDocList = reader.ReadObjectList<WebItemResultSet>();
			PLResults = reader.ReadValueList<PaletteSearchResult>();
			MILResultsSet = reader.ReadXactDoc<SearchResultItems>();
			XactContentsCombinedResults = reader.ReadXactDocList<SearchResultItem>();
		}
	}
}
