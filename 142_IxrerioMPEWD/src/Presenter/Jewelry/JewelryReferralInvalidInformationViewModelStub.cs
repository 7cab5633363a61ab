/*
 * Dialog view model that shows a caller-supplied Message about invalid information. It keeps no
 * model state, so its model is an empty stub. CloseCommand runs Close, which invokes CloseAction
 * if the view has set one and otherwise does nothing.
 */
using Core.Sys;
using System;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    /// <summary>
    /// Empty IModel implementation, used only as the model type for the dialog below.
    /// </summary>
    public class JewelryReferralInvalidInformationModelStub : IModel
    {

    }

    public class JewelryReferralInvalidInformationViewModel : PresenterDialog<JewelryReferralInvalidInformationModelStub>
    {
        [Core.Sys.NotNull]
        public JewelryReferralInvalidInformationViewModelTranslations Translations { get; private set; }

        public Action CloseAction { get; set; }

        public RelayCommand CloseCommand { get; set; }

        public string Message { get; set; }

        public JewelryReferralInvalidInformationViewModel() : base(new JewelryReferralInvalidInformationModelStub())
        {
            Translations = new JewelryReferralInvalidInformationViewModelTranslations();
            CloseCommand = new RelayCommand(Close);
        }

        private void Close()
        {
            if(null != CloseAction)
            {
                CloseAction();
            }
        }

        public override void Initialized()
        {

        }
    }
}
