/*
 * Loads either the notes of one line item or a single unattached note into an observable
 * collection that an editor binds to, and writes edits back through LineItemData. The constructor
 * picks which notes to load from IsAttached, then works out PreviousItemCode and ItemIsReadOnly
 * from the previous item. SaveAllChanges cuts line-break notes down to their first line, saves
 * every new or changed note in one call and sends a refresh message naming the affected item IDs.
 * DeleteNotes removes notes from both the collection and the estimate.
 */
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixrerio.MP.EWD.Model.XactContents.Messages;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using System.Text.RegularExpressions;
using System.Linq;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.Model
{
    public class NotesEditorModel :IModel
    {
        #region Public Properties
        [NotNull]
        public LineItemData LineItemData { get; private set; }

        [NotNull]
        public EstData EstData { get { return LineItemData.EstDataPriceList.ED; } }

        [NotNull]
        public IXm8State Xm8State { get { return EstData.Xm8State; } }

        internal int PreviousItemID {get; private set;}

        internal bool IsAttached { get; private set; }
        internal string PreviousItemCode { get; private set; }

        internal int CoverageID { get; private set; }
        
        #endregion

        #region Fields
        [NotNull]
        private ObservableCollection<Note> _noteCollection = new ObservableCollection<Note>();

        #endregion
        #region Public Methods

        /// <summary>
        /// The noteCollection argument is only compared by count with the estimate's notes and is
        /// never stored; an unnattachedNoteID of -1 means there is no unattached note to load.
        /// </summary>
        public NotesEditorModel([NotNull]LineItemData lineItemData, int previousItemID, ObservableCollection<QuickEntryNote> noteCollection, bool isAttached = true, int unnattachedNoteID = -1)
        {
            LineItemData = lineItemData;
            PreviousItemID = previousItemID;
            IsAttached = isAttached;
            var estData = lineItemData.EstDataPriceList.ED;

            if (!IsAttached)
            {
                if (unnattachedNoteID != -1)
                {
                    var note = estData.GetUnattachedNote(unnattachedNoteID);
                    if (note != null)
                    {
                        NoteCollection.Add(note);
                    }
                }
            }
            else
            {
                var originalNotes = estData.GetTransferItemNotes(PreviousItemID);
                //If the collections are the same count then they are correct and there is no problem; if not then consider it a mismatch.
                if (noteCollection == null || originalNotes.Count != noteCollection.Count)
                {
                    for (int id = 0; id < originalNotes.Count; id++)
                    {
                        if (originalNotes[id].ItemAutoCreated == ItemAutoCreatedType.ListItem)
                        {
                            originalNotes.RemoveAt(id);
                            break;
                        }
                    }
                }
                _noteCollection = new ObservableCollection<Note>(originalNotes);
            }

            ItemDoc itemDoc;
            // Runs in both modes; if the previous item is not found, PreviousItemCode stays null
            // and ItemIsReadOnly stays false.
            if (estData.Get(PreviousItemID, out itemDoc))
            {
                Ixrerio.Busi.Transfer.TransferItemDoc previousItem = estData.GetDisplayLinItemCheckForError(itemDoc);
                PreviousItemCode = previousItem.Code;
                // Read-only when the estimate itself has read-only status, or when the previous
                // item is distributed in any project other than a reprice project.
                ItemIsReadOnly = estData.IsReadOnlyStatus() || (previousItem.Distributed && estData.Info.ProjType != ProjectType.RepriceProj);
            }
        }

        /// <summary>
        /// Indicates whether or not the given item is readonly
        /// </summary>
        public bool ItemIsReadOnly { get; private set; }

        /// <summary>
        /// Accessor to the collection of notes
        /// </summary>
        [NotNull]
        public ObservableCollection<Note> NoteCollection
        {
            get
            {
                return _noteCollection;
            }
        }

        /// <summary>
        /// Saves any changes to the given note.
        /// </summary>
        /// <param name="selectedNote"></param>
        public void SaveChanges([NotNull]Note selectedNote)
        {
            if (selectedNote.IsNewNote)
            {
                LineItemData.PrepareForNoteInsertAndSave(selectedNote);
            }
            else if (selectedNote.HasChanges)
            {
                LineItemData.PrepareForNoteModifyAndSave(selectedNote);
            }
        }
        /// <summary>
        /// Saves any updates made, as well as any additions that were made.
        /// </summary>
        public void SaveAllChanges()
        {
            // Materialized before the loop so the set of notes to save is fixed before any
            // descriptions are rewritten; the array holds the same note objects, so the rewritten
            // text is what gets saved.
            Note[] notesWithChanges = GetNotesWithChanges().ToArray();
            IEnumerable<Note> notesToChange = GetNotesThatAreLineBreaksWithChanges();
            foreach (Note note in notesToChange)
            {
                var cleanText = note.PlainText;
                // Without RegexOptions.Multiline, ^ anchors at the start of the text and . stops
                // at a newline, so only the first line survives; "Wall\nCeiling" becomes "Wall".
                var firstLineRegex = new Regex(@"^.*");
                cleanText = firstLineRegex.Match(cleanText).Value;
                string rtfLineBreak = ItemNoteDoc.FormatTextAsLineBreak(cleanText);
                note.RtfDescription = rtfLineBreak;
            }
            LineItemData.SaveNoteChangesToEstimate(notesWithChanges);
            NotifyItemRefresh(notesWithChanges);
        }

        private void NotifyItemRefresh(IEnumerable<Note> notes)
        {
            //If it's a detached note, it's essentially a list-item, so ensure that we refresh that note.
            IEnumerable<int> itemIDsToRefresh = from n in notes where !n.IsAttached select n.ID;

            if (IsAttached)
            {
                // Union drops duplicates, so PreviousItemID is sent once even if a detached note
                // has the same ID.
                itemIDsToRefresh = itemIDsToRefresh.Union(new[]{PreviousItemID}); //If its the current item add that.
            }
            EstimateMessenger.GetMessenger(EstData).Send(new XCRefreshMessage(true, itemIDsToRefresh));
        }

        public IEnumerable<Note> GetNotesWithChanges()
        {
            foreach (Note note in NoteCollection)
            {
                if (note.IsNewNote || note.HasChanges)
                {
                    yield return note;
                }
            }
        }

        private IEnumerable<Note> GetNotesThatAreLineBreaksWithChanges()
        {
            return NoteCollection.Where(note => note.IsNewNote || note.HasChanges).Where(note => note.ItemNoteDoc != null && note.ItemNoteDoc.IsUsedAsLineBreak);
        }

        /// <summary>
        /// A null argument is ignored; each note is removed from this model's collection and then
        /// deleted from the estimate.
        /// </summary>
        public void DeleteNotes([CanBeNull]IEnumerable<Note> notes)
        {
            if (notes != null)
            {
                foreach (Note note in notes)
                {
                    //Update our collection 
                    _noteCollection.Remove(note);
                    //Update the collection in the estimate
                    LineItemData.DeleteNoteFromEstimate(note);
                }
            }
        }

        /// <summary>
        /// For an unattached model with a positive previous attachment ID, outputs that ID;
        /// otherwise, if LineItemData.PreviousItemID is positive, outputs this model's
        /// PreviousItemID; otherwise outputs 0 and returns false.
        /// </summary>
        public bool NextSelectID(out int selectID)
        {
            if (!IsAttached && LineItemData.PreviousAttachmentID > 0)
            {
                selectID = LineItemData.PreviousAttachmentID;
                return true;
            }
        
            else if (LineItemData.PreviousItemID > 0)
            {
                selectID = PreviousItemID;
                return true;
            }
            selectID = 0; //An ID of 0 is not valid.
            return false;
        }

        #endregion
    }
}
