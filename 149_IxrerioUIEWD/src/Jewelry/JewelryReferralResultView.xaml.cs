/*
 * Shows the referral result window bound to its view model. OnInitialize subscribes Close to the
 * view model's CloseAction and records the unsubscription, which Close runs before closing. The
 * window takes focus once, on its first load. Closing is cancelled and handed to the view model's
 * CancelCommand whenever that command can execute.
 */
using System;
using System.Windows;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.MP.EWD.Model.Jewelry;
using Ixrerio.MP.EWD.Presenter.Jewelry;

namespace Ixrerio.UI.EWD.Jewelry
{
    public class JewelryReferralResultViewWrapper : WindowBase<JewelryReferralResultViewModel, JewelryReferralResultModelStub>
    {
        
    }
    public partial class JewelryReferralResultView
        : JewelryReferralResultViewWrapper
    {
        private Action CloseAction { get; set; }

        public JewelryReferralResultView()
        {
            InitializeComponent();
            Loaded += KeepSelfFromGettingHidden;
        }

        protected override void OnInitialize([NotNull] JewelryReferralResultViewModel viewModel)
        {
            viewModel.CloseAction += Close;
            CloseAction += () =>
            {
                viewModel.CloseAction -= Close;
            };

            DataContext = viewModel;

            base.OnInitialize(viewModel);
        }

        public void KeepSelfFromGettingHidden(object sender, object args)
        {
            // The handler detaches itself first, so focus is taken only on the first Loaded event.
            this.Loaded -= KeepSelfFromGettingHidden;
            Focus();
        }

        public void Close()
        {
            var closeAction = CloseAction;
            if (closeAction != null)
                closeAction();

            base.Close();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            var ViewModel = (JewelryReferralResultViewModel)DataContext;
            // This relies on OnInitialize having set DataContext; a null DataContext would throw
            // here.
            if(ViewModel.CancelCommand.CanExecute(null))
            {
                e.Cancel = true;
                ViewModel.CancelCommand.Execute(null);
                return;
            }
            base.OnClosing(e);
        }
    }
}
