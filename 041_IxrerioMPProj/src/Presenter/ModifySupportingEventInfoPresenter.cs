/*
 * Dialog presenter for editing a supporting event's description and rate. Description is read and
 * written straight through to the model, the rate goes through a calculator-box presenter, and the
 * division and code are turned into display text by the state's translator. OK and Cancel both end
 * in one close path that passes the outcome to the model before the window closes, and editing is
 * turned off when the model is read-only.
 */
using System.Windows.Input;
using Core.Data;
using Core.MP;
using Core.MP.Presenter;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Interface.ITables;
using Core.Sys;


namespace Ixrerio.MP.Proj.Presenter
{
	public class ModifySupportingEventInfoPresenter :PresenterDialog<ModifySupportingEventInfoModel>
    {
        private Translator _translator;

        public ModifySupportingEventInfoPresenter(ModifySupportingEventInfoModel model)
            :base(model)
        {
            // Kept from the model's state at construction, so Div and Code use this translator for
            // the life of the dialog.
            _translator = model.State.Translator;
            
            OKCommand = new RelayCommand(OkCommandHandler);
            CancelCommand = new RelayCommand(CancelCommandHandler);
            RatePresenter = new CalcBoxPresenter(_model.RateModel);
        }

        public override void Initialized()
        {
           
        }

        public bool IsEnabled
        {
            get { return !_model.IsReadOnly; }
        }

        public CalcBoxPresenter RatePresenter { get; private set; }

        public string Description
        {
            get
            {
                return _model.Description;
            }
            set
            {
                _model.Description = value;
            }
        }

        public string Div
        {
            // The division value becomes a division string first, and the translator then turns
            // that string into display text.
            get { return _translator.DivTypeToDisplay(DivType.GetDivString(_model.SupportingEventDoc.Div)); }
        }

        public string Code
        {
            // The code is translated together with its division, since the translator needs both
            // to build the display text.
            get { return _translator.SptCodeToDisplay(_model.SupportingEventDoc.Div, _model.SupportingEventDoc.Code); }
        }

        public ICommand OKCommand
        {
            get;
            private set;
        }

        public ICommand CancelCommand
        {
            get;
            private set;
        }

        private void OkCommandHandler()
        {
            Close(true);
        }

        private void CancelCommandHandler()
        {
            Close(false);
        }

        /// <summary>
        /// The model gets the accepted flag before the window closes, so it can apply or drop the
        /// edit while the dialog is still open.
        /// </summary>
        private void Close(bool accepted)
        {
            _model.FinishedEditing(accepted);
            CloseWindow();
        }
    }
}
