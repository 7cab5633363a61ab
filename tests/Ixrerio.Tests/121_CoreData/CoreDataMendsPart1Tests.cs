/*
 * Exercises several separate Core.Data and Core.Sys behaviours, one small case per test. The cases
 * are inserting before a key a collection lacks, copying an SL2sDoc, combining nested progress
 * levels, and re-adding item acts. They also cover a data transfer mask pattern, PropertyList
 * parsing and profile replacement, role conversion from a security master, setting a QrRulesDoc
 * sub-document, and hashing a CustomStatusDoc. Each test builds its inputs inline and asserts one
 * outcome.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Core.Data;
using Core.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    public class CoreDataMendsPart1Tests
    {
        /// <summary>
        /// Progress data whose SetItem does nothing, so DynamicProgressUI can be driven in the
        /// percentage test while the item text it passes is discarded.
        /// </summary>
        private sealed class QuietProgressData : DynamicProgressData
        {
            public QuietProgressData() : base("progress93.txt") { }
            public override void SetItem(DynamicProgressPath path, string item) { }
        }

        [Fact]
        public void InsertBeforeAnUnknownKey_PutsTheItemFirst()
        {
            var paths = new PathsDoc();
            paths.Add(new PathDoc { Name = "a" });
            // No path is named "none", and with that missing key each of the three collections is
            // expected to put the new item at the front instead of appending it.
            paths.Insert(new PathDoc { Name = "b" }, "none", true);
            PathDoc firstPath;
            Assert.True(paths.GetFirst(out firstPath));
            Assert.Equal("b", firstPath.Name);

            var profiles = new DesiredProfilesDoc();
            profiles.Add(new DesiredProfileDoc { ID = 1 });
            profiles.Insert(new DesiredProfileDoc { ID = 2 }, 99, true);
            DesiredProfileDoc firstProfile;
            Assert.True(profiles.GetFirst(out firstProfile));
            Assert.Equal(2, firstProfile.ID);

            var cities = new PLCatalogCitiesDoc();
            cities.Add(new PLCatalogCityDoc { Code = "A" });
            cities.Insert(new PLCatalogCityDoc { Code = "B" }, "none", true);
            PLCatalogCityDoc firstCity;
            Assert.True(cities.GetFirst(out firstCity));
            Assert.Equal("B", firstCity.Code);
        }

        [Fact]
        public void CopyOfAnSL2sDoc_KeepsItsEntriesWhenTheSourceIsCleared()
        {
            var source = new SL2sDoc();
            var entry = new SL2Doc { ID = "7" };
            source.AddOrUpdate(entry);

            // The copy must hold entries of its own: after RemoveAll clears the source, the copy
            // still finds ID 7.
            var copy = new SL2sDoc(source);
            source.RemoveAll();

            SL2Doc found;
            Assert.True(copy.GetFromID(entry.ID, out found));
        }

        [Fact]
        public void ThreeProgressLevels_CombineTheirFactors()
        {
            var ui = new DynamicProgressUI(new QuietProgressData());
            foreach (var action in new[] { "a", "b", "c" })
            {
                // Each level is pushed with a count of 2 and set to 1, so it is half done and adds
                // half of its parent's step; the 87.5 total comes back as 87, with the fraction
                // dropped.
                ui.Push(action, 2, AllowCancelEnum.Yes);
                ui.Value = 1;
            }

            // 50 + 25 + 12.5
            Assert.Equal(87, ui.GetPercentage());
        }

        [Fact]
        public void ItemActsAddedAfterRemoveItemActs_StayOnTheItem()
        {
            var item = new LangReplItemDoc();
            item.ItemActs.Add(new LangReplItemActDoc());
            // ItemActs stays usable after RemoveItemActs: the act added afterwards is the only one
            // a LangReplItemActsDoc built from the item sees.
            item.RemoveItemActs();

            item.ItemActs.Add(new LangReplItemActDoc());

            Assert.Single(new LangReplItemActsDoc(item));
        }

        [Fact]
        public void DataTransferMask_RefusesABackslash()
        {
            // Only element 7 of the patterns from BuildMaskSetRegEx is checked: a lone backslash
            // fails it and a plain letter matches.
            string pattern = MaskConstants.BuildMaskSetRegEx()[7];

            Assert.False(Regex.IsMatch("\\", pattern));
            Assert.True(Regex.IsMatch("a", pattern));
        }

        [Fact]
        public void PropertyList_KeepsSemicolonsInCarrierNamesAndReplacesEveryCarrier()
        {
            // The semicolon inside the carrier value does not end the entry, so the value reads
            // back whole.
            var parsed = new PropertyList("Carrier=Smith; Sons;Subject=Roof");
            Assert.Equal("Smith; Sons", parsed.GetValue(PropertyID.Carrier));

            // The two carrier entries are tab-separated; setting Profile leaves "CC" as the only
            // profile, so both entries are replaced.
            var list = new PropertyList("Carrier=AA\tCarrier=BB");
            list.Profile = "CC";
            Assert.Equal(new[] { "CC" }, list.GetProfiles());
        }

        [Fact]
        public void CleanConvertRoles_ClearsTheTargetAndKeepsTheMasterRoles()
        {
            var master = new SecurityMasterDoc();
            master.Roles.Use = true;
            master.Roles.Add(new RoleDoc { Code = "M1" });
            var target = new RolesDoc { Use = true };
            target.Add(new RoleDoc { Code = "OLD" });

            // The conversion is expected to empty the target and clear its Use flag, while the
            // master keeps its one role and its Use flag.
            master.ConvertRoles(true, 1, master.Application, "00", new Dictionary<string, string>(), target);

            Assert.Empty(target);
            Assert.False(target.Use);
            Assert.Single(master.Roles);
            Assert.True(master.Roles.Use);
        }

        [Fact]
        public void QrRulesSubDocumentsCanBeSetBeforeTheyAreRead()
        {
            var rules = new QrRulesDoc();

            var refs = new QrQuestionRefsDoc();
            refs.Items.Add(refs.CreateItem());
            // The setter runs on a fresh document before any getter, and the getter must then
            // return the assigned document with its one item.
            rules.QrQuestionRefs = refs;

            Assert.Single(rules.QrQuestionRefs.Items);
        }

        [Fact]
        public void CustomStatusWithoutAColour_CanBeAddedToASet()
        {
            // A status with no colour set hashes to 0, so it can be hashed without a colour.
            Assert.Equal(0, new CustomStatusDoc().GetHashCode());
        }
    }
}
