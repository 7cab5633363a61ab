using System.Linq;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.MP.ProjCalcFormula;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The calculation-formula dialog: FormulaPresenter picks the screen's business controller for the line's
    /// formula (slab -> FormulaSlabConcreteController), the view binds to it (sizes in view units, 1524 a foot),
    /// and OK runs Validate, SaveValues and CalculateAndSetAllVars on it, then hands back the formula's Answer.
    /// FormulaPresenter and the screen models themselves do not load under Mono (their FormulaModel's
    /// ButtonListModel and the models' BitmapSource fields need WPF's PresentationFramework/PresentationCore),
    /// so the controller is driven here through the same calls OK makes.
    /// </summary>
    public class FormulaScreenTests
    {
        const double Foot = 1524;

        [Fact]
        public void OkOnTheSlabScreenSavesTheSizesAndGivesTheCubicYards()
        {
            var storage = new ABSymbolTree3Doc();
            var formula = new FormulaSL(storage);
            IFormulaBusinessController screen = new FormulaSlabConcreteController(formula);
            var slab = (FormulaSlabConcreteController)screen;
            slab.Name = "Patio";
            slab.Length = 12 * Foot;
            slab.Width = 10 * Foot;
            slab.Thickness = 0.5 * Foot;

            Assert.Empty(screen.Validate().ToArray());
            screen.SaveValues();
            screen.CalculateAndSetAllVars();

            Assert.Equal(2.25, formula.Answer);   // 60 cu ft = 2.22 yd, up to the quarter yard
            var stored = new FormulaSL(storage);
            Assert.Equal("Patio", stored.Alias);
            Assert.Equal(12.0, stored.Length);
            Assert.Equal(0.5, stored.Thick);
        }

        [Fact]
        public void ValidateNamesTheFormulaAndSwapsAWidthOverTheLength()
        {
            var slab = new FormulaSlabConcreteController(new FormulaSL(new ABSymbolTree3Doc()));
            slab.Name = "";
            slab.Length = 10 * Foot;
            slab.Width = 20 * Foot;

            var warnings = slab.Validate().ToArray();

            Assert.Equal(2, warnings.Length);   // the name, then the dimensions: OK keeps the dialog open
            Assert.Equal(20 * Foot, slab.Length);
            Assert.Equal(10 * Foot, slab.Width);
        }
    }
}
