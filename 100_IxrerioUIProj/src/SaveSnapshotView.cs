/*
 * Code-behind for a dialog that asks for a snapshot name. It shows the presenter's warnings in a
 * message box and puts keyboard focus on the name text box when the window loads and again after
 * each warning closes.
 */
namespace Ixrerio.UI.Proj
{
    using System.Windows;
    using Ixrerio.MP.Proj.Model;
    using Ixrerio.MP.Proj.Presenter;

    public partial class SaveSnapshotView
    {
        #region Ctor

        public SaveSnapshotView()
        {
            InitializeComponent();

            // The window takes its size from its XAML content rather than a fixed width and
            // height.
            SizeToContent = SizeToContent.WidthAndHeight;
           
        }

        protected override void OnInitialize(SaveSnapshotPresenter presenter)
        {
            // Listen to events
            presenter.EventShowWarning += ShowWarningMessage;
            Loaded += SaveSnapshotView_Loaded;
            base.OnInitialize(presenter);
        }

        protected override void OnClosedCleanUp()
        {
            // Removing the handler drops the presenter's reference to this closed window, so later
            // warnings are not sent to it.
            DisconnectEvents();
            base.OnClosedCleanUp();

        }

        void DisconnectEvents()
        {
          
            if (_presenter != null)
            {
                // Stop listening to events
                _presenter.EventShowWarning -= ShowWarningMessage;

            }
        }

        #endregion

        #region Event Handlers

        private void ShowWarningMessage(string msg)
        {
            Core.UI.MessageBoxNew.Warning(this, msg, ShowWarningClosed);
        }

        private void ShowWarningClosed(Core.MP.Model.Result result, Core.MP.Model.MessageBoxModel messageBoxModel)
        {
            // Closing the message box takes focus away, so focus goes back to the name box.
            FocusTextbox();
        }

        void SaveSnapshotView_Loaded(object sender, RoutedEventArgs e)
        {
            FocusTextbox();
        
        }

        void FocusTextbox()
        {
            _tbSnapshotName.Focus();
        }

        # endregion

    }
}
