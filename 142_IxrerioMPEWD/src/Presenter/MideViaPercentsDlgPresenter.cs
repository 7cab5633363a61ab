/*
 * Wraps a cash settlement control presenter in a dialog. OK saves through the control's model,
 * sets _model.DialogAccepted and closes, and Cancel only closes. Pressing Enter in the unlocked
 * control is routed to the same OK handler.
 */
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Global.Presenter;

namespace Ixrerio.MP.EWD.Presenter
{
    public class MideViaPercentsDlgPresenter : PresenterDialog<MideViaPercentsDlgModel>
    {
        #region Properties
        public ICommand OkClickedCommand { get; set; }

        public ICommand CancelClickedCommand { get; set; }
        #endregion

        public MideViaPercentsDlgPresenter(MideViaPercentsDlgModel model)
            : base(model)
        {
            CashSettlementCntrlPresenter = new CashSettlementControlPresenter(_model.CashSettlementCntrlModel);
            // This is an assignment, not a subscription, so this presenter's OnChange replaces any
            // handler held earlier in the model's PropertyChanged.
            _model.PropertyChanged = OnChange;


            OkClickedCommand = new RelayCommand(OnOkClicked);
            CancelClickedCommand = new RelayCommand(OnCancelClicked);

            //this event fires when Enter key is pressed in case of CashSettlementControlPresenter  enabled. (it is convenient)
            CashSettlementCntrlPresenter.UnlockedEnterPressed = OnOkClicked;

        }

        private void OnOkClicked()
        {
            //save data.
            bool isValid;
            // The isValid result is not checked, so the dialog is accepted and closed whatever
            // Save reports.
            CashSettlementCntrlPresenter.Model.Save(out isValid);

            //close this dialog window.
            _model.DialogAccepted = true;
            CloseWindow();
        }

        private void OnCancelClicked()
        {
            // DialogAccepted is left as it was, so the caller sees whatever value the model
            // already had.
            CloseWindow();
        }

        /// <summary>
        /// Perform any UI initializations in this call
        /// </summary>
        public override void Initialized()
        {
        }

        public CashSettlementControlPresenter CashSettlementCntrlPresenter { get; set; }

        public bool OkButtonVisible
        {
            get { return _model.OkButtonVisible; }
            set
            {
                // The value is stored on the model first, so OnChange notifies listeners after the
                // getter already returns the new value.
                _model.OkButtonVisible = value;
                OnChange(() => OkButtonVisible);
            }
        }
    }
}
