/*
 * Covers LaborMinimumItem's short description, which is the text before the labor-minimum suffix,
 * and LaborMinimumModel marking the estimate changed when a base amount changes. Both tests build
 * a Translator over null global data.
 */
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Shared.Project;
using Xunit;

namespace Ixrerio.Tests
{
    public class SharedProjectLaborMinimumTests
    {
        [Fact]
        public void AMinimumDescribedOnlyByTheSuffixHasAnEmptyShortDescription()
        {
            var translator = new Ixrerio.Interface.ITables.Translator(new Core.Interface.ITables.Translator((Core.Interface.ITables.IGlobalData)null));

            var drywall = new LaborMinimumItem(new MinimumDoc { Category = "DRY", Description = "Drywall labor minimum" }, translator, true);
            var bare = new LaborMinimumItem(new MinimumDoc { Category = "DRY", Description = "labor minimum" }, translator, true);
            // Both "labor minimum" and the shorter "labor min" are stripped as the suffix; with
            // nothing before them the short description is empty.
            var abbreviated = new LaborMinimumItem(new MinimumDoc { Category = "DRY", Description = "labor min" }, translator, true);

            Assert.Equal("Drywall", drywall.TruncatedDescription);
            Assert.Equal("", bare.TruncatedDescription);
            Assert.Equal("", abbreviated.TruncatedDescription);
        }

        [Fact]
        public void ANewBaseAmountMarksTheEstimateChanged()
        {
            var translator = new Ixrerio.Interface.ITables.Translator(new Core.Interface.ITables.Translator((Core.Interface.ITables.IGlobalData)null));
            // The state's Translator getter returns the translator built above.
            var est = new EstData(EstimateReportPdfTests.With.Make(EstimateBuilder.State(), "get_Translator", translator));
            est.EstimateDoc.EmbeddedPL.Minimums.Add(new MinimumDoc { ID = 1, Category = "DRY", Selector = "LAB", Description = "Drywall labor minimum", Amount = 100 });
            var minimums = new LaborMinimumModel(new EDPL(est, null));
            // Changed is reset after setup, so only ModifyBaseAmount can set it again.
            est.Changed = false;

            // Raises minimum ID 1's base amount from 100 to 150.
            minimums.ModifyBaseAmount(1, 150);

            Assert.True(est.Changed);
        }
    }
}
