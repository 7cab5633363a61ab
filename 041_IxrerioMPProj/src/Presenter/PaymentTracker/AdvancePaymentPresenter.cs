/*
 * Presenter for the dialog that records an advance payment across coverage rows. Every binding
 * goes through the model, and CanRecordPayment combines three checks: row amounts, the check
 * number, and the worst row warning that SetWarning collects whenever the model raises
 * EventSetWarning. Recording asks the user to confirm a future date, marks the model's result,
 * and, unless the payment is early, decides the Package and ClosePaymentTracker flags before
 * closing. The caller reads those flags after the window closes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Core.Busi;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.Proj.Presenter.PaymentTracker
{
    public class AdvancePaymentPresenter : PresenterDialog<AdvancePaymentModel>
    {
        private bool _package;
        private bool _closePaymentTracker;

        public RelayCommand RecordPaymentCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public event Action<string, MessageBoxModel.MessageBoxDialogClosed> ShowYesNoMessage;


        public AdvancePaymentPresenter(AdvancePaymentModel model)
            : base(model)
        {
            RecordPaymentCommand = new RelayCommand(RecordPayment);
            CancelCommand = new RelayCommand(OnCancel);

            _model.EventSetWarning += SetWarning;

            // Runs once at construction so the warning text and error flag match the starting rows
            // before any edit.
            SetWarning();
        }

        public override void Initialized()
        {
            // An empty property name asks bindings to refresh every property at once.
            OnChange(string.Empty);
        }

        #region Commands

        /// <summary>
        /// True only when no row is negative or over its remaining limit (checked only while
        /// ApplyLimits is set) and at least one row is positive. For example, amounts 0 and 50 with
        /// a limit of 100 pass, all zeros fail, and no rows at all fail.
        /// </summary>
        private bool PaymentTotalIsValid
        {
            get
            {
                bool onIsInvalid = false;
                bool oneIsValid = false;
                foreach (ApRow ap in Rows)
                {
                    onIsInvalid = ap.Amt < 0.0 || (ap.Amt > ap.LimitLessApplied && _model.ApplyLimits);
                    oneIsValid |= ap.Amt > 0.0;
                    // Stops at the first bad row, since one bad row makes the whole total invalid
                    // whatever the later rows hold.
                    if (onIsInvalid) break;
                }
                return !onIsInvalid && oneIsValid;
            }
        }

        private void RecordPayment()
        {
            // A date later than now needs a yes answer first; answering no leaves the dialog open
            // and Result unchanged.
            if (Date != null && Date.Date > DateTime.Now)
            {
                var message = string.Format(RS.PT_RECEIPT_CONFIRM_INVALID(RS.PT_RECEIPT_FUTURE_DATE));
                base.AskYesNoQuestion(message, answer =>
                {
                    if (answer)
                    {
                        _model.Result = true;
                        if (!_model.Early)
                            CheckAssignmentCollaborateFinished();

                        CloseWindow();
                    }
                });
                return;
            }

            _model.Result = true;
            
            if(!_model.Early)
                CheckAssignmentCollaborateFinished();

            CloseWindow();
        }

        /// <summary>
        /// For a collaborating assignment, the user's answer sets both flags: yes sets both true,
        /// anything else sets both false. Any other project packages without closing the tracker.
        /// </summary>
        private void CheckAssignmentCollaborateFinished()
        {
            ProjInfoDoc _info = ((ProjectDoc)_model.PTInfo.EstData).Info;
            if (_info.IsAsgn && _info.Collaborate)
            {
                string message = RS.ARE_YOU_FINISHED_ENTERING_RECEIPTS_WITH_THIS_COLLABORATION;
                ShowYesNoMessage(message, (result, messageModel) =>
                {
                    if (result == Result.Yes)
                    {
                        _package = true;
                        _closePaymentTracker = true;
                    }
                    else
                    {
                        _package = false;
                        _closePaymentTracker = false;
                    }
                });
            }
            else
            {
                _package = true;
                _closePaymentTracker = false;
            }
        }

        public bool Package
        {
            get { return _package; }
        }

        public bool ClosePaymentTracker
        {
            get { return _closePaymentTracker; }
        }

        private void OnCancel()
        {
            _model.Result = false;
            CloseWindow();
        }

        /// <summary>
        /// Keeps the most severe warning over all rows; ties keep the first row found, and levels
        /// of zero or below leave Warn empty. For example, rows at levels 1 and 3 give the level-3
        /// message and set ErrorHasOccured.
        /// </summary>
        public void SetWarning()
        {
            // Cleared first so a warning left from an earlier run does not block recording after
            // the rows change.
            ErrorHasOccured = false;

            int maxWarningConstant = 0;
            string maxWarningMessage = string.Empty;

            foreach (ApRow ap in Rows)
            {
                string warningMessage;
                var warningConstant = _model.GetWarningForRow(ap, out warningMessage);

                if (warningConstant > maxWarningConstant)
                {
                    maxWarningConstant = warningConstant;
                    maxWarningMessage = warningMessage;
                }
            }

            Warn = maxWarningMessage;
            ErrorHasOccured = maxWarningConstant == 3;
        }

        #endregion

        #region Properties

        public string Check
        {
            get { return _model.Check; }
            set
            {
                _model.Check = value;
                // CheckIsValid reads Check, so a new check value can change whether recording is
                // allowed.
                OnChange("CanRecordPayment");
                OnChange("Check");
            }
        }
        public XWDateTime Date
        {
            get { return _model.Date; }
            set
            {
                _model.Date = value;
                OnChange("Date");
            }
        }
        public bool ErrorHasOccured
        {
            get { return _model.ErrorHasOccured; }
            set
            {
                _model.ErrorHasOccured = value;
                // CanRecordPayment depends on this flag, so the button state is refreshed together
                // with it.
                OnChange("CanRecordPayment");
                OnChange("ErrorHasOccured");
            }
        }
        public string Note
        {
            get { return _model.Note; }
            set
            {
                _model.Note = value;
                OnChange("CanRecordPayment");
                OnChange("Note");
            }
        }
        public ObservableCollection<ApRow> Rows
        {
            get { return _model.Rows; }
            set
            {
                _model.Rows = value;
                OnChange("Rows");
            }
        }
        public string Warn
        {
            get { return _model.Warn; }
            set
            {
                _model.Warn = value;
                OnChange("Warn");
            }
        }
        public bool HeaderIsVisible
        {
            get { return _model.HeaderIsVisible; }
        }
        public bool AmountColumnIsVisible
        {
            get { return _model.AmountColumnIsVisible; }
        }
        public string Title
        {
            get { return _model.Title; }
        }
        public bool CanRecordPayment
        {
            get { return PaymentTotalIsValid && CheckIsValid && !ErrorHasOccured; }
        }
        private bool CheckIsValid
        {
            // When a check is required, an empty check string blocks recording; otherwise any
            // value passes.
            get { return (!_model.RequireCheck || _model.Check.Length != 0); }
        }
        public bool IsRecordPaymentVisible
        {
            get { return !_model.ShowOnly; }
        }
        public string Totals
        {
            get { return RS.PMT_TRACKER_GRID_TOTALS; }
        }


        #endregion

    }
}
