/*
 * Window for importing pack-out data. Initialize sets the view model as the DataContext and gives
 * it three callbacks: close this window, show a plain message box, and ask for a save location.
 * With these, the view model drives the UI without touching window types. The save dialog defaults
 * to .inv files and passes an opened stream on only when the user confirms. Activating a grid row
 * runs OkCommand. The radio buttons and their inputs keep checked state and focus in step.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.Global.ViewModel;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// PackOutImportView.xaml 的交互逻辑
    /// </summary>
    public partial class PackOutImportView : UIWindowBase
    {
        private PackOutImportViewModel _viewModel;

        public PackOutImportView()
        {
            this.InitializeComponent();            
        }

        public void Initialize(PackOutImportViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = viewModel;

            viewModel.CloseWindowEvent = Close;
            viewModel.ShowMessageBox = ShowMessageBox;
            viewModel.OpenSaveDialog = OpenSaveDialog;
        }

        private void OpenSaveDialog(string fileName, Action<Stream> onComplete)
        {
            var sfd = new Microsoft.Win32.SaveFileDialog();
            sfd.DefaultExt = "inv";
            sfd.Filter = "Inventory data file (*.inv)|*.inv|All files (*.*)|*.*";
            sfd.FileName = fileName;

            // The handler is declared as null first, so the lambda can refer to itself when it
            // unsubscribes.
            CancelEventHandler onOk = null;
            onOk = (sender, args) =>
                {
                    // FileOk fires only when the user accepts a file name. If the dialog is
                    // cancelled, onComplete is never called, and the stream from OpenFile is
                    // simply passed on to it.
                    SysAction.RunAction(onComplete,
                                        sfd.OpenFile());

                    sfd.FileOk -= onOk;
                };

            sfd.FileOk += onOk;

            // ShowDialog's result is ignored; all the work happens in the FileOk handler.
            sfd.ShowDialog();
        }

        public Action WindowClosed;
        protected override void OnClosed(EventArgs e)
        {
            // WindowClosed listeners are notified before the base close handling runs.
            SysAction.RunAction(WindowClosed);

            base.OnClosed(e);
        }

        private void GridViewDataControl_OnRowActivated(object sender, RowEventArgs e)
        {
            // Activating a row does the same as the OK command, with a null parameter.
            _viewModel.OkCommand.Execute(null);
        }

        private void ShowMessageBox(string message)
        {
            System.Windows.MessageBox.Show(message);
        }

        private void ToggleButton_OnChecked(object sender, RoutedEventArgs e)
        {
            // Focus is moved only while the window is visible.
            if (Visibility == Visibility.Visible)
            {
                if (sender == _newProjectRadioButton)
                {
                    _newProjectText.Focus();
                }
                else if (sender == _existingProjectRadioButton)
                {
                    _existingProjectGrid.Focus();
                }
            }
        }

        void _existingProject_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing an input checks its matching radio button, and checking a radio button
            // focuses its input. The IsChecked == false guard skips the assignment when the button
            // is already checked, so the two handlers do not retrigger each other.
            if (_existingProjectRadioButton.IsChecked == false)
                _existingProjectRadioButton.IsChecked = true;
        }

        void _newProjectText_OnGotFocus(object sender, RoutedEventArgs e)
        {
            if (_newProjectRadioButton.IsChecked == false)
                _newProjectRadioButton.IsChecked = true;
        }

    }
}
