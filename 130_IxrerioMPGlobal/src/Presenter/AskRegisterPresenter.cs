/*
 * Drives a yes/no dialog and records the answer on its model. Yes sets the result to OK and
 * accepted, and copies a ticked "don't ask" box into DontAsk. No sets the result to Cancel and not
 * accepted. Both then close the window.
 */
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
    public class AskRegisterPresenter : PresenterDialog<AskRegisterModel>
    {
        #region Public Methods
        public AskRegisterPresenter(AskRegisterModel model)
            : base(model)
        {
            YesClick = new RelayCommand(YesClick_Handler);
            NoClick = new RelayCommand(NoClick_Handler);
        }

        public override void Initialized()
        {
        }
        #endregion

        public ICommand YesClick { get; set; }
        public ICommand NoClick { get; set; }

        public void NoClick_Handler()
        {
            // No ignores the checkbox, so a tick has no effect when the user declines.
            _model.DialogResult = Result.Cancel;
            _model.DialogAccepted = false;
            CloseWindow();
        }

        public void YesClick_Handler()
        {
            _model.DialogResult = Result.OK;
            _model.DialogAccepted = true;
            // DontAsk is only ever set to true here. An unticked box leaves whatever value the
            // model already holds.
            if (dontAsk_IsChecked)
            {
                _model.DontAsk = true;
            }
            CloseWindow();
        }

        public Result DialogResult
        {
            get 
            {
                return _model.DialogResult;
            }
            set 
            {
                _model.DialogResult = value;
            }
        }


        public bool dontAsk_IsChecked
        {
            get 
            {
                return _model.dontAsk_IsChecked; 
            }
            set 
            {
                _model.dontAsk_IsChecked = value;
            }
        }
    }
}
