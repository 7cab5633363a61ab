/*
 * Shows transfer results from DataTransferMessage events published on the messenger hub. Each
 * message is moved to the UI thread and turned into a results view model. The first message opens
 * a modal results window. While that window is open, ShowResults points at a closure that appends
 * later items to its list instead of opening another window, and closing the window restores the
 * open-a-window behaviour. Dispose ends the hub subscription.
 */
using Ixrerio.UI.ControlCenter.Messages;

using System;
using System.Collections.ObjectModel;
using System.Windows;
using Core.UI;
using TinyMessenger;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.DataTransfer.ViewModel;

namespace Ixrerio.UI.ControlCenter.Dialogs
{
    using Ixrerio.UI.DataTransfer;

    public class DataTransferResults : IDisposable
    {
        TinyMessageSubscriptionToken _dataTransferMessageSubscriptionToken;

        private readonly UIElement _owner;
        public DataTransferResults(UIElement owner, ITinyMessengerHub messengerHub)
        {
            _owner = owner;
            _dataTransferMessageSubscriptionToken = messengerHub.Subscribe<DataTransferMessage>(OnDataTransfer);

            ShowResults = ShowDialog;
        }

        private Action<DataTransferResultsViewModel> ShowResults { get; set; }

        private void OnDataTransfer(Messages.DataTransferMessage dataTransferMessage)
        {
            // Queues the work on the UI dispatcher so the view model and window are built there.
            // Because ShowDialog pumps a nested loop, messages handled while the window is open
            // still run and reach the append closure.
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                var transferViewModel = new DataTransferResultsViewModel(new ObservableCollection<XfrData>(), dataTransferMessage.Operation, dataTransferMessage.Xm8State) { FolderTarget = RS.FOLDER };
                foreach (var item in dataTransferMessage.DataItems)
                {
                    transferViewModel.TransferItems.Add(item);
                }

                ShowResults?.Invoke(transferViewModel);

            }));
        }

        private void ShowDialog(DataTransferResultsViewModel resultsViewModel)
        {
            // Switched before ShowDialog blocks, so messages arriving while the window is open are
            // appended to this view model rather than opening a second window.
            ShowResults = UpdateList(resultsViewModel);
            var transferResultsViewer = new DataTransferResultsView()
            {
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };

            transferResultsViewer.Initialize(resultsViewModel);
            transferResultsViewer.Closed += OnDialogClosed;

            _owner.ApplyAndRemoveOpacity(transferResultsViewer.ShowDialog);
        }

        private Action<DataTransferResultsViewModel> UpdateList(DataTransferResultsViewModel startingViewModel)
        {
            return (DataTransferResultsViewModel additionalDataTransferResults) =>
            {
                foreach (var item in additionalDataTransferResults.TransferItems)
                {
                    startingViewModel.TransferItems.Add(item);
                }
            };
        }

        /// <summary>
        /// Reset the ShowResults action
        /// </summary>
        private void OnDialogClosed(object sender, EventArgs eventArgs)
        {
            var dialog = (DataTransferResultsView)sender;

            dialog.Closed -= OnDialogClosed;
            ShowResults = ShowDialog;
        }

        public void Dispose()
        {
            _dataTransferMessageSubscriptionToken.Dispose();
        }
    }
}
