using System.Linq;
using Sketch.Busi;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using Sketch.UI.Logic;
using Xunit;

namespace Ixrerio.Tests
{
    // Sketch.Data.Res's XML templates: a new sketch (AppDocument.CreateNewDoc's default.xml) opens in a workspace,
    // the room DocLoader loads for the room tool pastes onto its level with four walls, and every other template
    // DocLoader names gives its objects.
    public class SketchTemplateTests
    {
        /// <summary>A new sketch in its workspace, the controller started as Sketch.UI's Workspace.Open and its pad start it.</summary>
        internal static WorkspaceController NewSketch()
        {
            var appDoc = (AppDocument)new WrapDocModule().CreateUnattachedAppDocument(new StateVariables());
            var wc = new WorkspaceController(appDoc.GetWrapDoc(appDoc.CreateNewDoc()), false, null);
            wc.PreEngineInit(0);
            wc.PostEngineInit();
            return wc;
        }

        [Fact]
        public void NewSketchOpensRoomPastesAndTemplatesLoad()
        {
            // The controller's view takes the sketch's level.
            var wc = NewSketch();
            var doc = wc.SktDoc;
            Assert.Equal(wc.GetCurrentLevel().ID, wc.GetView().LevelID);

            // The room as PasteOp pastes it where the user clicks (the op's mouse handling measures on screen through
            // the pad's render engine, which is not here).
            var paste = new Paste(doc) { PasteDoc = DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_ROOM, doc) };
            Assert.False(paste.PasteFunc(doc, PointD.Origin, wc.GetView(), false, paste.GetPasteObjIDs(), null).IsError());
            var room = wc.GetCurrentLevel().GetRooms(false).Single();
            Assert.Equal(4, room.GetWalls().Count());

            // The regular stair, with landing, L, T, U and big U (the stair menu's indices 1-6).
            var parts = Enumerable.Range(1, 6).Select(i => DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_STAIRS, doc, 0, i)
                .GetAllLevels().Single().GetStaircases().Count()).ToArray();
            Assert.Equal(new[] { 1, 3, 3, 4, 3, 3 }, parts);

            // A template read after others keeps its links (its objects' ids are its own, not the manager's next ones).
            Assert.Equal(4, DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_ROOM, doc).GetAllRoomsNoSectors().Single().GetWalls().Count());
            Assert.Equal(4, DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_DECK, doc).GetAllDecks().Single().GetRailingWalls().Count);

            Assert.Single(DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_REF_POINT, doc).AllRecursive<RefPoint>());
            Assert.Single(DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_SNAP_LINE, doc).AllRecursive<SnapLine>());
            Assert.Single(DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_PHOTO, doc).AllRecursive<Photo>());

            // Every other template DocLoader names loads into the level its paste info names, holding its object: the
            // sector, text/symbol and open room templates, the roof menu's indices 0-11 (the gable roof takes the type the
            // index names; it threw in StdRoof2.SetProperty, which had no case for Gable), the roof wire frame groups, and
            // the hexagon menu's bay, box and bow with and without roof.
            var others = new[] { MESSAGE_ID.SKE_SECTOR, MESSAGE_ID.SKE_TEXT, MESSAGE_ID.SKE_ELLIPSE }.Select(m => (m, 0))
                .Concat(Enumerable.Range(0, 12).Select(i => (MESSAGE_ID.SKE_ROOF, i)))
                .Concat(Enumerable.Range(0, 3).Select(i => (MESSAGE_ID.CMD_ROOF_WIREFRAME_GROUP, i)))
                .Concat(Enumerable.Range(1, 6).Select(i => (MESSAGE_ID.CMD_HEXAGON, i)));
            foreach (var (msg, index) in others)
            {
                var loaded = DocLoader.LoadDefaultObject((uint)msg, doc, 0, index);
                var level = loaded.GetByID<Level>(loaded.GetPasteInfo().ContainerID);
                Assert.True(level.AllChildren().Any(), msg + " " + index);
            }
            // The text tool takes the text template's first label, the symbol and sector tools its (or rectsect's) first sector.
            var text = DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_TEXT, doc);
            var textLevel = text.GetByID<Level>(text.GetPasteInfo().ContainerID);
            Assert.NotNull(textLevel.GetFirstChildOfType<Lbl>());
            Assert.NotNull(textLevel.GetFirstChildOfExactType<Sector>());
            Assert.Single(DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_ROOF, doc).GetAllLevels().Single().GetStdRoof2s());
        }

        // An old sketch's item code is converted through item_convert.xml: the tree holds no conversions, so a code
        // gives the empty definition (before, the missing resource threw).
        [Fact]
        public void ItemCodeConversionReadsItsTable()
        {
            Assert.Equal(string.Empty, ItemDefDepr.GetItemDefByCode("NO_SUCH_CODE").GetCode());
        }
    }
}
