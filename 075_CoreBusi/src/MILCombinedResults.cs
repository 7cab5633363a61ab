/*
 * Ranks an in-memory list of search result items against a search string by loading them into a
 * temporary Lucene RAM index and querying it. Each non-null item becomes a document whose stored
 * INDEX_FIELD holds its position in the list. Hits are read back in score order as those
 * positions, which are then mapped to new SearchResultItem objects built from the originals.
 * GetCombinedSearchResultsAsync runs the work on a task and passes the result to a callback, while
 * GetCombinedSearchResults does it synchronously. The index exists only for one call and is closed
 * before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;

using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.QueryParsers;
using Lucene.Net.Store;

using Core.Data;
using Core.Data.Search;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Busi
{
    public static class MILCombinedResults
    {
        /// <summary>
        /// Any exception, including the validation exception thrown by GetCombinedSearchResults, is
        /// logged and turned into an empty list. The callback runs on the task's thread and is
        /// skipped when null.
        /// </summary>
        public static void GetCombinedSearchResultsAsync([NotNull] SearchOptions searchOptions, [NotNull] List<SearchResultItem> itemList, [CanBeNull] Action<List<SearchResultItem>> onComplete)
        {
            Task.Factory.StartNew(delegate
                {
                    List<SearchResultItem> results;
                    try
                    {
                        List<int> indexes = GetCombinedSearchResults(searchOptions, itemList);
                        results = GetItemsFromList(indexes, itemList);
                    }
                    catch (Exception ex)
                    {
                        Log.LogException(ex);
                        results = new List<SearchResultItem>();
                    }
                    if (onComplete != null)
                        onComplete(results);
                }
            );
        }

        [NotNull]
        private static List<SearchResultItem> GetItemsFromList([NotNull] IEnumerable<int> indexes, [NotNull] List<SearchResultItem> items)
        {
            var retVal = new List<SearchResultItem>();

            foreach (int item in indexes)
            {
                // Positions at or past the end of the list are skipped, as are null entries, so
                // the output can be shorter than the ranking.
                if (item >= items.Count) continue;

                SearchResultItem resource = items[item];

                if (resource == null) continue;

                retVal.Add(new SearchResultItem(resource));
            }

            return retVal;
        }

        /// <summary>
        /// Returns positions into itemList, best score first. Only the MIL validation escapes as an
        /// exception; later failures are logged and yield an empty list.
        /// </summary>
        [NotNull]
        public static List<int> GetCombinedSearchResults([NotNull] SearchOptions searchOptions, [NotNull] List<SearchResultItem> itemList)
        {
            // Every MIL item must have IsMILItemInfo set.
            foreach (SearchResultItem item in itemList)
            {
                if ((item.Source != SearchResultItem.SourceEnum.MIL) || (item.IsMILItemInfo))
                    continue;

                throw new Exception("MIL item does not have IsMILItemInfo set");
            }

            var combinedResultsList = new List<int>();

            PerFieldAnalyzerWrapper analyzer = GetAnalyzer();

            var directory = new RAMDirectory();
            // The true flag creates a fresh index, and MaxFieldLength caps the tokens indexed per
            // field at 10000.
            var indexWriter = new IndexWriter(directory, analyzer, true, new IndexWriter.MaxFieldLength(10000));

            indexWriter.SetUseCompoundFile(true);

            indexWriter.SetMergeFactor(100);
            indexWriter.SetMaxBufferedDocs(100);

            try
            {
                try
                {
                    AddHitsToIndex(itemList, indexWriter);

                    indexWriter.Optimize();
                    // The writer is closed before the reader opens so the added documents are
                    // visible to the search.
                    indexWriter.Close();

                    var searcher = new IndexSearcher(IndexReader.Open(directory, true));

                    string model;
                    // The model part is split off the search text, and the remaining text is
                    // lowercased. Both parts are cleaned and joined with a space; if the model
                    // cleans to nothing, Trim removes the trailing space.
                    string searchString = IDbUtils.SplitOutModel(searchOptions.SearchString, out model).ToLower();

                    string searchQuery = string.Format("{0} {1}", LuceneUtils.CleanSearchString(searchString), LuceneUtils.CleanModelString(model, true));

                    var query = new BooleanQuery();
                    var parser = new QueryParser(LUCENE_VERSION, "whole", new XPorterStandardAnalyzer());
                    Query firstQuery = parser.Parse(searchQuery.Trim());

                    // The text query is only SHOULD, so it affects ranking but does not filter.
                    query.Add(firstQuery, BooleanClause.Occur.SHOULD);

                    parser = new QueryParser(LUCENE_VERSION, "TRUE_FIELD", new KeywordAnalyzer());
                    Query secondQuery = parser.Parse("true");
                    // Every document carries TRUE_FIELD "true", so this MUST clause matches them
                    // all. Every indexed item is returned, ordered by how well it matches the
                    // text.
                    query.Add(secondQuery, BooleanClause.Occur.MUST);

                    // itemList.Count is enough to fetch every hit, because at most one document is
                    // added per item.
                    ScoreDoc[] ScoreDocs = searcher.Search(query, itemList.Count).ScoreDocs;
                    if (ScoreDocs != null)
                        combinedResultsList = ProcessCombinedHits(searcher, ScoreDocs);

                    searcher.Close();
                }
                catch (Exception ex)
                {
                    Log.WriteLog(LogLevel.Error, ex.Message);
                }
            }
            finally
            {
                // The RAM directory is released even when indexing or searching fails.
                directory.Close();
            }

            return combinedResultsList;
        }

        static readonly Lucene.Net.Util.Version LUCENE_VERSION = Lucene.Net.Util.Version.LUCENE_29;

        [NotNull]
        private static PerFieldAnalyzerWrapper GetAnalyzer()
        {
            // Get the analyzers to be used to create the document fields.  Different analyzers emphasize different 
            // properties of the input token stream.
            var perFieldWrapper = new PerFieldAnalyzerWrapper(new XPorterStandardAnalyzer());
            // Only "whole" is written here, and it falls back to the default
            // XPorterStandardAnalyzer. The same analyzer is used when parsing the query, so query
            // and index tokens are stemmed alike.
            perFieldWrapper.AddAnalyzer("partial", new KeywordAnalyzer());
            perFieldWrapper.AddAnalyzer("wholeS", new XStandardAnalyzer());
            perFieldWrapper.AddAnalyzer("department_id", new KeywordAnalyzer());
            perFieldWrapper.AddAnalyzer("manufacturer", new XStandardAnalyzer());
            perFieldWrapper.AddAnalyzer("vendor_name", new XStandardAnalyzer());

            return perFieldWrapper;
        }

        // Add new document for each item in the list
        private static void AddHitsToIndex([NotNull] List<SearchResultItem> itemList, [NotNull] IndexWriter indexWriter)
        {
            for (int itemIndex = 0; itemIndex < itemList.Count; itemIndex++)
            {
                SearchResultItem scanItem = itemList[itemIndex];

                if (scanItem == null) continue;

                // The original loop position is passed on, so skipping null entries does not shift
                // the indexes of later items.
                WriteCombinedItemToLucene(scanItem, indexWriter, itemIndex);
            }
        }

        private static void WriteCombinedItemToLucene([NotNull] SearchResultItem searchItem, [NotNull] IndexWriter indexWriter, int itemIndex)
        {
            try
            {
                var document = new Document();

                // Description, cleaned model and manufacturer are combined into one searchable
                // field, with repeated strings removed. The field is not stored because it is only
                // used for matching.
                var field0 = new Field("whole", LuceneUtils.RemoveDuplicateStrings(string.Format("{0} {1} {2}", searchItem.Description, LuceneUtils.CleanModelString(searchItem.Model, true), searchItem.Manufacturer)), Field.Store.NO, Field.Index.ANALYZED);
                var AlwaysTrue = new Field("TRUE_FIELD", "true", Field.Store.NO, Field.Index.NOT_ANALYZED);

                document.Add(field0);
                document.Add(AlwaysTrue);

                // Store the index of this document in the item list so the items can be subsetted when the 
                // search is performed.
                document.Add(new Field("INDEX_FIELD", itemIndex.ToString(), Field.Store.YES, Field.Index.NO));

                indexWriter.AddDocument(document);
            }
            catch (Exception ex)
            {
                // A failure on one item is logged, and only that item is left out of the index.
                Log.LogException(ex);
            }
        }

        /// <summary>
        /// Create a list of item indexes, ordered by search rank, from the provided search hits.
        /// </summary>
        /// <param name = "searcher">
        /// The searcher over the index of items.  The item indexes are read from each hit's stored 
        /// INDEX_FIELD value.  Searcher is not optional.
        /// </param>
        /// <param name = "ScoreDocs">
        /// The hits returned by the search.  Not null.
        /// </param>
        [NotNull]
        private static List<int> ProcessCombinedHits([NotNull] Searcher searcher, [NotNull] ScoreDoc[] ScoreDocs)
        {
            var indexList = new List<int>();

            for (int i = 0; i < ScoreDocs.Length; i++)
            {
                // ScoreDocs arrive in rank order, so indexList keeps the search ranking.
                Document doc = searcher.Doc(ScoreDocs[i].doc);
                string itemIndexStr = doc.Get("INDEX_FIELD");

                int itemIndex;
                // Hits whose stored position is missing or not an integer are dropped.
                if (!int.TryParse(itemIndexStr, out itemIndex)) continue;

                indexList.Add(itemIndex);
            }

            return indexList;
        }
    }
}
