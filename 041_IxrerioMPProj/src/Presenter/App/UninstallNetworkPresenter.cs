/*
 * Runs a dialog that chooses between uninstalling from this workstation and uninstalling from the
 * entire network. Both choices are views of one model flag, IsWorkstation. OK on the workstation
 * choice closes with OK. OK on the network choice first asks a yes/no question: yes closes with
 * OK, and no switches the choice back to workstation and leaves the dialog open. Cancel closes
 * with Cancel.
 */
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.App;

namespace Ixrerio.MP.Proj.Presenter.App
{
    public class UninstallNetworkPresenter : PresenterDialog<UninstallNetworkModel>
    {
        #region Constructor(s)
        public UninstallNetworkPresenter(UninstallNetworkModel model)
            : base(model)
        {
            OkCommand = new RelayCommand(OnOk);
            CancelCommand = new RelayCommand(OnCancel);
        }
        #endregion

        #region Event Handlers
        private void OnCancel()
        {
            Close(false);
        }

        private void OnOk()
        {
            if (IsEntireNetwork)
            {
                string message = RS.REALLY_WANT_TO_UNINSTALL_NETWORK;
                AskYesNoQuestion(message, OnQuestionAnswered);
            }
            else
            {
                Close(true);
            }
        }

        private void OnQuestionAnswered(bool result)
        {
            if (!result)
            {
                // Both change notifications are raised because the two properties read the same
                // model flag.
                IsWorkstation = true;
                OnChange("IsWorkstation");
                OnChange("IsEntireNetwork");
            }
            else
            {
                Close(true);
            }
        }
        #endregion

        #region Bindable Properties
        public ICommand OkCommand { get; set; }

        public ICommand CancelCommand { get; set; }

        public bool IsWorkstation
        {
            get { return _model.IsWorkstation; }
            set
            {
                _model.IsWorkstation = value;
            }
        }

        public bool IsEntireNetwork
        {
            // The exact inverse of IsWorkstation; setting either property changes the other.
            get { return !_model.IsWorkstation; }
            set
            {
                _model.IsWorkstation = !value;
            }
        }
        #endregion

        #region Private Methods
        private void Close(bool accept)
        {
            // The result is stored on the model before the window closes, so it is in place when
            // closing completes.
            _model.DialogResult = accept ? Result.OK : Result.Cancel;
            CloseWindow();
        }
        #endregion

        #region Implementation of Presenter<TModel>
        public override void Initialized()
        {
        }
        #endregion
    }
}
