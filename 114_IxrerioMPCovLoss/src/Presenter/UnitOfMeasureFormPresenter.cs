/*
 * Presents the unit-of-measure add/edit dialog over UnitOfMeasureFormModel. Initialized hands the
 * view's focus and select-all delegates to the model, asks the view to load field values through
 * EventLoadFieldValues, then calls PresenterAttached. OkPressed asks the view to save field
 * values, has the model validate the measure through a callback, and closes with acceptance only
 * when the check passes. CancelPressed closes without validation. Most display properties write to
 * the model and raise OnChange themselves, and the model's PropertyChanged events are forwarded to
 * OnChange as well.
 */
using System;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class UnitOfMeasureFormPresenter : PresenterDialog<UnitOfMeasureFormModel>
    {
        #region Delegates

        public delegate void DelegateCloseForm(bool accept);

        public DelegateCloseForm EventCloseForm { get; set; }
        public delegate void DelegateSaveFieldValues();
        public delegate void DelegateLoadFieldValues();

        public DelegateSaveFieldValues EventSaveFieldValues { get; set; }
        public DelegateLoadFieldValues EventLoadFieldValues { get; set; }
        public delegate void ShowWarningDelegate(string warning);
        public ShowWarningDelegate ShowWarning { get; set; }
        #endregion

        /// <summary>
        /// Copied to the model in Initialized, so these must be set before it runs; CleanUpMemory
        /// clears the model's copies.
        /// </summary>
        public UnitOfMeasureFormModel.DescriptionFocus GiveDescriptionFocus;
        public UnitOfMeasureFormModel.DescriptionSelectAll SelectAllDescription;
        public UnitOfMeasureFormModel.CodeFocus GiveCodeFocus;
        public UnitOfMeasureFormModel.CodeSelectAll SelectAllCode;

        #region Constructors

        public UnitOfMeasureFormPresenter([NotNull] UnitOfMeasureFormModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
            _model.PropertyChanged += ModelPropertyChanged;
            _model.GiveDescriptionFocus = GiveDescriptionFocus;
            _model.SelectAllDescription = SelectAllDescription;
            _model.SelectAllCode = SelectAllCode;
            _model.GiveCodeFocus = GiveCodeFocus;

            // Copied to a local so the null check and the call see the same delegate.
            var eventOnLoad = EventLoadFieldValues;
            if (eventOnLoad != null)
                eventOnLoad();

            // Called only after the delegates are in place and the load handler has run.
            _model.PresenterAttached();
        }

        public override void CleanUpMemory()
        {
            if (_model != null)
            {
                _model.PropertyChanged -= ModelPropertyChanged;
                _model.GiveDescriptionFocus = null;
                _model.SelectAllDescription = null;
                _model.SelectAllCode = null;
                _model.GiveCodeFocus = null;
            }

            base.CleanUpMemory();
        }

        /// <summary>
        /// Field values are saved before validation, so the model checks what the save handler
        /// wrote.
        /// </summary>
        public void OkPressed()
        {
            var eventOnSave = EventSaveFieldValues;
            if (eventOnSave != null)
                eventOnSave();
            // The close happens inside the callback, so it waits for the model's answer; a failing
            // check leaves the form open.
            ValidateFields(wasValid =>
                               {
                                   if (wasValid)
                                       CloseForm(true);

                               });
        }

        public void CancelPressed()
        {
            CloseForm(false);
        }

        #endregion

        #region Support methods

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnChange(e.PropertyName);
        }

        private void ValidateFields(Action<bool> OnValidationComplete)
        {
            _model.IsMeasureValid((wasValid, reason) =>
            {
                // The caller is told of the failure first, then the model's reason is shown
                // through ShowWarning when it is set.
                if (!wasValid)
                {
                    OnValidationComplete(false);
                    var showWarning = ShowWarning;
                    if (showWarning != null)
                        showWarning(reason);
                }
                else
                {
                    OnValidationComplete(true);
                }
            });
        }

        /// <summary>
        /// DialogAccepted is set before EventCloseForm runs so its handler can read the result from
        /// the model.
        /// </summary>
        private void CloseForm(bool accept)
        {
            _model.DialogAccepted = accept;
            var eventCloseForm = EventCloseForm;
            if (eventCloseForm != null)
                eventCloseForm(accept);
        }

        #endregion

        #region Properties

        /// <summary>
        /// DispCode and DispDescription raise no change of their own; any notification for them
        /// comes from the model's PropertyChanged, forwarded by ModelPropertyChanged.
        /// </summary>
        public string DispCode
        {
            get { return _model.DispCode; }
            set { _model.DispCode = value; }
        }

        public string DispDescription
        {
            get { return _model.DispDescription; }
            set { _model.DispDescription = value; }
        }

        public bool OkButtonVisible
        {
            get { return _model.OkBtnVisible; }
            set
            {
                _model.OkBtnVisible = value;
                OnChange(() => OkButtonVisible);
            }
        }

        public bool CodeReadOnly
        {
            get { return _model.CodeReadOnly; }
            set
            {
                _model.CodeReadOnly = value;
                OnChange(() => CodeReadOnly);
            }
        }

        /// <summary>
        /// Derived as the inverse of CodeReadOnly and has no setter.
        /// </summary>
        public bool CodeEnabled
        {
            get { return !_model.CodeReadOnly; }
        }

        public bool DescriptionReadOnly
        {
            get { return _model.DescReadOnly; }
            set
            {
                _model.DescReadOnly = value;
                OnChange(() => DescriptionReadOnly);
            }
        }

        public string Title
        {
            get { return _model.Title; }
            set
            {
                _model.Title = value;
                OnChange(() => Title);
            }
        }

        public string CodeLabel
        {
            get { return _model.CodeLabel; }
            set
            {
                _model.CodeLabel = value;
                OnChange(() => CodeLabel);
            }
        }

        public string DescriptionLabel
        {
            get { return _model.DescriptionLabel; }
            set
            {
                _model.DescriptionLabel = value;
                OnChange(() => DescriptionLabel);
            }
        }

        public string OKButtonText
        {
            get { return _model.OKButtonText; }
            set
            {
                _model.OKButtonText = value;
                OnChange(() => OKButtonText);
            }
        }

        public string CancelButtonText
        {
            get { return _model.CancelButtonText; }
            set
            {
                _model.CancelButtonText = value;
                OnChange(() => CancelButtonText);
            }
        }

        #endregion
    }
}
