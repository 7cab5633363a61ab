/*
 * Configures the shared RTF editor dialog for creating or editing a model statement. It sets the
 * labels, a 32-character name limit, a 32767-character text limit, and a combo box that is enabled
 * only when creating. Saving is validated by CheckOKToSave and carried out by OnSave, which is
 * attached to the Save event.
 */
using System;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ManageModelStatementPresenter : RtfEditorDialogPresenter
    {
        private ManageModelStatementModel _manageStatementModel;
        public ManageModelStatementPresenter(ManageModelStatementModel model)
            : base(model)
        {
            _manageStatementModel = model;
            NameLabel = RS.PROJ_UI_MOS_NAME;
            Title = RS.STATEMENT;
            EnableComboBox = !_manageStatementModel.IsEdit;
            MaxLength = Int16.MaxValue;
            MaxNameLength = 32;

            Save += OnSave;
        }

        public override void Initialized()
        {
        }

        public override bool IsEdit
        {
            get { return _manageStatementModel.IsEdit; }
        }

        protected override bool CheckOKToSave(out string warning)
        {
            var model = _model as ManageModelStatementModel;
            if (model != null)
            {
                // A duplicate name is checked before an empty one, and both checks run before the
                // base class's own rules.
                if (model.NameIsAlreadyUsed())
                {
                    warning = RS.DUPLICATE_STATEMENT_INFO(_model.NameText);
                    return false;
                }
                // Trim makes a name made only of spaces count as empty.
                if (string.IsNullOrEmpty(NameText.Trim()))
                {
                    warning = RS.FIELD_CANT_BE_EMPTY(RS.PROJ_UI_MOS_NAME);
                    return false;
                }
            }
            return base.CheckOKToSave(out warning);
        }

        /// <summary>
        /// Saving is asynchronous, and the combo box is disabled right after the request is made. A
        /// non-null result copies the saved detail and name into the editor and the model's
        /// originals and switches the dialog to edit mode. A null result reports false to
        /// onComplete without changing any field.
        /// </summary>
        private void OnSave(Action<bool> onComplete)
        {
            Action<ModelStatement> onSaveComplete = (statement) =>
            {
                bool returnValue = statement != null;
                if (returnValue)
                {
                    RtfText = _model.OriginalText = statement.Detail;
                    NameText = _model.OriginalName = statement.Name;
                    _manageStatementModel.IsEdit = true;
                }
                onComplete.RunAction(returnValue);
            };

            _manageStatementModel.SaveModelStatement(onSaveComplete);
            EnableComboBox = false;
        }
    }
}
