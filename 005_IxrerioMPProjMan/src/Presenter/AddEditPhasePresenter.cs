/*
 * Drives the add/edit phase dialog over an AddEditPhaseModel. The window title is chosen once, in
 * the constructor, from whether an existing name is being edited. OK checks that the name is not
 * empty and not already used, then sets the dialog result and the model's SaveChanges flag before
 * closing. Cancel closes without touching either.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class AddEditPhasePresenter : PresenterDialog<AddEditPhaseModel>
    {
        public AddEditPhasePresenter([NotNull] AddEditPhaseModel model)
            : base(model)
        {
            // An empty EditingExisting means add mode, as set by the single-argument model
            // constructor.
            if (EditingExisting.Length > 0)
            {
                WindowTitle = RS.PROJMAN_UI_ADD_EDIT_PHASE_TITLE(RS.IXRERIO_EDIT);
            }
            else
            {
                WindowTitle = RS.PROJMAN_UI_ADD_EDIT_PHASE_TITLE(RS.IXRERIO_ADD);
            }
        }

        public override void Initialized()
        {
        }

        public string EditingExisting
        {
            get { return _model.EditingExisting; }
        }

        public int MaxLenAddEditPhaseName
        {
            get { return 50; }
        }

        public string Name
        {
            get { return _model.Name; }
            set
            {
                _model.Name = value;
                OnChange("Name");
            }
        }

        private String _windowTitle;

        public String WindowTitle {
            [NotNull]
            get
            {
                return _windowTitle;
            }
            [NotNull]
            set
            {
                _windowTitle = value;
                OnChange("WindowTitle");
            }
        }

        public void OnCancelClicked()
        {
            CloseWindow();
        }

        public void OnOkClicked()
        {
            if (Name.Length == 0)
            {
                SendWarning(RS.FIELD_CANT_BE_EMPTY(RS.PHASE_NAME));
                return;
            }

            // The comparison ignores case, so renaming "Design" to "DESIGN" skips the duplicate
            // search. In add mode EditingExisting is empty, so any non-empty name is always
            // searched.
            if (Name.ToUpper() != _model.EditingExisting.ToUpper())
            {
                // Make sure it doesn't already exist.
                if (_model.Phases.GetFirst(out var phase))
                {
                    // GetFirst and GetNext walk the phase list with a do/while loop. An empty list
                    // skips the loop, so every name passes.
                    do
                    {
                        if (phase.ItemName.ToUpper() == Name.ToUpper())
                        {
                            SendWarning(RS.DATA_TRANS_ALREADY_EXIST(Name));
                            return;
                        }
                    }
                    while (_model.Phases.GetNext(ref phase));
                }
            }

            // Both flags are set before CloseWindow so the caller sees the outcome once the window
            // closes.
            DialogResult = true;
            _model.SaveChanges = true;

            CloseWindow();
        }
    }
}
