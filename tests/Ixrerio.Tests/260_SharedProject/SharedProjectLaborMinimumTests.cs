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
            var abbreviated = new LaborMinimumItem(new MinimumDoc { Category = "DRY", Description = "labor min" }, translator, true);

            Assert.Equal("Drywall", drywall.TruncatedDescription);
            Assert.Equal("", bare.TruncatedDescription);
            Assert.Equal("", abbreviated.TruncatedDescription);
        }
    }
}
