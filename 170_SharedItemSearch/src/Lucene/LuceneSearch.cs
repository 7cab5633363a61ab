/*
 * Searches a price list's Lucene index on disk and reranks the hits with per-item usage values
 * kept in a SQLite usage table. Indexes live in a LuceneDatabase folder beside the database file,
 * with one folder per price list and a subfolder per culture. An index arrives either as a zip
 * that CreatePriceListTable unpacks and checks, or from entries written by a LuceneIndexWriter.
 * UpdateSearch cleans the text, builds one query of optional field clauses, turns the hits into
 * PLItems scored by rank, then applies usage values and resorts when any hit has a usage row.
 * Boosts and field toggles are static, so they apply to every instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Mobile.Lucene.Index;
using Mobile.Lucene.Net.Analysis;
using Mobile.Lucene.Net.Documents;
using Mobile.Lucene.Net.Index;
using Mobile.Lucene.Net.QueryParsers;
using Mobile.Lucene.Net.Search;
using Mobile.Lucene.Net.Store;
using Mono.Data.Sqlite;
using Core.Data;
using Core.Sys.Zip;
using Shared.IoC;
using Shared.Logging;

namespace Shared.ItemSearch.Lucene
{
	/// <summary>
	/// Thrown by CreatePriceListTable(byte[]); Error tells callers which stage failed: a zip load
	/// failure or a wrong index version gives Loading, extraction gives UnZipping, and an index
	/// with no documents gives NoData.
	/// </summary>
	public class LuceneSearchException : Exception
	{
		public enum ErrorType
		{
			Loading,
			UnZipping,
			NoData
		}

		public LuceneSearchException(ErrorType error, string message, Exception innerException = null) : base(message, innerException)
		{
			Error = error;
		}

		public ErrorType Error { get; private set; }
	}

	public class LuceneSearch : ItemDatabase, IItemSearch
	{
		private const string LuceneDatabaseFolder = "LuceneDatabase";
		private const string CatSelKey = "CatSel";
		private const string UsesKey = "uses";
		/// <summary>
		/// Weights of each field clause relative to the others; for example, a match in
		/// localized_cat (10) counts far more than one in catsel (1). They are static and not
		/// readonly, so a change affects every instance.
		/// </summary>
		private static float catBoost = 10.0f;
		private static float selBoost = 1.75f;
		private static float catselBoost = 1.0f;
		private static float descBoost = 1.5f;
		private static float catDescBoost = 1.5f;
		private static float partBoost = 1.0f;
		private static float wholeBoost = 0.5f;
		private static float globalPhraseBoost = 10f;
		private static float synonymBoost = 0.5f;
		private static float synonymPartialBoost = 0.5f;
		/// <summary>
		/// Switches that include or leave out each field clause in SetupQuery; because they are
		/// public static, setting one changes the query for every LuceneSearch in the process.
		/// </summary>
		public static bool useCat = true;
		public static bool useSel = true;
		public static bool useCatSel = true;
		public static bool useTransCatSel = true;
		public static bool useDesc = true;
		public static bool useCatDesc = true;
		public static bool usePartial = true;
		public static bool useWhole = true;
		public static bool usePartSynonyms = true;
		public static bool useSynonyms = true;

		/// <summary>
		/// When true, SetupQuery skips desc and catdesc, the phrase clauses take globalPhraseBoost,
		/// and search strings are not field-prefixed.
		/// </summary>
		bool _isGlobal;
		private string _priceListName;
		/// <summary>
		/// Static, so usage-table writes are serialised across all instances, not just within one.
		/// </summary>
		private static readonly object _dbLock = new object();
		LuceneIndexWriter _indexWriter;
		private const Mobile.Lucene.Net.Util.Version LUCENE_VERSION = Mobile.Lucene.Net.Util.Version.LUCENE_30;

		/// <summary>
		/// Null or empty input becomes an empty string; otherwise the text is cleaned by
		/// LuceneUtils and then trimmed, so input that cleans to spaces ends up empty and
		/// UpdateSearch returns early.
		/// </summary>
		private static string SanitizeSearchString(string searchString)
		{
			if (string.IsNullOrEmpty(searchString))
				return string.Empty;

			return LuceneUtils.CleanSearchString(searchString).Trim();
		}

		/// <summary>
		/// Setting the name also retargets the writer so that later index builds go to the same
		/// price list; during Setup the writer doesn't exist yet and gets the name through its
		/// constructor.
		/// </summary>
		public string PriceListName
		{
			get { return _priceListName; }
			set
			{
				_priceListName = value;
				if (_indexWriter != null)
				{
					_indexWriter.PriceListName = value;
				}
			}
		}

		public List<PLItem> CurrentSearchItems { get; private set; }
		public List<PLItem> CurrentItemsSortedWithoutUsageWeight { get; private set; }

		/// <summary>
		/// When true, SearchLucene keeps only documents whose isContents field is "Y".
		/// </summary>
		public bool ContentsOnly { get; set; }

		public static string LuceneIndexVersion
		{
			get { return "3.0.53"; }
		}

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
		/// Paths come from the database file: for data/items.db the index root is
		/// data/LuceneDatabase, and price list PL1 in culture en resolves to
		/// data/LuceneDatabase/PL1/en. A path with no directory part gives a relative
		/// LuceneDatabase root.
		/// </summary>
		private void Setup(string databaseFilePath, string priceListName, string culture, bool isGlobal, bool contentsOnly)
		{
			_culture = culture;
			_isGlobal = isGlobal;
			PriceListName = priceListName;
			CurrentSearchItems = new List<PLItem>();
			ContentsOnly = contentsOnly;

			_folderPath = Path.GetDirectoryName(databaseFilePath);
			_folderPath = _folderPath ?? string.Empty;
			_folderPath = Path.Combine(_folderPath, LuceneDatabaseFolder);

			_indexWriter = new LuceneIndexWriter(_folderPath, priceListName, culture, contentsOnly);
		}

		private string _folderPath = "";
		private string _culture = string.Empty;
		/// <summary>
		/// Runs the blocking search on the thread pool; results still land in CurrentSearchItems,
		/// so callers read them after awaiting.
		/// </summary>
		public async Task UpdateSearchAsync(string searchText, CancellationToken token, int searchQueryCount)
		{
			await Task.Run(() =>
			{
				UpdateSearch(searchText, token, searchQueryCount);
			});
		}

		/// <summary>
		/// Cancellation is checked only once, before any work, so a search already running isn't
		/// interrupted.
		/// </summary>
		public void UpdateSearch(string searchText, CancellationToken token, int searchQueryCount)
		{
			token.ThrowIfCancellationRequested();

			// The list is cleared before the blank check, so blank text leaves no results, while
			// CurrentItemsSortedWithoutUsageWeight keeps its previous value.
			CurrentSearchItems.Clear();
			searchText = SanitizeSearchString(searchText);
			if (string.IsNullOrWhiteSpace(searchText))
			{
				return;
			}

			string transCatSels = SearchLucene(searchText, searchQueryCount);

			// Copied before usage reranking into a new list, so resorting CurrentSearchItems
			// leaves this one in Lucene rank order.
			CurrentItemsSortedWithoutUsageWeight = new List<PLItem>(CurrentSearchItems);

			// Reranking needs at least one kept hit (transCatSels is empty otherwise) and at least
			// one usage row; with neither, the rank order stands.
			if (!string.IsNullOrEmpty(transCatSels) && ShouldResort(transCatSels))
			{
				CurrentSearchItems.Sort((a, b) => b.Score.CompareTo(a.Score));
			}
		}

		/// <summary>
		/// Fills CurrentSearchItems from the top hits and returns their catsels as a SQL IN list.
		/// For example, hits A1 and O'B2 give ('A1','O''B2'), and no kept hits give an empty
		/// string. The index folder is opened and closed on each search.
		/// </summary>
		private string SearchLucene(string searchText, int searchQueryCount)
		{
			Query query = SetupQuery(searchText);
			string cats = string.Empty;

			using (FSDirectory dir = FSDirectory.Open(IndexPathForPriceList()))
			using (var searcher = new IndexSearcher(dir))
			{
				TopDocs topDocs = searcher.Search(query, searchQueryCount);

				// c is the number of hits Lucene returned, which is at most searchQueryCount.
				for (int i = 0, c = topDocs.ScoreDocs.Count(); i < c && i < searchQueryCount; i++)
				{
					ScoreDoc scoreDoc = topDocs.ScoreDocs[i];
					Document doc = searcher.Doc(scoreDoc.Doc);

					// The item key is cat followed by sel; ShouldResort matches it against the
					// usage table's catsel column.
					string catSel = doc.Get("cat") + doc.Get("sel");
					bool isContents = doc.Get("isContents") == "Y";

					// With ContentsOnly false, every hit is kept.
					if (!ContentsOnly || (ContentsOnly && isContents))
					{
						// The score falls linearly with position among kept items: with c = 4 they
						// get 1.0, 0.75, 0.5 and 0.25. Skipped hits don't use up a position, so
						// under ContentsOnly the lowest kept score can stay above 1/c.
						CurrentSearchItems.Add(new PLItem
						{
							ItemId = doc.Get("itemID"),
							TransCatSel = catSel,
							ItemDescription = doc.Get("localized_desc"),
							IsContents = isContents,
							Score = ((float)c - CurrentSearchItems.Count) / c
						});

						// Single quotes are doubled so the catsel stays one SQL string literal
						// inside the IN list.
						string quotedCatSel = catSel.Replace("'", "''");
						cats += string.IsNullOrEmpty(cats) ? string.Format("('{0}'", quotedCatSel) : string.Format(",'{0}'", quotedCatSel);
					}
				}

				if (!string.IsNullOrEmpty(cats))
				{
					cats += ")";
				}
			}

			return cats;
		}

		/// <summary>
		/// Receives the IN list from SearchLucene and appends it to the SELECT. For each returned
		/// row it applies the usage value to the matching item's score, and it reports whether any
		/// row came back. Any exception is written to the console and swallowed, and the method
		/// then returns whatever updated held at that point.
		/// </summary>
		private bool ShouldResort(string searchText)
		{
			var updated = false;
			try
			{
				using (SqliteCommand command = _connection.CreateCommand())
				{
					string unSortedSQL = "SELECT catsel, uses FROM usage WHERE catsel IN ";

					command.CommandText = unSortedSQL + searchText;
					using (SqliteDataReader reader = command.ExecuteReader())
					{
						updated = reader.HasRows;
						while (reader.Read())
						{
							//if the CatSel is populated, returned and used then decrement the score based on the number of uses
							var index = CurrentSearchItems.FindIndex(x => x.TransCatSel == reader[CatSelKey].ToString());
							// IncrementItemUse only lowers uses from 0, so subtracting it raises
							// the score. An item at 0.5 used three times has uses -3 and scores
							// 3.5, which outranks every unused item, since those stay at or below
							// 1.
							CurrentSearchItems[index].Score = CurrentSearchItems[index].Score - Convert.ToInt32(reader[UsesKey]);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}

			return updated;
		}

		public Task CreatePriceListTableAsync(byte[] data)
		{
			return Task.Run(() =>
			{
				CreatePriceListTable(data);
			});
		}

		/// <summary>
		/// Installs a zipped index: it ensures the usage table exists, loads the archive, extracts
		/// it into this price list and culture's folder, then validates it. Load and unzip failures
		/// close the zip and throw without deleting anything. A wrong version or an empty index
		/// deletes the whole price-list folder, every culture included, before throwing.
		/// </summary>
		public void CreatePriceListTable(byte[] data)
		{
			CreateUsageCountTable();

			var xactZip = new XactZip();
			var message = string.Empty;


			if (!xactZip.Load(data, out message))
			{
				Log.WriteLog(LogLevel.Error, string.Format("Import of Lucene PriceList '{0}_{1}' failed.\n{2}", PriceListName, _culture, message));
				xactZip.Close(true);
				throw new LuceneSearchException(LuceneSearchException.ErrorType.Loading, message);
			}

			if (!xactZip.Unzip(IndexPathForPriceList(), out message))
			{
				Log.WriteLog(LogLevel.Error, string.Format("Import of Lucene PriceList '{0}_{1}' failed.\n{2}", PriceListName, _culture, message));
				xactZip.Close(true);
				throw new LuceneSearchException(LuceneSearchException.ErrorType.UnZipping, message);
			}

			if (!IsRightVersion())
			{
				DropPriceListTable();
				// A version mismatch is reported as Loading with an empty message.
				throw new LuceneSearchException(LuceneSearchException.ErrorType.Loading, "");
			}

			if (!PriceListHasItems())
			{
				DropPriceListTable();
				throw new LuceneSearchException(LuceneSearchException.ErrorType.NoData, message);
			}
		}

		/// <summary>
		/// Reads the first line of the IndexVersion file in the index folder; only 3.0.53 or 1.0
		/// pass. A missing folder or file counts as the wrong version, and other IO errors
		/// propagate.
		/// </summary>
		public bool IsRightVersion()
		{
			try
			{
				using (StreamReader reader = new StreamReader(System.IO.Path.Combine(IndexPathForPriceList(), "IndexVersion")))
				{
					string version = reader.ReadLine();
					if (version != "3.0.53" && version != @"1.0")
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
			return Task.Run(() =>
			{
				CreatePriceListTable(priceListEntries, synonyms);
			});
		}

		/// <summary>
		/// Builds the index from entries instead of a zip; no version or item check runs on this
		/// path.
		/// </summary>
		public void CreatePriceListTable(List<PriceListEntry> priceListEntries, List<SynonymEntry> synonyms)
		{
			CreateUsageCountTable();
			_indexWriter.CreatePriceListTable(priceListEntries, synonyms, null);
		}

		/// <summary>
		/// IF NOT EXISTS lets this run again on every import without error.
		/// </summary>
		private void CreateUsageCountTable()
		{
			lock (_dbLock)
			{
				using (var transaction = _connection.BeginTransaction())
				{
					using (var createTable = _connection.CreateCommand())
					{
						createTable.Transaction = transaction;
						createTable.CommandText = "CREATE TABLE IF NOT EXISTS usage (catSel TEXT PRIMARY KEY, uses INTEGER)";
						createTable.ExecuteNonQuery();
					}

					transaction.Commit();
				}
			}
		}

		public async Task IncrementItemUseAsync(string catSel)
		{
			await Task.Run(() =>
			{
				IncrementItemUse(catSel);
			});
		}

		/// <summary>
		/// INSERT OR IGNORE first gives a new catsel a row at 0, so the UPDATE always has a row to
		/// change; three calls for a new catsel leave uses at -3. Both statements reuse the same
		/// positional parameter and run between BeginTransaction and Commit under _dbLock.
		/// </summary>
		public void IncrementItemUse(string catSel)
		{
			lock (_dbLock)
			{
				using (var transaction = _connection.BeginTransaction())
				{
					using (var increment = _connection.CreateCommand())
					{
						increment.CommandText = "INSERT OR IGNORE INTO usage (catsel, uses) VALUES (?, 0)";
						increment.Parameters.Add(new SqliteParameter(System.Data.DbType.String) { Value = catSel });
						increment.ExecuteNonQuery();

						increment.CommandText = "UPDATE OR IGNORE usage SET uses = uses - 1 WHERE catsel = ?";
						increment.ExecuteNonQuery();
					}

					transaction.Commit();
				}
			}
		}

		public async Task DropPriceListTableAsync()
		{
			await Task.Run(() =>
			{
				DropPriceListTable();
			});
		}

		/// <summary>
		/// Deletes the price list's whole folder, so the index for every culture goes, not only the
		/// current one.
		/// </summary>
		public void DropPriceListTable()
		{
			var dir = PriceListDirectory();
			if (System.IO.Directory.Exists(dir))
			{
				System.IO.Directory.Delete(dir, true);
			}
		}

		public async Task DropAllPriceListTablesAsync()
		{
			await Task.Run(() =>
			{
				DropAllPriceListTables();
			});
		}

		/// <summary>
		/// Deletes the whole LuceneDatabase root, with every price list and culture under this
		/// database's folder.
		/// </summary>
		public void DropAllPriceListTables()
		{
			var dir = _folderPath;
			if (System.IO.Directory.Exists(dir))
			{
				System.IO.Directory.Delete(dir, true);
			}
		}

		/// <summary>
		/// Side effect: whenever the current culture's IndexVersion file is missing or doesn't
		/// match, this deletes the price list's folder with all its cultures before checking for an
		/// index.
		/// </summary>
		public bool PriceListExists()
		{
			bool indexExists = false;
			using (FSDirectory dir = FSDirectory.Open(IndexPathForPriceList()))
			{
				if (IsRightVersion() == false)
				{
					DropPriceListTable();
				}
				indexExists = IndexReader.IndexExists(dir);
			}
			return indexExists;
		}

		/// <summary>
		/// A CorruptIndexException deletes the price list folder before returning false; any
		/// IOException just returns false.
		/// </summary>
		public bool PriceListHasItems()
		{
			bool hasItems = false;

			try
			{
				using (FSDirectory dir = FSDirectory.Open(IndexPathForPriceList()))
				{
					using (var reader = IndexReader.Open(dir, readOnly: true))
					{
						hasItems = reader.NumDocs() > 0;
					}
				}
			}
			catch (CorruptIndexException)
			{
				//Thrown when no price list has been downloaded yet or the downloaded price list is corrupt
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
		/// Only checks that the price list folder holds some entry; it neither opens nor
		/// version-checks any index.
		/// </summary>
		public bool PriceListExistsForAnyCulture()
		{
			var directory = PriceListDirectory();

			return System.IO.Directory.Exists(directory) && System.IO.Directory.GetFileSystemEntries(directory).Length > 0;
		}

		public void DumpIndex()
		{
			LuceneUtils.DumpIndex(IndexPathForPriceList());
		}

		private string PriceListDirectory(string priceList = null)
		{
			return Path.Combine(_folderPath, priceList ?? PriceListName);
		}

		/// <summary>
		/// Both paths fall back to the current price list and culture; the index path is
		/// root/priceList/culture, one level below the folder that DropPriceListTable removes.
		/// </summary>
		private string IndexPathForPriceList(string priceList = null, string culture = null)
		{
			var specificFolder = string.Format("{0}/{1}", priceList ?? PriceListName, culture ?? _culture);
			return Path.Combine(_folderPath, specificFolder);
		}

		/// <summary>
		/// Each enabled field adds an optional clause to toQuery, and toQuery is masterQuery's
		/// single required clause. A document matching any clause is therefore a hit, and it ranks
		/// higher the more boosted clauses it matches.
		/// </summary>
		private Query SetupQuery(string searchString)
		{
			BooleanQuery masterQuery = new BooleanQuery();
			BooleanQuery toQuery = new BooleanQuery();

			var simpleAnalyzer = new SimpleAnalyzer();

			//Get rid of all the diacritical marks
			searchString = LuceneUtils.RemoveDiacritics(searchString);

			if (!_isGlobal)
			{
				//Only search the description field if the pricelist is not global
				if (useDesc)
				{
					AddQuery("desc", searchString, simpleAnalyzer, toQuery, descBoost);
				}

				if (useCatDesc)
				{
					AddQuery("catdesc", searchString, simpleAnalyzer, toQuery, catDescBoost);
				}
			}

			if (useCat)
			{
				AddQuery("localized_cat", searchString, simpleAnalyzer, toQuery, catBoost);
			}

			if (useSel)
			{
				AddQuery("localized_sel", searchString, simpleAnalyzer, toQuery, selBoost);
			}

			if (useCatSel)
			{
				// KeywordAnalyzer keeps the whole uppercased string as a single token instead of
				// splitting it into words.
				AddQuery("catsel", searchString.ToUpper(), new KeywordAnalyzer(), toQuery, catselBoost);
			}

			// Adds two clauses on one field. One matches any term at partBoost. The other needs
			// every term and uses partBoost, or globalPhraseBoost (10) for global lists, so
			// matching all words scores higher there.
			if (usePartial)
			{
				string partialField = useCatSel ? "partial_catsel" : "partial";
				float splitPartialBoost = _isGlobal ? globalPhraseBoost : partBoost;

				AddQuery(partialField, searchString, new XStandardAnalyzer(), toQuery, partBoost);
				AddQuery(partialField, searchString, new XStandardAnalyzer(), toQuery, splitPartialBoost, isPhraseQuery: true);
			}

			if (useWhole)
			{
				string wholeField = useCatSel ? "whole_catsel" : "whole";
				float globalWholeBoost = _isGlobal ? globalPhraseBoost : wholeBoost;

				// Only the all-terms form is added for the whole fields.
				AddQuery(wholeField, searchString, new XStandardAnalyzer(), toQuery, globalWholeBoost, isPhraseQuery: true);
			}

			if (useSynonyms)
			{
				AddQuery("synonyms", searchString, simpleAnalyzer, toQuery, synonymBoost);
			}

			if (usePartSynonyms)
			{
				AddQuery("synonyms_partial", searchString, new XStandardAnalyzer(), toQuery, synonymPartialBoost);
			}

			masterQuery.Add(toQuery, Occur.MUST);

			return masterQuery;
		}

		/// <summary>
		/// Wraps and, or and not in any case, as whole words with any trailing asterisks, in double
		/// quotes so the parser handles them as quoted text; e.g. desc:nuts and bolts* becomes
		/// desc:nuts "and" bolts*.
		/// </summary>
		private string QuoteReservedSearchWords(string searchString)
		{
			var regex = new Regex(@"(?i)\band\b[*]*|(?i)\bnot[*]?\b[*]*|(?i)\bor[*]?\b[*]*");
			return regex.Replace(searchString, (Match match) => string.Format(@"""{0}""", match.Groups[0]));
		}

		/**
		 * Method to build the field specific search term, depending on whether the price list is global
		 * 
		 **/
		private string GetRegionSpecificSearchString(string searchString, string field)
		{
			// For non-global lists it prefixes the field and puts a wildcard on the last word
			// only: desc with copper pipe gives desc:copper pipe*, where pipe* goes to the
			// parser's default field, which is also desc. For global lists the catsel phrase
			// fields get only the trailing wildcard, and other fields get the raw text.
			if (!_isGlobal)
			{
				return string.Format("{0}:{1}*", field, searchString);
			}
			else
			{
				if (field == "partial_catsel" || field == "whole_catsel")
				{
					return string.Format("{0}*", searchString);
				}
				else
				{
					return searchString;
				}
			}
		}

		/// <summary>
		/// Parses the prepared string with the field's analyzer and adds it as an optional clause
		/// with the given boost. isPhraseQuery doesn't build a phrase query; it switches the
		/// default operator to AND, so every term must match.
		/// </summary>
		private void AddQuery(string field, string searchString, Analyzer analyzer, BooleanQuery toQuery, float boost = 1.0f, bool isPhraseQuery = false)
		{
			QueryParser parser = new QueryParser(LUCENE_VERSION, field, analyzer);

			if (string.IsNullOrEmpty(searchString))
			{
				parser.AllowLeadingWildcard = true;
			}

			parser.DefaultOperator = isPhraseQuery ? QueryParser.Operator.AND : QueryParser.Operator.OR;

			string query = QuoteReservedSearchWords(GetRegionSpecificSearchString(searchString, field));

			try
			{
				Query fieldQuery = parser.Parse(query);

				fieldQuery.Boost = boost;

				toQuery.Add(fieldQuery, Occur.SHOULD);
			}
			catch (ParseException)
			{
                // Query didn't parse (or empty query string supplied)
                IoCContainer.Instance.Resolve<IMobileLogger>().Log(MessageLevel.Info, MessageSensitivity.None, string.Format("Unable to parse string \"{0}\"", searchString));
                // Rethrown after logging, so one clause that won't parse ends the whole
                // UpdateSearch call instead of being skipped.
                throw;
			}
		}

		/// <summary>
		/// Disposes the index writer, then lets the base class release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (_indexWriter != null)
			{
				_indexWriter.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
