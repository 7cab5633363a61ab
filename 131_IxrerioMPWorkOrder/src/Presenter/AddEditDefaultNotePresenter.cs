/*
 * Drives the dialog for adding or editing a default note. The code, description and RTF text
 * properties write straight through to the model and raise change notifications. OK first checks
 * that the code is not blank, and on an initial add also rejects a code already used by another
 * note. It then stores the RTF as a new DefaultNoteDoc and closes the window with a true result;
 * Cancel closes it with false.
 */
using Ixrerio.MP.WorkOrder.Model;
using Core.Sys;
using System;
using Ixrerio.Data.Res;
using Ixrerio.Data.WorkOrderDoc;
using Core.MP.Presenter.UI.Extended;
using Core.MP.Model.UI.Extended;

namespace Ixrerio.MP.WorkOrder.Presenter
{
    public class AddEditDefaultNotePresenter : PresenterDialog<AddEditDefaultNoteModel>
    {
        public RelayCommandBase OkCommand { get; private set; }

        public RelayCommandBase CancelCommand { get; private set; }

        public AddEditDefaultNotePresenter(AddEditDefaultNoteModel model)
            : base(model)
        {
            OkCommand = new RelayCommand(OnOkClick);
            CancelCommand = new RelayCommand(OnCancelClick);
        }

        public override void Initialized()
        {
        }

        #region Properties

        public string CodeText
        {
            get { return _model.CodeText; }
            set
            {
                _model.CodeText = value;
                OnChange("CodeText");
            }
        }

        public string DescriptionText
        {
            get { return _model.DescriptionText; }
            set
            {
                _model.DescriptionText = value;
                OnChange("DescriptionText");
            }
        }

        public string RtfText
        {
            get { return _model.RtfText; }
            set
            {
                _model.RtfText = value;
                OnChange("RtfText");
            }
        }

        public bool InitialAdd
        {
            get { return _model.InitialAdd; }
        }

        /// <summary>
        /// Builds a new RTF editor model and presenter on each call; they share only the model's
        /// State.
        /// </summary>
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            RtfEditorModel rtfEditorModel = new RtfEditorModel(_model.State);

            return new RtfEditorPresenter(rtfEditorModel);
        }

        #endregion

        private void OnOkClick()
        {
            // A null, empty or whitespace-only code shows a warning and leaves the dialog open.
            if ((CodeText == null) || (CodeText.Trim().Length == 0))
            {
                SendWarning(RS.WO_UI_CODE_CANNOT_BE_BLANK);
                return;
            }

            // The duplicate check applies only when adding, so an edited note's code is not
            // checked. Codes are compared ignoring case under the current culture, so "ab" clashes
            // with "AB".
            if (InitialAdd)
            {
                bool nameExists = false;

                if (_model.NoteSelectionItems != null)
                {
                    foreach (Interface.ITables.ProfileDataSelectionItem item in _model.NoteSelectionItems)
                    {
                        if (String.Compare(item.Code, CodeText, StringComparison.CurrentCultureIgnoreCase) == 0)
                        {
                            nameExists = true;
                            break;
                        }
                    }
                }

                if (nameExists)
                {
                    SendWarning(RS.WO_UI_NAME_IS_USED(CodeText));
                    return;
                }
            }

            // Only the RTF text goes into the new doc, and a null RtfText is stored as an empty
            // string.
            _model.NoteDoc = new DefaultNoteDoc()
            {
                Note = RtfText ?? String.Empty
            };
            _model.DialogResult = true;
            CloseWindow();
        }

        private void OnCancelClick()
        {
            _model.DialogResult = false;
            CloseWindow();
        }
    }
}
