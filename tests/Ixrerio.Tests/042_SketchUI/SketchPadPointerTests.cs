using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.MP.Model;
using Sketch.MP.Presenter;
using Sketch.Sys;
using Sketch.UI.Logic;
using Xunit;

namespace Ixrerio.Tests
{
    // The sketch pad's pointer (042 Workspace's PadMouseDown/PadMouseUp/PadMouseMove and its right-click menu,
    // ShowPadContextMenu). The workspace and pad are WPF and do not load under Mono, so each pad event is handed to the
    // controller (started as Workspace.Open starts it) as those handlers hand it: the point unprojected through the
    // render engine into a UIInfo with the buttons held (the pad's WPF engine, Rend2D, is stood in for by the GDI+ one).
    public class SketchPadPointerTests
    {
        static WorkspaceController NewPad()
        {
            var wc = SketchTemplateTests.NewSketch();
            wc.Engine = new Sketch.Busi.Render2D.Rend2dWin();
            wc.Engine.ViewPort(new Rect(0, 0, 800, 600));
            wc.ConfigureEngine(wc.Engine);
            return wc;
        }

        // Workspace.PadInfo: the point in pad coordinates, the view's point under it, inside the 800 x 600 pad.
        static UIInfo At(WorkspaceController wc, double x, double y, MButtonStates buttons)
        {
            var pt = new PointD(x, y, 0);
            return new UIInfo { PosWin = pt, PosWorldNoSnap = wc.Engine.UnProject(pt), MouseButtons = buttons,
                PosWorld = wc.Engine.UnProject(pt, wc.DocPrefs.SnapGrid ? wc.DocPrefs.SnapGridSize : 0.0), MouseInsideClient = true };
        }

        // A left click as the pad passes it: down (MouseDownWasFired set), then up.
        static void Click(WorkspaceController wc, double x, double y)
        {
            var info = At(wc, x, y, MButtonStates.LEFT);
            info.MouseDownWasFired = true;
            wc.CurrentEditOpLButtonDown(info);
            wc.CurrentEditOpLButtonUp(info);
        }

        [Fact]
        public void RibbonRoomLandsWhereThePadClicksAndAClickSelectsIt()
        {
            var wc = NewPad();
            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_ROOM, new List<object> { 0 }));
            wc.CurrentEditOpMouseMove(At(wc, 400, 300, MButtonStates.NONE));
            Click(wc, 400, 300);

            var room = wc.GetCurrentLevel().GetRooms(false).Single();
            var where = At(wc, 400, 300, MButtonStates.NONE).PosWorld;
            Assert.True(room.InteriorPolygon.IsPtInside(where));
            Assert.Equal(SKT_OP_ID.OP_SELECT, wc.CurrentOpType);

            wc.ClearSelections();
            Click(wc, 400, 300);
            Assert.Same(room, wc.GetLastSelectedObject());
        }

        // The pad's SizeChanged (Workspace.Open) gives its size to the view, and the redraw configures the engine from it:
        // a room pasted at the middle of an 800 x 600 pad is drawn with its corners on the pad.
        [Fact]
        public void PadSizeGivenToTheViewDrawsARoomPastedAtItsMiddleOnThePad()
        {
            var wc = SketchTemplateTests.NewSketch();
            wc.Engine = new Sketch.Busi.Render2D.Rend2dWin();
            wc.SetViewPort(new Rect(0, 0, 800, 600));
            wc.ConfigureEngine(wc.Engine);
            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_ROOM, new List<object> { 0 }));
            wc.CurrentEditOpMouseMove(At(wc, 400, 300, MButtonStates.NONE));
            Click(wc, 400, 300);

            wc.ConfigureEngine(wc.Engine);
            foreach (var corner in wc.GetCurrentLevel().GetRooms(false).Single().InteriorPolygon)
            {
                var drawn = wc.Engine.Project(corner);
                Assert.InRange(drawn.X, 0, 800);
                Assert.InRange(drawn.Y, 0, 600);
            }
        }

        [Fact]
        public void RightClickOverARoofOffersItsItemsAndCustomRoofReachesItsPresenter()
        {
            var wc = NewPad();
            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_ROOF, new List<object> { 1 }));
            wc.CurrentEditOpMouseMove(At(wc, 400, 300, MButtonStates.NONE));
            Click(wc, 400, 300);
            var roof = wc.GetCurrentLevel().GetStdRoof2s().Single();
            wc.ClearSelections();

            // The right press goes to the op, the release opens the menu of what lies under the pointer, selected.
            var info = At(wc, 400, 300, MButtonStates.RIGHT);
            wc.CurrentEditOpRButtonDown(info);
            var item = wc.SelectObjForContextMenu(info);
            var msgs = new MenuDataNew().GetContextMenuItems(item).Select(m => m.Msg).ToList();
            Assert.Contains(MESSAGE_ID.SKE_ROOF_HEIGHT, msgs);
            Assert.Contains(MESSAGE_ID.SKE_CUSTOM_ROOF_DLG, msgs);
            Assert.True(wc.IsMessageAvailable(MESSAGE_ID.SKE_CUSTOM_ROOF_DLG));

            CustomRoofDlgPresenter presenter = null;
            wc.UINotify += (s, e) =>
            {
                if (e.Notification == UINotification.SHOW_CUSTOM_ROOF_DLG && wc.GetLastSelectedObject() is StdRoof2 selected)
                    presenter = new CustomRoofDlgPresenter(new CustomRoofDlgModel(selected));
            };
            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_CUSTOM_ROOF_DLG, null));
            Assert.Same(roof, wc.GetLastSelectedObject());
            Assert.NotNull(presenter);
        }
    }
}
