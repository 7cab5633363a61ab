/*
 * Builds a project document with one room of two items and four coverages, then checks it through
 * an XML save-and-load round trip and through its loss recap totals. Smaller checks cover material
 * components, group ID numbering and phase lists. Project() is the shared fixture, and each test
 * builds its own, so no state passes between tests.
 */
using System.Linq;
using System.Text;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjDocTests
    {
        /// <summary>
        /// Every coverage gets the same deductible; only type, RCV, linked coverage ID and
        /// additional type vary, so the totals in the tests come from rcv alone.
        /// </summary>
        private static CoverageDoc Coverage(CovBaseType type, double rcv, int associatedID = 0, AdditionalCovType additional = AdditionalCovType.None)
        {
            var coverage = new CoverageDoc { Type = type, Deductible = 500, AssociatedCoverageID = associatedID, AdditionalCoverageType = additional };
            coverage.LossRecapData.ValRCV = rcv;
            return coverage;
        }

        private static ProjectDoc Project()
        {
            var project = new ProjectDoc();
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen" };
            // The room is the root group's only child, so GetFirst on the loaded copy must return
            // it.
            project.RootGroup.AddBefore(null, room);
            room.Items.Add(new ItemDoc { ID = 1, ItemSKU = "CAB-1", Bold = true });
            room.Items.Add(new ItemDoc { ID = 2, ItemSKU = "FLR-2" });
            var coverages = project.Adm.CoverageLossInfo.Coverages;
            // Four coverages are added, but the tests expect a count of three. This group entry
            // carries RCV 0, so it adds nothing to the totals either way.
            coverages.AddCoverage(null, Coverage(CovBaseType.Group, 0));
            int dwelling = coverages.AddCoverage(null, Coverage(CovBaseType.Structural, 1000));
            coverages.AddCoverage(null, Coverage(CovBaseType.Contents, 250));
            // The code-upgrade coverage is tied to the structural one through the ID that
            // AddCoverage returned. Totals: 1000 + 250 + 100 = 1350 in all, and 1000 + 100 = 1100
            // for structural.
            coverages.AddCoverage(null, Coverage(CovBaseType.Structural, 100, dwelling, AdditionalCovType.CodeUpgrade));
            return project;
        }

        [Fact]
        public void ProjectWithARoomItemsAndCoveragesReadsBackEqualFromItsXml()
        {
            byte[] xml;
            Assert.True(Project().Save(out xml, false));

            var copy = new ProjectDoc();
            Assert.True(copy.Load(xml, false));
            GroupingDoc room;
            Assert.True(copy.RootGroup.GetFirst(out room));
            Assert.Equal("Kitchen", room.Desc);
            Assert.Equal(new[] { "CAB-1", "FLR-2" }, room.Items.Cast<ItemDoc>().Select(i => i.ItemSKU));
            Assert.True(room.Items[0].Bold);
            Assert.Equal(3, copy.Adm.CoverageLossInfo.CovCount);
            Assert.Equal(1350, copy.Adm.CoverageLossInfo.Total_LossRecapRCVValuation());

            // Loading runs the project's conversions (recorded in "converted") and adds its default
            // contacts and sections; once loaded, the document reads back unchanged.
            byte[] again;
            Assert.True(copy.Save(out again, false));
            var third = new ProjectDoc();
            Assert.True(third.Load(again, false));
            byte[] last;
            Assert.True(third.Save(out last, false));
            Assert.Equal(Encoding.UTF8.GetString(again), Encoding.UTF8.GetString(last));
        }

        [Fact]
        public void LossRecapTotalsCountAdditionalCoveragesAndFilterByType()
        {
            CovLossInfoDoc info = Project().Adm.CoverageLossInfo;
            // The lone group coverage gave way to the first real one.
            Assert.Equal(3, info.CovCount);
            Assert.Equal(1350, info.Total_LossRecapRCVValuation());
            Assert.Equal(1100, info.Total_LossRecapRCVValuation(CovBaseType.Structural));

            CoverageDoc coverage;
            int primaries = 0;
            // Walking with false is expected to skip the code-upgrade coverage, leaving the
            // structural and contents ones.
            for (bool found = info.Coverages.GetFirst(false, out coverage); found; found = info.Coverages.GetNext(false, ref coverage))
                primaries++;
            Assert.Equal(2, primaries);
        }

        [Fact]
        public void ComponentsJoinedToTheirInterfacesKeepThePartsWorkersCompSpelling()
        {
            IMatComponentsDoc materials = new MatComponentsDoc();
            IMatComponentDoc lumber = materials.CreateItem();
            lumber.Code = "LUM";
            lumber.WorkersCompType = Jalterel.Core.Pricelist.WorkersCompType.Percent;
            materials.Items.Add(lumber);
            lumber = materials.CreateItem();
            lumber.Code = "NAIL";
            materials.Items.Add(lumber);

            // Items are set through the interface, whose WorkersCompType is the Pricelist enum,
            // and read as the concrete type, which uses another enum. Percent must survive that
            // mapping, and an item left unset reads as Amount.
            var read = (MatComponentDoc)materials.Items[0];
            Assert.Equal(new[] { "LUM", "NAIL" }, materials.Items.Select(c => c.Code));
            Assert.Equal(WorkersCompType.Percent, read.WorkersCompType);
            Assert.Equal(Jalterel.Core.Pricelist.WorkersCompType.Amount, materials.Items[1].WorkersCompType);
        }

        [Fact]
        public void NextAvailIDOfANestedGroupCountsEveryGroupOfAStandaloneTree()
        {
            var top = new GroupingDoc { ID = 1 };
            var room = new GroupingDoc { ID = 2 };
            top.AddBefore(null, room);
            var closet = new GroupingDoc { ID = 3 };
            room.AddBefore(null, closet);

            // IDs 1 to 3 sit in one chain, and the innermost group still answers 4, so the count
            // covers the whole tree from its top.
            Assert.Equal(4, closet.NextAvailID);
        }

        [Fact]
        public void DefaultPhaseListIsAddedBesideAnExistingListWithoutChangingIt()
        {
            var lists = new MBPhaseListsDoc();
            lists.Add(new MBPhaseListDoc { MBObjectID = "7", MBDesc = "7-Framing" });

            // Reading DefaultPhaseList adds it, so the count rises from 1 to 2, and the 7-Framing
            // entry is still found by its description.
            Assert.Equal("0-None(default phase)", lists.DefaultPhaseList.MBDesc);
            Assert.Equal(2, lists.GetCount());
            var first = new MBPhaseListDoc();
            Assert.True(lists.FindPhaseListDoc(first, "7-Framing"));
            Assert.Equal("7", first.MBObjectID);
        }
    }
}
