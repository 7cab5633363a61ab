/*
 * Builds a Lucene index for one price list and culture from a list of entries, in a folder under
 * the database path. CreatePriceListTable clears the index, writes the version marker file, then
 * turns each entry into a document through AddPLItem. AddPLItem adds stored and analyzed fields,
 * synonym text, partial-word fields from the shared IndexHelper and a boost from the search
 * factor. DropPriceListTable empties the same index, and the two query methods report whether an
 * index exists and whether it holds documents. The folder, price list name and culture set at
 * construction choose the path for every operation.
 */
namespace Mobile.Lucene.Index {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Mobile.Lucene.Net.Analysis;
    using Mobile.Lucene.Net.Documents;
    using Mobile.Lucene.Net.Index;
    using Mobile.Lucene.Net.Store;
    using Mobile.Lucene.Net.Util;

    public class LuceneIndexWriter : IDisposable
    {
        public string PriceListName { get; set; }

        /// <summary>
        /// Built by CreatePriceListTable and reused by DropPriceListTable, so on an instance that
        /// never created a table, DropPriceListTable passes null here.
        /// </summary>
        private PerFieldAnalyzerWrapper _pfAnalyzer;

        private string _culture;
        /// <summary>
        /// One helper serves every document. Its analyzer decides the tokens of the partial fields,
        /// and its duplicate set is local to each AddPartialWords call.
        /// </summary>
        private readonly IndexHelper _helper = new IndexHelper(new XStandardAnalyzer());
        private string _folderPath = "";

        public bool ContentsOnly { get; set; }

        private const Mobile.Lucene.Net.Util.Version LUCENE_VERSION = Mobile.Lucene.Net.Util.Version.LUCENE_30;

        public LuceneIndexWriter(string databaseFolderPath, string priceListName, string culture, bool contentsOnly = false)
        {
            Setup(databaseFolderPath, priceListName, culture, contentsOnly);
        }

        private void Setup(string databaseFilePath, string priceListName, string culture, bool contentsOnly)
        {
            PriceListName = priceListName;
            ContentsOnly = contentsOnly;
            _folderPath = databaseFilePath;
            _culture = culture;

        }

        public async Task CreatePriceListTableAsync(List<PriceListEntry> priceListEntries, List<SynonymEntry> searchSynonyms)
        {
            // Runs the synchronous build on a thread-pool thread.
            await Task.Run(() =>
                CreatePriceListTable(priceListEntries, searchSynonyms)
            );

        }
        public void CreatePriceListTable(List<PriceListEntry> priceListEntries, List<SynonymEntry> searchSynonyms, string version = null)
        {

            FSDirectory dir = FSDirectory.Open(IndexPathForPriceList());

            // Fields not listed below use the stemming analyzer. Cat stays one token, while sel
            // and catsel are split into lowercase letter runs. The partial fields use the
            // non-stemming analyzer, matching the one IndexHelper uses.
            _pfAnalyzer = new PerFieldAnalyzerWrapper(new XPorterStandardAnalyzer());
            _pfAnalyzer.AddAnalyzer(LuceneConstants.Cat, new KeywordAnalyzer());
            _pfAnalyzer.AddAnalyzer(LuceneConstants.CatSel, new SimpleAnalyzer());
            _pfAnalyzer.AddAnalyzer(LuceneConstants.Sel, new SimpleAnalyzer());
            _pfAnalyzer.AddAnalyzer(LuceneConstants.PartialWithCatSel, new XStandardAnalyzer());
            _pfAnalyzer.AddAnalyzer(LuceneConstants.PartialWithoutCatSel, new XStandardAnalyzer());

            IndexWriter writer = new IndexWriter(dir, _pfAnalyzer, IndexWriter.MaxFieldLength.LIMITED);
            // Documents are flushed after 100000 buffered documents or 500 MB of RAM, whichever
            // comes first.
            writer.SetMaxBufferedDocs(100000);
            writer.SetRAMBufferSizeMB(500);
            // DeleteAll plus Commit empties any previous index before the rebuild, so nothing from
            // an earlier run survives.
            writer.DeleteAll();
            writer.Commit(); //Still have to call this

            // The marker file sits inside the index folder next to the segment files; it is
            // deleted and rewritten with IndexVersion on every build.
            string indexVersionFileName = Path.Combine(IndexPathForPriceList(), LuceneConstants.IndexVersionFileName);
            File.Delete(indexVersionFileName);
            
            using (StreamWriter tw = new StreamWriter(indexVersionFileName))
            {
                tw.Write(LuceneConstants.IndexVersion);
                tw.Close();
            }

            // Documents are added highest search factor first, with ties ordered by TransCatSel,
            // so document numbers follow this order.
            foreach (PriceListEntry item in priceListEntries.OrderByDescending(a => a.SrchFct).ThenBy(a => a.TransCatSel))
            {
                AddPLItem(writer, _helper, item, searchSynonyms);
            }

            //Lastly, we call writer.Optimize() and writer.Commit()
            writer.Optimize();
            writer.Commit();
            writer.Dispose();
            dir.Dispose();

        }

        /// <summary>
        /// Run DropPriceListTable on a background thread
        /// </summary>
        public async Task DropPriceListTableAsync()
        {
            await Task.Run(() => DropPriceListTable());
        }

        /// <summary>
        /// Removes every document but leaves the index in place, so afterwards PriceListExists is
        /// still true while PriceListHasItems is false.
        /// </summary>
        public void DropPriceListTable()
        {
            using (FSDirectory destDir = FSDirectory.Open(IndexPathForPriceList()))
            {
                using (IndexWriter writer = new IndexWriter(destDir, _pfAnalyzer, IndexWriter.MaxFieldLength.LIMITED))
                {
                    writer.DeleteAll();
                    writer.Commit(); //Still have to call this
                }
            }
        }

        public bool PriceListExists()
        {
            bool anyDocs = false;
            using (FSDirectory destDir = FSDirectory.Open(IndexPathForPriceList()))
            {
                // True when the folder holds a Lucene segments file, even if the index has no
                // documents.
                anyDocs = IndexReader.IndexExists(destDir);
            }
            return anyDocs;
        }

        public bool PriceListHasItems()
        {
            bool anyDocs = false;
            using (FSDirectory destDir = FSDirectory.Open(IndexPathForPriceList()))
            {
                // Opened read-only. This needs an existing index, so PriceListExists is the check
                // to make first.
                using (var reader = IndexReader.Open(destDir, true))
                {
                    // NumDocs leaves out deleted documents.
                    anyDocs = reader.NumDocs() > 0;
                }
            }
            return anyDocs;
        }

        private void AddPLItem(IndexWriter writer, IndexHelper helper, PriceListEntry item, List<SynonymEntry> searchSynonyms = null)
        {
            string itemID = item.ItemId ?? String.Empty;

            // CatSel must have at least three characters: "ABC12" splits into cat "ABC" and sel
            // "12". TransCatSel is split the same way.
            string catCode = item.CatSel.Substring(0, 3);
            string selCode = item.CatSel.Substring(3);

            string localizedCat = item.TransCatSel.Substring(0, 3);
            string localizedSel = item.TransCatSel.Substring(3);

            string dispDesc = item.Desc;
            string dispCatDesc = item.CatDesc;

            int srchFct = item.SrchFct;

            bool? isContents = item.IsContents;

            Document doc = new Document();
            // Added before diacritics are removed, so this stored field keeps the original
            // description text.
            doc.Add(new Field(LuceneConstants.LocalizedDesc, dispDesc, Field.Store.YES, Field.Index.NO));

            catCode = LuceneUtils.RemoveDiacritics(catCode);
            selCode = LuceneUtils.RemoveDiacritics(selCode);
            localizedCat = LuceneUtils.RemoveDiacritics(localizedCat);
            localizedSel = LuceneUtils.RemoveDiacritics(localizedSel);
            dispDesc = LuceneUtils.RemoveDiacritics(dispDesc);
            dispCatDesc = LuceneUtils.RemoveDiacritics(dispCatDesc);


            // Partial fields are built from the diacritic-free codes and description.
            CreateAutoField(doc, helper, catCode, selCode, dispDesc);

            doc.Add(new Field(LuceneConstants.Cat, catCode, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field(LuceneConstants.Sel, selCode, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field(LuceneConstants.CatSel, catCode + selCode, Field.Store.NO, Field.Index.ANALYZED));
            doc.Add(new Field(
                LuceneConstants.LocalizedCat, localizedCat, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field(
                LuceneConstants.LocalizedSel, localizedSel, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field(LuceneConstants.LocalizedCatSel, localizedCat + localizedSel, Field.Store.NO, Field.Index.ANALYZED));
            doc.Add(new Field(LuceneConstants.Desc, dispDesc, Field.Store.YES, Field.Index.ANALYZED));
            doc.Add(new Field(LuceneConstants.CatDesc, dispCatDesc, Field.Store.NO, Field.Index.ANALYZED));
            doc.Add(new Field(LuceneConstants.ItemId, itemID, Field.Store.YES, Field.Index.NOT_ANALYZED));

            // When synonyms are given, the matched synonym text is indexed whole and also as
            // fragments in the partial synonyms field.
            if (searchSynonyms != null)
            {
                var synonymsSearchTerm = GetSearchTermSynonyms(searchSynonyms, dispDesc, dispCatDesc);
                CreatePartialSynonyms(doc, helper, synonymsSearchTerm);

                doc.Add(new Field(LuceneConstants.Synonyms, synonymsSearchTerm, Field.Store.NO, Field.Index.ANALYZED));
            }

            // At this time, to reduce the size of the index, we are going to convert booleans to 'Y' and 'N'.  'B' is for 'DB null'.
            // It is important to be able to query this without BooleanFilters (huge performance decrease).  So we must store this as a string.
            var isContentsVal = isContents.HasValue
                ? isContents.Value ? "Y" : "N"
                : "B";
            doc.Add(new Field(LuceneConstants.IsContents, isContentsVal, Field.Store.YES, Field.Index.NOT_ANALYZED));


            // need to ensure uniqueness of the words in each in order for relevance score to be accurate.
            doc.Add(new Field(LuceneConstants.WholeWithCatSel, LuceneUtils.RemoveDuplicateStrings(
                    string.Format("{0} {1} {2} {3}{4}", localizedCat, localizedSel, dispDesc, localizedCat, localizedSel)), Field.Store.NO,
                Field.Index.ANALYZED));
            doc.Add(new Field(LuceneConstants.WholeWithoutCatSel, LuceneUtils.RemoveDuplicateStrings(dispDesc), Field.Store.NO, Field.Index.ANALYZED));

            // The search factor sets the document boost: 20 gives 1.2, -1 gives 0.5 and -5 gives
            // 0.1, while zero leaves the default.
            if (srchFct != 0)
            {
                if (srchFct > 0)
                    doc.Boost = (float)(1 + 0.01 * srchFct);
                else
                    doc.Boost = (float)(1.0 / (srchFct * -2));
            }
            writer.AddDocument(doc);

        }

        private string GetSearchTermSynonyms(List<SynonymEntry> searchSynonyms, string dispDesc, string dispCatDesc)
        {

            // A synonym entry matches when its search term appears, ignoring case, anywhere inside
            // the description or the category description, so "saw" matches "Hacksaw". Matched
            // synonym lists are flattened, deduplicated and joined with spaces, which gives an
            // empty string when none match.
            List<string> synonymsList = searchSynonyms
                ?.Where(synonym => synonym?.SearchTerm != null && (dispDesc.ToLower().Contains(synonym.SearchTerm.ToLower()) || dispCatDesc.ToLower().Contains(synonym.SearchTerm.ToLower())))
                .SelectMany(synonymEntry =>
                    {
                        return synonymEntry.Synonyms ?? new List<string>();
                    }
                ).Distinct()
                .ToList();

            return String.Join(" ", synonymsList);
        }


        /// <summary>
        /// Create the partial word fields, with and without catsel, for a document
        /// </summary>
        private void CreateAutoField(Document doc, IndexHelper helper,
                                     string dispCat,
                                     string dispSel,
                                     string dispDesc)
        {
            // The codes appear both separately and joined, so "ABC" and "12" add "ABC 12 ABC12"
            // after the description. Indexed terms still end up lowercase because the helper's
            // analyzer lowercases. Repeated words are not removed here because AddPartialWords
            // skips them itself.
            string s1 = string.Format("{0} {1} {2} {3}{4}", dispDesc, dispCat, dispSel, dispCat, dispSel);
            string s2 = LuceneUtils.RemoveDuplicateStrings(dispDesc);

            s1 = s1.Trim().ToUpper();
            s2 = s2.Trim().ToUpper();

            helper.AddPartialWords(doc, s1, LuceneConstants.PartialWithCatSel);

            helper.AddPartialWords(doc, s2, LuceneConstants.PartialWithoutCatSel);

        }

        /// <summary>
        /// Add partial words for each synonym to the partial synonyms field.
        /// </summary>
        private void CreatePartialSynonyms(Document doc, IndexHelper helper, string synonyms)
        {
            helper.AddPartialWords(doc, synonyms, LuceneConstants.SynonymsPartial);
        }

        private String IndexPathForPriceList(string priceList = null, string culture = null)
        {
            // The path is the folder, then the price list name, then the culture, and the optional
            // arguments override the instance values; "Retail" and "en-US" under "/data" give
            // "/data/Retail/en-US".
            string subfolder = string.Format("{0}/{1}", priceList ?? PriceListName, culture ?? _culture);

            return Path.Combine(_folderPath, subfolder);
        }

        public void Dispose()
        {
            _helper.Dispose();
        }
    }
}
