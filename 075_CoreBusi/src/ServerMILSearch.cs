/*
 * Runs server-side item searches over Lucene indexes, using Bobo browsing for faceted filtering
 * and counts. The constructor wraps a reader over all departments with facet handlers and opens a
 * separate attribute index. Each search builds a BrowseRequest from the options (query,
 * feature-filter selections, facet specs, price range), browses it with a fresh BoboBrowser over
 * the shared reader, and turns the hits into result items plus per-attribute value counts read
 * from the attribute index. Higher-score searches first load an item or retired item, take its
 * score, type, brand and minimum feature values, and then search for items at or above that score,
 * sorted by price. Each Async method passes a lambda to AddAsyncMethod that calls the callback
 * with the synchronous result.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Core.Data;
using Core.Data.Search;
using Core.Interface.ITables;
using Core.Sys;
using BoboBrowse.Api;
using BoboBrowse.Facets.impl;
using BoboBrowse.Facets;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Analysis;
using Lucene.Net.QueryParsers;
using Lucene.Net.Support;
using Core.Interface.IDatabase;
using Directory = Lucene.Net.Store.Directory;

namespace Core.Busi {
	public class ServerMILSearch : LocalMILSearch {
		/// <summary>
		/// Facet-aware reader shared by every browse; SearchDoc wraps it in a new BoboBrowser on
		/// each call.
		/// </summary>
		private readonly BoboIndexReader _allDeptReader;
		/// <summary>
		/// Searcher over the attribute index, opened read-only and without locking;
		/// GetAttributesByTypeId queries it by typeID.
		/// </summary>
		private readonly IndexSearcher _attributeSearcher;
		private Object _requiredAttributesLock = new Object();
		/// <summary>
		/// Cached text of the required-attributes file, guarded by _requiredAttributesLock; an
		/// empty string means it has not been read yet.
		/// </summary>
		private String _requiredAttributesData = "";
		public ServerMILSearch([NotNull] XCMilPaths xcmilPaths, ICoreState coreState, CountryType country)
			: base(xcmilPaths, coreState, country) {
			XCMILPaths.IsServer = IsServer = true;

			List<FacetHandler> facetHandlers = new List<FacetHandler>();
			// Registers simple facet handlers for the fields feature0 through feature14, which are
			// the fifteen feature slots that can be browsed.
			for (int i = 0; i < 15; ++i)
				facetHandlers.Add(new SimpleFacetHandler("feature" + i));
			facetHandlers.Add(new SimpleFacetHandler("manufacturer_pretty"));
			facetHandlers.Add(new SimpleFacetHandler("vendor_name_pretty"));
			facetHandlers.Add(new SimpleFacetHandler("brand_family"));
			// The range handlers let price and score take the "[low TO high]" selection values
			// built in SearchByScore and CreateBrowseRequest.
			facetHandlers.Add(new RangeFacetHandler("item_price", true));
			facetHandlers.Add(new RangeFacetHandler("feature_score", true));
			// The reader covers every department ("*") and is wrapped once with all the handlers
			// registered above.
			using (var allDeptSearcher = GetMultiSearcher("*"))
				_allDeptReader = BoboIndexReader.GetInstance(allDeptSearcher.Reader, facetHandlers);

			// The final true argument opens the attribute index read-only.
			_attributeSearcher = new IndexSearcher(FSDirectory.Open(new DirectoryInfo(xcmilPaths.GetAttributeIndexPath()), NoLockFactory.GetNoLockFactory()), true);
		}

		public override void DoMILFeatureSearchAsync([NotNull] FeatureSearchOptions searchOptions, [NotNull] Action<MILSearchResult> callback, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.active) {
			AddAsyncMethod(() => callback(DoMILFeatureSearch(searchOptions, countSearchResults, status)));
		}

		public override void DoSearchForHigherScoreNormalItemAsync(
				decimal retiredItemId, 
				FeatureSearchOptions options, 
				Action<MILSearchResult> callback) {
			AddAsyncMethod(() => callback(DoSearchForHigherScoreNormalItem(retiredItemId, options)));
		}

		public override MILSearchResult DoSearchForHigherScoreNormalItem(decimal itemId, FeatureSearchOptions options) {
			Document itemDoc = GetItemDocByID(itemId.ToString());

			return DoSearchForHigherScore(itemDoc, options);
		}

		public override void DoSearchForHigherScoreRetiredItemAsync(
				decimal retiredItemId, 
				[NotNull] FeatureSearchOptions options, 
				[NotNull] Action<MILSearchResult> callback) {
			AddAsyncMethod(() => callback(DoSearchForHigherScoreRetiredItem(retiredItemId, options)));
		}

		public override MILSearchResult DoSearchForHigherScoreRetiredItem(decimal retiredItemId, [NotNull] FeatureSearchOptions options) {
			Document retiredItemDoc = GetRetiredItemDocByID(retiredItemId.ToString());

			return DoSearchForHigherScore(retiredItemDoc, options);
		}

		/// <summary>
		/// Clears SearchString so that only the item's derived constraints drive the search. It
		/// also adds a Brand filter to the caller's options object, so those changes are visible to
		/// the caller afterwards. A null document or any exception yields an empty MILSearchResult.
		/// </summary>
		private MILSearchResult DoSearchForHigherScore([CanBeNull] Document itemDoc, FeatureSearchOptions options) {
			bool matchByBrand;
			try {
				options.SearchString = "";
				if (itemDoc == null)
					return new MILSearchResult();
				int featureScore = IDbUtils.ObjectToInteger(itemDoc.Get("feature_score"));
				int typeId = IDbUtils.ObjectToInteger(itemDoc.Get("type_id"));
				string brand = itemDoc.Get("manufacturer");
				int brandFamily = IDbUtils.ObjectToInteger(itemDoc.Get("brand_family"));
				// An explicit MatchByBrand on the options wins; when it is null, the item's own
				// match_brand_default field decides.
				matchByBrand = options.MatchByBrand ?? IDbUtils.ObjectToBoolean(itemDoc.Get("match_brand_default"));
				FeatureIndexLookup featureLookup;

				// Only the index lookup is needed here, to learn which attributes carry a
				// replacement minimum; the returned FeatureInfos is discarded.
				GetAttributesByTypeId(typeId, true, false, out featureLookup);
				List<KeyValuePair<string, int>> attributes = new List<KeyValuePair<string, int>>();
				// For each flagged attribute, the item's "<featureNumber>minimum" field becomes a
				// required lower bound when it is positive. For example, feature3 with a stored
				// value of "5" gives ("feature3minimum", 5), which AddRequiredFeatureQueries turns
				// into a MUST range starting at the padded 5.
				foreach (FeatureIndexLookup.FeatureIndexTuple descAndScoreTuple in featureLookup)
					if (descAndScoreTuple.ReplacementMinimum) {
						string replacementMinimumIndex = descAndScoreTuple.FeatureNumber + "minimum";
						string value = itemDoc.Get(replacementMinimumIndex);
						if (!string.IsNullOrEmpty(value)) {
							int score = IDbUtils.ObjectToInteger(value);
							if (score > 0)
								attributes.Add(new KeyValuePair<string, int>(replacementMinimumIndex, score));
						}
					}

				// Because && binds tighter than ||, this reads as (MatchByBrandFamily &&
				// brandFamily == 0) || matchByBrand. A brand-family request for an item that has
				// no family therefore falls back to an exact Brand filter.
				if (options.MatchByBrandFamily && brandFamily == 0 || matchByBrand) {
					if (options.FeatureFilters == null)
						options.FeatureFilters = new List<FeatureSearchOptions.FeatureFilterTuple>();
					options.FeatureFilters.Add(new FeatureSearchOptions.FeatureFilterTuple("Brand", brand));
				}

				// MILStatusEnum.all lets candidates of any status match; excludeOutOfStock is set
				// inside SearchByScore.
				MILSearchResult tempResult = SearchByScore(featureScore, typeId, MILStatusEnum.all, options, attributes, brandFamily, brand);
				tempResult.MatchByBrand = matchByBrand;
				tempResult.MatchByBrandFamily = options.MatchByBrandFamily;
				return tempResult;
			}
			catch (Exception) {}
			return new MILSearchResult();
		}

		/// <summary>
		/// When the browse fails or yields nothing, SearchResults is an empty collection;
		/// FeatureResults is always whatever SearchDoc produced.
		/// </summary>
		public override MILSearchResult DoMILFeatureSearch([NotNull] FeatureSearchOptions searchOptions, int countSearchResults = 100, MILStatusEnum status = MILStatusEnum.active) {
			MILSearchResult result = new MILSearchResult();

			SearchResultItems searchResults;
			BoboBrowser searcher;
			FeatureInfos featureData;
			BrowseResult results = SearchDoc(status, searchOptions, countSearchResults, out searcher, out featureData);
			if (results != null && searcher != null)
				searchResults = HandleResults(searcher, results.Hits);
			else
				searchResults = new SearchResultItems();

			result.SearchResults = searchResults;
			result.FeatureResults = featureData;

			return result;
		}

		[NotNull]
		private MILSearchResult SearchByScore(
				int score, 
				decimal typeId, 
				MILStatusEnum status, 
				[NotNull] FeatureSearchOptions searchOptions, 
				[CanBeNull] List<KeyValuePair<string, int>> requiredFeatures, 
				int brandFamily, 
				string brand) {
			// Brand family is included in the attribute lookup and facets so that its counts can
			// be read afterwards; out-of-stock items are excluded.
			BrowseRequest request = CreateBrowseRequest(status, typeId, searchOptions, true, requiredFeatures, true);

			// A score of 0 adds no bound; otherwise the range is open-ended, e.g. score 40 gives
			// "[<padded 40> TO *]", so only equal or higher scores match.
			if (score != 0) {
				BrowseSelection featureScoreRangeSelection = new BrowseSelection("feature_score");
				featureScoreRangeSelection.AddValue(String.Format("[{0} TO {1}]", LuceneUtils.PadForNumber(score), "*"));
				request.AddSelection(featureScoreRangeSelection);
			}

			// Selects the exact padded family value only when family matching is requested and the
			// item has a family.
			if (searchOptions.MatchByBrandFamily && brandFamily != 0) {
				BrowseSelection brandFamilyRangeSelection = new BrowseSelection("brand_family");
				brandFamilyRangeSelection.AddValue(String.Format("{0}", LuceneUtils.PadForNumber(brandFamily)));
				request.AddSelection(brandFamilyRangeSelection);
			}

			// item_price is sorted as a string, so the order is numeric only if the indexed prices
			// share the padded width.
			request.Sort = new[] {new SortField("item_price", SortField.STRING)};

			BoboBrowser searcher;
			// The candidate list is fixed at 100 hits, whatever the caller's options.
			BrowseResult results = SearchDoc(request, 100, out searcher);

			MILSearchResult result = new MILSearchResult();
			if (results != null && searcher != null) {
				result.SearchResults = HandleResults(searcher, results.Hits);
				// These counts still hold the brand_family entry, which
				// AddMatchByBrandFeatureCount reads and then removes.
				result.FeatureResults = GetFeatureCounts(results, typeId, true);
				AddMatchByBrandFeatureCount(result, brandFamily, brand);
			}

			return result;
		}

		[CanBeNull]
		private BrowseResult SearchDoc(MILStatusEnum status, [NotNull] FeatureSearchOptions searchOptions, int countSearchResults, [CanBeNull] out BoboBrowser searcher, [NotNull] out FeatureInfos featureData, decimal typeId = 0) {
			if (typeId == 0) {
				MILHierarchyRec hierarchyRec = GetItemHierarchyByCatSel(searchOptions.SearchCategory, searchOptions.SearchSelector);
				if (hierarchyRec != null)
					typeId = hierarchyRec.HierarchyID;
			}

			BrowseRequest request = CreateBrowseRequest(status, searchOptions.CurrentHierarchyLevel, searchOptions, false, null, searchOptions.ShowOnlyActive);
			BrowseResult results = SearchDoc(request, countSearchResults, out searcher);
			featureData = GetFeatureCounts(results, typeId, false);
			return results;
		}

		[NotNull]
		private BrowseRequest CreateBrowseRequest(MILStatusEnum status, decimal typeId, [NotNull] FeatureSearchOptions searchOptions, bool includeBrandFamily, [CanBeNull] List<KeyValuePair<string, int>> requiredFeatures = null, bool excludeOutOfStock = false) {
			BrowseRequest request = new BrowseRequest();
			BrowseSelection brandSelection = null;

			Query searchQuery = GetSearchQuery(status, searchOptions, typeId, requiredFeatures, excludeOutOfStock);
			request.Query = searchQuery ?? new MatchAllDocsQuery();

			FeatureIndexLookup newFeatureIndexLookup;
			GetAttributesByTypeId(typeId, true, includeBrandFamily, out newFeatureIndexLookup);
			// Consecutive filters that map to the same feature number share one selection, and a
			// change of feature number closes the previous one. For example, Brand=A, Brand=B,
			// Color=red gives manufacturer_pretty {A, B} and then one selection for Color's
			// feature field. A repeat that is not adjacent starts another selection.
			if (searchOptions.FeatureFilters != null) {
				string previousFeatureNumber = "";
				foreach (FeatureSearchOptions.FeatureFilterTuple filter in searchOptions.FeatureFilters) {
					string featureNumber = newFeatureIndexLookup.GetFeatureNumberByDescription(filter.Description);
					if (previousFeatureNumber != featureNumber || brandSelection == null) {
						if (brandSelection != null)
							request.AddSelection(brandSelection);
						previousFeatureNumber = featureNumber;
						brandSelection = new BrowseSelection(previousFeatureNumber);
					}
					brandSelection.AddValue(filter.Value.Trim());
				}
				if (brandSelection != null)
					request.AddSelection(brandSelection);
			}

			// Requests a facet for every field in the lookup, including Brand and Vendor. Values
			// are ordered ascending, and those with zero hits are dropped.
			foreach (string f in newFeatureIndexLookup.GetFeatureNumbers()) {
				FacetSpec facet = new FacetSpec();
				facet.OrderBy = FacetSpec.FacetSortSpec.OrderValueAsc;
				facet.MaxCount = 0;
				facet.MinHitCount = 1;
				request.SetFacetSpec(f, facet);
			}

			// Both bounds at 0 means no price filter, and an end of 0 means no upper limit. For
			// example, 100 and 0 give "[<padded 100> TO *]".
			if (searchOptions.BeginPriceRange != 0 || searchOptions.EndPriceRange != 0) {
				BrowseSelection priceRangeSelection = new BrowseSelection("item_price");
				string endPrice = (searchOptions.EndPriceRange == 0 ? "*" : LuceneUtils.PadForNumber(searchOptions.EndPriceRange));
				priceRangeSelection.AddValue(String.Format("[{0} TO {1}]", LuceneUtils.PadForNumber(searchOptions.BeginPriceRange), endPrice));
				request.AddSelection(priceRangeSelection);
			}
			return request;
		}

		[NotNull]
		private FeatureInfos GetAttributesByTypeId(
			decimal typeId, 
			bool includeBrandAndVendor, 
			bool includeBrandFamily, 
			[NotNull] out FeatureIndexLookup newIndexLookup, 
			[CanBeNull] Dictionary<string, IFacetAccessible> facets = null) {
			// Each attribute-index document holds one value of one attribute for the type, and up
			// to 1000 are read. Documents are grouped by description, and the first document for a
			// description sets its feature index, top flag and replacementMinimum flag. Without
			// facets, every value's FeatureCount stays at its default.
			Dictionary<string, FeatureInfo> lookupTemp = new Dictionary<string, FeatureInfo>();
			FeatureInfos newLookup = new FeatureInfos();
			newIndexLookup = new FeatureIndexLookup();

			Query searchQuery = new TermQuery(new Term("typeID", typeId.ToString()));
			ScoreDoc[] scoreDocs = _attributeSearcher.Search(searchQuery, null, 1000).ScoreDocs;
			foreach (ScoreDoc scoreDoc in scoreDocs) {
				Document doc = _attributeSearcher.Doc(scoreDoc.doc);
				string description = doc.Get("description");
				string attributeIndex = doc.Get("index");
				FeatureInfo info;
				lookupTemp.TryGetValue(description, out info);
				if (info == null) {
					info = new FeatureInfo();
					bool replacementMinimum = IDbUtils.ObjectToBoolean(doc.Get("replacementMinimum"));
					info.Description = description;
					info.TopFeature = IDbUtils.ObjectToBoolean(doc.Get("top"));
					newIndexLookup.Add(description, attributeIndex, replacementMinimum);
					newLookup.Add(info);

					// lookupTemp keeps later documents with the same description appending to the
					// same FeatureInfo instead of creating a duplicate.
					lookupTemp.Add(description, info);
				}
				string value = doc.Get("value");
				FeatureValue val = new FeatureValue { Value = value, Score = IDbUtils.ObjectToInteger(doc.Get("score")) };
				info.Values.Add(val);

				IFacetAccessible facetAccessible;
				// The facet map is keyed by the Lucene field name, here the attribute's index, and
				// the count is the number of hits having that exact value.
				if (facets != null && facets.TryGetValue(attributeIndex, out facetAccessible)) {
					BrowseFacet accessible = facetAccessible.GetFacet(value);
					if (accessible != null)
						val.FeatureCount = accessible.HitCount;
				}
			}
			// Pseudo-attributes are appended after the type's own attributes, so lookups by
			// description resolve "Brand" to manufacturer_pretty.
			if (includeBrandAndVendor) {
				AddFeatureInfo(newIndexLookup, facets, newLookup, "Brand", "manufacturer_pretty");
				AddFeatureInfo(newIndexLookup, facets, newLookup, "Vendor", "vendor_name_pretty");
			}
			if (includeBrandFamily)
				AddFeatureInfo(newIndexLookup, facets, newLookup, "brand_family", "brand_family");
			return newLookup;
		}

		/// <summary>
		/// Maps a display description to a stored facet field and fills its values from every facet
		/// of that field with their hit counts. When there are no facets, the value list stays
		/// empty.
		/// </summary>
		private static void AddFeatureInfo(FeatureIndexLookup newIndexLookup, Dictionary<string, IFacetAccessible> facets, FeatureInfos newLookup, string description, string luceneDescription) {
			newIndexLookup.Add(description, luceneDescription, false);

			IFacetAccessible facetAccessible;
			FeatureInfo newLookupItem = new FeatureInfo { Description = description };
			newLookup.Add(newLookupItem);
			if (facets != null && facets.TryGetValue(luceneDescription, out facetAccessible)) {
				foreach (BrowseFacet facet in facetAccessible.GetFacets())
					newLookupItem.Values.Add(new FeatureValue { Value = facet.Value.ToString(), FeatureCount = facet.HitCount });
			}
		}

		[NotNull]
		private FeatureInfos GetFeatureCounts([NotNull] BrowseResult results, decimal typeId, bool includeBrandFamily) {
			FeatureIndexLookup dummyFeatureIndexLookup;
			return GetAttributesByTypeId(typeId, true, includeBrandFamily, out dummyFeatureIndexLookup, results.FacetMap);
		}

		/// <summary>
		/// Brand count is the hit count of the item's brand under "Brand". Family count is the
		/// count of the padded family value, or the brand count when the item has no family. The
		/// brand_family entry is always removed from the feature data, so callers never see it.
		/// </summary>
		private void AddMatchByBrandFeatureCount([NotNull] MILSearchResult result, int brandFamily, string brand) {
			FeatureInfos featureData = result.FeatureResults;
			string paddedBrandFamily = LuceneUtils.PadForNumber(brandFamily);

			int brandMatchCount = 0;
			int brandFamilyMatchCount = 0;

			FeatureInfo info = featureData.GetByDescription("Brand");
			if (info != null) {
				FeatureValue val = info.Values.GetByValue(brand);
				if (val != null) {
					brandMatchCount = val.FeatureCount;
					if (brandFamily == 0)
						brandFamilyMatchCount = val.FeatureCount;
				}
			}
			if (brandFamily != 0) {
				info = featureData.GetByDescription("brand_family");
				if (info != null) {
					FeatureValue val = info.Values.GetByValue(paddedBrandFamily);
					if (val != null)
						brandFamilyMatchCount = val.FeatureCount;
					featureData.Remove(info);
				}
			}

			// Covers brandFamily == 0, where the block above does not run but the entry was still
			// added.
			info = featureData.GetByDescription("brand_family");
			if (info != null)
				featureData.Remove(info);

			result.MatchByBrandCount = brandMatchCount;
			result.MatchByBrandFamilyCount = brandFamilyMatchCount;
		}
		
		
		[NotNull]
		private SearchResultItems HandleResults([NotNull] Searcher searcher, [NotNull] BrowseHit[] scoreDocs, bool useMaxResults = true) {
			var NumberResults = scoreDocs.Length;
			int i = 0;
			int numFoundResults = 0;
			SearchResultItems searchResults = new SearchResultItems();
			while (i < NumberResults && (!useMaxResults || numFoundResults < 100)) {
				var scoreDoc = scoreDocs[i];
				var luceneDoc = searcher.Doc(scoreDoc.DocId);
				HandleResult(luceneDoc, ref searchResults, ref numFoundResults);
				++i;
			}
			return searchResults;
		}

		[CanBeNull]
		private BrowseResult SearchDoc([CanBeNull] BrowseRequest request, int countSearchResults, [CanBeNull] out BoboBrowser searcher) {
			BrowseResult results = null;
			searcher = null;
			if (request != null) {
				try {
					searcher = new BoboBrowser(_allDeptReader);
					request.Count = countSearchResults;

					results = searcher.Browse(request);
				}
				catch (ParseException e) {
					Log.WriteLog(LogLevel.Warning, e.Message);
				}
			}
			return results;
		}

		/// <summary>
		/// Called without facets, the values carry no counts, and Brand and Vendor are appended
		/// with empty value lists.
		/// </summary>
		public override FeatureInfos GetFeatureDataByTypeID(decimal typeId) {
			FeatureIndexLookup tempFeatureIndexLookup;
			return GetAttributesByTypeId(typeId, true, false, out tempFeatureIndexLookup);
		}

		public override void GetFeatureDataByTypeIDAsync(decimal typeId, Action<FeatureInfos> callback) {
			AddAsyncMethod(() => callback(GetFeatureDataByTypeID(typeId)));
		}

		/// <summary>
		/// Each minimum becomes a MUST range from the padded value up to, but excluding,
		/// "9999999999". Zero boost keeps these clauses from affecting relevance. The comparison is
		/// on strings, so it relies on the indexed minimums using the same padding.
		/// </summary>
		protected void AddRequiredFeatureQueries(
				BooleanQuery optionalQueries, 
				BooleanQuery requiredQueries, 
				[CanBeNull] List<KeyValuePair<string, int>> requiredFeatures) {
			if (requiredFeatures != null && requiredFeatures.Count > 0) {
			    foreach (KeyValuePair<string, int> keyValue in requiredFeatures) {
			        var newQuery = new TermRangeQuery(keyValue.Key, LuceneUtils.PadForNumber(keyValue.Value), "9999999999", true, false);
			        newQuery.SetBoost(0);
			        requiredQueries.Add(newQuery, BooleanClause.Occur.MUST);
			    }
			}
		}

		[CanBeNull]
		private Query GetSearchQuery(
				MILStatusEnum status, 
				[NotNull] FeatureSearchOptions searchOptions, 
				decimal typeId, 
				[CanBeNull] List<KeyValuePair<string, int>> requiredFeatures = null, 
				bool excludeOutOfStock = false) {
			// Helpers add clauses to the optional and required sets in a fixed order before they
			// are combined. The required set has zero boost, so ranking comes from the optional
			// clauses. A ParseException is logged and returns null.
			Analyzer analyzer = GetAnalyzer();

			try {
				BooleanQuery optionalQueries = new BooleanQuery();
				BooleanQuery requiredQueries = new BooleanQuery();
				requiredQueries.SetBoost(0);

				AddSearchStringQuery(optionalQueries, requiredQueries, analyzer, searchOptions.SearchString);
				AddStatusQuery(optionalQueries, requiredQueries, analyzer, status);
				AddTypeIdQueryAndCatCodeQuery(
					optionalQueries, 
					requiredQueries, 
					analyzer, 
					typeId, 
					searchOptions.SearchCategory);
				AddRequiredFeatureQueries(optionalQueries, requiredQueries, requiredFeatures);
				AddOutOfStockQuery(optionalQueries, requiredQueries, analyzer, excludeOutOfStock);
				AddPremuimQuery(optionalQueries, requiredQueries, analyzer, searchOptions.ProfileCode);
				return CombineQueries(optionalQueries, requiredQueries);
			}
			catch (ParseException ex) {
				Log.WriteLog(LogLevel.Warning, ex.Message);
			}
			return null;
		}

		[CanBeNull]
		private Document GetItemDocByID(string itemID) {
			int docNum = 0;
			// KeywordAnalyzer keeps the id as one term in the "item" field, and only the top hit
			// is read.
			QueryParser parser = new QueryParser(LUCENE_VERSION, "item", new KeywordAnalyzer());
			Query qq = parser.Parse(itemID);
			// The Document is loaded before the multi-searcher is disposed at the end of the using
			// block.
			using (MILMultiSearcher searcher = GetMultiSearcher("*")) {
				if (searcher != null) {
					TopDocs hits = searcher.Searcher.Search(qq, 1);
					if (hits.TotalHits > 0) {
						docNum = hits.ScoreDocs[0].doc;
						return searcher.Searcher.Doc(docNum);
					}
				}
			}
			return null;
		}
		[CanBeNull]
		private Document GetRetiredItemDocByID([NotNull] string retiredItemID) {
			int docNum = 0;
			// Same lookup as GetItemDocByID, but on the "retired" field.
			QueryParser parser = new QueryParser(LUCENE_VERSION, "retired", new KeywordAnalyzer());
			Query qq = parser.Parse(retiredItemID);
			using (MILMultiSearcher searcher = GetMultiSearcher("*")) {
				if (searcher != null) {
					TopDocs hits = searcher.Searcher.Search(qq, 1);
					if (hits.TotalHits > 0) {
						docNum = hits.ScoreDocs[0].doc;
						return searcher.Searcher.Doc(docNum);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Reads the file lazily under the lock. A missing or empty file leaves the cache empty, so
		/// the existence check runs again on each call.
		/// </summary>
		public string GetRequiredAttributesFile() {
			string result;
			lock(_requiredAttributesLock) {
				if (_requiredAttributesData.Length == 0) {
					string path = XCMILPaths.GetRequiredAttributesFilePath();
					if (File.Exists(path)) {
						_requiredAttributesData = File.ReadAllText(path);
					}
				}
				result = _requiredAttributesData;
			}
			return result;
		}

		#region Nested type: FeatureIndexLookup

		/// <summary>
		/// Ordered list of description, feature number and replacement-minimum flag. Lookups scan
		/// it linearly and return the first match or null, and duplicates are allowed.
		/// </summary>
		private class FeatureIndexLookup : IEnumerable<FeatureIndexLookup.FeatureIndexTuple> {
			private List<FeatureIndexTuple> _lookup = new List<FeatureIndexTuple>();

			#region IEnumerable<FeatureIndexTuple> Members

			[NotNull]
			public IEnumerator<FeatureIndexTuple> GetEnumerator() {
				return _lookup.GetEnumerator();
			}

			#endregion

			#region IEnumerable Members

			[NotNull]
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
				return _lookup.GetEnumerator();
			}

			#endregion

			public void Add([CanBeNull] string desc, [CanBeNull] string featureNumber, bool replacementMinimum) {
				_lookup.Add(new FeatureIndexTuple(desc, featureNumber, replacementMinimum));
			}

			[CanBeNull]
			public string GetFeatureNumberByDescription([CanBeNull] string desc) {
				foreach (var tuple in _lookup)
					if (tuple.Description == desc)
						return tuple.FeatureNumber;
				return null;
			}

			[CanBeNull]
			public string GetDescriptionByFeatureNumber([CanBeNull] string featureNumber) {
				foreach (var tuple in _lookup)
					if (tuple.FeatureNumber == featureNumber)
						return tuple.Description;
				return null;
			}

			[NotNull]
			public List<string> GetFeatureNumbers() {
				// Returns the feature numbers in insertion order, including any pseudo-attribute
				// fields appended by AddFeatureInfo.
				return _lookup.ConvertAll(tuple => tuple.FeatureNumber);
			}

			#region Nested type: FeatureIndexTuple

			public class FeatureIndexTuple {
				public string Description;
				public string FeatureNumber;
				public bool ReplacementMinimum;

				public FeatureIndexTuple([CanBeNull] string desc, [CanBeNull] string featureNumber, bool replacementMinimum) {
					Description = desc;
					FeatureNumber = featureNumber;
					ReplacementMinimum = replacementMinimum;
				}
			}

			#endregion
		}
		#endregion
	}
}
