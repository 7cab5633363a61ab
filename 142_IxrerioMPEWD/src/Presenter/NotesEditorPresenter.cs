/*
 * Drives the notes dialog for a line item. The constructor builds the commands and the attachment
 * pad, fills a shared coverage list, and picks a coverage for existing notes and for new ones;
 * Initialized then selects the first note or creates one. Notes are added either blank through
 * AddCommand or from file bytes raised by the attachment pad. Each new note is created from the ID
 * of the last note in the collection, saved and selected. Changing the selection, deleting and
 * closing all go through RemoveCurrentNoteIfEmpty, so a newly made note that is left without
 * content is deleted. BeforeClose saves everything once and then cleans up the pad.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

using Core.Data;
using Core.Data.Estimation;
using Core.MP;
using Core.Sys;
using Core.MP.VelmeRo;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EWD.Model;
using Core.Rpt.Data;
using Ixrerio.Rpt.DataReports;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter {
    public class NotesEditorPresenter : PresenterDialog<NotesEditorModel> {
        public const string PROPERTY_SELECTED_NOTE = "SelectedNote";
        public const string PROPERTY_ATTACHPAD_ENABLED = "IsAttachmentPadEnabled";

        /// <summary>
        /// Run through SysAction.RunAction after each real change of SelectedNote, once the
        /// property-change notice has been raised.
        /// </summary>
        public Action SelectedNoteChanged;
        /// <summary>
        /// Set by the first BeforeClose call, so the save and the pad cleanup run only once even if
        /// BeforeClose is called again.
        /// </summary>
        private bool _beforeCloseAlreadyCalled;
        
        private Note _selectedNote;
        private List<Note> _selectedNotes;
        /// <summary>
        /// Coverage given to each note created by either OnAdd overload; it is chosen in the
        /// constructor and stays null when no coverage can be found.
        /// </summary>
        private CoverageDataRow parentCoverage;
        
        /// <summary>
        /// Filled once by LinActions.SetCoverageCollection and handed to the attachment pad, so the
        /// presenter and the pad hold the same coverage rows.
        /// </summary>
        private readonly ObservableCollection<CoverageDataRow> _coverageCollection = new ObservableCollection<CoverageDataRow>();

        public NotesEditorPresenter(NotesEditorModel model, Dispatcher dispatcher) : base(model) {
            SetUpCommands(_model.ItemIsReadOnly);
            this.AttachmentPadPresenter = new AttachmentPadPresenter(model.Xm8State, dispatcher);

            // With no previous item (ID 0) the attach label names RS.NONE; otherwise it names the
            // previous item's code.
            string str = _model.PreviousItemID == 0 ? RS.NONE : _model.PreviousItemCode;
            AttachmentPadPresenter.AttachedText = RS.EWD2_ATTACH_TO_PREV_ITEM_(str);
            // Notes built from the pad's bytes go through the second OnAdd overload.
            AttachmentPadPresenter.AddNoteFromBytes += OnAdd;

            // Defaults to immediate delivery. Only an attached dialog whose previous item is found
            // in the estimate takes that item's availability, which is then passed to
            // SetCoverageCollection.
            var itemAvailability = ItemAvailabilityType.ImmediateDelivery;
            if (_model.IsAttached) {
                ItemDoc item;
                if (_model.EstData.Get(_model.PreviousItemID, out item)) {
                    itemAvailability = item.Availability;
                }
            }

            LinActions.SetCoverageCollection(_coverageCollection, _model.EstData, itemAvailability, false, false);
            AttachmentPadPresenter.CoverageCollection = _coverageCollection;

            SumItemDoc pricingItemDoc;

            // When a pricing item exists at or above the previous item, its coverage is given to
            // each note still without one and is kept in parentCoverage for new notes.
            if (_model.IsAttached && _model.EstData.PricingItemExistsAtOrAbove(_model.PreviousItemID, out pricingItemDoc)) {
                foreach (Note note in NoteCollection) {
                    if (note.Coverage == null) {
                        parentCoverage = LinActions.GetCoverageByID(_coverageCollection, pricingItemDoc.CoverageID, pricingItemDoc.SublimitCoverage);
                        note.Coverage = parentCoverage;
                    }
                }
            }
            else {
                // Otherwise new notes get the default coverage for the first group mark, or the
                // first listed coverage when there is no default. Existing notes without a
                // coverage are matched by their own stored coverage and sublimit IDs.
                int coverageID;
                int sublimitCoverageID;
                // Indexing GroupMarks[0] requires the line item to have at least one group mark.
                if (_model.EstData.GetDefaultCoverage(_model.LineItemData.GroupMarks[0], out coverageID, out sublimitCoverageID))
                    parentCoverage = LinActions.GetCoverageByID(_coverageCollection, coverageID, sublimitCoverageID);
                else if (_coverageCollection.Count > 0)
                    parentCoverage = _coverageCollection[0];
                foreach (Note note in NoteCollection) {
                    if (note.Coverage == null) {
                        var coverageByID = LinActions.GetCoverageByID(_coverageCollection, note.CoverageID, note.SublimitCoverageID);
                        note.Coverage = coverageByID;
                    }
                }
            }
        }

        /// <summary>
        /// An empty collection gets a fresh note, so the editor opens on a note; otherwise the
        /// first note is selected.
        /// </summary>
        public override void Initialized() {
            if (_model.NoteCollection.Count == 0) {
                OnAdd();
            } else {
                SelectedNote = _model.NoteCollection[0];
            }
        }

        private void SetUpCommands(bool isReadOnly)
        {
            // Add and Delete start disabled for read-only items, while Close stays enabled.
            AddCommand = new RelayCommand(OnAdd) { IsEnabled = !isReadOnly };
            DeleteCommand = new RelayCommand(OnDelete) { IsEnabled = !isReadOnly };
            CloseCommand = new RelayCommand(OnClose);
        }

        public RelayCommandBase AddCommand { get; private set; }

        public RelayCommandBase DeleteCommand { get; private set; }

        public RelayCommandBase CloseCommand { get; private set; }


        /// <summary>
        /// IsNewNote is set after SaveChanges and before the note is selected. As a result, a note
        /// left without text is deleted on the next selection change or on close.
        /// </summary>
        private void OnAdd() {

            int previousId = GetPreviousId();
            var note = _model.LineItemData.GetNoteForInsertion(previousId);

            note.IsAttached = _model.IsAttached;
            note.Coverage = this.parentCoverage;
            NoteCollection.Add(note);
            _model.SaveChanges(note);
            note.IsNewNote = true;
            SelectedNote = note;
        }

        /// <summary>
        /// Image notes keep the file name, the data, the current user's name and the given date;
        /// sound notes keep only the bytes. Any other type leaves the note type as
        /// GetNoteForInsertion set it.
        /// </summary>
        private void OnAdd(AttachmentTypeEnum attachmentType, byte[] fileBytes, string fileName, XWDateTime date, bool hasError) {

            int previousId = GetPreviousId();
            Note note = _model.LineItemData.GetNoteForInsertion(previousId);

            note.IsAttached = _model.IsAttached;
            note.Coverage = parentCoverage;
            note.HasError = hasError;
            switch (attachmentType) {
                case AttachmentTypeEnum.Image:
                    note.NoteType = AttachmentTypeEnum.Image;
                    note.ImageName = fileName;
                    note.ImageData = fileBytes;
                    note.TakenBy = _model.Xm8State.UserRecord.Name;
                    note.SelectedDate = date;
                    break;
                case AttachmentTypeEnum.Sound:
                    note.NoteType = AttachmentTypeEnum.Sound;
                    note.SoundData = fileBytes;
                    break;
            }

            // needs saving above regardless of fail when add
            note.HasChanges = true;
            NoteCollection.Add(note);
            _model.SaveChanges(note);
            SelectedNote = note;
        }

        /// <summary>
        /// Deletes the whole multi-selection, then clears SelectedNote and refreshes the delete
        /// button state.
        /// </summary>
        private void OnDelete() {
            _model.DeleteNotes(SelectedNotes);
            SelectedNote = null;
            OnChange(() => IsDeleteButtonEnabled);
        }

        private void OnClose() {
            BeforeClose();
            CloseWindow();
        }
        
        public void BeforeClose() {
            if (!_beforeCloseAlreadyCalled) {
                _beforeCloseAlreadyCalled = true;
                // The empty new note is dropped first, so it is deleted before SaveAllChanges
                // runs.
                RemoveCurrentNoteIfEmpty();
                _model.SaveAllChanges();
                AttachmentPadPresenter.CleanUp();
            }
        }

        public AttachmentPadPresenter AttachmentPadPresenter { get; private set; }

        [NotNull]
        public ObservableCollection<Note> NoteCollection { get { return _model.NoteCollection; } }

        public List<CoverageData> CoverageCollection { get; private set; }

        public Note SelectedNote {
            get {
                return _selectedNote;
            }
            // Assigning the note that is already selected does nothing. Otherwise the note being
            // left is deleted if it is new and empty, and only then do listeners get the change
            // notice followed by SelectedNoteChanged.
            set {
                if (_selectedNote != value) {
                    
                    RemoveCurrentNoteIfEmpty();

                    _selectedNote = value;
                    OnChange(PROPERTY_SELECTED_NOTE);
                    
                    SysAction.RunAction(SelectedNoteChanged);
                }
            }
        }

        public bool IsAttachedEnabled { get { return _model.PreviousItemID != 0; } }

        public List<Note> SelectedNotes {
            get {
                return _selectedNotes;
            }
            // On an editable item, Delete is enabled for any non-null selection, and the pad is
            // enabled only when exactly one note is selected. A null selection disables Delete; on
            // a read-only item the pad stays off. Example: two notes on an editable item turn
            // Delete on and the pad off.
            set {
                _selectedNotes = value;
                bool isReadOnly = _model.ItemIsReadOnly;
                bool attachNotes = false;
                if (_selectedNotes != null) {
                    if (!isReadOnly) {
                        DeleteCommand.IsEnabled = true;
                        attachNotes = _selectedNotes.Count() == 1;
                    }
                } else {
                    DeleteCommand.IsEnabled = false;
                }
                IsAttachmentPadEnabled = attachNotes;
                OnChange(PROPERTY_ATTACHPAD_ENABLED);

                OnChange(() => IsDeleteButtonEnabled);
            }
        }

        /// <summary>
        /// Returns false when nothing is selected or when any selected note is an auto-created
        /// heading, so headings cannot be deleted through the button.
        /// </summary>
        public bool IsDeleteButtonEnabled {
            get {
                if (SelectedNotes != null && SelectedNotes.Any()) {
                    foreach (var selectedNote in SelectedNotes) {
                        if (selectedNote.ItemAutoCreated == ItemAutoCreatedType.Heading) {
                            return false;
                        }
                    }
                    return true;
                } else {
                    return false;
                }
            }
        }

        public bool IsAttachmentPadEnabled { get; private set; }


        /// <summary>
        /// Example: notes with IDs 10 and 12 give 12; an empty collection gives the previous item's
        /// ID.
        /// </summary>
        private int GetPreviousId() {
            if (NoteCollection.Count == 0) {
                return _model.PreviousItemID;
            }

            int lastKey = NoteCollection.Count - 1;
            return NoteCollection[lastKey].ID;
        }

        /// <summary>
        /// A note counts as empty only while IsNewNote is set: a text note when its trimmed text is
        /// null or blank, an image or sound note when its data is null. Other note types, and
        /// having no selected note, give false.
        /// </summary>
        private bool IsNewEmpyNote() {
            if (_selectedNote != null) {
                switch (_selectedNote.NoteType) {
                    case AttachmentTypeEnum.Note:
                        return _selectedNote.IsNewNote && string.IsNullOrEmpty((_selectedNote.PlainText ?? string.Empty).Trim());
                    case AttachmentTypeEnum.Image:
                        return _selectedNote.IsNewNote && _selectedNote.ImageData == null;
                    case AttachmentTypeEnum.Sound:
                        return _selectedNote.IsNewNote && _selectedNote.SoundData == null;
                }
            }
            return false;
        }

        private void RemoveCurrentNoteIfEmpty() {
            if (IsNewEmpyNote()) {
                _model.DeleteNotes(new List<Note>(new Note[]{_selectedNote}));
            }
        }

        /// <summary>
        /// Passes straight through to the model.
        /// </summary>
        public bool NextSelectID(out int selectID) {
            return _model.NextSelectID(out selectID);
        }
    }
}
