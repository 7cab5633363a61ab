using System;
using System.Globalization;
using System.IO;
using Core.Busi.VelmeRo;
using Core.Busi.XCMil;
using Core.Data;
using Core.Data.XCMil;
using Core.Sys;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Store;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Core.Busi.XCMil's local search and request config, the XactNet handshake answer
    /// (Core.Busi.VelmeRo) and the zone suffix of stored times (Core.Sys.PCL).
    /// </summary>
    public class XCMilMends95Tests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "xcmil-mends95-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (System.IO.Directory.Exists(_root))
                System.IO.Directory.Delete(_root, true);
        }

        private LocalMILSearch LocalSearch()
        {
            return new LocalMILSearch(new MILSearchProperties(new XCMilPaths(_root, CountryType.USA)));
        }

        [Fact]
        public void LocalSearch_ComponentCodePagePastTheLastHit_IsEmpty()
        {
            var paths = new XCMilPaths(_root, CountryType.USA);
            System.IO.Directory.CreateDirectory(Path.Combine(paths.LuceneIndexCountrySearchPath, "APPL", "20260101120000"));
            using (var writer = new IndexWriter(FSDirectory.Open(paths.GetSearchIndexPath("APPL")), new KeywordAnalyzer(), true, IndexWriter.MaxFieldLength.UNLIMITED))
            {
                var doc = new Document();
                foreach (var field in new[] { "item=101", "comp_code=CC1", "isRetired=0", "isOS=0", "prm=0", "vpf_profile=" })
                    doc.Add(new Field(field.Split('=')[0], field.Split('=')[1], Field.Store.YES, Field.Index.NOT_ANALYZED));
                writer.AddDocument(doc);
            }

            using (var search = LocalSearch())
            {
                var page = search.GetItemsByComponentCode("CC1", 5, 10, ComponentCodeSort.Unsorted, "*", null);
                Assert.Equal(1, page.TotalCount);
                Assert.Empty(page.SearchResultItems);
            }
        }

        [Fact]
        public void LocalSearch_HierarchyWithoutTheCulturesFile_AnswersNull()
        {
            var paths = new XCMilPaths(_root, CountryType.USA);
            System.IO.Directory.CreateDirectory(Path.Combine(paths.LuceneIndexCountrySearchPath, "Hierarchy", "20260101120000"));
            string data = "unset";
            using (var search = LocalSearch())
                search.GetItemHierarchyDataFileAsync(d => data = d, new CultureInfo("en-US"));
            Assert.Null(data);
        }

        [Fact]
        public void RequestConfig_CountryWithoutDefaultLanguage_IsSavedAndLoadedAgain()
        {
            System.IO.Directory.CreateDirectory(_root);
            var config = new XCRequestConfig();
            config.AddConfig(CountryType.USA, "20260101120000", true, null);
            config.Save(_root);

            var loaded = new XCRequestConfig();
            loaded.Load(_root);
            Assert.Equal(CountryType.USA, Assert.Single(loaded.CountryConfigs).CountryType);
        }

        [Fact]
        public void RequestConfig_OfAnotherForm_StartsWithNoCountries()
        {
            Assert.Equal(0, new XCRequestConfig("<Other />").Count);
        }

        [Fact]
        public void HandshakeAnswerToAnEmptyStamp_IsTheAnswerToZero()
        {
            Assert.Equal("000000000", VelmeRoUtils.ConvertStamp("", null));
        }

        [Fact]
        public void StoredTimeWithAnHoursOnlyZone_IsShiftedLikeTheFullZone()
        {
            XWDateTime read = XWDateTime.GetDateTimeFromXMLString("2020-03-04T12:00:00-05", false);
            Assert.Equal(new DateTime(2020, 3, 4, 10, 0, 0), read.DateTime);
        }
    }
}
