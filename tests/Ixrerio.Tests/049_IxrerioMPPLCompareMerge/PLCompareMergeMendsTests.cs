using Core.Interface.ITables;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.MP.PLCompareMerge.Model;
using Ixrerio.MP.PLCompareMerge.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The labor component dialog of the price-list compare (049) as ManualMergeControl opens it, and
    /// the XAML string extensions (045's SktUIStringBase and its Core.Sys copies) as XAML asks them for
    /// their text.
    /// </summary>
    public class PLCompareMergeMendsTests
    {
        [Fact]
        public void EditingTheSourceWageRebuildsRetailFromTheBoxes()
        {
            var source = new LaborComponentDoc();
            source.SetRawLabBase(20);
            source.SetRawLabMarkup(5);
            var pl = new PriceList(new PLDoc());
            var translator = new Ixrerio.Interface.ITables.Translator(new Translator((IGlobalData)null));
            var presenter = new LaborComponentInfoPresenter(new LaborComponentInfoModel(pl, pl, source, null), translator, "Source", "Target", "CARP");
            presenter.Initialized();
            double burden = presenter.SourceLaborBurden;
            Assert.Equal(25 + burden, presenter.RetailLaborSourceCalcBoxPresenter.DoubleVal, 6);

            // The user types a new wage, then a new overhead, into the source boxes.
            presenter.WorkersWageSourceCalcBoxPresenter.DoubleVal = 30;
            presenter.LaborOverheadSourceCalcBoxPresenter.DoubleVal = 7;

            Assert.Equal(37 + presenter.SourceLaborBurden, presenter.RetailLaborSourceCalcBoxPresenter.DoubleVal, 6);
        }

        sealed class SketchText : Sketch.Data.Res.SktUIStringBase
        {
            protected override string GetString(string key) => "{0} {1} {2} {3} {4}";
        }

        sealed class CoreText : Core.Sys.UIStringBase
        {
            protected override string GetString(string key) => "{0} {1} {2} {3} {4}";
        }

        sealed class WindowsText : Core.Sys.Windows.UIStringBase
        {
            protected override string GetString(string key) => "{0} {1} {2} {3} {4}";
        }

        [Fact]
        public void AStringWithAllFiveArgumentsKeepsTheFirst()
        {
            var sketch = new SketchText { Key = "FIVE", Arg0 = "a", Arg1 = "b", Arg2 = "c", Arg3 = "d", Arg4 = "e" };
            var core = new CoreText { Key = "FIVE", Arg0 = "a", Arg1 = "b", Arg2 = "c", Arg3 = "d", Arg4 = "e" };
            var windows = new WindowsText { Key = "FIVE", Arg0 = "a", Arg1 = "b", Arg2 = "c", Arg3 = "d", Arg4 = "e" };

            // XAML asks each extension for its value; a later binding asks again.
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal("a b c d e", sketch.ProvideValue(null));
                Assert.Equal("a b c d e", core.ProvideValue(null));
                Assert.Equal("a b c d e", windows.ProvideValue(null));
            }
            Assert.Equal("a", sketch.Arg0);
        }
    }
}
