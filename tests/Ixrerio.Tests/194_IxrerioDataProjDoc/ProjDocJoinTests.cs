/*
 * Builds payment tracker, previous-loss and estimate item documents through the Jalterel
 * interfaces, copies them into a ProjectDoc where needed, and checks what survives SaveAndLoad.
 * SaveAndLoad writes the project to XML bytes and loads them into a new ProjectDoc. Other tests
 * check that stripping payment snapshots resets them and that removing orphaned external files
 * leaves the orphan search nothing to complain about.
 */
using System;
using System.Linq;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Xunit;
using JCP = Jalterel.Core.Project;

namespace Ixrerio.Tests
{
    // The payment tracker, previous-loss and line-item documents reached through the Jalterel.Core.Project
    // interfaces, as that part's copy helpers and lookups use them.
    public class ProjDocJoinTests
    {
        /// <summary>
        /// Round-trips the project through XML so that the tests assert on what was written out;
        /// both Save and Load must report success.
        /// </summary>
        private static ProjectDoc SaveAndLoad(ProjectDoc project)
        {
            byte[] xml;
            Assert.True(project.Save(out xml, false));
            var copy = new ProjectDoc();
            Assert.True(copy.Load(xml, false));
            return copy;
        }

        [Fact]
        public void RegeneratedPaymentTrackerCopiedIntoTheEstimateKeepsItsPaymentsAndGroupingInTheXml()
        {
            // As PTInfo builds a new tracker and copies it into the estimate's own.
            IPaymentTrackerDoc tracker = new PaymentTrackerDoc();
            tracker.SetFlagsForNew();
            tracker.LastGenerated = new DateTime(2020, 3, 4, 10, 30, 0);
            IPTPaymentDoc payment = tracker.Payments.CreateItem();
            payment.PaymentType = JCP.PTPaymentType.ACV_RCDeferred;
            payment.ACVAmount = 1200.5;
            payment.RCDeferredAmount = 300;
            payment.CheckNumber = "CHK-7";
            tracker.Payments.Items.Add(payment);

            var project = new ProjectDoc();
            tracker.CopyTo(project.PaymentTracker);
            // The grouping lists are set on the estimate's tracker, as PTInfo does when the grouping changes.
            IPaymentTrackerDoc estimateTracker = project.PaymentTracker;
            // Coverage IDs 2 and 5 are grouped by category, and any other ID, such as 3, falls
            // back to grouping by room, as the asserts after the reload show.
            estimateTracker.GroupByCategoryCoverageIDs = new Jalterel.Core.Collections.ReadOnlyList<int>(new[] { 2, 5 });

            IPaymentTrackerDoc read = SaveAndLoad(project).PaymentTracker;
            Assert.True(read.GroupByCoverage);
            Assert.True(read.NewQtyCalc);
            Assert.Equal(JCP.PaymentTrackerType.ByCategory, read.GetGroupingTypeFromCoverageID(5));
            Assert.Equal(JCP.PaymentTrackerType.ByRoom, read.GetGroupingTypeFromCoverageID(3));
            Assert.Equal(new DateTime(2020, 3, 4, 10, 30, 0), read.LastGenerated);
            IPTPaymentDoc readPayment = read.Payments.Items.Single();
            Assert.Equal(JCP.PTPaymentType.ACV_RCDeferred, readPayment.PaymentType);
            // 1200.5 ACV plus 300 RC deferred gives the 1500.5 that GetAmount must return.
            Assert.Equal(1500.5, readPayment.GetAmount());
            Assert.Equal("CHK-7", readPayment.CheckNumber);
        }

        [Fact]
        public void StrippingPaymentSnapshotsClearsTheirGenerationDate()
        {
            IPaymentTrackerDoc tracker = new ProjectDoc().PaymentTracker;
            IPTPaymentDoc payment = tracker.Payments.CreateItem();
            // The snapshot is a tracker of its own, given a generation date and a supplement
            // number so that stripping has something to reset.
            payment.PaymentTrackerSnapShot.LastGenerated = new DateTime(2020, 3, 4);
            payment.PaymentTrackerSnapShot.SupplementNum = 2;
            tracker.Payments.Items.Add(payment);

            tracker.StripPaymentSnapShots();

            IPaymentTrackerDoc snapshot = tracker.Payments.Items.Single().PaymentTrackerSnapShot;
            Assert.Null(snapshot.LastGenerated);
            Assert.False(((PaymentTrackerDoc)snapshot).Generated);
            Assert.Equal(0, snapshot.SupplementNum);
        }

        [Fact]
        public void RemovingOrphanedFilesDropsTheReplacedReportOfAPaymentOnly()
        {
            var project = new ProjectDoc();
            IPaymentTrackerDoc tracker = project.PaymentTracker;
            tracker.Payments.Items.Add(tracker.Payments.CreateItem());
            IPTPaymentDoc payment = tracker.Payments.Items.Single();
            payment.SetPDFReportFilename("first-report");
            // Naming the report again points the payment at a new file entry; the first one is left unreferenced.
            payment.SetPDFReportFilename("second-report");
            // While the first report's entry is unreferenced the orphan search throws; after
            // RemoveOrphanedExtFiles it runs without an exception and the payment still names the
            // second report.
            Assert.ThrowsAny<Exception>(() => project.SearchForOrphanedExtFiles());

            tracker.RemoveOrphanedExtFiles();

            project.SearchForOrphanedExtFiles();
            Assert.Equal("second-report", payment.GetPDFReportFilename(false, null));
        }

        [Fact]
        public void PreviousLossesCopiedBetweenEstimatesKeepTheirCoveragesTypeOfLossAndForms()
        {
            var source = new ProjectDoc();
            var info = new CovLossInfoDoc();
            info.TOL.Code = "WATER";
            info.CauseOfLoss = "Pipe burst";
            info.Forms.Add(new FormDoc { Name = "HO-3", EditionDate = "0511" });
            // The deductible is set on the CoverageDoc and the policy deductible through the
            // interface on the added item, and both are checked after the reload.
            info.Coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural, Deductible = 500 });
            ((ICovLossInfoDoc)info).Coverages.Items.Single().PolicyDeductible = 750;
            IPrevLossesXm8Doc losses = source.PreviousLossesIxrerio;
            IPrevLossXm8Doc loss = losses.CreateItem();
            loss.ClaimNumber = "CLM-1";
            loss.DateOfLoss = new DateTime(2019, 6, 1);
            // CopyTo fills the loss's own CoverageLossInfo from info; info itself is never added
            // to the project.
            info.CopyTo(loss.CoverageLossInfo);
            losses.Items.Add(loss);

            var dest = new ProjectDoc();
            // The losses are copied into a second project, so the saved XML holds only what CopyTo
            // carried across.
            losses.CopyTo(dest.PreviousLossesIxrerio);

            IPrevLossXm8Doc read = ((IPrevLossesXm8Doc)SaveAndLoad(dest).PreviousLossesIxrerio).Items.Single();
            Assert.Equal(new DateTime(2019, 6, 1), read.DateOfLoss);
            Assert.Equal("WATER", read.CoverageLossInfo.TOL.Code);
            // CauseOfLoss set on the loss info reads back as the description of the type of loss's
            // cause-of-loss document.
            Assert.Equal("Pipe burst", read.CoverageLossInfo.TOL.CauseOfLossDoc.Desc);
            Assert.Equal("HO-3", read.CoverageLossInfo.Forms.Items.Single().Name);
            ICoverageDoc coverage = read.CoverageLossInfo.Coverages.Items.Single();
            Assert.Equal(Jalterel.Core.Pricelist.CovBaseType.Structural, coverage.Type);
            Assert.Equal(500, coverage.Deductible);
            Assert.Equal(750, coverage.PolicyDeductible);
        }

        [Fact]
        public void SortingARoomsItemsKeepsTheirSummaryReferencesAndExpertAnswers()
        {
            var project = new ProjectDoc();
            var room = new GroupingDoc { Code = "KITCHEN", Desc = "Kitchen" };
            project.RootGroup.AddBefore(null, room);
            // In insertion order the items are ID 1 with SKU FLR-2, ID 2 an attached note with no
            // SKU, and ID 3 with SKU CAB-1.
            var floor = new ItemDoc { ID = 1, ItemSKU = "FLR-2", Type = ItemType.SummaryRef };
            room.Items.Add(floor);
            var note = new ItemDoc { ID = 2, Type = ItemType.Note, Attached = true };
            room.Items.Add(note);
            room.Items.Add(new ItemDoc { ID = 3, ItemSKU = "CAB-1", Type = ItemType.SummaryRef });

            IItemDoc floorItem = ((IItemsDoc)room.Items).Items.First();
            IItemSummaryRefDoc summary = floorItem.ItemSummaryRefDoc;
            summary.Qty = 12.5;
            summary.DepreciationCondition = Jalterel.Core.Pricelist.DeprecCondition.BelowAverage;
            summary.Tol1 = "2*3";
            Assert.True(summary.XpertVars.SaveAnswer(new JCP.ABSymbolTree3Doc.ABPair("FLOOR_TYPE", "Oak")));

            // An ordinal sort by SKU; the expected order 3, 1, 2 puts CAB-1 before FLR-2 and keeps
            // the attached note right after the floor item instead of placing it by its own
            // missing SKU.
            Assert.True(((IItemsDoc)room.Items).SortBy((a, b) => string.CompareOrdinal(a.ItemSKU, b.ItemSKU)));

            GroupingDoc readRoom;
            Assert.True(SaveAndLoad(project).RootGroup.GetFirst(out readRoom));
            ItemDoc[] items = readRoom.Items.Cast<ItemDoc>().ToArray();
            Assert.Equal(new[] { 3, 1, 2 }, items.Select(i => i.ID));
            ItemSummaryRefDoc readSummary;
            // After the sort the floor item sits at index 1, and its summary reference must still
            // carry the quantity, expression and expert answer set before the sort.
            Assert.True(items[1].GetSummaryRef(out readSummary));
            Assert.Equal(12.5, readSummary.Qty);
            // The condition was set as BelowAverage and is read back as DepreciationUse Heavy.
            Assert.Equal(Core.Data.Estimation.DeprecUse.Heavy, readSummary.DepreciationUse);
            Assert.Equal("2*3", readSummary.Tol1);
            // GetAnswer looks the pair up by its name and fills in the Answer of the pair passed
            // in.
            var answer = new Core.Sys.ABPair("FLOOR_TYPE", null);
            Assert.True(readSummary.XpertVars.GetAnswer(answer));
            Assert.Equal("Oak", answer.Answer.Answer);
        }
    }
}
