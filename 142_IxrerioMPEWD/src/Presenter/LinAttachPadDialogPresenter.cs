/*
 * Hosts the attachment pad in a dialog: once Initialized runs, it subscribes to the pad
 * presenter's accept and cancel events and closes the window with OK or Cancel as the result.
 */
using Core.MP.Model;
using Core.MP.XactNet;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LinAttachPadDialogPresenter : PresenterDialog<LinAttachPadDialogModel>
    {
        #region properties

        private LinAttachPadPresenter _linAttachPadPresenter;

        public LinAttachPadPresenter LinAttachPadPresenter
        {
            get { return _linAttachPadPresenter; }
            set { _linAttachPadPresenter = value; }
        }

        #endregion
        public LinAttachPadDialogPresenter(LinAttachPadDialogModel model) : base(model) {}

        /// <summary>
        /// Both arguments are ignored; any accept closes the dialog with OK.
        /// </summary>
        private void AcceptItem(bool arg1, TransferItemDoc arg2)
        {
            _model.DialogResult = Result.OK;
            CloseWindow();
         }

        private void CancelItem()
        {
            _model.DialogResult = Result.Cancel;
            CloseWindow();
        }


        public override void Initialized()
        {
            // LinAttachPadPresenter must be set before Initialized; otherwise no handlers are
            // attached and the pad's accept and cancel never reach this dialog.
            if (LinAttachPadPresenter != null)
            {
                LinAttachPadPresenter.CancelItem += CancelItem;
                LinAttachPadPresenter.AcceptItem += AcceptItem;
            }
        }
    }


}
