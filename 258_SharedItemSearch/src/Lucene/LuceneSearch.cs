/*
 * Searches a price list stored as an on-disk Lucene index and reranks the hits with usage counts
 * kept in a SQLite usage table. Each instance targets one index folder per price list and culture,
 * under a LuceneDatabase folder next to the database file, filled either from a zipped prebuilt
 * index or from raw entries through LuceneIndexWriter. UpdateSearch cleans the text, builds one
 * boolean query over many boosted fields, and turns the hits into PLItems scored by rank. When the
 * usage table holds rows for those hits, it adjusts the scores and resorts. Boosts and field
 * switches are static, so they apply to every instance at once.
 */
using Core.Data;
using Core.Sys.Zip;
using Mobile.Lucene.Index;
using Mobile.Lucene.Net.Analysis;
using Mobile.Lucene.Net.Documents;
using Mobile.Lucene.Net.Index;
using Mobile.Lucene.Net.QueryParsers;
using Mobile.Lucene.Net.Search;
using Mobile.Lucene.Net.Store;
using Mobile.Lucene.Net.Util;
using Mono.Data.Sqlite;
using Shared.IoC;
using Shared.Logging;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Directory = System.IO.Directory;

namespace Shared.ItemSearch.Lucene
{

	/// <summary>
	/// Class supporting the search for spare parts using lucene
	/// </summary>
	public class LuceneSearch : ItemDatabase, IItemSearch
	{
		#region Members

		// Boosting properties
		private static float catBoost = 10f;
		/// <summary>
		/// Boosts weight each field's clause against the others in SetupQuery; for global price
		/// lists the partial-phrase and whole clauses use globalPhraseBoost instead.
		/// </summary>
		private static float selBoost = 1.75f;
		private static float catselBoost = 1f;
		private static float descBoost = 1.5f;
		private static float catDescBoost = 1.5f;
		private static float partBoost = 1f;
		private static float wholeBoost = .5f;
		private static float globalPhraseBoost = 10f;
		private static float synonymBoost = .5f;
		private static float synonymPartialBoost = .5f;

		//Note: will be fetched from backend after pro data updates
		public static bool useCat = true;
		/// <summary>
		/// Each flag switches one field clause on or off in SetupQuery; useCatSel also selects
		/// partial_catsel and whole_catsel over partial and whole.
		/// </summary>
		public static bool useSel = true;
		public static bool useCatSel = true; //Our Catsels are alphanumeric, trough some items are numeric catsels
		public static bool useTransCatSel = true;
		public static bool useDesc = true;
		public static bool useCatDesc = true;
		public static bool usePartial = true;
		public static bool useWhole = true;
		public static bool usePartSynonyms = true;
		public static bool useSynonyms = true;


		private bool _isGlobal = false;
		private string _priceListName;
		private string _folderPath = "";
		private string _culture = string.Empty;
		private LuceneIndexWriter _indexWriter;
		/// <summary>
		/// Static, so usage-table writes from every instance in the process are serialized on this
		/// one lock.
		/// </summary>
		private static readonly object _dbLock = new object();
		private const string LuceneDatabaseFolder = "LuceneDatabase";
		private const Mobile.Lucene.Net.Util.Version LUCENE_VERSION = Mobile.Lucene.Net.Util.Version.LUCENE_30;
		
		#endregion
		private const string CatSelKey = "CatSel";
		private const string UsesKey = "uses";

		/// <summary>
		/// Must equal the first line of an index folder's IndexVersion file for IsRightVersion to
		/// accept the index, apart from the 1.0 fallback.
		/// </summary>
		public static string LuceneIndexVersion
		{
			get { return "3.0.53"; }
		}

		#region constructors etc

		public LuceneSearch(string databaseFilePath, string priceListName, string culture, bool isGlobal, bool contentsOnly = false)
			: base(databaseFilePath)
		{
			Setup(databaseFilePath, priceListName, culture, isGlobal, contentsOnly);
		}

		public LuceneSearch(string databaseFilePath, string priceListName, string culture, bool isGlobal, IConnectionHandler connectionHandler, bool contentsOnly = false)
			: base(databaseFilePath, connectionHandler)
		{
			Setup(databaseFilePath, priceListName, culture, isGlobal, contentsOnly);
		}

		/// <summary>
		/// PriceListName is set before _indexWriter exists, which is why its setter null-checks the
		/// writer; the writer gets the name through its constructor instead. The index root is the
		/// database file's folder plus LuceneDatabase, e.g. db/items.db gives db/LuceneDatabase; a
		/// bare file name yields a relative LuceneDatabase folder.
		/// </summary>
		private void Setup(string databaseFilePath, string priceListName, string culture, bool isGlobal, bool contentsOnly)
		{
			_culture = culture;
			_isGlobal = isGlobal;

			PriceListName = priceListName;

			CurrentSearchItems = new List<PLItem>();
			CurrentItemsSortedWithoutUsageWeight = new List<PLItem>();

			ContentsOnly = contentsOnly;

		   _folderPath = Path.GetDirectoryName(databaseFilePath);
			_folderPath = _folderPath ?? string.Empty;
			_folderPath = Path.Combine(_folderPath, LuceneDatabaseFolder);


			_indexWriter = new LuceneIndexWriter(_folderPath, priceListName, culture, contentsOnly);


			var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
			logger?.Log(MessageLevel.Info, MessageSensitivity.Anonymous, $"Using price list: {PriceListName}");
		}

		#endregion

		#region search

		public string PriceListName {
			get { return _priceListName;}
			// Passes the new name on to the writer, so writes and searches keep using the same
			// price list name.
			set
			{
				_priceListName = value;
				if (_indexWriter != null)
					_indexWriter.PriceListName = value;
			}
		}

		public List<PLItem> CurrentSearchItems { get; private set; }
		public List<PLItem> CurrentItemsSortedWithoutUsageWeight { get; private set; }

		public bool ContentsOnly { get; set; }

		public async Task UpdateSearchAsync(string searchText, CancellationToken token, int searchQueryCount)
		{
			await Task.Run(() => UpdateSearch(searchText, token, searchQueryCount));
		}

		/// <summary>
		/// CurrentSearchItems is cleared first, so a text that is blank after cleaning leaves an
		/// empty result while CurrentItemsSortedWithoutUsageWeight still holds the previous search.
		/// Otherwise the snapshot is taken before the usage resort, which keeps the pure rank
		/// order.
		/// </summary>
		public void UpdateSearch(string searchText, CancellationToken token, int searchQueryCount)
		{
			token.ThrowIfCancellationRequested();

			CurrentSearchItems.Clear();

			searchText = SearchStringCleaner.CleanSearchString(searchText);


			if (string.IsNullOrWhiteSpace(searchText)) return;

            var catSels = SearchLucene(searchText, searchQueryCount);

		    CurrentItemsSortedWithoutUsageWeight = new List<PLItem>(CurrentSearchItems);

			//	All docs score the same, - opens up for some ranking via usage
			if (!string.IsNullOrEmpty(catSels) && ShouldResort(catSels))
			{
				// Sorts by descending Score, so exact matches and often-used items rise; List.Sort
				// is unstable, so items with equal scores may swap places.
				CurrentSearchItems.Sort(delegate (PLItem a, PLItem b) {
					return b.Score.CompareTo(a.Score);
				});
			}
		}

		/// <summary>
		/// Fills CurrentSearchItems from the top hits and returns their cat+sel values as an SQL IN
		/// list such as ('AB12','CD34'). Scores encode rank: with 4 hits, items get 4/4, 3/4, 2/4
		/// and 1/4. Hits skipped by ContentsOnly don't use up a rank, because the score is based on
		/// the count of items already added.
		/// </summary>
		private string SearchLucene(string searchText, int searchQueryCount)
		{
			Query query = SetupQuery(searchText);
			// The search text with spaces removed and uppercased, e.g. "ab 12" becomes "AB12", is
			// compared with each hit's cat plus sel to detect an exact match.
			string transCatSel = searchText.Replace(" ", string.Empty).ToUpper();
			string catSels = string.Empty;
			using (var directory = FSDirectory.Open(IndexPathForPriceList()))
			using (var searcher = new IndexSearcher(directory))
			{
				TopDocs topDocs = searcher.Search(query, searchQueryCount);

				for (int i = 0, len = topDocs.ScoreDocs.Count(); i < len && i < searchQueryCount; i++)
				{
					ScoreDoc scoreDoc = topDocs.ScoreDocs[i];

					var document = searcher.Doc(scoreDoc.Doc);
					var transCatSelVal = document.Get("cat") + document.Get("sel");

					string isContents = document.Get("isContents");

					var isContentsValue = isContents == "Y" ? true : false;

					if (ContentsOnly == true && isContentsValue == false)
						continue;

					var res = new PLItem
					{
						ItemId = document.Get("itemID"),
						TransCatSel = transCatSelVal,
						ItemDescription = document.Get("localized_desc"),
						IsContents = isContentsValue,
						Score = (float)(len - CurrentSearchItems.Count) / (float)len
					};

					//Add exact matches to top of list
					if (transCatSelVal == transCatSel)
					{
						// Adding 1 lifts an exact match above every rank score, which is at most
						// 1. Inserting at 0 leaves several exact matches in reverse hit order
						// until the resort runs.
						res.Score += 1f;
						CurrentSearchItems.Insert(0, res);
					}
					else
					{
						CurrentSearchItems.Add(res);
					}

					// Doubling single quotes keeps each value a single SQL string literal inside
					// the IN list that ShouldResort appends to its query.
					var quotedCatSel = transCatSelVal.Replace("'", "''");
					catSels += string.IsNullOrEmpty(catSels) ? "('" + quotedCatSel + "'" : ",'" + quotedCatSel + "'";
				}

				if (!string.IsNullOrEmpty(catSels))
					catSels += ")";
			}

			return catSels;
		}

		/// <summary>
		/// searchText here is the IN list from SearchLucene. Each stored uses value is subtracted
		/// from the matching item's Score. Uses are negative counts (IncrementItemUse decrements
		/// them), so this raises the score: an item at 0.5 with uses -3 ends at 3.5. Any exception,
		/// such as a missing usage table, is written to the console, and the flag reached so far is
		/// returned.
		/// </summary>
		private bool ShouldResort(string searchText)
		{
			var hasUsageData = false;

			try
			{
				using (var command = _connection.CreateCommand())
				{
					const string getUsages = "SELECT catsel, uses FROM usage WHERE catsel IN ";
					command.CommandText = getUsages + searchText;

					using (var reader = command.ExecuteReader())
					{
						hasUsageData = reader.HasRows;
						while (reader.Read())
						{
							var catSelItmIndex = CurrentSearchItems.FindIndex(x => x.TransCatSel == reader[CatSelKey].ToString());

							CurrentSearchItems[catSelItmIndex].Score -= Convert.ToInt32(reader[UsesKey]);

						}
					}
				}
			}
			catch (Exception ex)
			{
				System.Console.WriteLine(ex.Message);
			}

			return hasUsageData;
		}
		#endregion

		#region Table Management

		//CREATE
		public Task CreatePriceListTableAsync(Byte[] data)
		{
			return Task.Run(() => CreatePriceListTable(data));
		}

		/// <summary>
		/// Installs a zipped prebuilt index. It ensures the usage table exists, then unzips into
		/// this price list's culture folder. After that it checks the IndexVersion file and that
		/// the index holds documents. Load or unzip failures close the archive and throw. A wrong
		/// version or an empty index deletes the whole price-list folder, every culture included,
		/// before throwing.
		/// </summary>
		public void CreatePriceListTable(Byte[] data)
		{
			CreateUsageCountTable();

			XactZip xactZip = new XactZip();
			string error;

			if (!xactZip.Load(data, out error))
			{
				Core.Data.Log.WriteLog(LogLevel.Error, $"Import of Lucene PriceList '{PriceListName}_{_culture}' failed.\n{error}");
				xactZip.Close(true);
				throw new LuceneSearchException(LuceneSearchException.ErrorType.Loading, error); // Not the best error translation :-/
			}

			if (!xactZip.Unzip(IndexPathForPriceList(), out error))
			{
				Core.Data.Log.WriteLog(LogLevel.Error, $"Import of Lucene PriceList '{PriceListName}_{_culture}' failed.\n{error}");
				xactZip.Close(true);
				throw new LuceneSearchException(LuceneSearchException.ErrorType.UnZipping, error);
			}

			if (!IsRightVersion())
			{
				DropPriceListTable();
				throw new LuceneSearchException(LuceneSearchException.ErrorType.Loading, "");
			}

			if (!PriceListHasItems())
			{
				DropPriceListTable();
				throw new LuceneSearchException(LuceneSearchException.ErrorType.NoData, error);
			}
		}

		/// <summary>
		/// Reads only the first line of IndexVersion; a missing folder or file counts as a wrong
		/// version, while any other read error propagates.
		/// </summary>
		public bool IsRightVersion()
		{
			try
			{
				using (var f = new StreamReader(Path.Combine(IndexPathForPriceList(), "IndexVersion")))
				{
					var v = f.ReadLine();
					if (v != LuceneIndexVersion && v != "1.0") // fallback to 1.0 as some backends haven't been updated yet
					{
						return false;
					}
				}
			}
			catch (DirectoryNotFoundException)
			{
				return false;
			}
			catch (FileNotFoundException)
			{
				return false;
			}

			return true;
		}

		public Task CreatePriceListTableAsync(List<PriceListEntry> priceListEntries, List<SynonymEntry> synonyms)
		{
			return Task.Run(() => CreatePriceListTable(priceListEntries, synonyms));
		}

		/// <summary>
		/// Builds the index from raw entries through the writer after ensuring the usage table;
		/// unlike the zip path, no version or item check follows.
		/// </summary>
		public void CreatePriceListTable(List<PriceListEntry> priceListEntries, List<SynonymEntry> synonyms)
		{
			CreateUsageCountTable();
			_indexWriter.CreatePriceListTable(priceListEntries, synonyms);
		}

		/// <summary>
		/// IF NOT EXISTS lets every create path call this repeatedly; catSel as primary key keeps
		/// one usage row per item.
		/// </summary>
		private void CreateUsageCountTable()
		{
			lock (_dbLock)
			{
				using (var transaction = _connection.BeginTransaction())
				{
					using (var cmnd = _connection.CreateCommand())
					{
						cmnd.Transaction = transaction;
						cmnd.CommandText = "CREATE TABLE IF NOT EXISTS usage (catSel TEXT PRIMARY KEY, uses INTEGER)";
						cmnd.ExecuteNonQuery();
					}

					transaction.Commit();
				}
			}
		}
		#endregion

		#region Usage ranking

		public async Task IncrementItemUseAsync(string catSel)
		{
			await Task.Run(() => IncrementItemUse(catSel));
		}

		/// <summary>
		/// Counts uses downward from 0: the first call inserts 0 and then sets it to -1, and the
		/// next call sets -2, which ShouldResort turns into a higher score. The single parameter
		/// stays on the command, so the UPDATE reuses the same catSel, and both statements commit
		/// together.
		/// </summary>
		public void IncrementItemUse(string catSel)
		{
			lock (_dbLock)
			{
				using (var transaction = _connection.BeginTransaction())
				{
					using (var cmnd = _connection.CreateCommand())
					{
						//add if it doesn't exist
						cmnd.CommandText = "INSERT OR IGNORE INTO usage (catsel, uses) VALUES (?, 0)";
						cmnd.Parameters.Add(new SqliteParameter(DbType.String) { Value = catSel });
						cmnd.ExecuteNonQuery();

						//update
						cmnd.CommandText = "UPDATE OR IGNORE usage SET uses = uses - 1 WHERE catsel = ?";

						cmnd.ExecuteNonQuery();
					}

					transaction.Commit();
				}
			}
		}
		#endregion

		#region other

		public async Task DropPriceListTableAsync()
		{
			await Task.Run(() => DropPriceListTable());
		}

		/// <summary>
		/// Deletes the price-list folder recursively, which removes the indexes for all cultures,
		/// not only _culture.
		/// </summary>
		public void DropPriceListTable()
		{
			if (Directory.Exists(PriceListDirectory()))
			{
				Directory.Delete(PriceListDirectory(), true);
			}
		}

		public async Task DropAllPriceListTablesAsync()
		{
			await Task.Run(() => DropAllPriceListTables());
		}

		/// <summary>
		/// Removes the entire LuceneDatabase folder with every price list; the usage table lives in
		/// the SQLite file and is not touched.
		/// </summary>
		public void DropAllPriceListTables()
		{
			if (Directory.Exists(_folderPath))
			{
				Directory.Delete(_folderPath, true);
			}
		}

		/// <summary>
		/// Side effect: when IsRightVersion fails, including when IndexVersion is missing, the
		/// whole price-list folder is deleted before IndexExists checks this culture's index.
		/// </summary>
		public bool PriceListExists()
		{
			bool exists = false;
			using (var directory = FSDirectory.Open(IndexPathForPriceList()))
			{
				if (!IsRightVersion())
					DropPriceListTable();

				exists = IndexReader.IndexExists(directory);
			}

			return exists;
		}

		/// <summary>
		/// Counts live documents through a read-only reader; a corrupt index is deleted and
		/// reported as empty, and other IO failures just return false.
		/// </summary>
		public bool PriceListHasItems()
		{
			bool hasItems = false;

			try
			{
				using (var directory = FSDirectory.Open(IndexPathForPriceList()))
				{
					using (IndexReader ir = IndexReader.Open(directory, true))
					{
						hasItems = ir.NumDocs() > 0;
					}
				}
			}
			catch (CorruptIndexException)
			{
				DropPriceListTable();

				return false;
			}
			catch (IOException)
			{
				return false;
			}

			return hasItems;
		}

		/// <summary>
		/// True only when the price-list folder exists and contains any entry, no matter which
		/// culture produced it.
		/// </summary>
		public bool PriceListExistsForAnyCulture()
		{
			string priceListDir = PriceListDirectory();
			return Directory.Exists(priceListDir) && Directory.GetFileSystemEntries(priceListDir).Length > 0;
		}

		/// <summary>
		/// With ids, an OR of itemID terms is required and maxHits equals the id count. With null
		/// or empty ids, up to 100 matching documents are returned. ContentsOnly adds a required
		/// isContents = Y term. The Score of the returned items is left unset.
		/// </summary>
		public List<PLItem> GetItems(List<string> itemIdsFilter)
		{
			List<PLItem> items;
			using (var directory = FSDirectory.Open(IndexPathForPriceList()))
			using (IndexReader ir = IndexReader.Open(directory, true))
			{
				using (var searcher = new IndexSearcher(ir))
				{
					var itemIdPart = new BooleanQuery();
					var combinedQuery = new BooleanQuery();

					int maxHits;

					if (itemIdsFilter != null && itemIdsFilter.Any())
					{
						maxHits = itemIdsFilter.Count;
						foreach (var itemId in itemIdsFilter)
						{
							itemIdPart.Add(new TermQuery(new Term("itemID", itemId)), Occur.SHOULD);
						}
						combinedQuery.Add(itemIdPart, Occur.MUST);
					}
					else
					{
						maxHits = 100;
						combinedQuery.Add(new MatchAllDocsQuery(), Occur.SHOULD);
					}

					if (ContentsOnly)
					{
						combinedQuery.Add(new TermQuery(new Term("isContents", "Y")), Occur.MUST);
					}

					TopDocs topDocs = searcher.Search(combinedQuery, maxHits);
					items = new List<PLItem>();

					// TotalHits can be below maxHits, so the loop bound is the smaller of the two,
					// keeping it inside ScoreDocs.
					int top = Math.Min(maxHits, topDocs.TotalHits);
					for (var i = 0; i < top; i++)
					{
						ScoreDoc scoreDoc = topDocs.ScoreDocs[i];
						var document = searcher.Doc(scoreDoc.Doc);

						items.Add(new PLItem
						{
							ItemId = document.Get("itemID"),
							TransCatSel = document.Get("cat") + document.Get("sel"),
							ItemDescription = document.Get("localized_desc"),
							IsContents = document.Get("isContents") == "Y"
						});
					}

					return items;
				}
			}
		}
		#endregion

		#region Helper methods

		private string PriceListDirectory(string priceList = null)
		{
			return Path.Combine(_folderPath, priceList ?? PriceListName);
		}

		/// <summary>
		/// Index folders nest as root/priceList/culture, e.g. LuceneDatabase/PL1/de-DE, while
		/// PriceListDirectory stops at root/priceList.
		/// </summary>
		private string IndexPathForPriceList(string priceList = null, string culture = null)
		{
			var indexPath = string.Format("{0}/{1}", priceList ?? PriceListName, culture ?? _culture); //we still want just one indexer per pricelist, not per culture
			return Path.Combine(_folderPath, indexPath);
		}

		/// <summary>
		/// Every enabled field clause is added as SHOULD to one inner query, which the parent
		/// requires. A document therefore matches when any clause matches, and it scores higher the
		/// more boosted clauses it hits. Global price lists skip desc and catdesc. catsel uses the
		/// uppercased text with KeywordAnalyzer, so the whole string forms one term.
		/// </summary>
		private Query SetupQuery(string searchString)
		{
			var parentQuery = new BooleanQuery();
			var toQuery = new BooleanQuery();

			using (var simpleAnalyzer = new SimpleAnalyzer())
			{
				//NOTE: We change the search string to remove the diacritics from the serch string hoping it might find the result, 
				//But the drawback is that if the query was like "paní", then it might result in all the parts having keyword "pan" in description or superpacks, etc. like "BALENÍ NA PANCÍŘE" OR "PřEDNÍ SLUNEČNÍ PANEL" etc. Nonetheless this is better as we need to do field specific searches which is lucene's native functionality.
				searchString = LuceneUtils.RemoveDiacritics(searchString);

				if (!_isGlobal)
				{
					if (useDesc)
						AddQuery("desc", searchString, simpleAnalyzer, toQuery, descBoost);
					if (useCatDesc)
						AddQuery("catdesc", searchString, simpleAnalyzer, toQuery, catDescBoost);
				}

				if (useCat)
					AddQuery("localized_cat", searchString, simpleAnalyzer, toQuery, catBoost);
				if (useSel)
					AddQuery("localized_sel", searchString, simpleAnalyzer, toQuery, selBoost);
				if (useCatSel)
					AddQuery("catsel", searchString.ToUpper(), new KeywordAnalyzer(), toQuery, catselBoost);

				if (usePartial)
				{
					var partialField = useCatSel ? "partial_catsel" : "partial";
					// Used only by the phrase variant below; the per-word query always uses
					// partBoost.
					var boost = _isGlobal ? globalPhraseBoost : partBoost;
					//Case 1: search for the words as they are. This will lead to doing the seach for each of the words, thereby improving the results.
					AddQuery(partialField, searchString, new XStandardAnalyzer(), toQuery, partBoost);
					//Case 2: try searching entire search string as a phrase instead of each word separately to get better results. This is required because of the newly implemented native lucene level boosting of the term frequency based score algorithm per document per field 
					//Note: This primarily boosts the search score for the "exactly matching" results causing such results to appear on the top.
					AddQuery(partialField, searchString, new XStandardAnalyzer(), toQuery, boost, true);
				}

				if (useWhole)
				{
					var wholeField = useCatSel ? "whole_catsel" : "whole";
					var boost = _isGlobal ? globalPhraseBoost : wholeBoost;
					AddQuery(wholeField, searchString, new XStandardAnalyzer(), toQuery, boost, true);
				}

				if (useSynonyms)
					AddQuery("synonyms", searchString, simpleAnalyzer, toQuery, synonymBoost);

				if (usePartSynonyms)
					AddQuery("synonyms_partial", searchString, new XStandardAnalyzer(), toQuery, synonymPartialBoost);
			}

			parentQuery.Add(toQuery, Occur.MUST);
			return parentQuery;
		}

		/// <summary>
		/// Wraps and, not and or, in any case and with trailing asterisks, in double quotes so
		/// QueryParser reads them as terms, not operators: desc:bolt and nut* becomes desc:bolt
		/// "and" nut*.
		/// </summary>
		private string QuoteReservedSearchWords(string searchString)
		{
			//[*]* So that it matches even in a cases where the query is contains &AND* etc..
			string patternToMatch = @"(?i)\band\b[*]*|(?i)\bnot[*]?\b[*]*|(?i)\bor[*]?\b[*]*";
			var res = new Regex(patternToMatch).Replace(searchString, (match) =>
			{
				//... and in a that case quote out it even more.
				return string.Format("\"{0}\"", match.Groups[0]);
			});

			return res;
		}

		/// <summary>
		/// Non-global lists get a field prefix and a trailing wildcard, e.g. bolt nut gives
		/// desc:bolt nut*, so only the last word is a prefix match. Global lists get the wildcard
		/// only on the catsel fields, and every other field receives the text unchanged.
		/// </summary>
		private string GetRegionSpecificSearchString(string searchString, string field)
		{
			if (!_isGlobal)
				return field + ":" + searchString + "*";

			if (field == "whole_catsel" || field == "partial_catsel")
			{
				//...for some reason sometimes catsels are not stored as specific fields eg: 75148-7950-M2
				return searchString + "*";
			}

			return searchString;
		}

		/// <summary>
		/// Parses the text for one field with the given analyzer and adds it as an optional clause
		/// carrying the boost. isPhraseQuery doesn't build a Lucene phrase query; it only switches
		/// the default operator. A ParseException is logged and rethrown, which aborts the whole
		/// search.
		/// </summary>
		private void AddQuery(string field, string searchString, Analyzer analyzer, BooleanQuery toQuery, float boost = 1f,bool isPhraseQuery = false)
		{
			var queryParser = new QueryParser(LUCENE_VERSION, field, analyzer);

			//..else "NullPointerException in QueryParser.getFieldQuery" for wildcards (empty terms are not allowed)
			if (string.IsNullOrEmpty(searchString))
				queryParser.AllowLeadingWildcard = true;

			//..so that all the words have to occur. eg. "whole bearing insert"
			queryParser.DefaultOperator = isPhraseQuery? QueryParser.Operator.AND : QueryParser.Operator.OR;

			string searchStringWithFieldCoverage = GetRegionSpecificSearchString(searchString, field); 

			//...to handle cases such as: AND, NOT, OR.
			searchStringWithFieldCoverage = QuoteReservedSearchWords(searchStringWithFieldCoverage);
			try
			{
				var query = queryParser.Parse(searchStringWithFieldCoverage);

				query.Boost = boost;

				toQuery.Add(query, Occur.SHOULD);
			}
			catch (ParseException)
			{
				var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
				logger.Log(MessageLevel.Warning, MessageSensitivity.Anonymous, "Unable to parse string \"" + searchString + "\"");
				throw;

			}
		}

		#endregion

		#region IDisposable

		/// <summary>
		/// The index writer is disposed first, then base disposal runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			_indexWriter?.Dispose();

			base.Dispose(disposing);
		}

		#endregion
	}

	/// <summary>
	/// Error tells callers which step of CreatePriceListTable(byte[]) failed; a wrong index version
	/// also surfaces as Loading, with an empty message.
	/// </summary>
	public class LuceneSearchException : Exception
	{
		public enum ErrorType
		{
			Loading,
			UnZipping,
			NoData
		}

		public ErrorType Error { get; private set; }

		public LuceneSearchException(ErrorType error, string message, Exception innerException = null) : base(message, innerException)
		{
			Error = error;
		}
	}
}
