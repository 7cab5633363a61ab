/*
 * Presents a price list confirmation dialog. The constructor builds Yes and No buttons, and adds
 * Yes to All and No to All when the model's ShowToAll is set at that moment. Each button stores
 * the matching EDPL.ReturnValue in the model and closes the window, and the caller reads that
 * value from the model. The remaining properties pass straight through to the model for binding.
 */
using System.Windows.Controls;
using Core.Data.Res;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class PLAskUserPresenter : PresenterDialog<PLAskUserModel>
    {
        public ButtonListModel ButtonListModel { get; set; }

        public PLAskUserPresenter(PLAskUserModel model)
            : base(model)
        {
            ButtonListModel = new ButtonListModel();

            var yesButton = new ButtonController(true, RS.MESSAGE_BOX_YES, YesClicked);
            var noButton = new ButtonController(true, RS.MESSAGE_BOX_NO, NoClicked);
            ButtonListModel.CreateButton(yesButton);
            ButtonListModel.CreateButton(noButton);
            // ShowToAll is read only here, so setting it later through the ShowToAll property adds
            // or removes no buttons.
            if (_model.ShowToAll)
            {
                var yesToAllButton = new ButtonController(true, "Yes to All", YesToAllClicked);
                var noToAllButton = new ButtonController(true, "No to All", NoToAllClicked);
                ButtonListModel.CreateButton(yesToAllButton);
                ButtonListModel.CreateButton(noToAllButton);
            }

            ButtonListModel.ListOrientation = Orientation.Horizontal;
        }

        /// <summary>
        /// No to All maps to IDP_PL_ASK_FORM_CANCELALL and Yes to All maps to
        /// IDP_PL_ASK_FORM_OKALL, while the single answers map to IDP_PL_CANCEL and IDP_PL_OK.
        /// </summary>
        private void NoToAllClicked()
        {
            _model.SetReturnValue(EDPL.ReturnValue.IDP_PL_ASK_FORM_CANCELALL);
            CloseWindow();
        }

        private void NoClicked()
        {
            _model.SetReturnValue(EDPL.ReturnValue.IDP_PL_CANCEL);
            CloseWindow();

        }

        private void YesToAllClicked()
        {
            _model.SetReturnValue(EDPL.ReturnValue.IDP_PL_ASK_FORM_OKALL);
            CloseWindow();
        }

        private void YesClicked()
        {
            _model.SetReturnValue(EDPL.ReturnValue.IDP_PL_OK);
            CloseWindow();
        }

        public string MessageText
        {
            get { return _model.MessageText; }
            set { _model.MessageText = value; }
        }

        public string WindowTitle
        {
            get { return _model.WindowTitle; }
            set { _model.WindowTitle = value; }
        }

        public string DontAskText
        {
            get { return _model.DontAskText; }
            set { _model.DontAskText = value; }
        }

        public bool IsDontAskChecked
        {
            get { return _model.IsDontAskChecked; }
            set { _model.IsDontAskChecked = value; }
        }

        /// <summary>
        /// The view's "visible" naming maps onto the model's ShowDontAsk flag.
        /// </summary>
        public bool IsDontAskVisible
        {
            get { return _model.ShowDontAsk; }
            set { _model.ShowDontAsk = value; }
        }

        public bool ShowToAll
        {
            get { return _model.ShowToAll; }
            set { _model.ShowToAll = value; }
        }

        /// <summary>
        /// This property has a getter only, so the view cannot change it.
        /// </summary>
        public bool ShowWindowButtons
        {
            get { return _model.ShowWindowButtons; }
        }

        public override void Initialized()
        {
            //nothing to do
        }
    }
}
