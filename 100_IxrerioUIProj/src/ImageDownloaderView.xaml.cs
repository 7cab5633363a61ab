/*
 * Code-behind for the image download window. It binds Enter to a forward action, subscribes to the
 * presenter's error and confirmation events, hands a child presenter to the embedded explorer, and
 * uses the presenter as data context. Errors reach the alert through the Dispatcher, while
 * confirmation requests open a modal dialog owned by this view.
 */
using System;
using System.Windows.Controls;
using Ixrerio.MP.Proj.Model.UI;
using Ixrerio.MP.Proj.Presenter.UI;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.Res;
using Core.Sys;
using System.Windows.Input;
using Ixrerio.Busi;
using System.Windows;

namespace Ixrerio.UI.Proj
{
    public partial class ImageDownloaderView
    {
        public ImageDownloaderView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize(ImageDownloaderPresenter presenter)
        {
            //#893 - Pressing Enter moves forward
            var enterKeyBindingCommand = new RelayCommand(EnterPressed);
            // The binding is added before the null check, so Enter is bound even without a
            // presenter; EnterPressed then does nothing.
            var kb = new KeyBinding(enterKeyBindingCommand, Key.Return, ModifierKeys.None);
            InputBindings.Add(kb);

            _presenter = presenter;
            // With no presenter, no events are wired and base.OnInitialize is not called.
            if (_presenter == null)
                return;

            _presenter.AerialImageDownload_Error += _presenter_AerialImageDownload_Error;
            _presenter.ShowConfirmImageDownloadMessage += _presenter_ShowConfirmImageDownloadMessage;

            _imageDownloaderExplorer.Initialize(_presenter.CreateImageDownloaderExplorerPresenter());
            DataContext = presenter;

            base.OnInitialize(presenter);
        }

        void _presenter_AerialImageDownload_Error(string errorMsg)
        {
            Action<string> action = createAlert;
            // BeginInvoke queues createAlert on the view's Dispatcher and returns without waiting
            // for the alert.
            Dispatcher.BeginInvoke(action, errorMsg);
        }

        /// <summary>
        /// This just puts up an alert message box to the user. Doesn't do anything else.
        /// </summary>
        /// <param name="errorMsg">The error msg.</param>
        private void createAlert(string errorMsg)
        {
            // A fixed width of 350 with wrapping keeps long messages from stretching the alert.
            var tb = new TextBlock { 
                Text = errorMsg, 
                TextWrapping = TextWrapping.Wrap, 
                Width = 350 };

            var parameters = new DialogParameters { Content = tb, Owner = this };
            RadWindow.Alert(parameters);
        }

        void _presenter_ShowConfirmImageDownloadMessage(string msg, Action action, Action showMoreInfo)
        {
            var dialog = new ConfirmImageDownloadDialog();
            dialog.Initialize(msg, action, showMoreInfo);
            dialog.SetOwner(this);
            // ShowDialog is modal, so this handler returns only after the dialog closes.
            dialog.ShowDialog();
        }

        /// <summary>
        /// Previews the location in change location mode, otherwise continues.
        /// </summary>
        private void EnterPressed()
        {
            if (_presenter == null)
                return;
            // In change-location mode, Enter previews the location instead of running the continue
            // command.
            if (_presenter.IsChangeLocationMode)
                _presenter.PreviewButton_Click();
            else
                _presenter.ContinueClickCommand.Execute(null);
        }

        public string Cancel
        {
            get
            {
                return RS.CANCEL;
            }
        }
    }
}
