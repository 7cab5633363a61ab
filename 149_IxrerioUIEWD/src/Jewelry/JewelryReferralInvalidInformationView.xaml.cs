/*
 * Shows the invalid-information window bound to its view model. OnInitialize sets DataContext,
 * subscribes Close to the view model's CloseAction and keeps the matching unsubscription in
 * CloseActions. Close runs that unsubscription before closing the window.
 */
using System;
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.EWD.Presenter.Jewelry;

namespace Ixrerio.UI.EWD.Jewelry
{
    public class JewelryReferralInvalidInformationViewWrapper : WindowBase<JewelryReferralInvalidInformationViewModel, JewelryReferralInvalidInformationModelStub>
    {
        
    }
    public partial class JewelryReferralInvalidInformationView
        : JewelryReferralInvalidInformationViewWrapper
    {
        private Action CloseActions;
        public JewelryReferralInvalidInformationView()
        {
            InitializeComponent();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            // Sizing to content is switched on only after the first render; from then on the
            // window fits both the width and the height of its content.
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        protected override void OnInitialize([NotNull] JewelryReferralInvalidInformationViewModel viewModel)
        {
            DataContext = viewModel;
            viewModel.CloseAction += Close;
            CloseActions += () =>
                                {
                                    viewModel.CloseAction -= Close;
                                };
            base.OnInitialize(viewModel);
        }

        public void Close()
        {
            var closeAction = CloseActions;
            if (closeAction != null) closeAction();
            base.Close();
        }


    }
}
