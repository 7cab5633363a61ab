/*
 * Runs the note template list dialog. A SmartListPresenter over the model raises Add, Edit,
 * Delete, OK and Cancel clicks, which ConfigureSmartList hooks up and Close unhooks. Add and Edit
 * build an AddEditNoteTemplatePresenter, subscribe AddEditComplete to its window-closed event, and
 * hand it to the view through ShowAddEditNoteTemplate. When an accepted edit returns,
 * AddEditComplete checks the new code against the listed rows and either asks about the duplicate
 * or adds the row and saves it through the model. Delete removes rows from the list only after the
 * model's DeleteAsync calls back, with IsBusy set in the meantime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data.SmartListRows;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.MP.Model.UI.Extended;
using Core.MP.Model;
using Core.Data.Res;

namespace Core.MP.Presenter.UI.Extended
{
    public class NoteTemplateSmartListPresenter : Sys.PresenterDialog<NoteTemplateSmartListModel>
    {
        #region Public Events
        public event Action<AddEditNoteTemplatePresenter> ShowAddEditNoteTemplate;
        #endregion

        #region Constructor(s)
        public NoteTemplateSmartListPresenter([NotNull]NoteTemplateSmartListModel model, bool isReadOnly) : base(model)
        {
            SLPresenter = new SmartListPresenter(model,false);

            IsReadOnly = isReadOnly;

            ConfigureSmartList();
        }
        #endregion

        #region Public Properties
        //////////////////////////////////////////////////////
        
        public bool IsBusy
        {
            // Notifies only on a real change, so repeated assignments of the same value are
            // silent.
            get { return _isBusy; }
            set
            {
                if (value != _isBusy)
                {
                    _isBusy = value;
                    OnChange(() => IsBusy);
                }
            }
        }

        public SmartListPresenter SLPresenter { get; private set; }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                if (value != _isReadOnly)
                {
                    _isReadOnly = value;
                    OnChange(nameof(IsReadOnly));
                }
            }
        }
        //////////////////////////////////////////////////////
        #endregion

        #region Event Handlers
        //////////////////////////////////////////////////////

        private void Close(bool accepted)
        {
            _model.DialogAccepted = accepted;

            // Every handler added in ConfigureSmartList is removed before the window closes, so a
            // closed dialog no longer reacts to list clicks.
            SLPresenter.AddButtonClick -= AddClicked;
            SLPresenter.EditButtonClick -= EditClicked;
            SLPresenter.DeleteButtonClick -= DeleteClicked;
            SLPresenter.OkButtonClick -= OkClicked;
            SLPresenter.CancelButtonClick -= CancelClicked;

            // unsub for good measure
            ShowAddEditNoteTemplate = null;

            CloseWindow();
        }

        private void OkClicked([CanBeNull]object s, [CanBeNull]object e)
        {
            // Null when no row is current or the row isn't a NoteTemplateSLRow; the dialog still
            // closes as accepted.
            _model.SelectedNoteTemplate = SLPresenter.CurrentItem as NoteTemplateSLRow;
            Close(true);
        }

        private void CancelClicked([CanBeNull]object s, [CanBeNull]object e)
        {
            Close(false);
        }

        private void AddClicked([CanBeNull]object s, [CanBeNull]EventArgs e)
        {
            // A new add starts from an empty row, and AddEditComplete appends it to the list only
            // if it is accepted.
            var addEditModel = new AddEditNoteTemplateModel(NoteTemplateSLRow.CreateEmptyInstance(), _model.CoreState);
            var pres = new AddEditNoteTemplatePresenter(addEditModel);

            pres.WindowClosedEvent += AddEditComplete;

            SysAction.RunAction(ShowAddEditNoteTemplate, pres);
        }

        private void EditClicked([CanBeNull]object s, [NotNull]SelectedRowEventArg e)
        {
            // Only the first selected row is edited; with no suitable row, nothing opens.
            NoteTemplateSLRow noteRow = e.Rows.FirstOrDefault() as NoteTemplateSLRow;
            if (noteRow != null)
            {
                // Records the code before editing so AddEditComplete can tell a rename from an
                // unchanged code.
                noteRow.OrigCode = noteRow.Code;
                var addEditModel = new AddEditNoteTemplateModel(noteRow, _model.CoreState);
                var pres = new AddEditNoteTemplatePresenter(addEditModel);

                pres.WindowClosedEvent += AddEditComplete;

                SysAction.RunAction(ShowAddEditNoteTemplate, pres);
            }
        }

        /// <remarks>
        /// handle second save, update ui
        /// </remarks>
        private void AddEditComplete([NotNull]AddEditNoteTemplateModel addEditModel)
        {
            if (addEditModel.DialogAccepted)
            {
                // Restore AddEdit Model
                NoteTemplateSLRow noteRow = addEditModel.AddEditRow;
                string newCode = noteRow.Code;
                // Example: a row edited from "A" to "B" has OrigCode "A", so the list is scanned
                // for "B"; keeping "A" skips the scan.
                bool keepExistingRow = noteRow.OrigCode != null && noteRow.Code == noteRow.OrigCode;

                // The code is reverted during the scan so the row can't match itself. A new row,
                // whose OrigCode is null, scans with an empty code.
                noteRow.Code = noteRow.OrigCode ?? string.Empty;

                bool isDuplicateCode = false;
                if (!keepExistingRow)
                {
                    foreach (SmartListRow row in _model.ListData)
                    {
                        // Exact, case-sensitive match on each listed row's Code column, and the
                        // first hit stops the scan.
                        if (newCode == (string)row.GetColVal("Code"))
                        {
                            isDuplicateCode = true;
                            break;
                        }
                    }
                }

                if (isDuplicateCode)
                {
                    // The row still holds its original code here, so a reopened editor shows that
                    // code rather than the duplicate.
                    HandleDuplicateCode(noteRow, newCode);
                }
                else
                {
                    noteRow.Code = newCode;

                    // An edited row is already listed and is not added twice; a new row from Add
                    // is appended.
                    if (!_model.ListData.Contains(noteRow))
                    {
                        _model.AddRow(noteRow);
                    }

                    // The row stays in the list whether or not the save succeeds; a failure only
                    // raises a warning.
                    _model.AddOrUpdateAsync(noteRow, new Action<bool>(success =>
                    {
                        if (!success)
                        {
                            SendWarning(RS.SAVE_NOTE_TEMPLATES_FAILED);
                        }
                    }));
                }
            }
        }

        private void HandleDuplicateCode([NotNull]NoteTemplateSLRow rowWithDuplicateCode, [NotNull]string code)
        {
            // Yes reopens the add/edit dialog on the same row with the same completion handler, so
            // the duplicate check runs again on the next accept; No ends the flow.
            AskYesNoQuestion(RS.CORE_UI_EXTENDED_DUPLICATE_NOTE_TEMPLATE(code), new Action<bool>(yesChosen =>
            {
                if (yesChosen)
                {
                    var addEditModel = new AddEditNoteTemplateModel(rowWithDuplicateCode, _model.CoreState);

                    var pres = new AddEditNoteTemplatePresenter(addEditModel);

                    pres.WindowClosedEvent += AddEditComplete;

                    SysAction.RunAction(ShowAddEditNoteTemplate, pres);
                }
            }));
        }

        //////////////////////////////////////////////////////
        
        //////////////////////////////////////////////////////

        private void DeleteClicked([CanBeNull]object s, [NotNull]SelectedRowEventArg e)
        {
            IEnumerable<SmartListRow> rows = e.Rows;

            var itemsToDelete = new List<NoteTemplateSLRow>();

            // OfType skips selected rows of any other row type.
            foreach (NoteTemplateSLRow row in rows.OfType<NoteTemplateSLRow>())
            {
                itemsToDelete.Add(row);
            }

            IsBusy = true;
            // The callback carries no success flag, so the rows leave the list whenever it runs.
            _model.DeleteAsync(itemsToDelete, new Action(() =>
            {
                foreach (NoteTemplateSLRow row in itemsToDelete)
                {
                    _model.ListData.Remove(row);
                }
                IsBusy = false;
            }));
        }

        //////////////////////////////////////////////////////
        #endregion

        #region Instance Methods
        ///////////////////////////////////////////////////////////

        private void ConfigureSmartList()
        {
            SLPresenter.AddButtonClick += AddClicked;
            SLPresenter.EditButtonClick += EditClicked;
            SLPresenter.DeleteButtonClick += DeleteClicked;
            SLPresenter.OkButtonClick += OkClicked;
            SLPresenter.CancelButtonClick += CancelClicked;
        }

        public override void Initialized()
        {
            base.TestEventList(ShowAddEditNoteTemplate);
        }

        ///////////////////////////////////////////////////////////
        #endregion

        private bool _isBusy;
        private bool _isReadOnly;
    }
}
