/*
 * A confirmation dialog that lets OK run only once the user has agreed to every reset that
 * applies: resetting payments when there are payments, and resetting ARC values when there is an
 * ARC or receipt. Each confirmation starts as true when there is nothing of that kind to reset, so
 * only the relevant checks need ticking. Both setters recompute OkCommand.IsEnabled. OK and Cancel
 * set DialogResult and end through FinishWithViewModel.
 */
using System;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
    public class ChangeGroupWarningViewModel : ViewModelDialog<ViewModelBaseEventArgs>
    {
        public ChangeGroupWarningViewModel(bool hasPayment, bool hasArcOrReceipt)
        {
            // OkCommand must exist before the confirmations are assigned below, because their
            // setters write OkCommand.IsEnabled. Example with both flags false: payments becomes
            // true and OK stays disabled (true && false), then ARC becomes true and OK is enabled.
            OkCommand = new RelayCommand(OnOkCommand) { IsEnabled = false };
            CancelCommand = new RelayCommand(OnCancelCommnd);
            HasPayment = hasPayment;
            HasArcOrReceipt = hasArcOrReceipt;
            ResetPaymentsConfirmation = !HasPayment;
            ResetArcValuesConfirmation = !HasArcOrReceipt;
        }

        public RelayCommand OkCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public bool HasPayment { get; private set; }
        public bool HasArcOrReceipt { get; private set; }

        private bool _resetPaymentsConfirmation;
        public bool ResetPaymentsConfirmation
        {
            get { return _resetPaymentsConfirmation; }
            set
            {
                if (_resetPaymentsConfirmation != value)
                {
                    _resetPaymentsConfirmation = value;
                    OkCommand.IsEnabled = ResetPaymentsConfirmation && ResetArcValuesConfirmation;
                }
            }
        }

        private bool _resetArcValuesConfirmation;
        public bool ResetArcValuesConfirmation
        {
            get { return _resetArcValuesConfirmation; }
            set
            {
                if (_resetArcValuesConfirmation != value)
                {
                    _resetArcValuesConfirmation = value;
                    OkCommand.IsEnabled = ResetPaymentsConfirmation && ResetArcValuesConfirmation;
                }
            }
        }

        public Action<ChangeGroupWarningViewModel> Closing;

        private void OnOkCommand()
        {
            this.DialogResult = true;
            FinishWithViewModel(null);
        }

        private void OnCancelCommnd()
        {
            this.DialogResult = false;
            FinishWithViewModel(null);
        }
    }
}
