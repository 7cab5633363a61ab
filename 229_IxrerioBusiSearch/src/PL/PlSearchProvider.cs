/*
 * Builds, stores and queries one Lucene search index per shared price list and turns hits into
 * palette search results. Every search path (DoSearch, PerformPLSearch, PerformPLAutoSuggest)
 * first calls CreatePLIndexIfNecessary. That method maps the price list's shared number to a
 * directory name held in GlobalData and builds the index there when the directory is missing or
 * has an old version. The search then builds a BooleanQuery, runs it through a static
 * IndexSearcher cached for the last directory used, and passes the hits through
 * HandlePLItemResults and GroupPLResults. Index building is serialized by a lock object per shared
 * number, a process-wide indexing lock and a ".lck" file beside the directory. A failed search
 * calls ResetPLSearchIndex, which renames the directory entry so the next call rebuilds the index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Core.Data;
using Core.Data.Search;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;

using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Util;

using Ixrerio.Busi.PL;
using Ixrerio.Busi.Search.SearchCore;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.Busi;

using BooleanClause = Lucene.Net.Search.BooleanClause;
using Occur = Lucene.Net.Search.BooleanClause.Occur;
using Version = Lucene.Net.Util.Version;
using Directory = System.IO.Directory;
using ItemTypeEnum = Core.Data.PaletteItemDoc.ItemTypeEnum;
using System.Threading;

namespace Ixrerio.Busi.Search.PL {
	/// <summary>
	/// Search provider for price list items. Its static members do the indexing and querying and
	/// are shared by all instances. Only the autosuggest cache belongs to an instance.
	/// </summary>
	public class PlSearchProvider : BaseSearchProvider{
		/// <summary>
		/// Name of the file inside each index directory that holds the integer format version.
		/// CreatePLIndex writes it after a successful build and GetPLVersion reads it.
		/// </summary>
		public const string VERSION_FILE = "VERSION";
		public const string PL_INDEX = "PLSearchIndex";
		/// <summary>
		/// An index whose version file holds any other number, or has no version file (read as 0),
		/// is treated as incompatible and rebuilt under a new directory name.
		/// </summary>
		private const int CURRENT_PLINDEX_VERSION = 3;
		public const int MAX_AUTOSUGGEST_RESULTS = 10;
		/// <summary>
		/// Cap on hits turned into results by DoPLSearch. Grouping happens after this cut.
		/// </summary>
		private const int MAX_RESULTS = 100;
		/// <summary>
		/// Length limit passed to SysString.IncrementCode when a new index directory name is
		/// generated.
		/// </summary>
		private const int MAX_INDEX_DIR_LENGTH = 256;
		/// <summary>
		/// Number of 100 ms polls WaitForIndexCreation makes, so 600 gives roughly 60 seconds
		/// before a leftover lock file is deleted.
		/// </summary>
		private const int INDEX_CREATION_TIMEOUT = 600;
		/// <summary>
		/// Lucene compatibility version given to every QueryParser in this class.
		/// </summary>
		private static readonly Version LUCENE_VERSION = Version.LUCENE_29;

		/// <summary>
		/// Directory of the cached _searcher. GetSearcher compares it case-insensitively to decide
		/// whether to open a new searcher.
		/// </summary>
		private static string _plSearcherDir;
		/// <summary>
		/// One searcher shared by all instances and threads, for the most recently requested
		/// directory. It is guarded by _getSearcherLock in GetSearcher.
		/// </summary>
		private static IndexSearcher _searcher;
		/// <summary>
		/// When set, GetSearcher calls this and bypasses the cached searcher and directory
		/// completely.
		/// </summary>
		public static Func<string, IndexSearcher> GetSearcherOverride;

		/// <summary>
		/// Autosuggest results keyed by (search string, shared number), holding up to 50 entries.
		/// Only autosuggest searches with CheckCache set read or fill it.
		/// </summary>
		private Core.Data.LRUCache<System.Tuple<string, string>, List<PaletteSearchResult>> _cache = new Core.Data.LRUCache<Tuple<string, string>, List<PaletteSearchResult>>(50);

		/// <summary>
		/// Makes sure only one index is written at a time in this process, whatever its price list.
		/// </summary>
		[NotNull] private static readonly object _indexingLockObj = new object();
		/// <summary>
		/// One lock object per shared number or index code. The same price list is never indexed
		/// twice at once, while different ones only meet at _indexingLockObj. The dictionary is
		/// locked itself while entries are looked up or added, and entries are kept for the life of
		/// the process.
		/// </summary>
		[NotNull] private static readonly IDictionary<string, object> _indexLockObjects = new Dictionary<string, object>();

		#region Create index and accessors



		/// <summary>
		/// Carries the arguments of StartCreatingPLIndex to BeginIndexing, because a
		/// ParameterizedThreadStart accepts a single object.
		/// </summary>
		internal class CreateIndexParams {
			[NotNull] public PriceList PL;
			[NotNull] public ICoreTables CoreTables;
			[NotNull] public ITranslator Translator;
        }


		/// <summary>
		/// Guards _searcher and _plSearcherDir so that concurrent searches do not open or swap the
		/// searcher at the same time.
		/// </summary>
		private static object _getSearcherLock = new object();

		
		#endregion

		#region Autosuggest
        /// <summary>
        /// Wraps the price list in a getter and goes through the overload without excluded
        /// categories, so the default limit of 10 results applies.
        /// </summary>
        [NotNull]
        public static List<PaletteSearchResult> PerformPLAutoSuggest(
			[CanBeNull] string cat,
			[CanBeNull] string query,
			ItemTypeEnum itemType,
			[NotNull] PriceList pl,
			[NotNull] ICoreTables coreTables,
			[NotNull] ITranslator translator,
			bool isContents)
		{
            return PerformPLAutoSuggest(cat, query, itemType, () => pl, coreTables, translator, isContents);
		}
		
		/// <summary>
		/// Ensures the index exists, then runs the autosuggest query. Any exception from either
		/// step is swallowed. The index entry is then reset so the next call rebuilds it, and the
		/// empty list is returned.
		/// </summary>
		[NotNull] public static List<PaletteSearchResult> PerformPLAutoSuggest(
			[CanBeNull] string cat,
			[NotNull] string query,
			[CanBeNull] List<string> excludeCats,
			ItemTypeEnum itemType,
			[NotNull] PriceListGetter plGetter,
			[NotNull] ICoreTables coreTables,
			[CanBeNull] ITranslator translator,
			bool isContents,
			int maxResults = MAX_AUTOSUGGEST_RESULTS,
			String sharedDesc = null)
		{
			var results = new List<PaletteSearchResult>();
			try {
				string indexDir = null;
				// A non-null sharedDesc is used directly as the share key, so the price list
				// getter is not invoked for that lookup.
				CreatePLIndexIfNecessary(plGetter, coreTables, translator, out indexDir, sharedDesc);
				results = DoPLAutoSuggest(cat, query, excludeCats, itemType, indexDir, translator, isContents, maxResults);
			}
			catch {
				ResetPLSearchIndex(plGetter, coreTables, translator);
			}

			return results;
		}


		/// <summary>
		/// Passes null excluded categories and takes the default maxResults of
		/// MAX_AUTOSUGGEST_RESULTS.
		/// </summary>
		[NotNull] public static List<PaletteSearchResult> PerformPLAutoSuggest(
			[CanBeNull] string cat,
			[CanBeNull] string query,
			ItemTypeEnum itemType,
			[NotNull] PriceListGetter plGetter,
			[NotNull] ICoreTables coreTables,
			[NotNull] ITranslator translator,
			bool isContents)
		{
			return PerformPLAutoSuggest(cat, query, null, itemType, plGetter, coreTables, translator, isContents);
		}


		/// <summary>
		/// Autosuggest query in which every clause is MUST or MUST_NOT. The text has to match the
		/// "partial" field, and the optional category, excluded categories, contents flag and item
		/// type narrow the hits. Returns an empty list when there is no searcher, the cleaned text
		/// is empty or parsing fails.
		/// </summary>
		[NotNull]
		public static
			List<PaletteSearchResult>
			DoPLAutoSuggest(
				[CanBeNull] string cat,
				[NotNull] string query,
				[CanBeNull] List<string> excludeCats,
				ItemTypeEnum itemType,
				[NotNull] string indexDir,
				[CanBeNull] ITranslator translator,
				 bool contentsOnly,
				int maxResults = MAX_AUTOSUGGEST_RESULTS)
		{
			IndexSearcher indexSearcher =GetSearcher(indexDir);
			var results = new List<PaletteSearchResult>();

			if (indexSearcher != null) {
				string model;
				// The model part is split off, and only the remaining text is searched.
				string searchString = IDbUtils.SplitOutModel(query, out model);

				// If cleaning leaves nothing, no query is run and the result stays empty.
				searchString = LuceneUtils.CleanSearchString(searchString);
				if (searchString.Length > 0){
					try{
						//We store the Catagory and Selector in their own fields without analyiizing them, so that what is stored in the index
						//is exactly what is store din the price list.
						//A seacch term containing an equal is searching for a catcode
						//A search term not containg an equal is search for a description.
						

						//catagory
						var parser = new QueryParser(LUCENE_VERSION, "partial", new XStandardAnalyzer());
						// The text is uppercased because CreateAutoField uppercases the sort key
						// before it is added to "partial".
						var qf = parser.Parse(searchString.ToUpper());

                        BooleanQuery query1 = new BooleanQuery();

						// A null category becomes empty, which adds no category restriction.
						cat = cat == null ? "" : cat.ToUpper();
						if (cat.Length > 0) {
							// The MIL category code, translated to display form when a translator
							// is given, also adds no category clause, so the search spans all
							// categories.
							if (cat != (translator == null ? MiscStrings.MILCategoryCode : translator.CatCodeToDisplay(MiscStrings.MILCategoryCode))) {
								var analyzer = new SimpleAnalyzer();
								parser = new QueryParser(LUCENE_VERSION, "cat", analyzer);
								var catq = parser.Parse(cat);
     							query1.Add(catq, Occur.MUST);
							}
						}

						// Each excluded category adds its own MUST_NOT clause on "cat". A hit in
						// any of them removes the document.
						if (excludeCats != null && excludeCats.Count > 0) {
							var analyzer = new SimpleAnalyzer();
							parser = new QueryParser(LUCENE_VERSION, "cat", analyzer);
							foreach (var excludedCat in excludeCats) {
								var catq = parser.Parse(excludedCat);
								query1.Add(catq, Occur.MUST_NOT);
							}
						}

						//Search this string      
                        query1.Add(qf, Occur.MUST);
						if (contentsOnly) {
							parser = new QueryParser(LUCENE_VERSION, "isContents", new KeywordAnalyzer());
							var contentsq = parser.Parse("Y");
							// Boost 0 makes this clause a pure filter that adds nothing to the
							// ranking score.
							contentsq.SetBoost(0);
                            query1.Add(contentsq, Occur.MUST);
						}
						// Unknown means any item type. Other values must equal the integer stored
						// in "itemType" by AddPLItem.
						if (itemType != ItemTypeEnum.Unknown) {
							var keywordAnalyzer = new KeywordAnalyzer();
							parser = new QueryParser(LUCENE_VERSION, "itemType", keywordAnalyzer);
							var itemq = parser.Parse(((int)itemType).ToString());
							itemq.SetBoost(0);
                            query1.Add(itemq, Occur.MUST);
						}

                       
                        // Requests up to MaxDoc hits, which is every matching document.
                        // HandlePLItemResults then keeps only the first maxResults.
                        var hits = indexSearcher.Search(query1, indexSearcher.MaxDoc());
						// The SearchOptions passed here carry the cleaned string, so the match
						// flag is computed against the text without the model part.
						HandlePLItemResults(new SearchOptions() {SearchString = searchString}, indexSearcher, ref results, hits, maxResults, translator);
					}
					catch (ParseException ex){
						Log.WriteLog(LogLevel.Error, ex.Message);
					}
				}
			}

			return results;
		}

        /// <summary>
        /// Returns a searcher for indexDir and reuses the cached one while the directory is the
        /// same, ignoring case. If indexDir does not exist, the cached fields are left as they are
        /// and the current _searcher, which may be null, is returned.
        /// </summary>
        [CanBeNull]
        private static IndexSearcher GetSearcher([NotNull] string indexDir)
        {
            if (GetSearcherOverride != null) {
                return SysFunc.RunFunc(GetSearcherOverride, indexDir, null);
            }

            lock (_getSearcherLock) {
                if (_searcher == null || _plSearcherDir == null || _plSearcherDir.ToUpper() != indexDir.ToUpper()) {
                    if (Directory.Exists(indexDir)) {
                        try {
                            // Opened read-only (second argument true). Searches never write to the
                            // index.
                            _searcher = new IndexSearcher(FSDirectory.Open(new DirectoryInfo(indexDir)), true);
                        }
                        catch (Exception ex) {
                            Console.WriteLine(ex.Message);
                        }
                        _plSearcherDir = indexDir;
                    }
                }

                return _searcher;
            }
        }

        /// <summary>
        /// Instance entry point used by the search framework. It fills ResultsSubGroup and always
        /// signals completion, unless the subgroup is marked to be skipped.
        /// </summary>
        protected override void DoSearch(SearchQuery query)
        {
			if (query.ResultsSubGroup.Skip) {
				return;
			}
			//Exception occurs everytiem user goes into edit mode, but doesn't want to open any PL items
			//Problem is old job loaded in, thus opening its saved PL, problem is its old job, PL is null
			if (query.PL == null) {
				query.ResultsSubGroup.PLResults = new List<PaletteSearchResult>();
				query.ResultsSubGroup.ResultsCompleted(query.SearchOptions, true, 0);
				return;
			}
			PerformPLSearch(query);
		}

		/// <summary>
		/// True when any cached entry has this search string, whatever its shared number. Empty or
		/// whitespace queries always report false.
		/// </summary>
		public override bool CheckCache(string query) {
			if (string.IsNullOrWhiteSpace(query)) {
				return false;
			}

			return _cache.Keys.Any(t => t.Item1 == query);
		}

		public override void Cleanup() {
			ClearCache();
		}

		/// <summary>
		/// The null check covers calls after Dispose, which sets _cache to null.
		/// </summary>
		public override void ClearCache() {
			if (_cache != null) {
				_cache.Clear();
			}
		}

		/// <summary>
		/// Runs one framework query and serves autosuggest requests from the cache when allowed.
		/// Autosuggest passes contentsOnly as true, so only items from contents categories are
		/// returned in that mode.
		/// </summary>
		private void PerformPLSearch([NotNull] SearchQuery queryItem)
		{
			List<PaletteSearchResult> results;
			SearchOptions options = queryItem.SearchOptions;
			PriceList priceList = queryItem.PL;
			Ixrerio.Interface.ITables.Translator translator = queryItem.Xm8State.Translator;

			string share = PlSearchUtils.GetSharedNum(priceList, translator);
			bool shouldCache = queryItem.ResultsSubGroup.SearchType == SearchType.Autosuggest && options.CheckCache;

			// Example: for "door" on a list whose shared number is "12", the key is ("door",
			// "12"). A miss, or a search that should not be cached, runs the full search.
			if (!shouldCache || !_cache.TryGetValue(new Tuple<string, string>(options.SearchString, share), out results)) {
				results = 
					PerformPLSearch(
						queryItem.SearchOptions, 
						queryItem.ItemType,
						() => priceList,
						queryItem.Xm8State.CoreTables,
						translator,
						queryItem.ResultsSubGroup.SearchType == SearchType.Autosuggest);

				// Empty result lists are not cached, so a search that found nothing is tried again
				// next time.
				if (shouldCache && results.Count > 0) {
					_cache.Add(new Tuple<string, string>(options.SearchString, share), results);
				}
			}

			queryItem.ResultsSubGroup.PLResults = results;
			queryItem.ResultsSubGroup.ResultsCompleted(queryItem.SearchOptions, true, results.Count);
		}

		/// <summary>
		/// Convenience overload: wraps the string in SearchOptions and the price list in a getter.
		/// It does not filter on contents.
		/// </summary>
		[NotNull] public static List<PaletteSearchResult> PerformPLSearch(
			[NotNull] string searchString,
			ItemTypeEnum itemType,
			[NotNull] PriceList pl,
			[NotNull] ICoreTables coreTables,
			[NotNull] ITranslator translator)
		{
			SearchOptions options = new SearchOptions();
			options.SearchString = searchString;

			return PerformPLSearch(
				options,
				itemType,
				()=>pl,
				coreTables,
				translator);
		}

		/// <summary>
		/// Same as the overload above, but the caller supplies the getter, which is only invoked if
		/// the index must be built or reset.
		/// </summary>
		[NotNull] public static List<PaletteSearchResult> PerformPLSearch(
			[NotNull] string searchString,
			ItemTypeEnum itemType,
			[NotNull] PriceListGetter plGetter,
			[NotNull] ICoreTables coreTables,
			[NotNull] ITranslator translator)
		{
			SearchOptions options = new SearchOptions() {
				SearchString = searchString
			};
				
			return PerformPLSearch(
				options, 
				itemType,
				plGetter,
				coreTables,
				translator);
		}

		/// <summary>
		/// Wraps the price list in a getter so the main overload can defer fetching it.
		/// </summary>
		[NotNull]
		public static List<PaletteSearchResult> PerformPLSearch(
            [NotNull] SearchOptions searchOptions,
			ItemTypeEnum itemType,
			[NotNull] PriceList pl,
			[NotNull] ICoreTables coreTables,
			[NotNull] ITranslator translator,
			bool contentsOnly)
		{
		    return PerformPLSearch(searchOptions, itemType, () => pl, coreTables, translator, contentsOnly);
		}
		
		/// <summary>
		/// Main full search. Ensures the index exists, then runs DoPLSearch against it. Any
		/// exception is swallowed, the GlobalData directory name is bumped through
		/// ResetPLSearchIndex so the next call builds a fresh index, and an empty list is returned.
		/// </summary>
		[NotNull] public static List<PaletteSearchResult> PerformPLSearch(
			[NotNull] SearchOptions searchOptions,
			ItemTypeEnum itemType,
			[NotNull] PriceListGetter plGetter,
			[NotNull] ICoreTables coreTables,
			[NotNull] ITranslator translator,
			bool contentsOnly = false, string sharedDesciption = null)
		{
			var results = new List<PaletteSearchResult>();
			try
			{
				string plIndexDir = null;
				CreatePLIndexIfNecessary(plGetter, coreTables, translator, out plIndexDir, sharedDesciption);
				results = DoPLSearch(searchOptions, itemType, plIndexDir, translator, contentsOnly);
			}
			catch
			{
				ResetPLSearchIndex(plGetter, coreTables, translator);
			}

			return results;
		}

		/// <summary>
		/// String-only form of DoPLSearch. It builds SearchOptions without a price filter.
		/// </summary>
		[NotNull]
		public static
			List<PaletteSearchResult>
			DoPLSearch(
				[NotNull] string searchString,
				ItemTypeEnum itemType,
				[NotNull] Func<PriceList> plGetter,
				[NotNull] string indexDir,
				[NotNull] ITranslator translator,
				bool isContents)
		{
		    return DoPLSearch(new SearchOptions() {SearchString = searchString}, itemType, indexDir, translator, isContents);
		}

		/// <summary>
		/// Full search. At least one of six field queries must match the text, and item type,
		/// contents flag and price range are added as zero-boost MUST filters. Up to MAX_RESULTS
		/// hits are then turned into grouped results.
		/// </summary>
		[NotNull]
		public static List<PaletteSearchResult> DoPLSearch(
			[NotNull] SearchOptions searchOptions,
			ItemTypeEnum itemType,
			[NotNull] string indexDir,
			[NotNull] ITranslator translator,
			bool isContents) {

			IndexSearcher indexSearcher = GetSearcher(indexDir);
			var results = new List<PaletteSearchResult>();

			// An index with no documents gives no results, and the query is not built.
			if (indexSearcher != null && indexSearcher.MaxDoc() == 0) {
				// No docs in the pl search index
				// Either there is no content at all or something bad happened
				// and index failed to populate. Either way, we can't do
				// search so should just return empty result set. 
				return results;
			}

			if (indexSearcher != null)
			{
			    string model;
				string searchString = IDbUtils.SplitOutModel(searchOptions.SearchString, out model);
                
                // A null remainder from SplitOutModel is treated as empty, so no query is run.
                searchString = searchString != null ? LuceneUtils.CleanSearchString(searchString) : string.Empty;
				
				if (searchString.Length > 0) {
					try {
						//We store the Catagory and Selector in their own fields without analyiizing them, so that what is stored in the index
						//is exactly what is store din the price list. 
						//A seacch term containing an equal is searching for a catcode
						//A search term not containg an equal is search for a description.

						//catagory
						var analyzer = new SimpleAnalyzer();
						// Parsed with SimpleAnalyzer, which is also the analyzer the writer uses
						// for "cat", so query and index tokens line up.
						var parser = new QueryParser(LUCENE_VERSION, "cat", analyzer);
						var qx = parser.Parse(searchString);

						//selector
						parser = new QueryParser(LUCENE_VERSION, "sel", analyzer);
						var qa = parser.Parse(searchString);

						//combo
						parser = new QueryParser(LUCENE_VERSION, "catsel", new KeywordAnalyzer());
						// KeywordAnalyzer keeps the whole string as one token. This clause only
						// matches when the text equals the stored category-plus-selector string
						// exactly.
						var qb = parser.Parse(searchString.ToUpper());

						parser = new QueryParser(LUCENE_VERSION, "comp_code", analyzer);
						var qc = parser.Parse(searchString);

						//partial words (ms cat-sel, ms cat, cat-sel, ms-cat, ms-sel
						parser = new QueryParser(LUCENE_VERSION, "partial", new XStandardAnalyzer());
						var qd1 = parser.Parse(searchString.ToUpper());

						//searchable words (for searching)
						parser = new QueryParser(LUCENE_VERSION, "whole", new XPorterStandardAnalyzer());
						// "whole" has no analyzer of its own in the writer, so it falls back to
						// XPorterStandardAnalyzer, which is used here too.
						var qd = parser.Parse(searchString);

						//catagory and selector
						var q1 = new BooleanQuery();
						// q1 has only SHOULD clauses, so Lucene requires at least one of them to
						// match. Documents that match in several fields score higher.
						q1.Add(qb, Occur.SHOULD);
						q1.Add(qx, Occur.SHOULD);
						q1.Add(qa, Occur.SHOULD);
						q1.Add(qc, Occur.SHOULD);

						q1.Add(qd1, Occur.SHOULD);
						q1.Add(qd, Occur.SHOULD);

						//wrap the masterquery arround this
						var query = new BooleanQuery();
						// Putting the any-field group under MUST lets the filters below, also
						// MUST, combine with it as an AND.
						query.Add(q1, Occur.MUST);

						if (itemType != ItemTypeEnum.Unknown) {
							var keywordAnalyzer = new KeywordAnalyzer();
							parser = new QueryParser(LUCENE_VERSION, "itemType", keywordAnalyzer);
							var itemq = parser.Parse(((int)itemType).ToString());
							itemq.SetBoost(0);
							query.Add(itemq, Occur.MUST);
						}

						if (isContents) {
							parser = new QueryParser(LUCENE_VERSION, "isContents", new KeywordAnalyzer());
							var contentsq = parser.Parse("Y");
							contentsq.SetBoost(0);
							query.Add(contentsq, Occur.MUST);
						}

						// TermRangeQuery compares terms as strings, so both bounds go through the
						// same LuceneUtils.PadForNumber used for the indexed "price" field. An
						// EndPriceRange of 0 leaves the upper end open, using maxPrice as the
						// bound. Both ends are inclusive.
						if (searchOptions.FilterType == SearchOptions.SearchFilterType.PRICE) {
							//Price
							string beginRangeStr = LuceneUtils.PadForNumber(searchOptions.BeginPriceRange);
							const string maxPrice = "9999999999";

							string endRangeStr = searchOptions.EndPriceRange == 0 ? maxPrice : LuceneUtils.PadForNumber(searchOptions.EndPriceRange);
							var rangeq = new TermRangeQuery("price", beginRangeStr, endRangeStr, true, true);
							rangeq.SetBoost(0);
							query.Add(rangeq, Occur.MUST);
						}

						// All hits are requested. HandlePLItemResults keeps the top MAX_RESULTS of
						// them, in score order.
						var hits = indexSearcher.Search(query, indexSearcher.MaxDoc());
						HandlePLItemResults(searchOptions, indexSearcher, ref results, hits, MAX_RESULTS, translator);
					}
					catch (ParseException ex) {
						Log.WriteLog(LogLevel.Error, ex.Message);
					}
				}
			}

			return results;
		}



		#endregion

		/// <summary>
		/// Converts the first maxResults hits, in score order, into PaletteSearchResult objects. It
		/// reads the stored fields, translates display codes back to internal codes when a
		/// translator is given, and builds item IDs. It then replaces the list with the grouped
		/// order from GroupPLResults. Zero hits leave the list untouched.
		/// </summary>
		private static void HandlePLItemResults(
			[NotNull] SearchOptions searchOptions,
			[NotNull] IndexSearcher searcher,
			[NotNull] ref List<PaletteSearchResult> results,
			[NotNull] TopDocs topDocs,
			int maxResults, 
			[CanBeNull] ITranslator translator)
		{
			int rawResultCount = topDocs.ScoreDocs.Length;
			if (rawResultCount <= 0) {
				return;
			}

			
			string searchString = searchOptions.SearchString;
			int skGroup = 0;
			for (int i = 0; i < rawResultCount && i < maxResults; i++) {
				ScoreDoc scoreDoc = topDocs.ScoreDocs[i];
				Document doc = searcher.Doc(scoreDoc.doc);

				// Component documents are indexed with empty "cat" and "sel", so for them these
				// start empty and GetItemCodeForCmp fills them later.
				string catCode = doc.Get("cat").ToUpper();
				string selCode = doc.Get("sel").ToUpper();
				string cat = translator != null ? translator.CatCodeFromDisplay(catCode) : catCode;
				string sel = translator != null ? translator.SelCodeFromDisplay(cat, selCode) : selCode;


				ItemTypeEnum type = ItemTypeEnum.PLItem;
				string typeStr = doc.Get("itemType");
				int parsedInt;
				// A missing or non-numeric "itemType" leaves the type as PLItem.
				if (typeStr.Length > 0 && int.TryParse(typeStr, out parsedInt)) {
					type = (ItemTypeEnum)parsedInt;
				}
				
				string rawCompCode = doc.Get("comp_code");
				string compCode = string.Empty;
				// compCode stays empty for price list items, which are indexed with an empty code,
				// and whenever there is no translator.
				if (!string.IsNullOrEmpty(rawCompCode) && translator != null) {
					compCode = translator.CmpCodeFromDisplay(DivType.GetDivTypeCode(type), rawCompCode);
				}

				string itemCode;
				switch (type) {
					// Price list items get their ID from category and selector. Every other type
					// gets it from the component code, which also overwrites cat and sel.
					case ItemTypeEnum.PLItem:
					case ItemTypeEnum.Unknown:
						itemCode = Item.BuildCode(cat, sel);
						break;

					default:
						// Assemble component PL item IDs to something the code understands
						itemCode = GetItemCodeForCmp(type, compCode, out cat, out sel);
					break;
				}

				bool isContents = IDbUtils.ObjectToBoolean(doc.Get("isContents"));
				string desc = translator != null ? translator.ItemDescFromDisplay(cat, sel, doc.Get("desc")) : doc.Get("desc");				
				string skString = doc.Get("skgroup");
				// Components are stored with "0", so they parse to 0. Only an empty stored value
				// falls back to 9501.
				if (skString.Length == 0) {
					skGroup = 9501;
				}
				else {
					SysConvert.StringToInt(skString, out skGroup);
				}

				var doc1 = new PaletteItemDoc();

                doc1.ID = itemCode;
				doc1.Desc = desc;
				doc1.Selector = sel;
				doc1.Category = cat;
				doc1.SketchGroup = skGroup;
				doc1.ItemType = type;
				doc1.CompCode = compCode;

				// Marks results whose ID or component code contains the uppercased search text.
				// For example, "ab1" matches the ID "XAB12".
				bool match = itemCode.Contains(searchString.ToUpper());
				if (!match) {
					match = compCode.Contains(searchString.ToUpper());
				}

				results.Add(new PaletteSearchResult(doc1, match, isContents));
			}

			// ref is needed because grouping produces a new list, which replaces the caller's.
			results = GroupPLResults(results);
		}

		/// <summary>
		/// Works out the item ID, category and selector for a component hit. For labor, material
		/// and equipment components whose code has no selector part, the category becomes the
		/// division's default and the whole code becomes the selector. Any other code is used as
		/// the ID as it stands and split into category and selector.
		/// </summary>
		private static string GetItemCodeForCmp(ItemTypeEnum type, [NotNull] string compCode, out string realCat, out string realSel) {
			// First look to see if this was an old item code stored in the search index.
			// Old index's will be removed eventually, but I don't want to break existing databases.
			string divCode = DivType.GetDivTypeCode(type);
			string defCat = DivType.GetDefCatForCmpItems(divCode);

			string oldCat, oldSel;
			Item.ExtractCodePieces(compCode, out oldCat, out oldSel);

			switch (type) {
				case ItemTypeEnum.LaborComp:
				case ItemTypeEnum.MaterialComp:
				case ItemTypeEnum.EquipmentComp:
					// A code with a selector part falls out of the switch and is handled as a
					// new-style code below.
					if (string.IsNullOrEmpty(oldSel)) {
						realCat = defCat;
						realSel = compCode;
						return Item.BuildCode(realCat, realSel);
					}
				break;
			}

			// This is a new kind of component.  Cat is the brand, sel is the item code.
			string newCode = compCode;
			Item.ExtractCodePieces(newCode, out realCat, out realSel);
			return newCode;
		}

		/// <summary>
		/// Puts results whose IDs are equal once '+', '-', '&lt;' and '&gt;' are removed next to
		/// each other. Each group appears where its first member stood in score order. For example,
		/// IDs "A-1", "B", "A+1" give the keys "A1", "B", "A1", and the output is both A1 items
		/// (sorted) followed by "B".
		/// </summary>
		[NotNull] private static List<PaletteSearchResult> GroupPLResults([NotNull] List<PaletteSearchResult> listIn)
		{
			var dict = new Dictionary<string, List<PaletteSearchResult>>();
			foreach (var curItem in listIn)
			{
				var strippedId = StripPLId(curItem.PaletteItem.ID);
				List<PaletteSearchResult> curList;
				if (dict.TryGetValue(strippedId, out curList))
				{
					curList.Add(curItem);
				}
				else
				{
					curList = new List<PaletteSearchResult>();
					curList.Add(curItem);
					dict.Add(strippedId, curList);
				}
			}

			
            var results = new List<PaletteSearchResult>();
			foreach (var baseItem in listIn)
            {
                var strippedId = StripPLId(baseItem.PaletteItem.ID);
                List<PaletteSearchResult> subGroup;
                if (dict.TryGetValue(strippedId, out subGroup))
                {
                    // Removing the key means later members of the same group add nothing, so each
                    // group is added exactly once.
                    dict.Remove(strippedId);
                    SortSubrgoup(subGroup);
                    results.AddRange(subGroup);
                }
            }

			return results;
		}

		private static void SortSubrgoup([NotNull] List<PaletteSearchResult> subList) {
			if (subList.Count <= 1) { return; }

			// Uses string.CompareTo, which is culture-sensitive, so marker characters may not sort
			// in ordinal order.
			subList.Sort((x, y) => x.PaletteItem.ID.CompareTo(y.PaletteItem.ID));
		}

		private static string StripPLId([NotNull] string plID)
		{
			return plID.Replace("+", "").Replace("-", "").Replace("<", "").Replace(">", "");
		}

		/// <summary>
		/// Closes the static searcher, which affects every instance, and drops this instance's
		/// cache. Later calls to GetSearcher open a new searcher.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (_searcher != null) {
				_searcher.Close();
				_searcher = null;
				_plSearcherDir = null;
			}

			if (_cache != null) {
				_cache.Clear();
				_cache = null;
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// True only when the version file holds exactly CURRENT_PLINDEX_VERSION. A missing or
		/// unparsable file reads as 0 and fails.
		/// </summary>
		public static bool IsPLIndexCompatible(
			[NotNull] string indexDir) {

			var version = GetPLVersion(indexDir);
			return version == CURRENT_PLINDEX_VERSION;
		}

		private static int GetPLVersion(
			[NotNull] string indexDir) {

			var ret = 0;

			string versionFile = Path.Combine(indexDir, VERSION_FILE);
			if (File.Exists(versionFile)) {
				using (var sr = new StreamReader(versionFile, false)) {
					string contents = sr.ReadToEnd();
					// On a parse failure TryParse leaves ret at 0, which counts as incompatible.
					int.TryParse(contents, out ret);
					sr.Close();
				}
			}

			return ret;
		}

		/// <summary>
		/// True when realCat is the code of a category flagged IsContents. A null list or a blank
		/// code gives false.
		/// </summary>
		private static bool IsContentsItem(CategoriesDoc categories, string realCat) {
			if (categories != null && !string.IsNullOrWhiteSpace(realCat)) {
				foreach (var curCat in categories.Where(c => c.IsContents)) {
					if (curCat.Code == realCat) {
						return true;
					}
				}
			}

			return false;
		}


		#region Index creation

		/// <summary>
		/// Thread entry for StartCreatingPLIndex. It ignores any argument that is not
		/// CreateIndexParams and discards the resulting directory.
		/// </summary>
		private static void BeginIndexing([NotNull] object indexParams) {
			string indexDir;
			
			var parameters = indexParams as CreateIndexParams;
			if (parameters != null)
			{
			    PriceListGetter plGetter = () => parameters.PL;
			    CreatePLIndexIfNecessary(plGetter, parameters.CoreTables, parameters.Translator, out indexDir);
			}
		}

		/// <summary>
		/// Starts building the index on a below-normal-priority background thread and returns
		/// immediately. A search on the same price list meanwhile blocks on the per-share lock or
		/// on the lock file until the build ends.
		/// </summary>
		public static void StartCreatingPLIndex(
			[NotNull] PriceList pl, 
			[NotNull] ICoreTables coreTables,
			[NotNull] ITranslator translator) {

			var backgroundThread = new ParameterizedThreadStart(BeginIndexing);
			var indexingThread = CoreThread.Create("Create PL Index", backgroundThread);
			// parms
			var parms = new CreateIndexParams();
			parms.PL = pl;
			parms.CoreTables = coreTables;
			parms.Translator = translator;

			indexingThread.Priority = ThreadPriority.BelowNormal;
			indexingThread.Start(parms);
		}

        public static bool CreatePLIndexIfNecessary(
			[NotNull] PriceList pl,
			[NotNull] ICoreTables coreTables,
			[NotNull] ITranslator translator,
			[NotNull] out string indexDir,
			[CanBeNull] string sharedDescriptionIn = null)
		{
		    // Wraps the price list in a getter for the main overload.
		    return CreatePLIndexIfNecessary(() => pl, coreTables, translator, out indexDir, sharedDescriptionIn);
		}
		
	    /// <summary>
	    /// Resolves the index directory for a price list and builds the index when it is missing or
	    /// from an older version. Every path that returns yields true, and exceptions propagate to
	    /// the caller. indexDir is set on return for the caller's search.
	    /// </summary>
	    public static bool CreatePLIndexIfNecessary(
			[NotNull] PriceListGetter plGetter,
			[NotNull] ICoreTables coreTables,
			[NotNull] ITranslator translator,
			[NotNull] out string indexDir,
			[CanBeNull] string sharedDescriptionIn = null)
		{
			string share;
			PriceList pl = null;

			// The price list is only fetched here when no shared description is supplied.
			// Otherwise it is fetched later, and only if a build is needed.
			if (sharedDescriptionIn == null) {
				pl = plGetter.Invoke();
				share = PlSearchUtils.GetSharedNum(pl, translator);
			}
			else {
				share = sharedDescriptionIn;
			}

			object lockObject;
			bool lockObjExists;
			// Get-or-create of the lock for this share. Only the dictionary lookup holds the
			// dictionary lock, so other shares are not blocked during a build.
			lock (_indexLockObjects) {
				lockObjExists = _indexLockObjects.TryGetValue(share, out lockObject);
				if (!lockObjExists) {
					// Didn't exist
					lockObject = new object();
					_indexLockObjects.Add(share, lockObject);
				}
			}

			lock (lockObject) {
				// Check if a PL index exists for the selected pricelist
				IGlobalData tbl = coreTables.GlobalData;
				// First find the global data for the Number of the selected price list
				string strBuf;
				XactDoc guidXactDoc;
				// GlobalData maps the shared number to the current directory name. Without an
				// entry, the shared number itself is the name.
				bool exists = tbl.Get(GlobalDataType.PriceListSearchIndexName, share, out strBuf, out guidXactDoc);
				if (!exists) {
					strBuf = share;
				}

				/* Get the directory path where this Price list's index is stored (or would be stored when needed */
				indexDir = Path.Combine(Paths.DataXM8PLIndexPath, strBuf);

				// Waits while another process or thread holds the ".lck" file for this directory,
				// so a half-built index is not judged.
				WaitForIndexCreation(indexDir);
				
				var dirIsBad = !Directory.Exists(indexDir);
                // An old-format index is never opened. A new directory name is made instead: a
                // non-digit ending first gets "_" appended, then SysString.IncrementCode changes
                // it, so the build below writes to a fresh directory.
                if (!dirIsBad && !IsPLIndexCompatible(indexDir)) {
                    char lastChar = strBuf[strBuf.Length - 1];
                    if (lastChar < '0' || lastChar > '9') {
                        strBuf += "_";
                    }

                    SysString.IncrementCode(ref strBuf, MAX_INDEX_DIR_LENGTH);
                    indexDir = Path.Combine(Paths.DataXM8DataPath, Path.Combine(PL_INDEX, strBuf));
					dirIsBad = true;
                }

				// Builds when the directory is missing or was replaced above. The price list is
				// fetched only now if it was not needed earlier.
				if (dirIsBad) {
					if (pl == null) {
						pl = plGetter.Invoke();
					}

					// exists decides whether CreatePLIndex updates or adds the GlobalData entry
					// naming strBuf.
					CreatePLIndex(indexDir, pl, translator, exists, share, strBuf, guidXactDoc, tbl);
				}
			} // lock
			return true;
		}

		private static string GetLockFilename([NotNull] string indexDir) {
			return indexDir + ".lck";
		}

		/// <summary>
		/// Polls every 100 ms while the lock file exists, at most INDEX_CREATION_TIMEOUT times
		/// (about 60 s). A lock file still present after that is deleted so work can go on.
		/// </summary>
		private static void WaitForIndexCreation([NotNull] string indexDir) {
			string lockFilename = GetLockFilename(indexDir);

			var tryCounter = 0;
			while (File.Exists(lockFilename) && tryCounter < INDEX_CREATION_TIMEOUT)
			{
				Thread.Sleep(100);
				tryCounter++;	
			}

			if (tryCounter >= INDEX_CREATION_TIMEOUT) {
				//This should never happen, but just in case...
				File.Delete(lockFilename);
			}
		}

		/// <summary>
		/// Loops until this caller creates the lock file with FileMode.CreateNew, which throws
		/// while another holder's file exists. Any exception, whatever its cause, leads to another
		/// wait and retry.
		/// </summary>
		private static void GetExclusiveLock(string indexDir) {
			string lockFilename = GetLockFilename(indexDir);
			var createdLock = false;
			while (!createdLock)
			{
				try
				{
					WaitForIndexCreation(indexDir);
					using (File.Open(lockFilename, FileMode.CreateNew))
					{
					}
					createdLock = true;
				}
				catch { }
			}
		}


		/// <summary>
		/// Writes a complete index into indexDir while holding the lock file and _indexingLockObj.
		/// It adds every price list item and then every material, equipment and labor component,
		/// writes the version file and records the directory name in GlobalData. The lock file is
		/// deleted on every exit.
		/// </summary>
		private static void CreatePLIndex(string indexDir, PriceList pl, ITranslator translator, bool exists, string shared, string sharedDesc, XactDoc plIndexDoc, IGlobalData tbl) {

			GetExclusiveLock(indexDir);

			try
			{
				// A directory that already has files was built by whoever held the lock before, so
				// it is left as it is and GlobalData is not touched.
				if (Directory.Exists(indexDir) && Directory.EnumerateFiles(indexDir).Any())
				{
					return;
				}

				lock (_indexingLockObj)
				{
					var helper = new IndexHelper(null, null, new XStandardAnalyzer(), null, null, false);

					// use a per field analyzer to give more power to some fields than others
					var analyzer = new PerFieldAnalyzerWrapper(new XPorterStandardAnalyzer());
					analyzer.AddAnalyzer("cat", new SimpleAnalyzer());
					analyzer.AddAnalyzer("catsel", new KeywordAnalyzer());
					analyzer.AddAnalyzer("sel", new SimpleAnalyzer());
					analyzer.AddAnalyzer("partial", new XStandardAnalyzer());
					analyzer.AddAnalyzer("comp_code", new SimpleAnalyzer());

					// Lucene's own write lock is turned off. Exclusion rests on the ".lck" file
					// and the locks above.
					var bufDir = FSDirectory.Open(new DirectoryInfo(indexDir), new NoLockFactory());
					// create is true, so any existing index in the directory is overwritten. Each
					// field is cut at 10000 terms.
					var writer = new IndexWriter(bufDir, analyzer, true, new IndexWriter.MaxFieldLength(10000));
					// Large buffers and a high merge factor favor one bulk load. Optimize at the
					// end merges the segments.
					writer.SetUseCompoundFile(false);
					writer.SetMergeFactor(1000);
					writer.SetMaxBufferedDocs(100000);
					writer.SetRAMBufferSizeMB(500);
					// Add the description of the item to the index
					var completeItemList = pl.GetCompleteItemList();
					// Category description and contents flag are looked up only when the category
					// changes from the previous item, and reused for the rest.
					string oldCat = "";
					string indCat = string.Empty;
					bool isContents = false;
					CategoriesDoc categories = pl.PLDoc.Categories;

					for (var j = 0; j < completeItemList.Count; j++) {
						string itemKey = completeItemList[j];
						string cat, sel;
						Item.ExtractCodePieces(itemKey, out cat, out sel);

						ItemDoc item = default(ItemDoc);

						// Items the price list cannot return are skipped.
						if (!pl.GetItem(cat, sel, out item)) { continue; }
						if (cat.ToUpper() == "JWL" && sel.ToUpper().StartsWith("IQ")) { continue; }

						// An exception for one item is swallowed, so that item is left out and
						// indexing goes on.
						try {
							if (oldCat != cat) {
								oldCat = cat;
								indCat = string.Empty;
								CategoryDoc catDoc;
								if (categories != null && categories.Get(cat, out catDoc)) {
									indCat = translator.CatDescToDisplay(catDoc.Code, catDoc.Desc);
								}

								isContents = IsContentsItem(categories, cat);
							}

							var dispCat = translator.CatCodeToDisplay(cat);
							var dispSel = translator.SelCodeToDisplay(cat, sel);
							var dispDesc = translator.ItemDescToDisplay(cat, sel, item.Description);

							int searchFactor = item.SearchFactor;
							var transferDoc = TransferItemDoc.Create();
							var defAct = item.DefaultActivity;
							transferDoc.GetFromPriceList(
								pl, 
								item, 
								defAct, 
								ItemFlags.PLItem & ~ItemFlags.Components & ~ItemFlags.ComponentBSCInfo,
								LaborEfficienciesType.RSRWithFactor);

							// The unit price for the default activity is what the PRICE filter in
							// DoPLSearch searches.
							var price = (decimal)transferDoc.GetUnitPrice(defAct, 2);
							AddPLItem(
								writer,
								helper,
								dispCat,
								dispSel,
								dispDesc,
								indCat,
								item.SketchGroup,
								string.Empty,
								ItemTypeEnum.PLItem,
								searchFactor,
								isContents,
								price);
						}
						catch { }
					}	// completeItemList

					// Components are indexed with empty category, selector and category
					// description, sketch group 0, search factor 0 and price 0. Their code goes
					// into "comp_code".
					var componentsDoc = pl.PLDoc.Components;
					
					MaterialComponentDoc matCompDoc;
					var matComps = componentsDoc.MaterialComponents;
					// GetFirst/GetNext walk each component list. An empty list adds nothing.
					if (matComps.GetFirst(out matCompDoc)) {
						do {
							var dispCat = translator.CmpCodeToDisplay(matCompDoc.Div, matCompDoc.Code);
							var dispDesc = translator.CmpDescToDisplay(matCompDoc.Div, matCompDoc.Code, matCompDoc.Desc);
							AddPLItem(writer, helper, 
								string.Empty, string.Empty, dispDesc, string.Empty, 
								0, dispCat, ItemTypeEnum.MaterialComp, 0, false, 0);
						} while (componentsDoc.MaterialComponents.GetNext(ref matCompDoc));
					}

					EquipmentComponentDoc eqCompDoc;
					var eqComps = componentsDoc.EquipmentComponents;
					if (eqComps.GetFirst(out eqCompDoc)) {
						do {
							var dispCat = translator.CmpCodeToDisplay(eqCompDoc.Div, eqCompDoc.Code);
							var dispDesc = translator.CmpDescToDisplay(eqCompDoc.Div, eqCompDoc.Code, eqCompDoc.Desc);
							AddPLItem(writer, helper, 
								string.Empty, string.Empty, dispDesc, string.Empty, 
								0, dispCat, ItemTypeEnum.EquipmentComp, 0, false, 0);
						} while (componentsDoc.EquipmentComponents.GetNext(ref eqCompDoc));
					}

					LaborComponentDoc laborCompDoc;
					var laborComps = componentsDoc.LaborComponents;
					if (laborComps.GetFirst(out laborCompDoc)) {
						do {
							var dispCat = translator.CmpCodeToDisplay(laborCompDoc.Div, laborCompDoc.Code);
							var dispDesc = translator.CmpDescToDisplay(laborCompDoc.Div, laborCompDoc.Code, laborCompDoc.Desc);
							AddPLItem(writer, helper, 
								string.Empty, string.Empty, dispDesc, string.Empty, 
								0, dispCat, ItemTypeEnum.LaborComp, 0, false, 0);
						} while (componentsDoc.LaborComponents.GetNext(ref laborCompDoc));
					}

					// Close commits the documents. Only after that does the version file exist.
					writer.Optimize();
					writer.Close();

					// Write a version file for compatibility checking
					using (var versionFile = new StreamWriter(Path.Combine(indexDir, VERSION_FILE), false)) {
						versionFile.Write(CURRENT_PLINDEX_VERSION);
					}

					// Records strBuf as the directory name for this share, so later lookups find
					// the new index.
					if (exists) {
						tbl.Update(GlobalDataType.PriceListSearchIndexName, shared, sharedDesc, plIndexDoc);
					}
					else {
						tbl.Add(GlobalDataType.PriceListSearchIndexName, shared, sharedDesc, plIndexDoc);
					}
				} // lock
			}
			finally
			{
				// Runs on success, on the early return and on failure, so waiters are not held for
				// the full timeout.
				File.Delete(GetLockFilename(indexDir));				
			}
		}


		/// <summary>
		/// Ensures the index exists and returns its directory zipped into bytes. Returns false with
		/// XactZip's reason when zipping fails.
		/// </summary>
		public static bool GetPLIndexZippedBytes(
			[NotNull] PriceList pl, 
			[NotNull] ICoreTables coreTables, 
			[NotNull] Core.Interface.ITables.Translator translator, 
			out byte[] bytes, 
			out string reason)
		{
			bytes = null;

			reason = string.Empty;
			IGlobalData tbl = coreTables.GlobalData;
			string share = PlSearchUtils.GetSharedNum(pl, translator);
			string strBuf;
			XactDoc guidXactDoc;
			bool exists = tbl.Get(GlobalDataType.PriceListSearchIndexName, share, out strBuf, out guidXactDoc);
			if (!exists) {
				strBuf = share;
			}

			string indexDir;
			if (CreatePLIndexIfNecessary(() => pl, coreTables, translator, out indexDir)) {
				var xact = new XactZip();
				if (!xact.CreateZip(indexDir, out bytes, out reason)) {
					return false;
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Installs an index received as a zip under PL_INDEX/indexCode and records indexCode as
		/// its own directory name in GlobalData. It is serialized with builds of the same code
		/// through the shared lock dictionary.
		/// </summary>
		public static bool SetMobilePLIndex(
			[NotNull] byte[] plSearchIndexZip, 
			[NotNull] string indexCode, 
			[NotNull] IXm8State xm8State,
			out string reason)
		{
			reason = string.Empty;
            object lockObject;
            bool lockObjExists;
            lock (_indexLockObjects) {
                lockObjExists = _indexLockObjects.TryGetValue(indexCode, out lockObject);
                if (!lockObjExists) {
                    // Didn't exist
                    lockObject = new object();
                    _indexLockObjects.Add(indexCode, lockObject);
                }
            }

            lock (lockObject) {
                // Check if a PL index exists for the selected pricelist
                IGlobalData tbl = xm8State.CoreTables.GlobalData;

				// Next look at the exact directory path where this Price list's new index is to be stored
				var indexBaseDir = Path.Combine(Paths.DataXM8DataPath, PL_INDEX);
				var indexDir = Path.Combine(Paths.DataXM8DataPath, Path.Combine(PL_INDEX, indexCode));
				// Rejects codes whose combined path does not resolve strictly below the PL_INDEX
				// directory, such as "..\other" or an empty code.
				if (!IsSubfolderOf(indexBaseDir, indexDir)) {
					reason = "Invalid index code.";
					return false;
				}

				// First find the global data for the Number of the selected price list
				string strBuf;
				XactDoc guidXactDoc;
				bool exists = tbl.Get(GlobalDataType.PriceListSearchIndexName, indexCode, out strBuf, out guidXactDoc);

				// If the index directory already exists delete it (we are 
				// resyncing the last one was not good or something)
				if (exists && Directory.Exists(indexDir)) {
					Directory.Delete(indexDir, true);
				}

				// Create the directory (in case it doesn't exist)
				Directory.CreateDirectory(indexDir);

				var xact = new XactZip();
				// On unzip failure GlobalData is left unchanged and false is returned with the
				// unzip reason.
				if (xact.UnzipAll(plSearchIndexZip, indexDir, out reason)) {
					if (exists) {
						tbl.Update(GlobalDataType.PriceListSearchIndexName, indexCode, indexCode, guidXactDoc);
					}
					else {
						tbl.Add(GlobalDataType.PriceListSearchIndexName, indexCode, indexCode, guidXactDoc);
					}
			
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Both paths are made absolute and trailing separators are trimmed. The base gets one
		/// separator back. Example: base "C:\D\PLSearchIndex" and path "C:\D\PLSearchIndex\12" give
		/// true; the base itself gives false, being shorter; "C:\D\PLSearchIndex2" gives false,
		/// lacking the separator.
		/// </summary>
		private static bool IsSubfolderOf([NotNull] string baseDir, [NotNull] string path) {
			string fullBase = Path.GetFullPath(baseDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			return fullPath.Length > fullBase.Length && fullPath.StartsWith(fullBase, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Moves the GlobalData entry for this price list to a new directory name, built as in
		/// CreatePLIndexIfNecessary. The next CreatePLIndexIfNecessary finds no directory under
		/// that name and builds the index from scratch.
		/// </summary>
		private static void ResetPLSearchIndex([NotNull] PriceListGetter plGetter, [NotNull] ICoreTables coreTables, [NotNull] ITranslator translator) {
			PriceList pl = plGetter.Invoke();
			string share = PlSearchUtils.GetSharedNum(pl, translator);
			
			IGlobalData tbl = coreTables.GlobalData;
			string strBuf;
			XactDoc guidXactDoc;
			bool exists = tbl.Get(GlobalDataType.PriceListSearchIndexName, share, out strBuf, out guidXactDoc);

			if (exists) {
				char lastChar = strBuf[strBuf.Length - 1];
				if (lastChar < '0' || lastChar > '9') {
					strBuf += "_";
				}
				SysString.IncrementCode(ref strBuf, MAX_INDEX_DIR_LENGTH);

				tbl.Update(GlobalDataType.PriceListSearchIndexName, share, strBuf, guidXactDoc);
			}
			else {
				tbl.Add(GlobalDataType.PriceListSearchIndexName, share, strBuf, guidXactDoc);
			}
		}


		/// <summary>
		/// Adds the autosuggest "partial" terms. For price list items the source is "desc cat sel
		/// catsel", trimmed and uppercased: desc "Door", cat "DR", sel "X1" give "DOOR DR X1 DRX1".
		/// Components only use their uppercased code.
		/// </summary>
		private static void CreateAutoField(
			[NotNull] Document doc, 
			[NotNull] IndexHelper helper, 
			ItemTypeEnum itemType,
			[NotNull] string dispCat,
			[NotNull] string dispSel,
			[NotNull] string dispDesc,
			[NotNull] string dispCompCode) {

			string autoString = string.Format("{0} {1} {2} {1}{2}", dispDesc, dispCat, dispSel);
			string sortKey = itemType == ItemTypeEnum.PLItem ? autoString.Trim().ToUpper() : dispCompCode.ToUpper();
			helper.AddPartialWords(doc, sortKey, int.MinValue, "partial", null);
		}

		/// <summary>
		/// Builds one Lucene document for an item or component. Stored fields are the ones
		/// HandlePLItemResults reads back. "desc" and "skgroup" are stored but not searchable, and
		/// "catsel" and "price" are searchable but not stored.
		/// </summary>
		private static void AddPLItem(
			[NotNull] IndexWriter ramWriter,
			[NotNull] IndexHelper helper,
			[NotNull] string dispCat,
			[NotNull] string dispSel,
			[NotNull] string dispDesc,
			[NotNull] string dispCatDesc,
			int skGroup,
			[NotNull] string dispCompCode,
			ItemTypeEnum itemType,
			int searchFactor,
			bool isContents,
			decimal price) {

			var doc = new Document();

			doc.Add(new Field("cat", dispCat, Field.Store.YES, Field.Index.ANALYZED));
			// Analyzed, but the writer's KeywordAnalyzer for "catsel" keeps the whole
			// concatenation as one token.
			doc.Add(new Field("catsel", dispCat + dispSel, Field.Store.NO, Field.Index.ANALYZED));
			CreateAutoField(doc, helper, itemType, dispCat, dispSel, dispDesc, dispCompCode);
			doc.Add(new Field("sel", dispSel, Field.Store.YES, Field.Index.ANALYZED));
			doc.Add(new Field("comp_code", dispCompCode, Field.Store.YES, Field.Index.ANALYZED));
			doc.Add(new Field("itemType", ((int)itemType).ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
			doc.Add(new Field("desc", dispDesc, Field.Store.YES, Field.Index.NO));
			doc.Add(new Field("skgroup", skGroup.ToString(), Field.Store.YES, Field.Index.NO));
			doc.Add(new Field("price", LuceneUtils.PadForNumber(price), Field.Store.NO, Field.Index.NOT_ANALYZED));

			// The field only exists for contents items, so the "Y" filter excludes everything
			// else.
			if (isContents) {
				doc.Add(new Field("isContents", "Y", Field.Store.YES, Field.Index.NOT_ANALYZED));
			}

			if (itemType == ItemTypeEnum.PLItem) {
				// All this gets indexed and is used for searching
				doc.Add(new Field("whole", LuceneUtils.RemoveDuplicateStrings(string.Format("{0} {1} {2} {3} {0}{1}", dispCat, dispSel, dispDesc, dispCatDesc)), Field.Store.NO, Field.Index.ANALYZED));
			}
			else {
				doc.Add(new Field("whole", LuceneUtils.RemoveDuplicateStrings(string.Format("{0} {1}", dispCompCode, dispDesc)), Field.Store.NO, Field.Index.ANALYZED));
			}

			// A search factor of 0 leaves the default boost of 1. Positive values raise it above 1
			// and negative values lower it below 1, for example -1 gives 0.5.
			if (searchFactor != 0) {
				if (searchFactor > 0) {
					// 5 -> 1.05 at most
					// 100 -> 2.00 at most
					doc.SetBoost((float)(1 + .01*searchFactor));
				}
				else {
					// -10 -> 1 / 20 = .05
					// -100 -> 1 / 200 = .005
					doc.SetBoost((float)(1.0 / (searchFactor * -2)));
				}
			}

			ramWriter.AddDocument(doc);
		}

		#endregion
	}
}
