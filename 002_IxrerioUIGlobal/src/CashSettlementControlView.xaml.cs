/*
 * Code-behind for a password entry control. Initialize binds the control to its presenter and
 * listens for failure notices. Pressing Return hands the typed password to the presenter. On
 * failure the control shows the message and selects the password again so it can be retyped.
 */
using System.Windows.Controls;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;

using System.Windows;
using System.Windows.Input;

using Key = System.Windows.Input.Key;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Interaction logic for CashSettlementControlView.xaml
    /// </summary>
    public partial class CashSettlementControlView : IViewControl<CashSettlementControlPresenter, CashSettlementControlModel>
    {
        /// <summary>
        /// This is null until Initialize runs, so Initialize must come before any key handling.
        /// </summary>
        private CashSettlementControlPresenter _presenter;

        public CashSettlementControlView()
        {
            InitializeComponent();
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
        }

        public void Initialize(CashSettlementControlPresenter presenter)
        {
            _presenter = presenter;
            _presenter.PasswordFailed += PassFailed;
            DataContext = presenter;
            // Initialized is called after the DataContext is set, so bindings already point at the
            // presenter.
            presenter.Initialized();
        }
        private void PassFailed(string infoMessage)
        {
            MessageBoxNew.Info(this, infoMessage);
            _passwordBox.Focus();
            // Selecting all the text lets the next keystrokes replace the rejected password.
            _passwordBox.SelectAll();
        }

        private void CheckForEnterKeyDown(object sender, KeyEventArgs e)
        {
            // Only Return is acted on, and the event is not marked handled, so other keys reach
            // the box as usual.
            if (e.Key == Key.Return)
            {
                _presenter.EnterPressed(_passwordBox.Password);
            }
        }
    }
}
