/*
 * Hosts the jewelry import window for its view model. OnInitialize subscribes Close and Dispatch
 * to the view model's CloseAction and DispatchAction, stores the matching unsubscriptions in
 * CloseAction, then binds the view model as DataContext. Close runs those unsubscriptions before
 * closing the window.
 */
using Core.Sys;
using Core.UI;
using System;
using System.Windows;
using Ixrerio.MP.EWD.Presenter.Jewelry;

namespace Ixrerio.UI.EWD.Jewelry
{
    public class JewelryImportViewWrapper : WindowBase<JewelryImportViewModel, JewelryImportModelStub>
    {

    }
    
    public partial class JewelryImportView : Ixrerio.UI.EWD.Jewelry.JewelryImportViewWrapper
    {
        private Action CloseAction { get; set; }

        public JewelryImportView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize([NotNull] JewelryImportViewModel viewModel)
        {
            viewModel.CloseAction += Close;
            viewModel.DispatchAction += Dispatch;

            CloseAction += () =>
            {
                viewModel.CloseAction -= Close;
                viewModel.DispatchAction -= Dispatch;
            };

            DataContext = viewModel;

            base.OnInitialize(viewModel);
        }

        public void Dispatch([NotNull] Action action)
        {
            // Invoke is synchronous, so the caller waits on the window's UI thread until the
            // action finishes at Normal priority.
            Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, action);
        }

        public void Close()
        {
            var closeAction = CloseAction;
            if (closeAction != null)
                closeAction();
            
            base.Close();
        }
    }
}
