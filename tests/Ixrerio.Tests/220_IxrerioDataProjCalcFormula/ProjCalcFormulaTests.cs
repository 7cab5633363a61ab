using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjCalcFormulaTests
    {
        [Fact]
        public void SlabVolumeRoundsUpToAQuarterYard()
        {
            var slab = new FormulaSL(new ABSymbolTree3Doc()) { Length = 12, Width = 10, Thick = 0.5 };
            Assert.Equal(2.25, slab.Calculate());
        }

        [Fact]
        public void SavedFormulasLoadBackEachFromItsOwnScope()
        {
            var storage = new ABSymbolTree3Doc();
            var slab = new FormulaSL(storage) { Length = 12.0004, Width = 10, Thick = 0.5, Alias = "Patio" };
            slab.SetAllVars();
            var beam = new FormulaCB(storage) { Length = 30, Width = 1, Height = 2, Count = 3, Alias = "Beams" };
            beam.SetAllVars();

            var slabAgain = new FormulaSL(storage);
            var beamAgain = new FormulaCB(storage);

            Assert.Equal("Patio", slabAgain.Alias);
            Assert.Equal(12.0, slabAgain.Length);   // lengths load rounded to a hundredth of an inch
            Assert.Equal(0.5, slabAgain.Thick);
            Assert.Equal(2.25, slabAgain.Calculate());
            Assert.Equal("Beams", beamAgain.Alias);
            Assert.Equal(30.0, beamAgain.Length);   // both use the tag "LEN"
            Assert.Equal(3.0, beamAgain.Count);
        }
    }
}
