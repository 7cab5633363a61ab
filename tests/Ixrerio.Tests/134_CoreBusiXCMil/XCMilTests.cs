using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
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
    public class XCMilTests : IDisposable
    {
        /// <summary>
        /// The instance folder name that each written department gets under its country path.
        /// </summary>
        private const string Instance = "20260101120000";
        /// <summary>
        /// xUnit makes a new class instance per test, so each test works in its own root, which
        /// Dispose removes with everything under it.
        /// </summary>
        private readonly string _root = Path.Combine(Path.GetTempPath(), "xcmil-busi-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (System.IO.Directory.Exists(_root))
                System.IO.Directory.Delete(_root, true);
        }

        /// <summary>A downloaded store item, packed as the index's "store_items" field holds it.</summary>
        private static string StoreItems(string model)
        {
            var items = new SearchResultItems();
            items.Add(new SearchResultItem { Model = model, Manufacturer = "Acme" });
            byte[] xml;
            // The false argument is passed as given. Save must succeed, or the stored field would
            // be empty.
            Assert.True(items.Save(out xml, false));
            return Encoding.UTF8.GetString(xml);
        }

        /// <summary>Writes one department of a downloaded US MIL instance under _root: one document per item.</summary>
        private void WriteDepartment(string department, params Dictionary<string, string>[] docs)
        {
            var paths = new XCMilPaths(_root, CountryType.USA);
            // The instance folder is created before the writer opens the department's index path.
            System.IO.Directory.CreateDirectory(Path.Combine(paths.LuceneIndexCountrySearchPath, department, Instance));
            // The create flag true starts a new index, and disposing the writer closes it so the
            // search sees the documents. KeywordAnalyzer with NOT_ANALYZED fields makes values
            // match whole, such as the UPC "0123".
            using (var writer = new IndexWriter(FSDirectory.Open(paths.GetSearchIndexPath(department)), new KeywordAnalyzer(), true, IndexWriter.MaxFieldLength.UNLIMITED))
            {
                foreach (var fields in docs)
                {
                    var doc = new Document();
                    foreach (var field in fields)
                        doc.Add(new Field(field.Key, field.Value, Field.Store.YES, Field.Index.NOT_ANALYZED));
                    writer.AddDocument(doc);
                }
            }
        }

        /// <summary>
        /// The defaults give an item that is not retired, in stock and not premium, with no profile
        /// or UPC.
        /// </summary>
        private static Dictionary<string, string> Item(string id, string model, string outOfStock = "0", string premium = "0", string profile = "", string upc = "")
        {
            return new Dictionary<string, string>
            {
                { "item", id }, { "isRetired", "0" }, { "isOS", outOfStock }, { "prm", premium }, { "vpf_profile", profile },
                { "upc_code", upc }, { "store_items", StoreItems(model) },
            };
        }

        private LocalMILSearch LocalSearch()
        {
            return new LocalMILSearch(new MILSearchProperties(new XCMilPaths(_root, CountryType.USA)));
        }

        [Fact]
        public void LocalSearch_FindsItemInDownloadedDepartment_OutOfStockCopyOnlyWhenAsked()
        {
            // Item 101 has an in-stock copy and an out-of-stock copy ("isOS" 1), and item 102 only
            // pads the index.
            WriteDepartment("APPL", Item("101", "FR-200"), Item("101", "FR-200-OLD", outOfStock: "1"), Item("102", "DW-9"));

            using (var search = LocalSearch())
            {
                // With the last argument true, only the in-stock FR-200 comes back, marked as MIL
                // item info.
                var active = search.GetItemsByID(101, "*", null, true);
                Assert.Equal(new[] { "FR-200" }, active.Select(i => i.Model));
                Assert.Equal(SearchResultItem.SourceEnum.MIL, active[0].Source);
                Assert.True(active[0].IsMILItemInfo);

                // With false, both copies come back, sorted because hit order is not part of the
                // check.
                Assert.Equal(new[] { "FR-200", "FR-200-OLD" }, search.GetItemsByID(101, "*", null, false).Select(i => i.Model).OrderBy(m => m));
                // The item is only in APPL, so the filter "NOT,APPL" leaves nothing.
                Assert.Empty(search.GetItemsByID(101, "NOT,APPL", null, false));
            }
        }

        [Fact]
        public void LocalSearch_PremiumItemOnlyForItsProfile()
        {
            WriteDepartment("ELEC",
                Item("201", "TV-PREMIUM", premium: "1", profile: "ACME", upc: "0123"),
                Item("202", "TV-PLAIN", upc: "0123"));

            using (var search = LocalSearch())
            {
                // No profile: the premium TV is held back.
                Assert.Equal(new[] { "TV-PLAIN" }, search.UPCSearch("0123", "*", null).Select(i => i.Model));
                // Its own profile ACME sees both.
                Assert.Equal(new[] { "TV-PLAIN", "TV-PREMIUM" }, search.UPCSearch("0123", "*", "ACME").Select(i => i.Model).OrderBy(m => m));
                // Another profile sees only the plain one.
                Assert.Equal(new[] { "TV-PLAIN" }, search.UPCSearch("0123", "*", "OTHER").Select(i => i.Model));
            }
        }

        [Fact]
        public void LocalSearch_ComponentCodePagePastTheLastHit_IsEmpty()
        {
            Dictionary<string, string> item = Item("101", "FR-200");
            item.Add("comp_code", "CC1");
            WriteDepartment("APPL", item);

            using (var search = LocalSearch())
            {
                // The page asked for lies past the single hit: TotalCount still counts that match
                // while the page comes back empty.
                var page = search.GetItemsByComponentCode("CC1", 5, 10, ComponentCodeSort.Unsorted, "*", null);
                Assert.Equal(1, page.TotalCount);
                Assert.Empty(page.SearchResultItems);
            }
        }

        [Fact]
        public void LocalSearch_HierarchyWithoutTheCulturesFile_AnswersNull()
        {
            var paths = new XCMilPaths(_root, CountryType.USA);
            System.IO.Directory.CreateDirectory(Path.Combine(paths.LuceneIndexCountrySearchPath, "Hierarchy", Instance));
            // The "unset" start proves that null was really handed to the callback, which must
            // have run by the time the search is disposed.
            string data = "unset";
            using (var search = LocalSearch())
                search.GetItemHierarchyDataFileAsync(d => data = d, new CultureInfo("en-US"));
            Assert.Null(data);
        }

        [Fact]
        public void WebClient_AsksXactContentsForMilCountries_AndReadsTheReply()
        {
            string askedUrl = null;
            string reply = "<AvailableMilCountries><MilCountry CountryType=\"UK\" DownloadAvailable=\"true\">" +
                           "<Cultures CultureName=\"en-GB\" IsDefault=\"true\" /></MilCountry></AvailableMilCountries>";
            // This delegate always fails. The asserted results come from the second delegate,
            // which records the URL and answers with what reply holds at call time.
            XCRequestWebClient.TransactMethod transact = (string url, byte[] payload, out string xml) => { xml = null; return false; };
            var client = new XCRequestWebClient(transact, (url, payload, callback) => { askedUrl = url; callback(reply); });

            bool ok = false;
            AvailableMilCountries countries = null;
            client.GetMilCountriesAsync(null, (success, result) => { ok = success; countries = result; });

            Assert.Contains("xcrequest/?operation=getmilcountries", askedUrl);
            Assert.True(ok);
            var uk = Assert.Single(countries.Countries);
            Assert.Equal(CountryType.UK, uk.Country);
            Assert.True(uk.DownloadAvailable);
            Assert.Equal("en-GB", uk.Cultures.Single().CultureName);

            // The lambda captures reply, so the next call gets an empty answer: success false and
            // an empty, non-null country list.
            reply = "";
            client.GetMilCountriesAsync(null, (success, result) => { ok = success; countries = result; });
            Assert.False(ok);
            Assert.Empty(countries.Countries);
        }

        [Fact]
        public void HierarchyLookup_SelectorCountsOnlyUnderItsCategory_ElseTheCategorysDepartment()
        {
            var recs = new MILHierarchyRecs();
            // Tree: APL department (1) → REF category (2) → FRZ group (3), plus a second
            // department TVS (4).
            recs.Add(new MILHierarchyRec { HierarchyID = 1, ParentID = 0, Cat = "APL", Type = "DEPARTMENT" });
            recs.Add(new MILHierarchyRec { HierarchyID = 2, ParentID = 1, Cat = "REF", Type = "CATEGORY" });
            recs.Add(new MILHierarchyRec { HierarchyID = 3, ParentID = 2, Cat = "FRZ", Type = "GROUP" });
            recs.Add(new MILHierarchyRec { HierarchyID = 4, ParentID = 0, Cat = "TVS", Type = "DEPARTMENT" });
            var lookup = new MILHierarchyLookup();
            var culture = new CultureInfo("en-US");
            lookup.Initialize(recs, culture);

            // FRZ sits under APL's tree, so it resolves to 3.
            Assert.Equal(3m, lookup.GetItemHierarchyByCatSel("APL", "FRZ", culture).HierarchyID);
            // FRZ is not under TVS, so no record.
            Assert.Null(lookup.GetItemHierarchyByCatSel("TVS", "FRZ", culture));
            // An unknown selector falls back to the department's own record, 4.
            Assert.Equal(4m, lookup.GetItemHierarchyByCatSel("TVS", "NOPE", culture).HierarchyID);
            // Parent 0 gives both departments in insertion order.
            Assert.Equal(new[] { 1m, 4m }, lookup.GetItemHierarchyByParent(0, culture).Select(r => r.HierarchyID));
        }

        [Fact]
        public void FinalizedDownload_ReplacesOlderInstances_ButNotOneInUse()
        {
            // A platform folder of one name: the default "MILSearch\2865" is one folder name on Windows only.
            var paths = new XCMilPaths(_root, CountryType.USA) { PlatformParent = "XCMil", Department = "APPL", InstanceID = "20260301000000" };
            // Two older instances; the first is marked in use by one machine.
            string departmentPath = paths.LuceneIndexDepartmentSearchPath;
            string inUse = Path.Combine(departmentPath, "20260101000000");
            string unused = Path.Combine(departmentPath, "20260201000000");
            System.IO.Directory.CreateDirectory(inUse);
            System.IO.Directory.CreateDirectory(unused);
            Assert.True(XCMilUseTracker.Increment(inUse, "machineA"));

            string creating, reason;
            // Creating gives the working folder for the new download.
            Assert.True(XCMilFolderManager.CreateNewDownloadLuceneIndexSearchFolder(paths, out creating, out reason));
            // After finalizing, the new instance exists and the working folder is gone. The in-use
            // older instance survives and the unused one is deleted.
            Assert.True(XCMilFolderManager.FinalizeNewDownloadLuceneIndexSearchFolder(paths, 1, out reason), reason);

            Assert.True(System.IO.Directory.Exists(paths.LuceneIndexDepartmentInstanceSearchPath));
            Assert.False(System.IO.Directory.Exists(creating));
            Assert.True(System.IO.Directory.Exists(inUse));
            Assert.False(System.IO.Directory.Exists(unused));
        }

        [Fact]
        public void RequestConfig_CountryWithoutDefaultLanguage_IsSavedAndLoadedAgain()
        {
            System.IO.Directory.CreateDirectory(_root);
            var config = new XCRequestConfig();
            // Null is passed where the default language would go; the save and reload must still
            // keep the country.
            config.AddConfig(CountryType.USA, "20260101120000", true, null);
            config.Save(_root);

            var loaded = new XCRequestConfig();
            loaded.Load(_root);
            Assert.Equal(CountryType.USA, Assert.Single(loaded.CountryConfigs).CountryType);
        }

        [Fact]
        public void RequestConfig_OfAnotherForm_StartsWithNoCountries()
        {
            System.IO.Directory.CreateDirectory(_root);
            // A Config.xml with another root element loads as zero countries.
            File.WriteAllText(Path.Combine(_root, "Config.xml"), "<Other />");
            var config = new XCRequestConfig();
            config.Load(_root);
            Assert.Equal(0, config.Count);
        }
    }
}
