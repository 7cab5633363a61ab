/*
 * Exercises Core.Data documents through their project-facing interfaces, and a few helpers beside
 * them. Items created and added through an interface are saved to XML bytes and loaded into a
 * fresh instance. The asserts then read that copy, by index, by ID or by zip range. Other tests
 * check list Insert and Remove on a container, country-to-region lookup, SearchOptions as
 * dictionary keys, a reset results set, and reading FirstTime.ini. No state is shared between
 * tests; the ini test works in its own temporary folder.
 */
using System.IO;
using Core.Data;
using Jalterel.Core.Project;
using Xunit;
using ApplicationEnvironmentEnum = Core.Data.ApplicationEnvironmentEnum;
using ApplicationRegionEnum = Core.Data.ApplicationRegionEnum;

namespace Ixrerio.Tests
{
    public class CoreDataJoinTests
    {
        [Fact]
        public void SmartListAddedThroughTheProjectInterfaceReadsBackFromXml()
        {
            var lists = new SmartListsDoc();
            ISmartListsDoc ilists = lists;
            var item = (SmartListDoc)ilists.CreateItem();
            item.ID = 12;
            item.View.Columns.SortColumn = 2;
            ilists.Items.Add(item);
            byte[] xml;
            // Save hands out the XML, and the copy below is loaded from those bytes, so every
            // assert sees the round-tripped data rather than the object that was filled.
            Assert.True(lists.Save(out xml, false));

            var copy = new SmartListsDoc();
            Assert.True(copy.Load(xml, false));
            ISmartListsDoc icopy = copy;
            Assert.Equal(1, icopy.Items.Count);
            Assert.Equal(12, icopy.Items[0].ID);
            Assert.Equal(2, icopy.Items[0].View.Columns.SortColumn);
            SmartListDoc found;
            // The lookup runs on the loaded copy, so it has to find an item that arrived through
            // Load rather than through Items.Add.
            Assert.True(copy.GetFromID(12, out found));
        }

        [Fact]
        public void PostalTimeZoneFilledThroughTheInterfaceIsFoundByItsZipRange()
        {
            var zones = new PostalTimeZonesDoc();
            IPostalTimeZonesDoc izones = zones;
            // Each triple is start zip, end zip and GMT offset, all strings. Zip 80302 lies in
            // 80000–89999, so Get returns the second zone with "-7".
            foreach (var range in new[] { new[] { "10000", "19999", "-5" }, new[] { "80000", "89999", "-7" } })
            {
                IPostalTimeZoneDoc zone = izones.CreateItem();
                zone.Country = "US";
                zone.StartZip = range[0];
                zone.EndZip = range[1];
                zone.GMTOffset = range[2];
                zone.DST = true;
                izones.Items.Add(zone);
            }
            byte[] xml;
            Assert.True(zones.Save(out xml, false));
            var copy = new PostalTimeZonesDoc();
            Assert.True(copy.Load(xml, false));

            PostalTimeZoneDoc doc;
            Assert.True(copy.Get("US", "80302", out doc));
            Assert.Equal("-7", doc.GMTOffset);
            Assert.True(doc.DST);
            // Both zones are stored under "US", so the same zip under "CA" matches nothing.
            Assert.False(copy.Get("CA", "80302", out doc));
        }

        [Fact]
        public void ItemsRemoveAndInsertChangeTheContainersChildren()
        {
            var statuses = new CustomStatusDocContainer();
            ICustomStatusDocContainer istatuses = statuses;
            foreach (var label in new[] { "Open", "Closed" })
            {
                var status = istatuses.CreateItem();
                status.StatusLabel = label;
                istatuses.Items.Add(status);
            }
            var inserted = istatuses.CreateItem();
            inserted.StatusLabel = "Pending";
            // Inserting at index 1 of [Open, Closed] gives Open, Pending, Closed.
            istatuses.Items.Insert(1, inserted);
            Assert.Equal(new[] { "Open", "Pending", "Closed" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(istatuses.Items, s => s.StatusLabel)));

            // Removing through the interface's Items also drops the container's own Count from 3
            // to 2.
            Assert.True(istatuses.Items.Remove(istatuses.Items[0]));
            Assert.Equal(2, statuses.Count);
            // Index 5 is past the end of the two-item list, so Insert throws.
            Assert.Throws<System.ArgumentOutOfRangeException>(() => istatuses.Items.Insert(5, inserted));
        }

        [Fact]
        public void CountryCodeGivesTheRegionWhoseCulturesHoldIt()
        {
            Assert.Equal(ApplicationRegionEnum.NorthAmerica, Language.GetAppRegionFromCultureCountry("CA"));
            Assert.Equal(ApplicationRegionEnum.Europe, Language.GetAppRegionFromCultureCountry("BE"));
            Assert.Equal(ApplicationRegionEnum.Australia, Language.GetAppRegionFromCultureCountry("NZ"));
            // The match is case-sensitive: "BE" gives Europe but "be" gives Unknown.
            Assert.Equal(ApplicationRegionEnum.Unknown, Language.GetAppRegionFromCultureCountry("be"));
        }

        [Fact]
        public void SearchOptionsThatDifferOnlyInSelectorFindEachOtherAsCacheKeys()
        {
            var cache = new System.Collections.Generic.Dictionary<Core.Data.Search.SearchOptions, int>();
            // The two options differ only in their second argument ("1/2" against "5/8"), yet the
            // second is found as a key. So their equality and hash code leave that argument out.
            cache.Add(new Core.Data.Search.SearchOptions("DRY", "1/2", "drywall"), 1);
            var other = new Core.Data.Search.SearchOptions("DRY", "5/8", "drywall");
            Assert.True(cache.ContainsKey(other));
        }

        [Fact]
        public void ResetSetRefilledWithOrdinaryGroupsStartsNoCombinedSearch()
        {
            var set = new Core.Data.Search.SearchResultsSet("s1", "proj", null);
            // A combined group is added and then cleared by Reset. After the Amazon group
            // completes, the counter must stay at 0.
            set.Add(new Core.Data.Search.SearchResultsSetSubGroup(Core.Data.SearchType.XactContentsCombined, "combined"));
            set.Reset();
            var amazon = new Core.Data.Search.SearchResultsSetSubGroup(Core.Data.SearchType.Amazon, "amazon");
            set.Add(amazon);
            int started = 0;
            set.StartCombinedRefinedSearch += s => started++;
            amazon.ResultsCompleted(new System.Collections.Generic.List<Core.Data.Search.UrlLink>());
            Assert.Equal(0, started);
        }

        [Fact]
        public void ApplicationEnvironmentIsReadFromTheFirstTimeIniInTheGivenFolder()
        {
            // The GUID makes the folder unique, so runs cannot see each other's FirstTime.ini.
            var dir = Path.Combine(Path.GetTempPath(), "cd001-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // With no ini the result is Prod. After Beta is written under [Setup], the
                // uncached read picks up the new file.
                Assert.Equal(ApplicationEnvironmentEnum.Prod, ApplicationEnvironment.GetUncachedApplicationEnvironmentFromFirstTimeIniPath(dir));
                File.WriteAllText(Path.Combine(dir, "FirstTime.ini"), "[Setup]\r\nApplication Environment=Beta\r\n");
                Assert.Equal(ApplicationEnvironmentEnum.Beta, ApplicationEnvironment.GetUncachedApplicationEnvironmentFromFirstTimeIniPath(dir));
            }
            finally
            {
                // The recursive delete runs in finally, so the folder and its ini are removed even
                // when an assert fails.
                Directory.Delete(dir, true);
            }
        }
    }
}
