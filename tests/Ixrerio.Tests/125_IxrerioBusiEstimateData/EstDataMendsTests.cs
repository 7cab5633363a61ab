/*
 * Runs EstData's own operations on estimates made by EstimateBuilder and PaymentTrackerTests. They
 * cover pasting lines from a transfer container, attributing audit entries after a failed
 * super-user step, resetting a flood project's coverages and naming coverages. Two static parsers
 * are checked as well. Each test builds a fresh estimate.
 */
using System;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The estimate's own jobs (Ixrerio.Busi.EstimateData's EstData) on estimates built as the program builds
    /// them: pasting line items, the audit trail under a super user, a flood project's coverage reset, and the
    /// static checks for time zones and depreciation percents.
    /// </summary>
    public class EstDataMendsTests
    {
        [Fact]
        public void Pasted_lines_that_have_no_source_item_id_are_all_inserted()
        {
            EstData ed = EstimateBuilder.Estimate("PASTE-1", "KITCHEN");
            GroupingDoc room = EstimateBuilder.Room(ed, "KITCHEN");
            var container = new TransferContainerDoc();
            // Two lines of different categories, both pointing at the room, so the result shows
            // whether each one is inserted.
            foreach (string cat in new[] { "DRY", "PNT" })
            {
                var line = EstimateLines.Drywall(0);
                line.Cat = cat;
                line.RefGrpID = room.ID;
                container.AddItem(line);
            }

            // The remap list is empty, so nothing maps the pasted lines onto existing items.
            ed.InsertLineItems(container, new SysSortedList<int, Sketch.Interface.ItemRemapData>());

            // Both lines appear, in the order they were pasted.
            Assert.Equal(new[] { "DRY 100", "PNT 100" }, EstimateBuilder.Items(ed, room));
        }

        [Fact]
        public void Entries_written_after_a_failed_super_user_step_are_not_put_on_the_super_user()
        {
            EstData ed = EstimateBuilder.Estimate("AUDIT-1");

            // The delegate throws inside SetSuperUserForDelegate, and Record.Exception catches it
            // so the audit entry after it can still be written.
            Exception failed = Record.Exception(() => ed.SetSuperUserForDelegate("SUPER", "Super User", () => throw new InvalidOperationException("step failed")));
            ed.ProjectAuditTrail(AuditType.Paste, "after", 0);

            Assert.IsType<InvalidOperationException>(failed);
            AuditEntryDoc entry;
            Assert.True(ed.AuditEntries.GetLast(out entry));
            // The later entry must carry neither the super user's ID nor name, so the super-user
            // identity has to be dropped even when the step fails.
            Assert.NotEqual("SUPER", entry.UserID);
            Assert.NotEqual("Super User", entry.UserName);
        }

        [Fact]
        public void Resetting_a_flood_project_s_coverages_drops_its_earlier_combined_coverages()
        {
            EstData ed = EstimateBuilder.Estimate("FLOOD-1");
            ed.Info.ProjType = ProjectType.FemaFlood;
            // An earlier combined coverage is planted so its removal by the reset can be seen.
            ed.Adm.CoverageLossInfo.CombinedCoverages.Add(new CombinedCoverageDoc { Name = "Earlier" });

            // No flood schedule is installed, so the reset adds no combined coverage of its own.
            EstDataHelper.LoadEstimateCoveragesDefaults("FLOOD-1", ed, ed.Xm8State, ed.Adm, ed.Info, false);

            Assert.Equal(0, ed.Adm.CoverageLossInfo.CombinedCoverages.Count);
        }

        [Fact]
        public void A_coverage_whose_sublimit_is_gone_is_shown_by_its_own_name()
        {
            int covID;
            EstData ed = PaymentTrackerTests.Estimate(out covID);

            // No sublimit 99 exists on the coverage, so the coverage's own name is expected.
            Assert.Equal("Dwelling", ed.GetDisplayCovName(covID, 99));
        }

        [Fact]
        public void A_zone_offset_with_a_half_hour_shifts_by_thirty_minutes()
        {
            TimeSpan ts;
            EstData.GetTimeSpan("GMT-3.5", out ts);
            // Both the hour and minute parts are negative, so the half hour deepens the offset to
            // minus three and a half hours rather than cancelling part of it.
            Assert.Equal(new TimeSpan(-3, -30, 0), ts);
        }

        [Fact]
        public void An_empty_depreciation_percent_is_refused()
        {
            double result;
            string message;
            // An empty string is refused through the false return; the result and message outputs
            // are not checked.
            Assert.False(EstData.CalculateDeprecPercent("", EstimateBuilder.State(), out result, out message, 100));
        }
    }
}
