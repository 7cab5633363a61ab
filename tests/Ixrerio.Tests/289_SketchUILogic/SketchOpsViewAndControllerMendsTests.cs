using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using Sketch.Utils;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.UI.Logic's controller messages and ops: a second "add exterior level" request, the roof annotation
    // totals over a roofed and an unroofed level, and Tab on a roof wall move that has pushed no undo; and 290's
    // string-with-numbers order past equal numbers written with leading zeros.
    public class SketchOpsViewAndControllerMendsTests
    {
        // Level.AddExteriorLevel returns null once an exterior level exists; the second request leaves the current level.
        [Fact]
        public void SecondExteriorLevelRequestKeepsTheCurrentLevel()
        {
            var wc = SketchTemplateTests.NewSketch();
            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_ADD_EXT_LEVEL, null));
            var exterior = wc.GetCurrentLevel();
            Assert.True(exterior.IsExteriorLevel);

            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_ADD_EXT_LEVEL, null));
            Assert.Same(exterior, wc.GetCurrentLevel());
        }

        // The roof annotation query counts the levels with roof data: a roofed level and an exterior level without
        // a roof give one.
        [Fact]
        public void RoofAnnotationsCountOnlyTheRoofedLevel()
        {
            var wc = SketchTemplateTests.NewSketch();
            SketchOpsEditMendsTests.PasteRoof(wc);
            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_ADD_EXT_LEVEL, null));
            Assert.True(wc.SktDoc.GetAllLevels().Count() >= 2);

            var data = new List<object> { 0.0, 0.0, 0.0 };
            wc.SendSketchMessage(MESSAGE_ID.MSG_GE_GET_ROOF_ANNOTATIONS, data);
            Assert.True((double)data[0] > 0);
            Assert.Equal(1.0, (double)data[2]);
        }

        // Tab ends a roof wall move; one whose press pushed no undo point leaves the user's earlier undo in place.
        [Fact]
        public void TabOnRoofWallMoveWithoutUndoKeepsEarlierUndo()
        {
            var wc = SketchTemplateTests.NewSketch();
            wc.AddUndo();
            Assert.True(wc.SktDoc.Host.IsUndoAvailable());
            wc.ResetEditOp(new RoofWallMoveOp(wc, null, null, false));
            wc.CurrentEditOpKeyDown(new UIInfo(), MESSAGE_ID.SKE_TAB);
            Assert.True(wc.SktDoc.Host.IsUndoAvailable());
        }

        // Equal numbers of different lengths ("12" and "012") are skipped in both strings, so the text after them decides.
        [Fact]
        public void EqualNumbersWithLeadingZerosCompareTheTextAfterThem()
        {
            var comparer = SktStringWithNumbersComparer.GetInstance();
            Assert.Equal(-1, System.Math.Sign(comparer.Compare("a12b", "a012c")));
            Assert.Equal(1, System.Math.Sign(comparer.Compare("a012c", "a12b")));
        }
    }
}
