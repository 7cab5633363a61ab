/*
 * Backs a mortgagee section with its list, a "None" option, an add-link state and one
 * required-input error line. Initialized gives the model the warning callback and a
 * collection-changed handler. That handler and NoneChecked raise change events for the dependent
 * flags and run the required-input check. The check is asynchronous: CheckReqInput sets a pending
 * flag and hands the rules to CheckRequiredInputAsync, and UpdateFields receives the violations,
 * sets the error text and visibility, and clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;

using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter {
    public class MortgageeCtrlPresenter : Presenter<MortgageeCtrlModel>, IInspectionPresenter {
        #region private

        private bool _checkingReqInput = false;
        private bool _errorVisible;
        private string _errorText;

        /// <summary>
        /// This is the single rule set passed to the asynchronous checker.
        /// </summary>
        private static readonly List<String> Rules = new List<string>() { "INSPECT_ADM_MORTGAGEE" };
        #endregion

        public MortgageeCtrlPresenter(MortgageeCtrlModel model) : base(model) { }

        /// <summary>
        /// Takes the rule names and a callback for the resulting violations. When it is unset, no
        /// check runs.
        /// </summary>
        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

        public Action<string> PresenterShowWarning;

        public override void Initialized() {
            _model.ShowWarning = PresenterShowWarning;
            _model.CollectionChanged = MortageeCollectionChanged;
        }

        public string NoneText { get { return RS.NONE; } }

        public string MortgageesText { get { return RS.MORTGAGEES; } }

        public string ErrorText {
            get { return _errorText; }
            set { 
                _errorText = value;
                OnChange(() => ErrorText);
            }
        }
        public bool ErrorVisible {
            get { return _errorVisible; }
            set {
                _errorVisible = value;
                OnChange(() => ErrorVisible);
            }
        }
        public bool NoneVisible { get { return EstData.Info.IsFemaFlood; } }

        public bool MortgageeVisible { get { return HasVisibleMortgagees(); } }

        public bool MortgageeEnabled { get { return !NoneChecked; } }

        public bool LinkEnabled { 
            // Adding is allowed only with fewer than five entries, none with empty text, "None"
            // unchecked and the model editable. With four filled entries it is true, and a fifth
            // entry or a blank entry makes it false.
            get { return 
                MortgageeCollection.Count < 5 && !MortgageeCollection.Any(item => String.IsNullOrEmpty(item.MortgageeText)) 
                && !NoneChecked && !_model.IsReadOnly; 
            }
        }

        public EstData EstData { get {return _model.EstData;} }

        public bool ShowErrors { get { return _model.ShowErrors; } }

        public ObservableCollection<MortgageeItem> MortgageeCollection { get { return _model.MortgageeCollection; } }

        public bool NoneChecked {
            get { return _model.NoneChecked; }
            set {
                // Changing "None" disables or enables the mortgagee inputs and the add link, so
                // those bindings are notified. The required-input check is re-run as well.
                _model.NoneChecked = value;
                CheckReqInput();
                OnChange(() => NoneChecked);
                OnChange(() => MortgageeEnabled);
                OnChange(() => LinkEnabled);
            }
        }

        private bool HasVisibleMortgagees() {
            // A null or empty collection counts as nothing to show. Otherwise one entry with a
            // visible mortgagee or loan part is enough.
            if (MortgageeCollection == null || MortgageeCollection.Count == 0) {
                return false;
            }
            return MortgageeCollection.Any(item => item.MortgageeVisible || item.LoanVisible);
        }

        private void MortageeCollectionChanged() {
            OnChange(() => MortgageeEnabled);
            OnChange(() => LinkEnabled);
            CheckReqInput();
        }

        public void CheckReqInput() {
            // _checkingReqInput blocks a new check while one is pending; it is reset in
            // UpdateFields, or below when no check can start.
            if (!ShowErrors || _checkingReqInput) {
                return;
            }
            _checkingReqInput = true;
            // The old error is cleared before the check, so a stale message does not stay on
            // screen while the callback is pending.
            ErrorVisible = false;
            ErrorText = "";

            // Without a checker or Xm8State, _checkingReqInput is cleared and no check runs.
            if (CheckRequiredInputAsync == null || this.EstData.Xm8State == null) {
                _checkingReqInput = false;
                return;
            }

            CheckRequiredInputAsync(Rules, UpdateFields); 
        }


        public bool ReloadData() {
            _model.AddMortgagees();
            // An empty property name notifies every binding after the mortgagees are re-added.
            OnChange(string.Empty);
            CheckReqInput();
            return true;
        }
        public bool SaveData() {            
            // The model holds the data, so there is nothing to write here and the method always
            // reports success.
            return true;
        }

        private void UpdateFields(List<Violation> violations) {
            var anyDRIsRemoved = false;
            // Statuses that are null are skipped. Every non-null status sets the flag that
            // triggers the inspection notification.
            var drisList = violations.Select(violation => violation.RequiredFieldStatus);
            foreach (var dri in drisList) {
                if (dri == null)
                    continue;
                var drStatus = dri.InputStatus;
                string drDesc = RequiredFieldStatus.GetDesc(dri, this.EstData.Xm8State);
                var requiredField = dri.Field;
                // The error is set only for the mortgagee-name field, and only when "None" is
                // unchecked and the client has no mortgagee list. It stays hidden when the status
                // is Removed.
                if (requiredField == RequiredField.ADMMortgageeName && !NoneChecked
                        && string.IsNullOrEmpty(EstData.Contacts.Client.Mortgages.GetMortgageeList())) {
                    ErrorText = drDesc;
                    ErrorVisible = (drStatus != RequiredInputStatus.Removed);
                }
                anyDRIsRemoved = true;
            }

            if (anyDRIsRemoved)
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();

            // Clearing the flag here ends the pending state that CheckReqInput set, so the next
            // change can start a new check.
            _checkingReqInput = false;

        }
    }
}
