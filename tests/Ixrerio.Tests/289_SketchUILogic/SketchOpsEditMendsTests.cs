using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using Xunit;

namespace Ixrerio.Tests
{
    // Edit ops of Sketch.UI.Logic driven through the workspace controller of a new sketch: escape on a height-change op
    // before any press keeps the undo entry of an earlier edit (the op pushes none before its press); a move op that
    // ends without having moved undoes nothing (it pushed no undo entry); zooming the 3D view out keeps the camera at a
    // real position (the zoom factor was the 32nd root of a negative number).
    public class SketchOpsEditMendsTests
    {
        // The hip roof pasted as SketchRibbonTests pastes it, the earlier edit a user would undo.
        internal static StdRoof2 PasteRoof(WorkspaceController wc)
        {
            var doc = wc.SktDoc;
            var paste = new Paste(doc) { PasteDoc = DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_ROOF, doc) };
            Assert.False(paste.PasteFunc(doc, PointD.Origin, wc.GetView(), false, paste.GetPasteObjIDs(), null).IsError());
            return wc.GetCurrentLevel().GetStdRoof2s().Single();
        }

        [Fact]
        public void EscapeOnHeightChangeBeforeAnyPressKeepsTheEarlierUndo()
        {
            var wc = SketchTemplateTests.NewSketch();
            wc.AddUndo();
            var roof = PasteRoof(wc);
            Assert.True(wc.IHost.IsUndoAvailable());

            // Nav3dOp makes the op from the roof's height handle on a press and hands over to it; the op then waits for
            // its own press, and escape comes first.
            var handle = new EditHandle(new EditHandleInfo(roof, SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE, 0, PointD.Origin));
            var op = new HeightChangeOp(wc, handle, null);
            Assert.Equal(HeightChangeOp.StateMachine.StateInitalized, op.CurrentState);
            wc.ResetEditOp(op, 0, false);
            wc.CurrentEditOpKeyDown(new UIInfo(), MESSAGE_ID.SKE_ESCAPE);

            Assert.True(wc.IHost.IsUndoAvailable());
        }

        [Fact]
        public void MoveEndedWithoutMovingUndoesNothing()
        {
            var wc = SketchTemplateTests.NewSketch();
            wc.AddUndo();
            var roof = PasteRoof(wc);

            // Nav3dOp makes the move from the roof's move handle on a press and hands over to it; the user picks the
            // select tool before the move's own press.
            var handle = new EditHandle(new EditHandleInfo(roof, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0, PointD.Origin));
            wc.ResetEditOp(new MoveOp(wc, handle, new UIInfo()), 0, false);
            Assert.Equal(SKT_OP_ID.OP_MOVE, wc.CurrentOpType);
            wc.SendSketchMessage(MESSAGE_ID.SKE_SELECT, null);

            // The roof paste's undo entry is still there: no undo ran on it.
            Assert.True(wc.IHost.IsUndoAvailable());
        }

        [Fact]
        public void ZoomOutInTheCameraViewKeepsARealCamera()
        {
            var wc = SketchTemplateTests.NewSketch();
            var nav = new Nav3dOp(wc);
            wc.ResetEditOp(nav, 0, false);

            // SKE_ZOOM_OUT on the 3D nav op zooms by -1 units.
            nav.Zoom(-1);

            wc.GetView().GetCamera(out PointD eye, out PointD center, out _);
            Assert.False(double.IsNaN(eye.X) || double.IsNaN(eye.Y) || double.IsNaN(eye.Z));
            Assert.True(eye.Distance(center) > 0);
        }
    }
}
