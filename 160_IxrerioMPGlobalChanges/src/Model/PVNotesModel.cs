/*
 * Step-through page that applies the added notes one item at a time. Init turns Ret.Notes into
 * PVNoteModel rows, each carrying the estimate's internal-note availability. Committing an item
 * first runs the item set's own per-item commit and then the base SaveChanges.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;

using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;

using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class PVNotesModel : PVBaseModel
    {
        public PVNotesModel(GlobalEstChangesItems items) : base(items)
        {
            Init();
        }

        private void Init()
        {
            var internalNotesAvailable = ChangeItems.EstData.Xm8State.IsAvailable(AvailableEnum.InternalNote);
            // Ret.Notes must not be null here, because LINQ's Select throws on a null source. The
            // query is deferred, so each enumeration builds new row objects from Ret.Notes.
            AddedNotes = from addedNote in Ret.Notes
                select new PVNoteModel{Note = addedNote.NoteText, InternalNote = addedNote.Internal, InternalNoteAvailable = internalNotesAvailable};
        }

        [NotNull]
        public IEnumerable<PVNoteModel> AddedNotes { get; private set; }

        protected override void CommitChangesForCurrentItem()
        {
            // The item set's per-item commit runs before the base SaveChanges.
            ChangeItems.CommitChangesForCurrentItem();
            base.CommitChangesForCurrentItem();
        }
    }
}
