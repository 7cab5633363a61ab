/*
 * Drives the dialog that adds or edits one note template row. The constructor builds the OK and
 * Cancel buttons and creates an RtfEditorPresenter over the same core state. It then copies the
 * row's code and RTF note into local fields, so edits stay off the row until OK. OK first raises
 * SetPlainText so the view can fill PlainText, then writes code, grid text and RTF back to the row
 * and closes with a true result. Cancel closes with false and leaves the row untouched. The OK
 * button is enabled only while Code is non-empty.
 */
using System;
using System.Windows.Controls;
using Core.Data.Res;
using Core.MP.Model.UI.Extended;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;

namespace Core.MP.Presenter.UI.Extended
{
    public class AddEditNoteTemplatePresenter : PresenterDialog<AddEditNoteTemplateModel>
    {
        #region Public Events
        public event Action SetPlainText;
        #endregion

        #region Constructor(s)
        public AddEditNoteTemplatePresenter(AddEditNoteTemplateModel model) : base(model)
        {
            SetupButtonList();

            RtfEditorPresenter = new RtfEditorPresenter(new RtfEditorModel(_model.State));

            SetLocalState(model.AddEditRow);
            // Repeats for the row's initial code the check the Code setter makes; a null or empty
            // code leaves OK disabled.
            _model.OkButton.IsEnabled = !string.IsNullOrEmpty(Code);
        }
        #endregion

        #region Public Properties
        //////////////////////////////////////////////////////

        public ButtonListModel ButtonList { get { return _model.ButtonList; } }

        public string NoteRtf
        {
            get { return _noteRTF; }
            set
            {
                _noteRTF = value;
                OnChange(nameof(NoteRtf));
            }
        }

        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                // Any null or empty code disables OK, so a template can't be saved without a code.
                _model.OkButton.IsEnabled = !string.IsNullOrEmpty(value);

                OnChange(() => Code);
            }
        }
        public string PlainText { get; set; }

        //////////////////////////////////////////////////////

        public RtfEditorPresenter RtfEditorPresenter { get; set; }
        #endregion

        #region Instance Methods
        //////////////////////////////////////////////////////

        private void SetLocalState(Data.SmartListRows.NoteTemplateSLRow noteTemplateSLRow)
        {
            Code = noteTemplateSLRow.Code;
            NoteRtf = noteTemplateSLRow.Note;
        }

        private void SaveStateToModel()
        {
            Data.SmartListRows.NoteTemplateSLRow noteRow = _model.AddEditRow;

            noteRow.Code = Code;
            // PlainText is whatever the SetPlainText handler left there, reduced to grid form by
            // FormatForGrid.
            noteRow.NoteAsText = NoteTemplateSmartListModel.FormatForGrid(PlainText);
            noteRow.Note = NoteRtf;
        }

        public override void Initialized()
        {
            OnChange(string.Empty);
        }

        private void OnCancel()
        {
            SetDialogResultAndClose(false);
        }

        private void OnOk()
        {
            // Must run before SaveStateToModel so PlainText is current; with no subscriber,
            // PlainText keeps its earlier value.
            SysAction.RunAction(SetPlainText);

            SaveStateToModel();
            SetDialogResultAndClose(true);
        }

        //////////////////////////////////////////////////////
        
        //////////////////////////////////////////////////////

        private void SetDialogResultAndClose(bool result)
        {
            // The model flag is set before the window closes, so window-closed listeners such as
            // the list presenter's AddEditComplete can read DialogAccepted.
            _model.DialogAccepted = result;
            DialogResult = result;
            CloseWindow();
        }

        private void SetupButtonList()
        {
            // Buttons are created only when the model supplies a button list; OK is added before
            // Cancel.
            if (ButtonList != null)
            {
                _model.CancelButton = new ButtonController(true, RS.CANCEL, OnCancel);
                _model.OkButton = new ButtonController(true, RS.OK, OnOk);
                _model.OkButton.IsEnabled = false; // disabled until code contains something

                ButtonList.CreateButton(_model.OkButton);
                ButtonList.CreateButton(_model.CancelButton);

                ButtonList.ListOrientation = Orientation.Horizontal;
            }
        }
        #endregion

        private string _noteRTF;
        private string _code;        
    }
}
