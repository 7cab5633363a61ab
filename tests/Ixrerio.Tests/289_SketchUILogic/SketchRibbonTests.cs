using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.MP.Model;
using Sketch.MP.Presenter;
using Sketch.Sys;
using Sketch.UI.Logic;
using Xunit;

namespace Ixrerio.Tests
{
    // The sketch ribbon's structure buttons (287 RibbonBarMenu's room, stair, roof and deck; Sketch.UI's tool bar sends
    // each with the index of its menu's checked entry) reach the workspace controller's ops: the room menu's Room
    // starts the paste op, its Dimension rooms asks for the dimension dialog, the stair menu's Custom starts the stair
    // flight op and its Regular the paste op with the stair template (F9 steps it to the next stair, as the op does).
    public class SketchRibbonTests
    {
        [Fact]
        public void StructureButtonsStartTheirOps()
        {
            var wc = SketchTemplateTests.NewSketch();
            var asked = new List<WorkspaceUIEventArgs>();
            wc.UINotify += (s, e) => asked.Add(e);

            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_ROOM, new List<object> { 0 }));
            Assert.Equal(SKT_OP_ID.OP_PASTE, wc.CurrentOpType);

            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_ROOM, new List<object> { 1 }));
            Assert.Contains(asked, e => e.Notification == UINotification.SHOW_DIM_ROOM_DLG);

            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_STAIRS, new List<object> { 0 }));
            Assert.Equal(SKT_OP_ID.OP_STAIRS, wc.CurrentOpType);

            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_STAIRS, new List<object> { 1 }));
            Assert.Equal(SKT_OP_ID.OP_PASTE, wc.CurrentOpType);
            asked.Clear();
            wc.CurrentEditOpKeyDown(new UIInfo(), MESSAGE_ID.MESSAGE_ID_F9);
            Assert.Contains(asked, e => e.Notification == UINotification.CHANGE_TOOLBAR_SELECT
                && e.Flags == UIUpdateFlags.STAIR_TBAR && (int)e.Data == 2);
        }

        // The Roof button's default click sends its checked first entry as ROOF_ORDER[0], the hip roof, and starts the paste
        // op; the hip roof pastes as SketchTemplateTests pastes the room (its hip-end framing asked the roof for a wall
        // height it does not answer and threw).
        [Fact]
        public void RoofButtonsHipRoofPastes()
        {
            var wc = SketchTemplateTests.NewSketch();
            var doc = wc.SktDoc;
            int hip = (int)EnumMethods.ROOF_ORDER[0];
            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_ROOF, new List<object> { hip }));
            Assert.Equal(SKT_OP_ID.OP_PASTE, wc.CurrentOpType);
            var paste = new Paste(doc) { PasteDoc = DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_ROOF, doc, 0, hip) };
            Assert.False(paste.PasteFunc(doc, PointD.Origin, wc.GetView(), false, paste.GetPasteObjIDs(), null).IsError());
            Assert.Equal(RoofType.Hip, wc.GetCurrentLevel().GetStdRoof2s().Single().RoofType);
        }

        // The custom-roof request (the roof menu's Custom) with a roof selected asks for its dialog; Workspace.OnUINotify
        // (WPF, not run here) opens CustomRoofDlg over a CustomRoofDlgPresenter of the controller's last selected roof.
        // The roof is pasted as SketchTemplateTests pastes the room; the controller selects only with the pad's render
        // engine set (the pad's is WPF's Rend2D; the GDI+ 2D engine stands in).
        [Fact]
        public void CustomRoofRequestReachesItsPresenterWithTheSelectedRoof()
        {
            var wc = SketchTemplateTests.NewSketch();
            var doc = wc.SktDoc;
            var paste = new Paste(doc) { PasteDoc = DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_ROOF, doc) };
            Assert.False(paste.PasteFunc(doc, PointD.Origin, wc.GetView(), false, paste.GetPasteObjIDs(), null).IsError());
            var roof = wc.GetCurrentLevel().GetStdRoof2s().Single();
            roof.SetHipEndSlope(Roof2.Side.HipC, 6.0);
            wc.Engine = new Sketch.Busi.Render2D.Rend2dWin();
            wc.SelectObj(roof);
            CustomRoofDlgPresenter presenter = null;
            wc.UINotify += (s, e) =>
            {
                if (e.Notification == UINotification.SHOW_CUSTOM_ROOF_DLG && wc.GetLastSelectedObject() is StdRoof2 selected)
                    presenter = new CustomRoofDlgPresenter(new CustomRoofDlgModel(selected));
            };

            Assert.True(wc.SendSketchMessage(MESSAGE_ID.SKE_CUSTOM_ROOF_DLG, null));
            Assert.Equal(6.0, presenter.HipSlope1);
        }
    }
}
