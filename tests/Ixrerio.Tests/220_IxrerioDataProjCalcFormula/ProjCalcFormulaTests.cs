/*
 * Checks formula classes from Ixrerio.Data.ProjCalcFormula in two ways: their Calculate results
 * for a slab, tie-in rafters and a mansard roof, and how their inputs are written to and read back
 * from an ABSymbolTree3Doc. A formula constructed over a store that already holds saved variables
 * loads them. Writing with SetAllVars or SetVar and then constructing a new formula over the same
 * store is the round trip the tests use.
 */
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
            // 12 × 10 × 0.5 = 60 cubic feet, and 60 / 27 ≈ 2.22 cubic yards, rounded up to the
            // next quarter gives 2.25.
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

            // Constructing over the filled store loads what SetAllVars wrote. The slab's and the
            // beam's values do not overwrite each other there.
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

        [Fact]
        public void GableRoofSavedWithoutWasteLoadsWithNoWaste()
        {
            // A gable roof stored before the waste tag existed: every input but "Waste".
            var storage = new ABSymbolTree3Doc();
            var older = new FormulaGRFW(storage);
            older.SetVar("Alias", "Garage");
            foreach (string tag in new[] { "Roof1LEN", "Rft1LEN", "Rft2LEN", "Roof2LEN", "Roof2WID", "Roof2RftLEN", "Roof3LEN", "Roof3WID", "Roof3RftLEN" })
                older.SetVar(tag, 10.0);
            older.SetVar("BPS", 3.0);

            // Loading finds no Waste tag and leaves Waste at 0, while the other saved inputs, such
            // as the alias, still load.
            var roof = new FormulaGRFW(storage);

            Assert.Equal("Garage", roof.Alias);
            Assert.Equal(0.0, roof.Waste);
        }

        [Fact]
        public void TieInRaftersRoundUpAfterDividingBySpacing()
        {
            // 10 ft of tie-in ridge past the fascia at 18 in centers takes 7 rafters, not 6 2/3.
            var roof = new FormulaHFRT(new ABSymbolTree3Doc())
            {
                RoofLength = 20, RafterWidth = 0.5, RafterLength = 12, RafterCenter = 2, Count = 1,
                Roof2Length = 30, Roof2FasciaLength = 20, Roof2RafterWidth = 0.5, Roof2RafterLength = 12, Roof2RafterCenter = 1.5, Count2 = 1,
            };
            Assert.Equal(1070.0, roof.Calculate());
        }

        [Fact]
        public void MansardSlopesRunAroundTheLowerRoof()
        {
            // Slopes 2*(20*10 + 10*10) = 600 and top 16*6 = 96: 6.96 squares, at 3 bundles 21/3.
            var roof = new FormulaMANS(new ABSymbolTree3Doc())
            {
                LowerRoofLength = 20, LowerRoofWidth = 10, RafterLength = 10, UpperRoofLength = 16, UpperRoofWidth = 6, Bundle = 3, Waste = 0,
            };
            // With Waste at 0 nothing is added, so the 21 bundles divide by 3 to exactly 7.
            Assert.Equal(7.0, roof.Calculate());
        }
    }
}
