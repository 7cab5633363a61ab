/*
 * Base view model for form controls: it wraps a control model, its parent group view model and the
 * estimate data, and exposes the model's label, type, visibility, editability and required state
 * to bindings. Answer updates come in through OnAnswerChanged. It tells the parent group when a
 * required control's alert clears, then lets the subclass raise its own answer notifications
 * through CallOnChangeForAnswer. Subclasses override CallOnChangeForAnswer, ValidateAnswer and
 * RefreshForReadOnlyStatusChange to refresh their own properties.
 */
using System;
using System.Linq;
using Core.Sys.Windows.MVVM;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using RelayCommandBase = Core.Sys.Windows.RelayCommandBase;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
    /// <summary>
    /// The main control view model all form controls inherit from
    /// </summary>
    public class JsonControlBaseViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Member Variables

        protected readonly JsonControlBaseModel _model;
        protected readonly JsonGroupViewModel _parentGroup;
        protected readonly EstData _estData;
        protected readonly Messenger _messenger;
        private bool _isAlternateVisibleRow;

        #endregion

        #region Constructors

        public JsonControlBaseViewModel([NotNull] JsonControlBaseModel model, JsonGroupViewModel parentGroup, EstData estData)
        {
            _model = model;
            _parentGroup = parentGroup;
            _estData = estData;
            // Resolved once from the estimate data at construction and kept for the control's
            // lifetime.
            _messenger = EstimateMessenger.GetMessenger(_estData);

            ValidateAnswerCommand = new RelayCommand(ValidateAnswer);
        }

        /// <summary>
        /// Leaves the model, group, estimate, messenger and ValidateAnswerCommand unset.
        /// </summary>
        public JsonControlBaseViewModel() { }

        #endregion

        #region Control Commands

        /// <summary>
        /// Validates the model first, then raises RequiredAlertApplies so the alert binding reads
        /// the state that validation just updated.
        /// </summary>
        protected virtual void ValidateAnswer()
        {
            _model.ValidateAnswer();
            OnChange("RequiredAlertApplies");
        }

        /// <summary>
        /// Only required controls send a RequiredAlertApplies change up to the parent group, so
        /// this path needs _parentGroup to be set.
        /// </summary>
        protected void OnAnswered()
        {
            if (IsRequired)
            {
                _parentGroup.OnChange("RequiredAlertApplies");
            }
        }
        public RelayCommandBase ValidateAnswerCommand { get; }

        #endregion


        /// <summary>
        /// Raises the change on every set, even when the value is the same as before.
        /// </summary>
        public bool IsAlternateVisibleRow
        {
            get { return _isAlternateVisibleRow; }
            set
            {
                _isAlternateVisibleRow = value;
                OnChange("IsAlternateVisibleRow");
            }
        }

        public bool IsLabelBlank
        {
            get { return _model.IsLabelBlank; }
        }

        public virtual bool ShowControl
        {
            get { return _model.ShowControl; }
        }

        public bool IsEditingAllowed
        {
            get { return _model.IsEditingAllowed; }
        }

        public bool RequiredAlertApplies
        {
            get
            {
                return _model.RequiredAlertApplies;
            }
        }

        internal bool HasLookupAnswer
        {
            get { return _model.HasLookupAnswer; }
        }

        internal virtual bool HasBinding
        {
            get { return _model.HasBinding; }
        }

        public string Label
        {
            get { return _model.Label; }
        }

        public string Description
        {
            get { return _model.Description; }
        }

        public bool HasDescription
        {
            get { return _model.HasDescription; }
        }

        public ComponentType Type
        {
            get { return _model.Type; }
        }
        
        public string Id
        {
            get { return _model.Id; }
        }


        public bool IsRequired
        {
            get { return _model.IsRequired; }
        }

        public bool IsCurrentlyRequired
        {
            get { return _model.IsCurrentlyRequired; }
        }

        /// <summary>
        /// Does nothing here. Subclasses override it to raise change notifications for their answer
        /// properties.
        /// </summary>
        internal virtual void CallOnChangeForAnswer()
        { }

        /// <summary>
        /// A change in read-only status affects both editability and the required alert, so both
        /// are raised again. Selection controls extend this to their options.
        /// </summary>
        internal virtual void RefreshForReadOnlyStatusChange()
        {
            OnChange("IsEditingAllowed");
            OnChange("RequiredAlertApplies");
        }

        /// <summary>
        /// Called on the control whose answer changed. When the model no longer flags a required
        /// alert, OnAnswered updates the parent group. Controls with a lookup answer skip
        /// CallOnChangeForAnswer here because the form refreshes every lookup control in a separate
        /// pass straight afterwards.
        /// </summary>
        internal void OnAnswerChanged()
        {
            if (!_model.RequiredAlertApplies)
            {
                OnAnswered();
            }

            if (!HasLookupAnswer)
            {
                CallOnChangeForAnswer();
            }
        }
    }
}
