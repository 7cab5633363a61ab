/*
 * Tests the mobile Lucene price-list index. LuceneIndexWriter builds an index under a per-test
 * temp folder, and Find opens that index and searches it with a QueryParser and a chosen analyzer,
 * returning item IDs best first. The tests cover type-ahead partial fields, stored fields,
 * search-factor ranking, accent folding, synonyms, rebuild and drop. They also cover reading an
 * entry from an SQLite row and the string helpers in LuceneUtils. xUnit creates a new instance for
 * each test, so each test gets its own folder, which Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Mobile.Lucene.Index;
using Mobile.Lucene.Net.Analysis;
using Mobile.Lucene.Net.QueryParsers;
using Mobile.Lucene.Net.Search;
using Mobile.Lucene.Net.Store;
using Mono.Data.Sqlite;
using Xunit;

namespace Ixrerio.Tests
{
    public class MobileLuceneTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID for each instance keeps tests from sharing or reusing an index folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "MobileLuceneTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (System.IO.Directory.Exists(_folder))
                System.IO.Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Every entry gets CatDesc "Plumbing"; srchFct and isContents default to 0 and true.
        /// </summary>
        private static PriceListEntry Entry(string itemId, string catSel, string desc, int srchFct = 0, bool isContents = true)
        {
            return new PriceListEntry { ItemId = itemId, CatSel = catSel, Desc = desc, CatDesc = "Plumbing", SrchFct = srchFct, IsContents = isContents };
        }

        /// <summary>
        /// The index is written under _folder/PL1/en-US, the same path Find opens; the tests
        /// dispose the returned writer before searching it.
        /// </summary>
        private LuceneIndexWriter Build(List<PriceListEntry> entries, List<SynonymEntry> synonyms = null)
        {
            var writer = new LuceneIndexWriter(_folder, "PL1", "en-US");
            writer.CreatePriceListTable(entries, synonyms);
            return writer;
        }

        /// <summary>Item ids of the hits, best first, for a query parsed as LuceneSearch does.</summary>
        private List<string> Find(string field, string text, Analyzer analyzer)
        {
            var ids = new List<string>();
            using (var directory = FSDirectory.Open(Path.Combine(_folder, "PL1/en-US")))
            using (var searcher = new IndexSearcher(directory))
            {
                // Parses the text against the given field, keeps the top 10 hits and reads each
                // hit's stored ItemId.
                Query query = new QueryParser(Mobile.Lucene.Net.Util.Version.LUCENE_30, field, analyzer).Parse(text);
                foreach (ScoreDoc hit in searcher.Search(query, 10).ScoreDocs)
                    ids.Add(searcher.Doc(hit.Doc).Get(LuceneConstants.ItemId));
            }
            return ids;
        }

        [Fact]
        public void IndexedPriceListItemIsFoundByTypeAheadQuery()
        {
            using (LuceneIndexWriter writer = Build(new List<PriceListEntry>
            {
                Entry("1", "PLMPMP", "Red Pump"),
                Entry("2", "ELEOUT", "Wall Outlet", isContents: false),
            }))
            {
                Assert.True(writer.PriceListExists());
                Assert.True(writer.PriceListHasItems());
            }

            Assert.Equal("3.0.53", File.ReadAllText(Path.Combine(_folder, "PL1/en-US", LuceneConstants.IndexVersionFileName)));
            // "PUM" finds Red Pump through the partial field that includes the category and
            // selector, and the outlet entry is not among the hits.
            Assert.Equal(new[] { "1" }, Find(LuceneConstants.PartialWithCatSel, "PUM", new XStandardAnalyzer()));
            using (var directory = FSDirectory.Open(Path.Combine(_folder, "PL1/en-US")))
            using (var searcher = new IndexSearcher(directory))
            {
                // The Porter analyzer lets "outlets" match "Wall Outlet"; the stored fields show
                // CatSel ELEOUT split into Cat ELE and Sel OUT, and isContents false stored as
                // "N".
                var doc = searcher.Doc(searcher.Search(new QueryParser(Mobile.Lucene.Net.Util.Version.LUCENE_30, LuceneConstants.Desc, new XPorterStandardAnalyzer()).Parse("outlets"), 1).ScoreDocs[0].Doc);
                Assert.Equal("2", doc.Get(LuceneConstants.ItemId));
                Assert.Equal("ELE", doc.Get(LuceneConstants.Cat));
                Assert.Equal("OUT", doc.Get(LuceneConstants.Sel));
                Assert.Equal("Wall Outlet", doc.Get(LuceneConstants.LocalizedDesc));
                Assert.Equal("N", doc.Get(LuceneConstants.IsContents));
            }
        }

        /// <summary>Whole words, start fragments and end fragments are indexed; middle fragments and single letters are not.</summary>
        [Theory]
        [InlineData("pump", true)]
        [InlineData("pu", true)]
        [InlineData("ump", true)]
        [InlineData("um", false)]
        [InlineData("p", false)]
        [InlineData("oneil", true)]
        public void PartialWordsCoverStartAndEndFragments(string fragment, bool found)
        {
            // "pu" and "ump" are start and end fragments of pump, "um" is a middle fragment and
            // "p" is a single letter; "oneil" matches, so the apostrophe in O'Neil is dropped
            // during indexing.
            Build(new List<PriceListEntry> { Entry("1", "PLMPMP", "Pump O'Neil") }).Dispose();

            Assert.Equal(found, Find(LuceneConstants.PartialWithoutCatSel, fragment, new XStandardAnalyzer()).Count == 1);
        }

        /// <summary>
        /// The search factor boosts (50 gives 1.5) or demotes (-5 gives 0.1) an item: here it outweighs
        /// the shorter description that would rank first without it.
        /// </summary>
        [Theory]
        [InlineData(300, 0)]
        [InlineData(0, -5)]
        public void SearchFactorOutweighsShorterDescription(int longFactor, int shortFactor)
        {
            // Without factors, the one-word "Pump" would rank first; a factor of 300 on the long
            // item, or -5 on the short one, reverses that order.
            Build(new List<PriceListEntry>
            {
                Entry("long", "PLMAAA", "Pump housing cover gasket seal assembly kit", longFactor),
                Entry("short", "PLMBBB", "Pump", shortFactor),
            }).Dispose();

            Assert.Equal(new[] { "long", "short" }, Find(LuceneConstants.Desc, "pump", new XPorterStandardAnalyzer()));
        }

        [Fact]
        public void AccentsSynonymsAndRebuild()
        {
            // The synonym faucet for TAP ends up indexed with entry 1, where it is found as a
            // whole word in Synonyms and as a fragment in SynonymsPartial.
            var synonyms = new List<SynonymEntry> { new SynonymEntry { SearchTerm = "TAP", Synonyms = new List<string> { "faucet" } } };
            Build(new List<PriceListEntry> { Entry("1", "PLMTAP", "Kitchen tap"), Entry("2", "KITCAF", "Café table") }, synonyms).Dispose();

            // "cafe" finds "Café table", so accents are folded when the description is indexed and
            // when the query is parsed.
            Assert.Equal(new[] { "2" }, Find(LuceneConstants.Desc, "cafe", new XPorterStandardAnalyzer()));
            Assert.Equal(new[] { "1" }, Find(LuceneConstants.Synonyms, "faucet", new SimpleAnalyzer()));
            Assert.Equal(new[] { "1" }, Find(LuceneConstants.SynonymsPartial, "fauc", new XStandardAnalyzer()));

            // A rebuild replaces the whole index.
            Build(new List<PriceListEntry> { Entry("3", "PLMPMP", "Pump") }).Dispose();
            // Entries from the first build are gone after the rebuild, while the new entry can be
            // searched.
            Assert.Empty(Find(LuceneConstants.Desc, "cafe", new XPorterStandardAnalyzer()));
            Assert.Equal(new[] { "3" }, Find(LuceneConstants.Desc, "pump", new XPorterStandardAnalyzer()));
        }

        [Fact]
        public void DropEmptiesIndexAndMissingIndexIsReported()
        {
            // For a price list that was never built, PriceListExists is false and
            // PriceListHasItems throws an IOException or a subclass of it.
            using (var missing = new LuceneIndexWriter(_folder, "None", "en-US"))
            {
                Assert.False(missing.PriceListExists());
                Assert.ThrowsAny<IOException>(() => missing.PriceListHasItems());
            }

            using (LuceneIndexWriter writer = Build(new List<PriceListEntry> { Entry("1", "PLMPMP", "Pump") }))
            {
                // After the drop, the index still exists but holds no items.
                writer.DropPriceListTable();
                Assert.True(writer.PriceListExists());
                Assert.False(writer.PriceListHasItems());
            }
        }

        [Fact]
        public void EntryIsReadFromDatabaseRowAndOlderRowsLackContentsFlag()
        {
            using (var connection = new SqliteConnection("Data Source=:memory:"))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    // A single SELECT of literals supplies one row; it has no ItemId or IsContents
                    // column, and FromReader yields "" and false for those.
                    command.CommandText = "SELECT 'PLMPMP' AS CatSel, 'Pump' AS ItemDesc, 'Plumbing' AS CatDesc, 'PLOPMP' AS TransCatSel, 5 AS SrchFct";
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        reader.Read();
                        PriceListEntry entry = PriceListEntry.FromReader(reader);
                        Assert.Equal("PLOPMP", entry.TransCatSel);
                        Assert.Equal(5, entry.SrchFct);
                        Assert.Equal("", entry.ItemId);
                        Assert.False(entry.IsContents);
                    }
                }
            }
        }

        /// <summary>
        /// The expected outputs show quotes, brackets, "!" and the operators *, + and - removed; a
        /// slash between digits is kept, while one between letters becomes a space; the first case
        /// keeps a double space.
        /// </summary>
        [Theory]
        [InlineData("\"red\" (pump)!", "red  pump")]
        [InlineData("1/2 inch a/b", "1/2 inch a b")]
        [InlineData("ab-12 - cd", "ab 12 cd")]
        [InlineData("*pump +seal -ring", "pump seal ring")]
        public void CleanSearchStringStripsQuerySyntax(string input, string expected)
        {
            Assert.Equal(expected, LuceneUtils.CleanSearchString(input));
        }

        [Fact]
        public void SearchAndModelStringHelpers()
        {
            // Backslash, +, -, : and * are each escaped with a backslash, and the trailing space
            // is dropped.
            Assert.Equal(@"a\\b \+c\-d\:e\*", LuceneUtils.EscapeSearchString(@"a\b +c-d:e* "));
            // With true, the hyphen inside AB-12 and the trailing slash go while the space and the
            // hyphen of -X stay; with false only letters and digits remain.
            Assert.Equal("AB12 -X", LuceneUtils.CleanModelString("AB-12 -X/", true));
            Assert.Equal("AB12X", LuceneUtils.CleanModelString("AB-12 -X/", false));
            // 42.9 is truncated to 42 and padded with zeros to ten digits.
            Assert.Equal("0000000042", LuceneUtils.PadForNumber(42.9m));
            // The words are lowercased and only the first occurrence of each is kept, so "A b a"
            // gives "a b".
            Assert.Equal("a b", LuceneUtils.RemoveDuplicateStrings("A b a"));
            Assert.Equal("Cafe creme", LuceneUtils.RemoveDiacritics("Café crème"));
            // The language code is appended to the base name after an underscore.
            Assert.Equal("desc_fr", LuceneConstants.MakeLanguageConstant("desc", "fr"));
        }
    }
}
