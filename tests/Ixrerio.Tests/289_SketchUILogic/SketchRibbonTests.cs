using System.Collections.Generic;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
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
    }
}
