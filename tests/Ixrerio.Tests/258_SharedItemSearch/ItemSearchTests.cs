/*
 * Exercises the item search: a Lucene price-list index, the search-string cleaner, a super-item
 * repository filled from a fixed JSON download, the super-item search that merges the two, and the
 * repository when no server answers. Each test instance gets its own temp folder, created in the
 * constructor and deleted with everything in it by Dispose, so no index or repository file carries
 * over between tests. The last test sets shared configuration through IoCContainer and
 * NetworkFactoryInitializer before the repository makes its call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Mobile.Lucene.Index;
using Newtonsoft.Json;
using Shared.IoC;
using Shared.ItemSearch;
using Shared.ItemSearch.Lucene;
using Shared.ItemSearch.SuperItems;
using Shared.ItemSearch.SuperItems.Network;
using Shared.Logging;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using TinyMessenger;
using Xunit;

namespace Ixrerio.Tests
{
    public class ItemSearchTests : IDisposable
    {
        /// <summary>
        /// The "N" format GUID (32 hex digits, no hyphens) keeps the folder unique for each test
        /// instance.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ItemSearchTests-" + Guid.NewGuid().ToString("N"));

        public ItemSearchTests() => Directory.CreateDirectory(_folder);

        public void Dispose()
        {
            if (Directory.Exists(_folder))
                Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Every entry shares the category description and the contents flag, so tests vary only
        /// the id, CatSel and description.
        /// </summary>
        private static PriceListEntry Entry(string itemId, string catSel, string desc) =>
            new PriceListEntry { ItemId = itemId, CatSel = catSel, Desc = desc, CatDesc = "Plumbing", IsContents = true };

        [Fact]
        public void ItemSearchFindsPriceListItemsAndPutsTheTypedCatSelFirst()
        {
            // The using disposes the search before the class's Dispose deletes the folder under
            // it.
            using (var search = new LuceneSearch(Path.Combine(_folder, "itemSearch.db"), "PL1", "en-US", false))
            {
                search.CreatePriceListTable(new List<PriceListEntry>
                {
                    Entry("1", "PLMPMP", "Sump pump"),
                    Entry("2", "PLMPMPH", "Pump - heavy duty"),
                    Entry("3", "ELEOUT", "Wall outlet"),
                }, new List<SynonymEntry>());
                Assert.True(search.PriceListHasItems());

                // "pump" must match the sump pump and the heavy-duty pump but not the outlet; the
                // ids are sorted before comparing because this query's order is not checked.
                search.UpdateSearch("pump", CancellationToken.None, 10);
                Assert.Equal(new[] { "1", "2" }, search.CurrentSearchItems.Select(i => i.ItemId).OrderBy(i => i));

                // "plm pmph" joined is item 2's CatSel PLMPMPH, and the test requires that item to
                // rank first.
                search.UpdateSearch("plm pmph", CancellationToken.None, 10);
                Assert.Equal("2", search.CurrentSearchItems.First().ItemId);
            }
        }

        [Fact]
        public void SearchTextIsCleanedOfWhatLuceneCannotParse()
        {
            // Leading +, the hyphen, parentheses and ! are dropped or turned into single spaces,
            // while the slash in 1/2 is kept.
            Assert.Equal("wall stud 1/2 inch", SearchStringCleaner.CleanSearchString("+wall-stud (1/2) inch!"));
            Assert.Equal("a b", SearchStringCleaner.CleanSearchString("a/b"));
            // Input of only wildcards and spaces cleans to an empty string, not to whitespace.
            Assert.Equal(string.Empty, SearchStringCleaner.CleanSearchString("*** ?"));
        }

        /// <summary>
        /// Returns the same two super items for any country: S1 "Water heater" with attribute A1
        /// and item PL-7, and S2 "Heaters and fans" with no attributes and item PL-8, whose
        /// attribute A9 matches nothing declared.
        /// </summary>
        private class DownloadedSuperItems : ISuperItemsService
        {
            public Task<Ixrerio.Data.NetworkingModels.SuperItems> DownloadSuperItemsTask(string countryCode) =>
                Task.FromResult(JsonConvert.DeserializeObject<Ixrerio.Data.NetworkingModels.SuperItems>(@"{ ""superitems"": [
                  { ""Id"": ""S1"", ""Rank"": 1, ""Name"": { ""EN-US"": ""Water heater"" }, ""Desc"": { ""EN-US"": ""Tank"" },
                    ""Attributes"": [ { ""Id"": ""A1"", ""Rank"": 1, ""AttributeName"": { ""EN-US"": ""Size"" },
                                        ""Values"": [ { ""Id"": ""V1"", ""Rank"": 1, ""Sort"": 1, ""Value"": { ""EN-US"": ""40 gal"" } } ] } ],
                    ""Items"": [ { ""Id"": ""I1"", ""Rank"": 1, ""ItemId"": ""PL-7"", ""Attributes"": { ""A1"": ""V1"" } } ] },
                  { ""Id"": ""S2"", ""Rank"": 2, ""Name"": { ""EN-US"": ""Heaters and fans"" }, ""Desc"": { ""EN-US"": """" },
                    ""Attributes"": [], ""Items"": [ { ""Id"": ""I2"", ""Rank"": 1, ""ItemId"": ""PL-8"", ""Attributes"": { ""A9"": ""V9"" } } ] } ] }"));
        }

        [Fact]
        public async Task DownloadedSuperItemsAreStoredAndFoundByWholeWordOfTheirName()
        {
            var repository = new SuperItemRepository(Path.Combine(_folder, "super"), new DownloadedSuperItems());

            Assert.True(await repository.FetchSuperItems("US"));

            // Only S1 may match "heater": S2's "Heaters" is not the whole word. A null item list
            // means no item filter.
            var found = repository.GetSuperItemSelectionItems("en-us", null, "heater");
            Assert.Equal("S1", Assert.Single(found).Id);
            Assert.Equal("PL-7", found[0].Items.Single().ItemId);
            // The lookup here is by item id, with the locale in upper case where the earlier call
            // used lower case; PL-8 belongs only to S2.
            Assert.Equal("S2", repository.GetSuperItemSelectionItems("EN-US", new List<string> { "PL-8" }, null).Single().Id);
        }

        [Fact]
        public void SuperItemSearchGroupsHitsUnderTheirSuperItemAndKeepsTheRestAsItems()
        {
            var repository = new SuperItemRepository(Path.Combine(_folder, "super"), new DownloadedSuperItems());
            Assert.True(repository.FetchSuperItems("US").Result);
            using (var items = new LuceneSearch(Path.Combine(_folder, "itemSearch.db"), "PL1", "en-US", false))
            {
                // PL-7 is S1's item; PL-9 belongs to no super item.
                items.CreatePriceListTable(new List<PriceListEntry> { Entry("PL-7", "PLMWH", "Water heater 40 gal"), Entry("PL-9", "PLMHE", "Heater element") }, new List<SynonymEntry>());
                var search = new SuperItemSearch(items, repository, "en-US");

                // Both items match "heater". The PL-7 hit must be folded into S1, and PL-9 must
                // stay a plain item result.
                search.UpdateSearch("heater", CancellationToken.None);

                var group = Assert.Single(search.SuperItemSearchResults);
                Assert.Equal("Water heater", group.SuperItemName);
                Assert.Equal("PL-7", group.DefaultItemId);
                Assert.Equal("PL-9", Assert.Single(search.ItemSearchResults).ItemId);
            }
        }

        [Fact]
        public async Task SuperItemsFromAServerThatIsNotThereAreReportedAsNotFetched()
        {
            // Binding to port 0 lets the OS pick a free port, and stopping at once leaves that
            // port with nothing listening.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            IoCContainer.Instance.RegisterAsSingleton<ITinyMessengerHub, TinyMessengerHub>(new TinyMessengerHub());
            NetworkFactoryInitializer.Initialize(new HttpConfiguration
            {
                BaseUrl = "http://127.0.0.1:" + port,
                Logger = new NullMobileLogger(),
                ErrorMessageBuilder = new ErrorMessageBuilder()
            });

            var repository = new SuperItemRepository(Path.Combine(_folder, "super"), new SuperItemsService());

            // The failed fetch comes back as false rather than an exception, and nothing is
            // stored, so an unfiltered query is empty.
            Assert.False(await repository.FetchSuperItems("US"));
            Assert.Empty(repository.GetSuperItemSelectionItems("EN-US", null, null));
        }
    }
}
