/*
 * Sync progress sub-view. Initialize gives the presenter a ShowCustomDialog callback that shows a
 * custom-button message box owned by this control. CleanUpControl, which LoginView calls on close,
 * removes that callback and cleans up the progress control.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Proj.Presenter.Login;

namespace Ixrerio.UI.Login
{
    public class SyncProgressWrapper :
        LoginSubView<SyncProgressPresenter>
    {
    }

    public partial class SyncProgress
    {
        public SyncProgress()
        {
            InitializeComponent();
        }

        internal override void Initialize(SyncProgressPresenter presenter)
        {
            base.Initialize(presenter);
            presenter.ShowCustomDialog = ShowCustomDialog;
        }

        private void ShowCustomDialog(string message, List<MessageButtonInfo> buttons)
        {
            var info = new MessageBoxInfo
            {
                Owner = this,
                CustomButtons = buttons
            };

            MessageBoxNew.Show(MessageType.Custom, message, info, MessageBoxAutoId.SyncingDotDotDotDialog_Message);
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();
            // Clearing the callback stops the presenter from opening dialogs owned by this control
            // after cleanup.
            Presenter.ShowCustomDialog = null;
            _progressControl?.Cleanup();
        }
    }
}
