/*
 * Drives a save-as dialog over a SaveAsModel: the constructor adds OK and Cancel buttons and
 * computes the project code mask. OK starts an asynchronous project name check using the current
 * valuation flag, name and profile. The callback stores the returned project code and either
 * closes the dialog with a true result or shows a warning and allows saving again. Changing
 * IsValuation or SelectedValuation recomputes the mask.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Core.Data.Res;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Low.Model;

namespace Ixrerio.MP.Low.Presenter
{
    public class SaveAsPresenter : PresenterDialog<SaveAsModel>
    {
        public SaveAsPresenter(SaveAsModel model)
            : base(model)
        {
            // Buttons must exist before any EstimateName assignment, because that setter uses
            // _model.OkButton, which is assigned here.
            SetupButtons();
            SetupMask();
        }

        public override void Initialized()
        {
        }

        private void SetupButtons()
        {
            ButtonList.ListOrientation = System.Windows.Controls.Orientation.Horizontal;
            // The OK controller is stored on the model so that the EstimateName setter can enable
            // or disable it.
            ButtonList.CreateButton(_model.OkButton = new ButtonController(true, RS.OK, OnOk) { IsDefault = true });
            ButtonList.CreateButton(new ButtonController(true, RS.CANCEL, OnCancel) { IsCancel = true });
        }

        private void OnOk()
        {
            // A press while a check is pending does nothing; the flag is cleared only in the
            // callback's failure branch.
            if (!IsSaving)
            {
                IsSaving = true;
                // The values are read into locals before the asynchronous call, so the check uses
                // what was entered at the moment of the press.
                bool isValuation = IsValuation;
                string name = EstimateName;
                string profileCode = _model.Xm8State.ProfileCode;
                IXm8State xm8State = _model.Xm8State;
                ProjectNameValidation.ValidateProjectNameAsync(isValuation, name, profileCode, xm8State, delegate(ProjectNameStatusEnum status, string projCode, string reason)
                {
                    _model.ProjectCode = projCode;
                    // Only an Ok status closes the dialog. Any other status shows the reason
                    // and clears IsSaving so the user can edit the name and try again.
                    if (status == ProjectNameStatusEnum.Ok)
                    {
                        DialogResult = true;
                        CloseWindow();
                    }
                    else
                    {
                        SendWarning(reason);
                        IsSaving = false;
                    }
                });
            }
        }

        /// <summary>
        /// Closes without any name check and leaves IsSaving unchanged.
        /// </summary>
        private void OnCancel()
        {
            DialogResult = false;
            CloseWindow();
        }

        public ButtonListModel ButtonList
        {
            get { return _model.ButtonList; }
        }

        public string EstimateName
        {
            get
            {
                return _model.EstimateName;
            }

            set
            {
                _model.EstimateName = value;
                // Trim throws on null, so the view must pass a string. "  " disables OK, while " A
                // " enables it.
                _model.OkButton.IsEnabled = value.Trim().Length > 0;
            }
        }

        public string Mask
        {
            get { return _model.Mask; }
            set
            {
                _model.Mask = value;
                // The expression form names the property for the notification, so renaming Mask
                // keeps the two in step.
                OnChange(() => Mask);
            }
        }

        public bool IsSaving
        {
            get { return _model.IsSaving; }
            private set
            {
                _model.IsSaving = value;
                OnChange(() => IsSaving);
            }
        }

        private void SetupMask()
        {
            // The mask is derived only from IsValuation and whether TownCode is available.
            Mask = ProjectUtils.GetProjCodeMask(IsValuation, _model.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.TownCode));
        }

        public bool IsValuation
        {
            get { return _model.IsValuation; }
            set
            {
                _model.IsValuation = value;
                OnChange(() => IsValuation);
                // The mask is recomputed after the IsValuation notification, so the view then also
                // receives the Mask notification from the Mask setter.
                SetupMask();
            }
        }

        public bool AreRadioButtonsVisible
        {
            get { return _model.AreRadioButtonsVisible; }
        }

        public bool IsValuationVisible
        {
            get { return _model.IsValuationVisible; }
        }

        public ValuationType SelectedValuation
        {
            get
            {
                return _model.SelectedValuation;
            }

            set
            {
                _model.SelectedValuation = value;
                SetupMask();
                OnChange(() => SelectedValuation);
            }
        }

        public ObservableCollection<Tuple<string, ValuationType>> ValuationItems
        {
            get { return _model.ValuationItems; }
        }
    }
}
