/*
 * Drives a yes/no cancel-upload dialog. Each of the two commands records its answer and acceptance
 * in the model and then closes the window. DialogResult reads or overrides the recorded answer.
 */
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    public class CancelUploadDialogPresenter : PresenterDialog<CancelUploadDialogModel>
    {
        public CancelUploadDialogPresenter(CancelUploadDialogModel model)
            : base(model)
        {
            YesClick = new RelayCommand(YesClick_Handler);
            NoClick = new RelayCommand(NoClick_Handler);
        }

        /// <summary>
        /// Nothing needs setting up once the view is initialized.
        /// </summary>
        public override void Initialized()
        {

        }

        #region Event Handlers

        public ICommand YesClick { get; set; }

        public ICommand NoClick { get; set; }

        public void NoClick_Handler()
        {
            _model.DialogResult = Result.No;
            _model.DialogAccepted = false;
            // The model is updated before the window closes, so anything reading it after the
            // dialog ends sees the answer.
            CloseWindow();
        }

        public void YesClick_Handler()
        {
            _model.DialogResult = Result.Yes;
            _model.DialogAccepted = true;
            CloseWindow();
        }
        #endregion

        public Result DialogResult
        {
            get { return _model.DialogResult; }
            set { _model.DialogResult = value; }
        }
    }
}
