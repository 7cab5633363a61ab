/*
 * Drives a selectable list of price notes. The constructor loads the notes from the profile-list
 * table, sets up the single Note column and trims the buttons. Add and edit build a
 * PriceNoteFormModel and presenter and raise EventShowAddEdit so the dialog can be shown. When
 * that dialog closes, _currentOldNote decides whether SaveOrUpdateNoteText adds a new note or
 * renames an existing one. OK stores the selected row's note in SelectedNote, and both OK and
 * cancel close the form through EventCloseForm with DialogAccepted set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.Proj.Model
{
    public class PriceNoteListModel : SmartListModel
    {
        #region Delegate

        public event VoidDelegate EventCloseForm;

        /// <summary>
        /// Raised with a freshly built presenter each time an add or edit starts.
        /// </summary>
        internal event DelegateAddEditNoteShowDialog EventShowAddEdit;

        public delegate void DelegateAddEditNoteShowDialog(PriceNoteFormPresenter addEditPresenter);

        #endregion

        #region Constructors
        public PriceNoteListModel([NotNull] IProfileLists priceNoteTable)
            : base(SmartListIDEnum.XM8PriceNoteID)
        {
            _priceNoteTable = priceNoteTable;
            // Runs during construction, so the data request starts as soon as the model exists.
            InitList();
        } //-* End PriceNoteListModel
        #endregion

        #region Private functions
        private void InitList()
        {
            ShowGroupPanel = false;
            ShowButtonsPanel = true;
            ShowSearchPanel = true;
            ShowComboBox = false;
            
            InitColumn();

            RemoveButtons(new List<ButtonController> {ViewButton, OpenButton});
            RemoveCutCopyPasteDuplicate();
            // GetData is asynchronous; RefreshList receives the rows only when the table call
            // completes.
            GetData(RefreshList);
        }

        private void InitColumn()
        {
            // Keyed by PriceNoteListRow.NOTE_COL so that GetColVal can resolve the cell values;
            // the width is fixed at 200 instead of auto-sized.
            NoteCol = new SmartListColumn(
                PriceNoteListRow.NOTE_COL,
                RS.EWD2_PRICE_NOTE,
                typeof(string),
                true,
                false,
                false,
                true,
                true,
                true)
                          {
                              AutoWidth = false,
                              Width = 200
                          };
            ColumnsList.Add(NoteCol);
        }

        internal void AddButtonClicked()
        {
            OnAdd();
        }
        #endregion

        #region Properties

        [NotNull]
        private readonly IProfileLists _priceNoteTable;

        /// <summary>
        /// Carries the note being edited from OnAdd or OnEdit to PriceNoteFormClosedEvent; empty
        /// means the dialog is adding a note.
        /// </summary>
        private string _currentOldNote = string.Empty;

        public SmartListColumn NoteCol { get; set; }

        internal IProfileLists PriceNoteList
        {
            get { return _priceNoteTable; }
        }

        
        public string SelectedNote { get; internal set; }

        /// <summary>
        /// True if OK button is clicked, otherwise false.
        /// </summary>
        public bool DialogAccepted { get; internal set; }

        #endregion

        #region Private Methods
        /// <summary>
        /// An empty originalText means add: the row is appended in the callback whatever wasAdded
        /// reports. Otherwise the table renames originalText to newText, passing newText twice. On
        /// success the row whose Note equals originalText gets the new text, e.g. renaming "A" to
        /// "B" changes only the row showing "A".
        /// </summary>
        private void SaveOrUpdateNoteText(string originalText, string newText)
        {
            PriceNoteListRow priceNoteListRow = null;
            if (String.IsNullOrEmpty(originalText))
            {
                _priceNoteTable.AddItemAsync(
                    newText,
                    string.Empty,
                    ProfileListType.PriceNotes,
                    wasAdded => ListData.Add(priceNoteListRow = new PriceNoteListRow(newText)));
            }
            else
            {
                _priceNoteTable.UpdateItemAsync(
                    originalText,
                    newText,
                    newText,
                    ProfileListType.PriceNotes,
                    wasAdded =>
                    {
                        if (!wasAdded)
                        {
                            return;
                        }
                        priceNoteListRow = ListData.Cast<PriceNoteListRow>().FirstOrDefault(row => originalText == row.Note);
                        if (priceNoteListRow != null)
                        {
                            priceNoteListRow.Note = newText;
                        }
                    });
            }
            // priceNoteListRow is assigned only inside the callbacks. It is non-null here only if
            // the table ran the callback before returning; otherwise the current item is left as
            // it was.
            if (priceNoteListRow != null)
            {
                CurrentItem = priceNoteListRow;
            }
        }

        private void CloseForm(bool accept)
        {
            DialogAccepted = accept;
            // Copying the event to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            var closeForm = EventCloseForm;
            if (closeForm != null)
            {
                closeForm();
            }
        }
        #endregion

        #region Overriden Methods
        protected override void GetData(Action<IEnumerable<SmartListRow>> onComplete)
        {
            // WaitingForData stays true from the request until the callback, and it is cleared
            // only after onComplete has run.
            WaitingForData = true;
            _priceNoteTable.GetItemsAsync(
                ProfileListType.PriceNotes,
                codes =>
                {
                    if (codes != null)
                    {
                        var rows = codes.Select(code => new PriceNoteListRow(code));
                        onComplete(rows);
                    }
                    else
                    {
                        // A null result still completes, with an empty collection, so the list is
                        // refreshed rather than left waiting.
                        onComplete(new ObservableCollection<SmartListRow>());
                    }
                    WaitingForData = false;
                });
        }

        protected override void OnAdd()
        {
            // Resetting to empty marks the dialog that follows as an add.
            _currentOldNote = string.Empty;
            var model = new PriceNoteFormModel(PriceNoteList, _currentOldNote);
            var addEditPresenter = new PriceNoteFormPresenter(model);
            // Add and edit share this handler, which tells them apart only through
            // _currentOldNote.
            addEditPresenter.WindowClosedEvent += PriceNoteFormClosedEvent;
            EventShowAddEdit(addEditPresenter);
        }

        private void PriceNoteFormClosedEvent(PriceNoteFormModel model)
        {
            if (!model.DialogAccepted)
            {
                return;
            }
            // This uses the remembered _currentOldNote rather than anything in the form model. A
            // cancelled dialog returns above without resetting it, and the next OnAdd or OnEdit
            // overwrites it.
            SaveOrUpdateNoteText(_currentOldNote, model.Note);
            _currentOldNote = string.Empty;
        }

        protected override void OnEdit()
        {
            if (CurrentItem == null)
            {
                return;
            }
            // Rows that are not PriceNoteListRow are ignored, so no dialog opens for them.
            var listRow = CurrentItem as PriceNoteListRow;
            if (listRow != null)
            {
                _currentOldNote = listRow.Note;
                var model = new PriceNoteFormModel(PriceNoteList, _currentOldNote);
                var addEditPresenter = new PriceNoteFormPresenter(model);
                addEditPresenter.WindowClosedEvent += PriceNoteFormClosedEvent;
                var showAddEdit = EventShowAddEdit;
                if (showAddEdit != null)
                {
                    showAddEdit(addEditPresenter);
                }
            }
        }

        protected override void OnDelete(List<SmartListRow> selectedRows)
        {
            // Rows leave ListData straight away. The table delete is then started with a null
            // callback, so its outcome is never reported back to the list.
            var deletingNotes = new List<string>();
            foreach (var row in selectedRows)
            {
                var listRow = row as PriceNoteListRow;
                if (listRow != null)
                {
                    var note = listRow.Note;
                    deletingNotes.Add(note);
                    ListData.Remove(listRow);
                }
            }
            _priceNoteTable.DeleteItemsAsync(deletingNotes, null);
        }

        protected override void OnCancel()
        {
            CloseForm(false);
        }

        protected override void OnOk()
        {
            // OK with no current row does nothing and the form stays open.
            if (CurrentItem == null)
            {
                return;
            }
            var listRow = CurrentItem as PriceNoteListRow;
            if (listRow != null)
            {
                SelectedNote = listRow.Note;
                CloseForm(true);
            }
        }
        #endregion
    }
}
