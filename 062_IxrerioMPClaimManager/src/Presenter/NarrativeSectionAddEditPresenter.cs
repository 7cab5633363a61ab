/*
 * Backs a dialog that adds a new narrative section or edits an existing one. It is in add mode
 * when the model has no NarrativeSecItem and in edit mode otherwise. OK validates the section
 * name, then validates the instructions (not required when SupraClaimMgr is available), and calls
 * the table's asynchronous add or update. The dialog closes with a true result only when that
 * call's callback reports success; otherwise a warning is shown and the dialog stays open. Cancel
 * closes it with a false result.
 */
using Core.Sys;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.Data.Res;
using Core.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class NarrativeSectionAddEditPresenter : PresenterDialog<NarrativeSectionAddEditModel>
    {
        public RelayCommandBase OkButtonClicked { get; private set; }
        public RelayCommandBase CancelBtnClicked { get; private set; }

        public NarrativeSectionAddEditPresenter(NarrativeSectionAddEditModel model) : base(model)
        {
            OkButtonClicked = new RelayCommand(OkBtnClickedMethod);
            CancelBtnClicked = new RelayCommand(CancelBtnClickedMethod);
        }

        public override void Initialized()
        {
        }

        private void OkBtnClickedMethod()
        {
            // The table is fetched before validation, but it is used only after both checks pass.
            var table = _model.XState.Xm8Tables.NarrativeSection;
            if (string.IsNullOrEmpty(_model.Section))
            {
                SendWarning(RS.XC_CM_NR_ENTER_SECTION);
                return;
            }

            // Instructions may be left empty only when SupraClaimMgr is available.
            if (string.IsNullOrEmpty(_model.Instructions)
                && !_model.XState.IsAvailable(AvailableEnum.SupraClaimMgr))
            {
                SendWarning(RS.XC_CM_NR_ENTER_INSTRUCT);
                return;
            }

            if (_model.NarrativeSecItem == null)
            {
                // AddIfNotExistAsync reports a name clash separately from a failed write; either
                // one keeps the dialog open with a warning.
                table.AddIfNotExistAsync(SectionText, InstructionsText, (nameExisted, updatedCorrected) =>
                                                                            {
                                                                                if (nameExisted)
                                                                                {
                                                                                    SendWarning(
                                                                                        RS.XC_CM_NR_SEC_EXISTS);
                                                                                    return;
                                                                                }
                                                                                else if (!updatedCorrected)
                                                                                {
                                                                                    SendWarning(
                                                                                        "DB Error, SeriousError");
                                                                                    return;
                                                                                }
                                                                                else
                                                                                {
                                                                                    // The result must be set before CloseWindow so that
                                                                                    // the caller sees true.
                                                                                    _model.DialogResult = true;
                                                                                    CloseWindow();
                                                                                }
                                                                            });
            }
            else
            {
                // An existing section is updated by its Order value, not by its name.
                table.UpdateSectionAsync(_model.NarrativeSecItem.Order, SectionText, InstructionsText,
                    (updated) =>
                        {
                            if (!updated)
                            {
                                SendWarning("DB Error, SeriousError");
                                return;
                            }

                            _model.DialogResult = true;
                            CloseWindow();
                        });
            }
        }

        private void CancelBtnClickedMethod()
        {
            _model.DialogResult = false;
            CloseWindow();
        }

        public string AddEditTitle
        {
            get
            {
                // A null NarrativeSecItem means add mode, so the title, like OkBtnClickedMethod,
                // uses this check to choose between add and edit.
                return _model.NarrativeSecItem == null ? RS.XC_CM_NR_ADD_NARR_SEC : RS.XC_CM_NR_EDIT_NARR_SEC;
            }
        }

        public string SectionText
        {
            get { return _model.Section; }
            set
            {
                _model.Section = value;
                OnChange("SectionText");
            }
        }

        public string InstructionsText
        {
            get { return _model.Instructions; }
            set
            {
                _model.Instructions = value;
                OnChange("InstructionsText");
            }
        }

        /// <summary>
        /// Input limits of 30 characters for the title and 660 for the instructions, exposed for
        /// binding.
        /// </summary>
        public int MaxLenNarrativeSectionTitle { get { return 30; } }

        public int MaxLenNarrativeSectionInstructions { get { return 660; } }

    }
}
