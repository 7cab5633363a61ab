/*
 * Hosts the migration tool's side-bar menu, taking its menu and header bindings from the
 * presenter. Menu items are turned into views by their type name. Key presses go to the side bar
 * before the window. Closing only hides the window until both the project and the user data
 * finished markers exist.
 */
using System;
using System.Windows.Input;
using DataMigrationTool.Presenter;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.UI.Low;

namespace DataMigrationTool.View
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The presenter (App.RunTrickler's) is the window's and the side bar header's DataContext.
        /// </summary>
        public MainWindow(MainPresenter presenter)
        {
            InitializeComponent();
            DataContext = presenter;
            _sbControl.HeaderControl.DataContext = presenter;

            // The view factory is set before the menu is built and the default item selected, so
            // the side bar can turn that selection into a view.
            _sbControl.GetControlFunc = GetControl;
            _sbControl.InitializeMenu(presenter.MainMenu);
            // The default selection is started but not awaited, so the constructor returns before
            // it completes.
            _ = presenter.MainMenu.SelectDefaultItemAsync();

            var iconUri = new Uri("pack://application:,,,/DataMigrationTool;component/Resources/datamigrationtool.ico", UriKind.RelativeOrAbsolute);
            Icon = System.Windows.Media.Imaging.BitmapFrame.Create(iconUri);
        }

        protected override void OnClosedCleanUp()
        {
            base.OnClosedCleanUp();
            // Clearing the factory drops the side bar's reference to this window's method.
            if (_sbControl != null)
                _sbControl.GetControlFunc = null;
        }

        private void DisplayPopup()
        {
            var popup = new PopupMessage
            {
                Owner = this
            };

            popup.ShowDialog();
        }

        public void ShowPopupMessage()
        {
            ApplyAndRemoveOpacity(this, DisplayPopup);
        }

        private NotifyControl GetControl(MenuItemBase menuItem)
        {
            // Matching is on the runtime type's simple name; a null item or any other type yields
            // null.
            switch (menuItem?.GetType().Name)
            {
                case "QueuedProjectsMenu":
                    return new QueuedProjectsView();
                case "HistoryMenu":
                    return new HistoryView();
            }

            return null;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // A key the side bar handles is marked handled and not passed to the base window.
            var hasprocessed = _sbControl.ProcessKeyDown(e);
            e.Handled = hasprocessed;
            if (!hasprocessed)
                base.OnPreviewKeyDown(e);
        }

        private void MainWindow_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If either marker file is missing, the close is cancelled and the window is hidden
            // instead, so the process keeps running in the tray.
            if (!App.HasProjectDataFinished || !App.HasUserDataFinished)
            {
                e.Cancel = true;
                (sender as MainWindow)?.Hide();
            }
        }
    }
}
