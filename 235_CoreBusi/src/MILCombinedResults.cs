/*
 * Re-ranks a list of search results by how well they match the user's search text, using a
 * short-lived in-memory Lucene index. GetCombinedSearchResults writes one document per non-null
 * item, storing the item's list position, runs the query and returns those positions in score
 * order. GetItemsFromList turns the positions back into new copies of the items.
 * GetCombinedSearchResultsAsync chains the two on a background task and hands the result to a
 * callback. Each call builds, searches and closes its own index, so no Lucene state is shared
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Data.Search;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions;

namespace Core.Busi
{
    // ReSharper disable once InconsistentNaming
    public static class MILCombinedResults
    {
        /// <summary>
        /// Compatibility version passed to the query parsers below.
        /// </summary>
        private static readonly Lucene.Net.Util.Version LUCENE_VERSION = Lucene.Net.Util.Version.LUCENE_29;

        public static void GetCombinedSearchResultsAsync([NotNull]SearchOptions searchOptions,
            [NotNull]List<ISearchResultItem> itemList, [CanBeNull]Action<List<ISearchResultItem>> onComplete)
        {
            // onComplete runs on the task's thread, not the caller's. Any exception, including a
            // failed MIL item check, is logged and an empty list is delivered instead.
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                List<ISearchResultItem> copies;
                try
                {
                    copies = GetItemsFromList(GetCombinedSearchResults(searchOptions, itemList), itemList);
                }
                catch (Exception exception)
                {
                    Log.LogException(exception);
                    copies = new List<ISearchResultItem>();
                }
                if (onComplete != null)
                {
                    onComplete(copies);
                }
            });
        }

        /// <summary>
        /// Positions outside the list or pointing at null items are skipped. Each kept item is
        /// copied with CopyTo into a new item created by a SearchResultItems collection, so the
        /// callback receives new instances in ranked order.
        /// </summary>
        private static List<ISearchResultItem> GetItemsFromList(IEnumerable<int> indexes, List<ISearchResultItem> items)
        {
            var list = new List<ISearchResultItem>();
            foreach (var index in indexes)
            {
                if (index < items.Count && items[index] != null)
                {
                    var searchResultItem = ((ICollectionDoc<ISearchResultItem>)new SearchResultItems()).CreateItem();
                    items[index].CopyTo(searchResultItem);
                    list.Add(searchResultItem);
                }
            }
            return list;
        }

        [NotNull]
        public static List<int> GetCombinedSearchResults([NotNull]SearchOptions searchOptions, [NotNull]List<ISearchResultItem> itemList)
        {
            // An empty list returns at once without building an index.
            if (itemList.Count == 0)
            {
                return new List<int>();
            }

            // This should NEVER happen unless MIL hands off a work in progress :--(
            foreach (var item in itemList)
            {
                // This check runs before the try block, so the exception reaches synchronous
                // callers.
                if (item.Source == SourceEnum.MILSearchName && !item.IsMILItemInfo)
                {
                    throw new Exception("MIL item does not have IsMILItemInfo set");
                }
            }

            var indexes = new List<int>();

            PerFieldAnalyzerWrapper analyzer = GetAnalyzer();

            // Create a memory based directory to hold our index file.

            var directory = new RAMDirectory(); //directory specify the directory where the indexing files to be stored.

            // Passing true creates a fresh index, and each field is limited to its first 10000
            // tokens.
            var indexWriter = new IndexWriter(directory, analyzer, true, new IndexWriter.MaxFieldLength(10000));
            indexWriter.SetUseCompoundFile(true);
            indexWriter.SetMergeFactor(100);
            indexWriter.SetMaxBufferedDocs(100);
            try
            {

                AddHitsToIndex(itemList, indexWriter);
                // The writer must be closed before the reader opens, so that the added documents
                // are visible to the searcher.
                indexWriter.Optimize();
                indexWriter.Close();
                // Now search the in memory index.
                var mergeSearcher = new IndexSearcher(IndexReader.Open(directory, true));


                // Remove model from search string and then combine with model
                string modelString;
                string searchString = IDbUtils.SplitOutModel(searchOptions.SearchString, out modelString).ToLower();
                // The remainder of the search text is lowercased and cleaned, then joined to the
                // cleaned model string with a space. Trim below removes the extra space when
                // either part is empty.
                string queryText = string.Concat(LuceneUtils.CleanSearchString(searchString), " ", LuceneUtils.CleanModelString(modelString, true));

                // Query for parts of the description
                var bQueryRoot = new BooleanQuery();

                // Query for parts of the description
                Query queryPartial = new QueryParser(LUCENE_VERSION, "whole", new XPorterStandardAnalyzer()).Parse(queryText.Trim());
                // The query is parsed with XPorterStandardAnalyzer, the wrapper's default, which
                // also indexed the "whole" field, so query terms and indexed terms are processed
                // alike.
                bQueryRoot.Add(queryPartial, BooleanClause.Occur.SHOULD);

                // Necessary to prevent errors when user searches for something like NOT ംҒԅ AND NOT ԅҖҝ
                Query dummyQuery = new QueryParser(LUCENE_VERSION, "TRUE_FIELD", new KeywordAnalyzer()).Parse("true");
                // Every document has TRUE_FIELD set to "true", so this clause matches all of them.
                // The text query becomes optional and only raises scores, so all indexed items
                // come back with matching ones first. A purely negative query still yields a
                // runnable search.
                bQueryRoot.Add(dummyQuery, BooleanClause.Occur.MUST);

                // Asking for itemList.Count hits covers every document, since at most one is
                // written per item.
                var hits = mergeSearcher.Search(bQueryRoot, itemList.Count);
                if (hits != null)
                {
                    var ScoreDocs = hits.ScoreDocs;
                    if (ScoreDocs != null)
                    {
                        indexes = ProcessCombinedHits(mergeSearcher, ScoreDocs);
                    }
                }
                mergeSearcher.Close();
            }
            catch (Exception exception)
            {
                // Failures during indexing or search are only logged, and whatever indexes holds
                // at that point is returned.
                Log.WriteLog(LogLevel.Notify, exception.Message);
            }
            finally
            {
                directory.Close();
            }
            return indexes;
        }

        [NotNull]
        private static PerFieldAnalyzerWrapper GetAnalyzer()
        {
            var analyzer = new PerFieldAnalyzerWrapper(new XPorterStandardAnalyzer());
            analyzer.AddAnalyzer("partial", new KeywordAnalyzer());
            analyzer.AddAnalyzer("wholeS", new XStandardAnalyzer());
            analyzer.AddAnalyzer("department_id", new KeywordAnalyzer());
            analyzer.AddAnalyzer("manufacturer", new XStandardAnalyzer());
            analyzer.AddAnalyzer("vendor_name", new XStandardAnalyzer());
            return analyzer;
        }

        private static void AddHitsToIndex([NotNull]List<ISearchResultItem> itemList, [NotNull]IndexWriter indexWriter)
        {
            for (var i = 0; i < itemList.Count; ++i)
            {
                var item = itemList[i];
                if (item != null)
                {
                    // The list position i is passed rather than a count of written documents, so
                    // skipped nulls do not shift the positions of later items.
                    WriteCombinedItemToLucene(item,indexWriter, i);
                }
            }
        }

        private static void WriteCombinedItemToLucene([NotNull]ISearchResultItem searchItem, [NotNull]IndexWriter indexWriter,
            int itemIndex)
        {
            try
            {
                var doc = new Document();

                // Description, cleaned model and manufacturer are joined with spaces before
                // repeated strings are removed.
                var combinedstring = LuceneUtils.RemoveDuplicateStrings(
                    string.Format("{0} {1} {2}", searchItem.Description, LuceneUtils.CleanModelString(searchItem.Model, true),
                        searchItem.Manufacturer));


                // Not stored, because it is used only for matching.
                var combinedHistStems = new Field("whole", combinedstring, Field.Store.NO, Field.Index.ANALYZED);
                var trueField = new Field("TRUE_FIELD", "true", Field.Store.NO, Field.Index.NOT_ANALYZED);

                doc.Add(combinedHistStems);
                doc.Add(trueField);

                // These fields are required in order to extract information from the result list
                doc.Add(new Field("INDEX_FIELD", itemIndex.ToString(), Field.Store.YES, Field.Index.NO));


                indexWriter.AddDocument(doc);
            }
            catch (Exception exception)
            {
                // A failed item is logged and left out of the index, so it cannot appear in the
                // results.
                Log.LogException(exception);
            }
        }

        [NotNull]
        private static List<int> ProcessCombinedHits([NotNull]Searcher searcher, [NotNull]ScoreDoc[] ScoreDocs)
        {
            var infolist = new List<int>();

            var length = ScoreDocs.Length;
            for (var j = 0; j < length; j++)
            {
                int index;
                // ScoreDocs arrive in descending score order, so infolist keeps that ranking. An
                // entry whose INDEX_FIELD is missing or not a number is skipped.
                if (int.TryParse(searcher.Doc(ScoreDocs[j].doc).Get("INDEX_FIELD"), out index))
                {
                    infolist.Add(index);
                }
            }
            return infolist;
        }

    }
}
