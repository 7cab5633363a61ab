/*
 * Drives a registration window through its presenter. Button and link handlers ask the presenter
 * to switch between the license, registration and recovery grids. The presenter can close the
 * window and show messages through a delegate and an event that are set in the constructor and
 * cleared when the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.ControlCenter.Presenter;

namespace Ixrerio.UI.ControlCenter
{
    /// <summary>
    /// Interaction logic for XactNetRegistrationView.xaml
    /// </summary>
    public partial class XactNetRegistrationView : UIWindowBase
    {
        private readonly XactNetRegistrationPresenter _presenter;

        public XactNetRegistrationView(XactNetRegistrationPresenter presenter)
        {
            InitializeComponent();

            _presenter = presenter;
            DataContext = _presenter;
            _presenter.Close = CloseThis;

            _presenter.ShowMessage += ShowMessage;

            _companyTextBox.Focus();
        }

        private void ShowMessage(MessageType type, string message, MessageBoxInfo info, MessageBoxAutoId autoid)
        {
            MessageBoxNew.Show(type, message, info, autoid);
        }

        private void LicenseAgreementLinkMouseDown(object sender, MouseButtonEventArgs e)
        {
            _presenter.SwitchToLicenseAgreementGrid();
        }

        private void _licenseAcceptButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Accepting the license also ticks the agreement checkbox before returning to the
            // registration grid.
            _licenseAgreementCheckBox.IsChecked = true;
            _presenter.SwitchToRegisterXactNetGrid();
        }

        private void _switchToRegisterGrid(object sender, RoutedEventArgs e)
        {
            _presenter.SwitchToRegisterXactNetGrid();
        }

        private void _registrationAcceptButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Validation is switched on through the static flag first, and then OnChange is
            // called. The register command runs only if the parent grid's binding group commits
            // without a validation error; otherwise the click is marked handled and the command is
            // not executed.
            XactNetRegistrationPresenter.ValidationEnabled = true;
            _presenter.OnChange("");
            if (!_parentGrid.BindingGroup.CommitEdit())
            {
                e.Handled = true;
                return;
            }
            _presenter.RegisterXactNetAddressCommand.Execute(null);
        }

        private void _recoverExistingTab_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            _presenter.SwitchToRecoveryGrid();
        }

        private void _phoneTextBoxTextChanged(object sender, EventArgs e)
        {
            var textBox = sender as TextBox ?? _phoneTextBox;
            // Every non-digit is removed at once, so pasting "12a3" leaves "123"; setting the text
            // raises TextChanged again, which then finds nothing to remove.
            if (System.Text.RegularExpressions.Regex.IsMatch(textBox.Text, "[^0-9]"))
            {
                textBox.Text = System.Text.RegularExpressions.Regex.Replace(textBox.Text, "[^0-9]", "");
            }
        }
        
        private void Close(object sender, RoutedEventArgs routedEventArgs)
        {
            CloseThis();
        }

        private void CloseThis()
        {
            // With no arguments this call resolves to Window.Close rather than the two-argument
            // Close handler above, so it does not recurse.
            Close();
        }

        private void XactNetRegistrationView_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clearing the Close delegate and unsubscribing from ShowMessage stops the presenter
            // from calling back into this window after it closes.
            if(_presenter != null)
            {
                _presenter.Close = null;
                _presenter.ShowMessage -= ShowMessage;
            }
        }
    }
}
