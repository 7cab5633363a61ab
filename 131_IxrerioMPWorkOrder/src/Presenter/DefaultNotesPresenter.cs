/*
 * Drives a dialog that lists default notes in a smart list and previews the selected note's RTF
 * text. The constructor wraps the model in a list presenter and subscribes to its OK, Cancel, Add,
 * Edit and selection events; OK and Cancel unsubscribe before closing. Add and Edit build an
 * add/edit note presenter and pass it to ShowAddEditNote subscribers. When that dialog returns OK,
 * the note is serialized and added or updated in the profile data store, then the lists are
 * refreshed and the saved code is selected. Selecting a row fetches that note's stored document to
 * fill RtfContent.
 */
using System;
using System.Collections.Generic;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.MP.Presenter;

namespace Ixrerio.MP.WorkOrder.Presenter
{
    public class DefaultNotesPresenter : PresenterDialog<DefaultNotesModel>
    {
        #region Event Actions
        private Action<AddEditDefaultNotePresenter> _showAddOrEditNote;
        /// <summary>
        /// Explicit accessors combine and remove handlers on the private field. The field is
        /// invoked directly, so a handler must be subscribed before Add or Edit is clicked.
        /// </summary>
        public event Action<AddEditDefaultNotePresenter> ShowAddEditNote { add { _showAddOrEditNote = Delegate.Combine(_showAddOrEditNote, value) as Action<AddEditDefaultNotePresenter>; } remove { _showAddOrEditNote = Delegate.Remove(_showAddOrEditNote, value) as Action<AddEditDefaultNotePresenter>; } }
        #endregion

        public DefaultNotesPresenter(DefaultNotesModel model) : base(model)
        {
            SlPresenter = new SmartListPresenter(_model, false);
            HookupSmartlistEvents();
        }
        public override void Initialized() { }

        private void HookupSmartlistEvents()
        {
            SlPresenter.OkButtonClick += new EventHandler(OkButtonClicked);
            SlPresenter.CancelButtonClick += new EventHandler(CancelButtonClicked);
            SlPresenter.AddButtonClick += new EventHandler(AddButtonClicked);
            SlPresenter.EditButtonClick += new SmartListModel.SelectedRowEventHandler(EditButtonClicked);
            SlPresenter.SelectionChanged += new EventHandler(SelectionChangedEvent);
        }
        /// <summary>
        /// Detaches exactly the handlers attached in HookupSmartlistEvents; the null check allows a
        /// call before SlPresenter is set.
        /// </summary>
        public void CleanUpPresenter()
        {
            if (SlPresenter != null)
            {
                SlPresenter.OkButtonClick -= OkButtonClicked;
                SlPresenter.CancelButtonClick -= CancelButtonClicked;
                SlPresenter.AddButtonClick -= AddButtonClicked;
                SlPresenter.EditButtonClick -= EditButtonClicked;
                SlPresenter.SelectionChanged -= SelectionChangedEvent;
            }
        }

        public SmartListPresenter SlPresenter { get; set; }
        public string RtfContent { get { return _model.RtfContent; } set { _model.RtfContent = value; OnChange("RtfContent"); } }
        public string Title { get { return _model.Title; } }

        #region Event Handlers that we can subscribe to in the View
        private void OkButtonClicked(object sender, EventArgs e)
        {
            // Only OK sets DialogResult to true; Cancel leaves the model's value unchanged.
            _model.DialogResult = true;
            CleanUpPresenter();
            CloseWindow();
        }
        private void CancelButtonClicked(object sender, EventArgs e)
        {
            CleanUpPresenter();
            CloseWindow();
        }
        private void AddButtonClicked(object sender, EventArgs e)
        {
            var model = new AddEditDefaultNoteModel(_model.State, _model.NoteSelectionItems);
            var presenter = new AddEditDefaultNotePresenter(model);
            // Acts only when a model comes back with DialogResult true; a null model or a false or
            // unset result changes nothing.
            presenter.WindowClosedEvent += returnedModel =>
            {
                if (returnedModel != null)
                {
                    if (returnedModel.DialogResult == true)
                    {
                        AddOrUpdateNote(false, returnedModel.CodeText, returnedModel.DescriptionText, returnedModel.NoteDoc);
                    }
                }
            };
            _showAddOrEditNote(presenter);
        }
        /// <summary>
        /// If serialization fails, this warns with the code, or "&lt;null&gt;" when it is missing,
        /// and stops before any store call. After a successful store, the note selection items are
        /// refreshed, then the list data. The selection is then replaced with one key holding
        /// codeText, so the added or edited note becomes selected.
        /// </summary>
        private void AddOrUpdateNote(bool isUpdating, string codeText, string descriptionText, DefaultNoteDoc noteDoc)
        {
            byte[] docBytes;
            if (!XactDoc.Save(noteDoc, out docBytes))
            {
                SendWarning(RS.WO_UI_DEF_NOTS_FORM_ERR_ADD_NOTE(codeText ?? "<null>"));
                return;
            }

            var profileData = _model.State.Xm8Tables.ProfileData;
            profileData.AddOrUpdateAsync(isUpdating, _model.NoteTableType, codeText, descriptionText, docBytes, validExecution =>
            {
                if (validExecution)
                {
                    _model.RefreshNotesSelectionItems(() =>
                    {
                        _model.RefreshData();
                        // A fresh List is assigned so the cast on the next line succeeds.
                        _model.SelectedKeys = new List<object[]>();
                        ((List<object[]>)_model.SelectedKeys).Add(new object[] { codeText });
                    });
                }
                else
                {
                    SendWarning(RS.WO_UI_DEF_NOTS_FORM_ERR_ADD_NOTE(codeText ?? "<null>"));
                }
            });
        }
        private void EditButtonClicked(object sender, EventArgs e)
        {
            // Uses the first selected row, so at least one row must be selected. The current
            // RtfContent is passed so the editor opens with the text already shown.
            var selRow = (DefaultNotesRow)_model.GetSelectedRows()[0];
            var model = new AddEditDefaultNoteModel(_model.State, _model.NoteSelectionItems, selRow, this.RtfContent);
            var addEditPresenter = new AddEditDefaultNotePresenter(model);
            addEditPresenter.WindowClosedEvent += returnedModel =>
            {
                if (returnedModel != null)
                {
                    if (returnedModel.DialogResult == true)
                    {
                        AddOrUpdateNote(true, returnedModel.CodeText, returnedModel.DescriptionText, returnedModel.NoteDoc);
                    }
                }
            };
            _showAddOrEditNote(addEditPresenter);
        }
        private void SelectionChangedEvent(object sender, EventArgs e)
        {
            // Note: We need to re-retrieve the doc
            // because the addedit note window already saved the doc when it was OK'ed.
            if (_model.GetSelectedRows().Count > 0)
            {
                // Only the first selected row's code is used; a failed fetch or load clears the
                // preview to an empty string.
                string code = ((DefaultNotesRow)_model.GetSelectedRows()[0]).Code;
                GetNote(code, returnedDefaultDoc =>
                    {
                        if (returnedDefaultDoc != null)
                            this.RtfContent = returnedDefaultDoc.Note;
                        else
                            this.RtfContent = string.Empty;
                    }
                );
            }
        }
        #endregion

        /// <summary>
        /// Each call builds a new editor model and presenter over the shared state.
        /// </summary>
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            var model = new RtfEditorModel(_model.State);
            return new RtfEditorPresenter(model);
        }


        /// <summary>
        /// The callback receives null when the fetch fails or the bytes do not load; the returned
        /// description is ignored.
        /// </summary>
        private void GetNote(string noteCode, [NotNull] Action<DefaultNoteDoc> onGetDocComplete)
        {
            var profileData = _model.State.Xm8Tables.ProfileData;
            profileData.GetByCodeAsync(_model.NoteTableType, noteCode, (gotDoc, noteDesc, bytes) =>
            {
                var doc = new DefaultNoteDoc();
                if (!gotDoc || !doc.Load(bytes, true))
                    doc = null;

                onGetDocComplete(doc);
            });
        }

    }
}
