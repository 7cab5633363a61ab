/*
 * Checks that CustomRoofDlgPresenter shows hip end A or B only while the matching slope is
 * non-zero. The slopes are read first from the roof's HipC and HipD and then from the presenter's
 * HipSlope1 and HipSlope2.
 */
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.MP.Model;
using Sketch.MP.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    public class SketchMPCustomRoofDlgTests
    {
        [Fact]
        public void HipEndsShowExactlyWhenTheirSlopeIsSet()
        {
            var container = new ObjectsContainer(ObjectsManager.CreateTestManager());
            var roof = new StdRoof2(container, (SktID)2);
            roof.SetHipEndSlope(Roof2.Side.HipC, 6.0);
            roof.SetHipEndSlope(Roof2.Side.HipD, 0.0);

            var presenter = new CustomRoofDlgPresenter(new CustomRoofDlgModel(roof));
            Assert.True(presenter.IsHipEndAVisible);
            Assert.False(presenter.IsHipEndBVisible);

            presenter.HipSlope1 = 0;
            presenter.HipSlope2 = 4.0;
            Assert.False(presenter.IsHipEndAVisible);
            Assert.True(presenter.IsHipEndBVisible);
        }
    }
}
