/*
 * Exercises EstData helpers on built estimates. They cover the integrity checks run at save,
 * variable recomputation for subrooms joined by a missing wall, and JSON feedback for an added
 * item. They also cover the change flag of an attached note and the form template cache's answer
 * for an unknown template. Each test works on its own estimate or object.
 */
using System.Linq;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Ixrerio.Busi.EstimateData on an estimate as the program builds it: the save-time integrity checks,
    /// subroom variables with missing walls, search feedback, notes and the form template cache.
    /// </summary>
    public class EstimateDataMendsTests
    {
        [Fact]
        public void TwoCoveragesWithOneIDAreReportedNotThrown()
        {
            EstData ed = EstimateBuilder.Estimate("INT", "KITCHEN");
            CoveragesDoc coverages = ed.Adm.CoverageLossInfo.Coverages;
            int id = coverages.AddCoverage(null, new CoverageDoc { Type = CovBaseType.Structural, Name = "Dwelling" });
            var twin = new CoverageDoc { Type = CovBaseType.Contents, Name = "Contents" };
            // The second coverage is added normally and then given the first one's ID, overriding
            // whatever ID AddCoverage assigned.
            coverages.AddCoverage(null, twin);
            twin.ID = id;

            string errMsg;
            // RunTests returns false and names the duplicate ID in its message instead of
            // throwing.
            Assert.False(new IntegrityTests(ed).RunTests(out errMsg));
            Assert.Contains("Duplicate coverage ID exists.  ID = " + id, errMsg);
        }

        [Fact]
        public void AWallMissingIntoALaterSubroomIsTakenFromBothSubrooms()
        {
            EstData ed = EstimateBuilder.Estimate("MW", "LIVING");
            GroupingDoc room = EstimateBuilder.Room(ed, "LIVING");
            DimDoc dim = room.Dim;
            // Two subrooms with equal width and height, so any change to a width comes from the
            // missing wall.
            for (int i = 0; i < 2; i++)
            {
                dim.Add(null, new DimSubroomDoc());
                dim[i].DimVarsIXVIVAN.PutW(400);
                dim[i].DimVarsIXVIVAN.PutHH(8);
            }
            // Subroom 0 opens into subroom 1 through a missing wall.
            var wall = new DimMissingWallDoc { Qty = 1, OpensInto = 1 };
            wall.PutLengthConvert(3, false);
            wall.PutHeightConvert(8, false);
            dim[0].MissingWalls.Add(null, wall);

            // Recomputation is scoped to the room by its ID.
            ed.RecomputeVariables(room.ID);

            double w0, w1;
            Assert.True(room.Dim[0].DimVars.GetW(out w0));
            Assert.True(room.Dim[1].DimVars.GetW(out w1));
            // Width drops below 400 in both subrooms and by the same amount, so the opening counts
            // against the subroom it opens into as well as its own.
            Assert.True(w0 < 400);
            Assert.Equal(w0, w1, 6);
        }

        [Fact]
        public void AnAddedItemsFeedbackIsValidJsonForAnyDescription()
        {
            TransferItemDoc item = TransferItemDoc.Create();
            // Backslash, double quote, tab and newline all need escaping in JSON, so the round
            // trip through JObject.Parse shows whether the builder escapes them.
            item.Desc = "Pipe 1\\2\" - cut\tto fit\nand capped";

            var json = (string)JSONBuilder.GenerateJSONString(new AddItemFeedback(item, "pipe"));

            Assert.Equal(item.Desc, (string)JObject.Parse(json)["NewItemDesc"]);
        }

        [Fact]
        public void ALoadedNoteCountsAsChangedOnlyAfterAnEdit()
        {
            EstData ed = EstimateBuilder.Estimate("NOTE", "KITCHEN");
            int itemID = EstimateBuilder.AddItem(ed, "KITCHEN", "DRY", "1/2", "Drywall", 100, 2);
            TransferItemDoc text = TransferItemDoc.Create();
            text.ItemNote.Text = "Seams taped";
            text.Type = Jalterel.Core.Project.TransferItemType.Note;
            text.Attached = true;
            int splitID;
            // The note is inserted attached to the drywall item, taking the next free line ID;
            // splitID is not checked.
            Assert.True(ed.LIN_InsertItem(EstimateBuilder.Room(ed, "KITCHEN").ID, itemID, ed.NextAvailLinID, text, 0, LinInsertSource.Standard, false, out splitID));

            // As the notes editor opens it: its stored coverage is not in the list, so none is set.
            Note note = ed.GetTransferItemNotes(itemID).Single();
            // Loading alone must not mark the note changed, even though its coverage was left
            // unset on load.
            Assert.False(note.HasChanges);

            // The user edits the text, then picks a coverage.
            note.RtfDescription = "Seams taped and sanded";
            note.Coverage = new CoverageDataRow(1, "Dwelling", CovBaseType.Structural, false);

            // After the edits the flag must be set.
            Assert.True(note.HasChanges);
        }

        [Fact]
        public void ATemplateTheFormsSourceLacksIsAnsweredAndNotLeftPending()
        {
            var cache = new JsonFormTemplateCache();
            int answers = 0;

            for (int i = 0; i < 2; i++)
                cache.GetByTemplateIdAsync("GONE", (ok, record) => { Assert.Null(record); answers++; });

            // Counted right after the calls with nothing awaited, so both callbacks must run
            // before GetByTemplateIdAsync returns.
            Assert.Equal(2, answers);
        }
    }
}
