/*
 * Presenter for the loss payee control that gives the view visibility flags, enabled flags and an
 * error message. It derives them from the model's collection, the NoneChecked flag, the read-only
 * state and the estimate's FEMA flood flag. Changes to NoneChecked or to the collection raise
 * change notices and rerun required-input checking. That check passes a rule list to an injected
 * checker, CheckRequiredInputAsync, and UpdateFields is the callback that sets the error and
 * clears the re-entry guard. No check runs until that checker is assigned.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LossPayeeCtrlPresenter : Presenter<LossPayeeCtrlModel>, IInspectionPresenter, INotifyPropertyChanged
    {
        /// <summary>
        /// Re-entry guard: true while a check is pending, so that further triggers return early
        /// instead of starting another one.
        /// </summary>
        private bool _checkingReqInput;

        private bool _errorVisible;

        private string _errorText;

        public LossPayeeCtrlPresenter(LossPayeeCtrlModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
            // Routes the model's warning and collection-change callbacks to this presenter, so
            // later edits to the collection refresh the dependent flags.
            _model.ShowWarning = PresenterShowWarning;
            _model.CollectionChanged = LossPayeeCollectionChanged;
        }

        public string NoneText
        {
            get { return RS.NONE; }
        }

        public string LossPayeesText
        {
            get { return RS.LOSS_PAYEES; }
        }


        public string ErrorText
        {
            get
            {
                return _errorText;
            }
            set
            {
                _errorText = value;
                OnChange(() => ErrorText);
            }
        }

        public bool ErrorVisible
        {
            get
            {
                return _errorVisible;
            }
            set
            {
                _errorVisible = value;
                OnChange(() => ErrorVisible);
            }
        }

        public bool NoneVisible
        {
            get
            {
                return EstData.Info.IsFemaFlood;
            }
        }

        public bool LossPayeeVisible
        {
            get
            {
                return EstData.Info.IsFemaFlood && LossPayeeCollection.Count > 0;
            }
        }

        public bool LossPayeeEnabled
        {
            get
            {
                return !NoneChecked;
            }
        }


        public bool LinkEnabled
        {
            get
            {

                // The link is enabled only with fewer than five entries, no blank entry, None
                // unchecked and the model editable. For example, four filled entries enable it,
                // while five entries or one blank entry disable it.
                if (LossPayeeCollection.Count < 5)
                {
                    if (!LossPayeeCollection.Any(item => string.IsNullOrEmpty(item.LossPayeeText)) && !NoneChecked)
                    {
                        return !_model.IsReadOnly;
                    }

                }

                return false;
            }
        }

        public EstData EstData
        {
            get { return _model.EstData; }
        }
        public bool ShowErrors
        {
            get { return _model.ShowErrors; }
        }

        public ObservableCollection<LossPayeeItem> LossPayeeCollection
        {
            get { return _model.LossPayeeCollection; }
        }

        public bool NoneChecked
        {
            get { return _model.NoneChecked; }
            set
            {
                _model.NoneChecked = value;
                CheckReqInput();
                OnChange(() => NoneChecked);
                // LossPayeeEnabled and LinkEnabled both read NoneChecked, so their bindings need
                // their own notices when it changes.
                OnChange(() => LossPayeeEnabled);
                OnChange(() => LinkEnabled);
            }
        }

        /// <summary>
        /// The single rule ID sent to the checker on every check, shared by all instances.
        /// </summary>
        private static readonly List<string> Rules = new List<string> { "INSPECT_ADM_LOSS_PAYEE" };


        private void LossPayeeCollectionChanged()
        {
            OnChange(() => LossPayeeEnabled);
            OnChange(() => LinkEnabled);
            OnChange(() => LossPayeeVisible);
            CheckReqInput();
        }

        public void CheckReqInput()
        {
            if (!ShowErrors)
                return;

            if (_checkingReqInput)
                return;

            _checkingReqInput = true;

            // Clears the previous message before the check starts, so a stale error does not
            // remain while the callback is pending.
            ErrorVisible = false;
            ErrorText = "";

            if (CheckRequiredInputAsync == null || EstData.Xm8State == null)
            {
                _checkingReqInput = false;
                return;
            }

            // A true result keeps the guard set until UpdateFields runs. A false result releases
            // it here.
            if (!CheckRequiredInputAsync(Rules, UpdateFields))
                _checkingReqInput = false;
        }

        public Func<List<string>, Action<List<Violation>>, bool> CheckRequiredInputAsync { get; set; }

        public Action<string> PresenterShowWarning;

        public bool ReloadData()
        {
            _model.AddLossPayees();
            OnChange(string.Empty);  //refresh

            CheckReqInput();

            return true;
        }

        public bool SaveData()
        {
            return true;
        }

        private void UpdateFields(List<Violation> violations)
        {
            var anyFound = false;

            // Any violation with a non-null status counts toward anyFound, not only loss payee
            // ones. Inspection is therefore notified whenever such a violation comes back.
            foreach (var item in violations.Select(violation => violation.RequiredFieldStatus))
            {
                if (item == null)
                    continue;

                var inputStatus = item.InputStatus;
                var desc = RequiredFieldStatus.GetDesc(item, EstData.Xm8State);

                var field = item.Field;
                // The error is shown only for the loss payee field when None is unchecked and the
                // client's loss payee list string is empty. It is visible unless the status is OK.
                if (field == RequiredField.LOSS_PAYEE && !NoneChecked && string.IsNullOrEmpty(EstData.Contacts.Client.LossPayees.GetLossPayeeList()))
                {
                    ErrorText = desc;
                    ErrorVisible = ( inputStatus != RequiredInputStatus.OK);
                }
                anyFound = true;
            }

            if (anyFound)
                ProjMasterInspectDataNew.NotifyInspectionOfViolationChange();

            // Releases the guard taken in CheckReqInput, so the next change can start a new check.
            _checkingReqInput = false;
        }
    }
}
