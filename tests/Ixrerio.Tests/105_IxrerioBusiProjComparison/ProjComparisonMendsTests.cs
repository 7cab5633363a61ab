/*
 * Compares estimates built through EstimateBuilder and checks how matched items, summary items and
 * room dimensions are reported. It also drives an estimate import and an e-mail text against a
 * faked state whose handlers run their callbacks straight away. The comparison tests share one
 * builder of a two-line original and a one-line revision. The import test reads back the calls the
 * fake was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjComparison;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in 105 (estimate comparison) and 104 (project management).
    /// </summary>
    public class ProjComparisonMendsTests
    {
        #region estimate comparison

        /// <summary>
        /// The first estimate installs drywall and, as a second line, removes it; the revision has
        /// one remove-and-replace line. Its install half matches the first line and its remove half
        /// the second. Removals are totalled with their own category.
        /// </summary>
        private static EstimateComparisonResults CompareInstallAndRemoveWithRemoveAndReplace()
        {
            EstData original = EstimateBuilder.Estimate("P1", "KITCHEN");
            EstimateBuilder.AddItem(original, "KITCHEN", "DRY", "1/2", "Drywall", 96, 2.0);
            EstimateBuilder.AddItem(original, "KITCHEN", "DRY", "1/2", "Drywall", 96, 1.0, "-");
            EstData revised = EstimateBuilder.Estimate("P1", "KITCHEN");
            // "&" makes one line with a remove half and an install half, each priced at 2.0 per SF
            // over 96 SF.
            EstimateBuilder.AddItem(revised, "KITCHEN", "DRY", "1/2", "Drywall", 96, 2.0, "&");
            // This is set on both estimates. With it, the removal's totals stay under DRY, which
            // is why the test expects a single category result.
            original.Setting.AccumulateRemovalWithCategory = true;
            revised.Setting.AccumulateRemovalWithCategory = true;

            string log;
            // Only the results are used; the log is not examined.
            return EstimateComparison.Compare(original, revised, EstimateComparisonFlags.Modification | EstimateComparisonFlags.GatherCategoryComparisonInfo, out log);
        }

        [Fact]
        public void ARemoveHalfOrSummaryItemMatchedByALaterOneIsNotAlsoReportedAsAdded()
        {
            EstimateComparisonResults results = CompareInstallAndRemoveWithRemoveAndReplace();

            // Flattens the item results of every group. The install half pairs with "+" and the
            // remove half with "-", and no third, unmatched entry may appear.
            ItemComparisonResult[] items = results.Groups.Cast<GroupingComparisonResult>()
                .SelectMany(g => g.ItemResults.Cast<ItemComparisonResult>()).ToArray();
            // Each half of the revised line is reported once, beside the line it matched.
            Assert.Equal(new[] { "+ +", "- -" }, items.Select(i => i.ItemAct1 + " " + i.ItemAct2));

            // The one DRY category holds two summary items, one for each activity, and both count
            // as matched rather than one also being reported as added.
            CategoryComparisonResult drywall = Assert.Single(results.CategoryResults);
            SummaryItemComparisonResult[] sums = drywall.SummaryItemResults.Cast<SummaryItemComparisonResult>().ToArray();
            Assert.Equal(2, sums.Length);
            Assert.All(sums, s => Assert.Equal(ComparisonType.Matched, s.ComparisonType));
        }

        [Fact]
        public void MatchedRoomsReportVariablesDifferWhenTheirSizesDifferModerately()
        {
            // Both estimates have the same two rooms, so each room has a counterpart, and only the
            // dimension sums set below tell them apart.
            EstData original = EstimateBuilder.Estimate("P1", "KITCHEN", "BATH");
            EstData revised = EstimateBuilder.Estimate("P1", "KITCHEN", "BATH");
            // The kitchen floor grew from 200 to 250 SF (a score of 0.64); the bath stayed 60 SF.
            EstimateBuilder.Room(original, "KITCHEN").Dim.DimVarsSum.PutF(200);
            EstimateBuilder.Room(revised, "KITCHEN").Dim.DimVarsSum.PutF(250);
            EstimateBuilder.Room(original, "BATH").Dim.DimVarsSum.PutF(60);
            EstimateBuilder.Room(revised, "BATH").Dim.DimVarsSum.PutF(60);

            string log;
            EstimateComparisonResults results = EstimateComparison.Compare(original, revised, EstimateComparisonFlags.Modification, out log);

            // Picks a room's result by the original room's ID, which is held on the first
            // estimate's side in GroupIDs1.
            GroupingComparisonResult Result(string code) => results.Groups.Cast<GroupingComparisonResult>()
                .Single(g => g.GroupIDs1.Contains(EstimateBuilder.Room(original, code).ID));
            Assert.True(Result("KITCHEN").VarsDiffer);
            Assert.False(Result("BATH").VarsDiffer);
        }

        #endregion

        #region project management

        /// <summary>
        /// Each handler calls the method's callback argument at once, at the index where that
        /// method takes it. Profile change and lock report success, and the load reports failure
        /// with a message.
        /// </summary>
        [Fact]
        public void ImportingAnEstimateThatFailsToLoadReleasesItsLock()
        {
            // Profile changes and locks succeed and loading the estimate document fails.
            var on = new Dictionary<string, Func<object[], object>>
            {
                ["ChangeProfileAsync"] = args => { ((Action<string>)args[1])(null); return null; },
                ["LockAsync"] = args => { ((Action<bool, string[]>)args[4])(true, new string[0]); return null; },
                ["SelectEstimateDocAsync"] = args => { ((Action<bool, EstimateDoc, string>)args[4])(false, null, "not found"); return null; },
            };
            // Filled with each call's name and arguments. The test reads only the UnlockAsync
            // entries, whose first two arguments should be the profile and estimate name.
            var calls = new List<KeyValuePair<string, object[]>>();
            var import = new Estimate(CoverageLimitsTests.StateFake.Make<IXm8State>(on, calls), new ScheduleDoc { Name = "Kitchen" });
            bool? imported = null;

            import.ImportAsync(new ImportedEstDoc { Name = "JONES", Profile = "PROF" }, "Rough-in", ok => imported = ok);

            // imported starts as null, so false shows the completion callback ran and reported
            // failure.
            Assert.Equal(false, imported);
            // Exactly one unlock, of PROF/JONES, is expected after the failed load.
            Assert.Equal(new[] { "PROF/JONES" }, calls.Where(c => c.Key == "UnlockAsync").Select(c => c.Value[0] + "/" + c.Value[1]));
        }

        [Fact]
        public void TheAllTasksEmailForNoResourceIsTheClosingText()
        {
            // With no resource and no tasks, the message is only a newline followed by the closing
            // thank-you resource text.
            Assert.Equal("\n" + Ixrerio.Data.Res.RS.PROJMAN_EMAIL_THANK_YOU, Email.GetAllActiveTasksEmailMessage(null, null));
        }

        #endregion
    }
}
