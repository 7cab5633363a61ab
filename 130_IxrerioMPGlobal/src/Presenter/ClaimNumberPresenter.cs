/*
 * Drives a dialog where the user enters a claim number and picks a project type, keeping the Add,
 * OK and Cancel buttons in step with the input. Each property setter writes through to the model,
 * then re-evaluates the buttons and raises a change notification; changing the type also swaps the
 * input mask. Add and OK pass the number and type to the handlers on AddClaimEvent. Add records
 * accepted pairs in the model's project list so later entries can be checked as duplicates, while
 * OK calls the handlers and closes whatever they answer.
 */
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;
using System;

namespace Ixrerio.MP.Global.Presenter
{
    public class ClaimNumberPresenter : PresenterDialog<ClaimNumberModel>
    {
        /// <summary>
        /// Delegate behind AddClaimEvent; it is null while no handler is attached.
        /// </summary>
        private Func<String, String, bool> mfAddClaim = null;

        public event Func<String, String, bool> AddClaimEvent
        {
            add {
                Func<String, String, bool> oldHandler;
                Func<String, String, bool> assumed;
                oldHandler = this.mfAddClaim;
                // CompareExchange stores the combined delegate only if the field still holds the
                // value that was read; if another thread changed it meanwhile, the loop retries
                // with the newer value so no subscription is lost.
                do {
                    assumed = oldHandler;
                    oldHandler = System.Threading.Interlocked.CompareExchange<Func<String, String, bool>>(ref this.mfAddClaim, assumed + value, assumed);
                } while (oldHandler != assumed);
            }
            remove {
                Func<String, String, bool> oldHandler;
                Func<String, String, bool> assumed;
                oldHandler = this.mfAddClaim;
                // Same retry loop as add, removing the handler instead.
                do {
                    assumed = oldHandler;
                    oldHandler = System.Threading.Interlocked.CompareExchange<Func<String, String, bool>>(ref this.mfAddClaim, assumed - value, assumed);
                } while (oldHandler != assumed);
            }
        }

        public ClaimNumberPresenter(
            [NotNull] ClaimNumberModel model)
            : base(model)
        {
            // Builds the buttons and works out their enabled state from the model, so the model
            // must already hold its claim number, type and flags at construction.
            SetupButtons();
        }

        public override void Initialized()
        {
        }

        [NotNull]
        public Core.MP.ViewModel.ButtonListModel ButtonList
        {
            get { return _model.ButtonList; }
        }

        [NotNull]
        public string ClaimNumber
        {
            get { return _model.ClaimNumber; }
            set
            {
                _model.ClaimNumber = value;
                UpdateButtons();
                OnChange("ClaimNumber");
            }
        }

        [NotNull]
        public string Mask
        {
            get { return _model.Mask; }
            set
            {
                _model.Mask = value;
                OnChange("Mask");
            }
        }

        [NotNull]
        public string SelectedProjectType
        {
            get { return _model.SelectedProjectType; }
            set
            {
                _model.SelectedProjectType = value;
                ProjectTypeChanged();
                OnChange("SelectedProjectType");
            }
        }

        public bool IsClaimNumberVisible
        {
            get { return _model.IsClaimNumberVisible; }
            set
            {
                _model.IsClaimNumberVisible = value;
                OnChange("IsClaimNumberVisible");
            }
        }

        public bool TypeIsVisible
        {
            get { return true; }
        }

        [NotNull]
        public System.Collections.ObjectModel.ObservableCollection<String> TypeList
        {
            get { return _model.TypeList; }
        }

        private bool AddClaim () 
        {
            // The local copy makes the null check and the call see the same handlers; with several
            // handlers the result is the last one's return value.
            var addClaim = mfAddClaim;
            return addClaim != null && addClaim(this.ClaimNumber, this.SelectedProjectType);
        }

        private void OnAdd()
        {
            if (AddClaim()) {
                // Remembered so UpdateButtons can spot the same number as a duplicate.
                _model.Projects.Add(ClaimNumber, SelectedProjectType);
                UpdateButtons();
            }
        }

        private void OnOk()
        {
            // The handlers' result is ignored; the dialog closes either way.
            AddClaim();
            CloseWindow();
        }

        private void ProjectTypeChanged()
        {
            // Estimate and FEMA flood types pass false as the mask builder's first argument; every
            // other type passes true.
            Mask = (SelectedProjectType == RS.GLOBAL_ESTIMATE || SelectedProjectType == RS.GLOBAL_FEMA_FLOOD)
                ? ProjectUtils.GetProjCodeMask(false, true)
                : ProjectUtils.GetProjCodeMask(true, true);

            UpdateButtons();
        }

        private void SetupButtons()
        {
            _model.AddButton = new ButtonController(true, Core.Data.Res.RS.ADD, OnAdd);
            _model.OkButton = new ButtonController(true, Core.Data.Res.RS.OK, OnOk);
            _model.CancelButton = new ButtonController(true, Core.Data.Res.RS.CANCEL, CloseWindow);

            if (_model.ContinuousAdd) {
                _model.AddButton.IsVisible = true;
                _model.AddButton.IsDefault = true;
            } else {
                _model.AddButton.IsVisible = false;
                _model.OkButton.IsDefault = true;
            }

            ButtonList.ButtonList.Add(_model.AddButton);
            ButtonList.ButtonList.Add(_model.OkButton);
            ButtonList.ButtonList.Add(_model.CancelButton);
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            // With multiple selection the buttons keep their current state.
            if (!_model.IsMultiple) {
                string claimNumberBase = ClaimNumber;
                if (SelectedProjectType != RS.GLOBAL_ESTIMATE && SelectedProjectType != RS.GLOBAL_FEMA_FLOOD)
                {
                    // For other types the last character is dropped before checking, so
                    // "123-45-6789X" is checked as "123-45-6789"; an empty number stays empty.
                    claimNumberBase = (ClaimNumber.Length > 0) ? ClaimNumber.Substring(0, ClaimNumber.Length - 1) : String.Empty;
                }

                bool enabled = false;
                // This company type needs exactly nine characters once dashes and spaces are
                // removed, and no space left after trimming the end: "123-45-6789" gives
                // "123456789", nine characters, so it passes.
                if (_model.Xm8State.CompanyType == CompanyTypeEnum.Xc8) {
                    bool isMask_XC = claimNumberBase.Replace("-", "").Replace(" ", "").Length == 9 &&
                        !claimNumberBase.TrimEnd().Contains(" ");
                    enabled = isMask_XC;
                } else {
                    // Other company types only need no space left after trimming the end, so an
                    // empty base passes.
                    enabled = !(claimNumberBase.TrimEnd().Contains(" "));
                }

                // In continuous-add mode any repeat of a recorded number disables the buttons;
                // otherwise only a repeat with the same project type does.
                bool duplicated = String.IsNullOrEmpty(ClaimNumber) == false && _model.Projects.ContainsKey(ClaimNumber);
                if (duplicated) {
                    if (_model.ContinuousAdd) {
                        enabled = false;
                    } else {
                        if (_model.Projects[ClaimNumber] == SelectedProjectType) {
                            enabled = false;
                        }
                    }
                }

                _model.OkButton.IsEnabled = enabled;
                _model.AddButton.IsEnabled = enabled;
            }
        }
    }
}
