/*
 * Builds small estimates with EstimateBuilder and merges them through ProjMerge. The Merge helper
 * also counts progress events. One case merges into the source estimate. The other merges into a
 * new estimate limited to chosen categories, and both check the items that end up in each room and
 * group.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Data.ProjDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjMergeTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one, ahead of any
        /// EstimateBuilder estimate.
        /// </summary>
        public ProjMergeTests()
        {
            EstimateBuilder.UseLocalCachesAndNoSketches();
        }

        private static EstData Merge(MergeInfo info)
        {
            EstData merged = null;
            int progressEvents = 0;
            var merge = new ProjMerge(EstimateBuilder.State(), info);
            merge.UpdateProgress += (sender, e) => progressEvents++;
            // merged is read right after MergeProjects returns, so the result callback must have
            // run by then or the helper returns null.
            merge.MergeProjects(result => merged = result);
            // One progress event for each estimate in Estimates, plus one when merging to a new
            // estimate. The first test expects 1 and the second 1 + 1 = 2.
            Assert.Equal(info.Estimates.Count + (info.MergeToNew ? 1 : 0), progressEvents);
            return merged;
        }

        [Fact]
        public void MergingAnEstimateIntoTheSourceKeepsTheItemsOfBoth()
        {
            EstData source = EstimateBuilder.Estimate("HOUSE", "KITCHEN");
            EstimateBuilder.AddItem(source, "KITCHEN", "DRY", "1/2", "Drywall", 10, 2.0);
            EstData other = EstimateBuilder.Estimate("GARAGE", "BAY");
            EstimateBuilder.AddItem(other, "BAY", "PNT", "P", "Paint", 20, 1.0);
            // MergeToNew is left unset here, and the assertions expect the merge to go into the
            // source itself.
            var info = new MergeInfo { SourceProject = source };
            info.Estimates.Add(other);

            EstData merged = Merge(info);

            // Merging into the source returns the source; the other estimate's rooms come in under a
            // group named after its project.
            Assert.Same(source, merged);
            Assert.Equal(new[] { "DRY 10" }, EstimateBuilder.Items(merged, EstimateBuilder.Room(merged, "KITCHEN")));
            // The other estimate arrives as a group named after its project, GARAGE, and its room
            // BAY is looked up inside that group.
            GroupingDoc garage = EstimateBuilder.Room(merged, "GARAGE");
            GroupingDoc bay;
            Assert.True(garage.GetFromCode("BAY", out bay));
            Assert.Equal(new[] { "PNT 20" }, EstimateBuilder.Items(merged, bay));
        }

        [Fact]
        public void MergingToANewEstimateWithChosenCategoriesTakesOnlyThoseItems()
        {
            EstData source = EstimateBuilder.Estimate("HOUSE", "KITCHEN");
            EstimateBuilder.AddItem(source, "KITCHEN", "DRY", "1/2", "Drywall", 10, 2.0);
            EstimateBuilder.AddItem(source, "KITCHEN", "PNT", "P", "Paint", 30, 1.0);
            EstData other = EstimateBuilder.Estimate("GARAGE", "BAY");
            EstimateBuilder.AddItem(other, "BAY", "DRY", "1/2", "Drywall", 5, 2.0);
            EstimateBuilder.AddItem(other, "BAY", "PNT", "P", "Paint", 20, 1.0);
            // AllCats false limits the merge to CatsToMerge, here only PNT. NewEstimateName
            // becomes the new estimate's ProjCode.
            var info = new MergeInfo { SourceProject = source, MergeToNew = true, NewEstimateName = "BOTH", AllCats = false };
            info.CatsToMerge.Add("PNT");
            info.Estimates.Add(other);

            EstData merged = Merge(info);

            Assert.NotSame(source, merged);
            Assert.Equal("BOTH", merged.Info.ProjCode);
            GroupingDoc kitchen, bay;
            // In a new estimate the source's rooms also sit under a group named after their
            // project, HOUSE, just as the other estimate's sit under GARAGE.
            Assert.True(EstimateBuilder.Room(merged, "HOUSE").GetFromCode("KITCHEN", out kitchen));
            Assert.True(EstimateBuilder.Room(merged, "GARAGE").GetFromCode("BAY", out bay));
            // Only the chosen category comes over, from the source as from the other estimate.
            Assert.Equal(new[] { "PNT 30" }, EstimateBuilder.Items(merged, kitchen));
            Assert.Equal(new[] { "PNT 20" }, EstimateBuilder.Items(merged, bay));
            // The source itself is left as it was.
            Assert.Equal(new[] { "DRY 10", "PNT 30" }, EstimateBuilder.Items(source, EstimateBuilder.Room(source, "KITCHEN")));
        }
    }
}
