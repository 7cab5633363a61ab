using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Shared.Project;
using Xunit;

namespace Ixrerio.Tests
{
    public class SharedProjectLaborMinimumTests
    {
        static readonly Ixrerio.Interface.ITables.Translator Translator =
            new Ixrerio.Interface.ITables.Translator(new Core.Interface.ITables.Translator((Core.Interface.ITables.IGlobalData)null));

        [Fact]
        public void AMinimumDescribedOnlyByTheSuffixHasAnEmptyShortDescription()
        {
            var drywall = new LaborMinimumItem(new MinimumDoc { Category = "DRY", Description = "Drywall labor minimum" }, Translator, true);
            var bare = new LaborMinimumItem(new MinimumDoc { Category = "DRY", Description = "labor minimum" }, Translator, true);
            var abbreviated = new LaborMinimumItem(new MinimumDoc { Category = "DRY", Description = "labor min" }, Translator, true);

            Assert.Equal("Drywall", drywall.TruncatedDescription);
            Assert.Equal("", bare.TruncatedDescription);
            Assert.Equal("", abbreviated.TruncatedDescription);
        }

        [Fact]
        public void ANewBaseAmountMarksTheEstimateChanged()
        {
            var est = new EstData(EstimateReportPdfTests.With.Make(EstimateBuilder.State(), "get_Translator", Translator));
            est.EstimateDoc.EmbeddedPL.Minimums.Add(new MinimumDoc { ID = 1, Category = "DRY", Selector = "LAB", Description = "Drywall labor minimum", Amount = 100 });
            var minimums = new LaborMinimumModel(new EDPL(est, null));
            est.Changed = false;

            minimums.ModifyBaseAmount(1, 150);

            Assert.True(est.Changed);
        }
    }
}
