/*
 * Opens the data transfer configuration dialog each time the communication view model raises
 * ShowDataTransfer. The constructor subscribes to that event, ShowDataTransfer builds a modal
 * window for the given view model, and DetachEvents removes the subscription. If Parent is set
 * before the event fires, it becomes the dialog's owner.
 */
namespace Ixrerio.App.Helper
{
    using System.Windows;
    using System.Windows.Threading;
    using Ixrerio.MP.DataTransfer.ViewModel;
    using Ixrerio.MP.XactNet.Presenter;
    using Ixrerio.MP.XactNet.ViewModels;
    using Ixrerio.UI.DataTransfer;

    public class DataTransferViewLogic
    {
        private readonly XnetCommunicationViewModel _viewModel;
        private Dispatcher _dispatcher;

        public DataTransferViewLogic(XnetCommunicationViewModel viewModel, Dispatcher dispatcher)
        {
            _viewModel = viewModel;
            _dispatcher = dispatcher;

            if (viewModel != null)
            {
                _viewModel.ShowDataTransfer += ShowDataTransfer;
            }
        }

        public UIElement Parent { get; set; }

        public void ShowDataTransfer(DataTransferConfigViewModel viewModel)
        {
            var window = new DataTransferConfigView();
            window.Initialize(viewModel);

            if (Parent != null)
            {
                try
                {
                    // Any exception from setting the owner is swallowed, so the dialog still
                    // opens, just without an owner.
                    window.SetOwner(Parent);
                }
                catch
                {
                }
            }

            window.ShowDialog();
        }

        public void DetachEvents()
        {
            if (_viewModel != null)
            {
                _viewModel.ShowDataTransfer -= ShowDataTransfer;
            }
        }
    }
}
