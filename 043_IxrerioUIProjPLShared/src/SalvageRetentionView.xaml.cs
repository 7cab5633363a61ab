using System;
using System.Windows;
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.ProjPLShared
{
    /// <summary>
    /// Interaction logic for SalvageRetentionView.xaml
    /// </summary>
    public partial class SalvageRetentionView : SalvageRetentionViewWrapper
    {

        public SalvageRetentionView()
        {
            InitializeComponent();
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        protected override void OnInitialize(SalvageRetentionPresenter presenter)
        {
            base.OnInitialize(presenter);

            // Replace all language ids with text
            LanguageReplacer.Replace(this);

            // Field states are set before the warning and focus handlers are attached, so anything
            // raised during this call reaches no handler.
            _presenter.SetFieldStates();

            HookupDelegates();
            
            AttachSubViews();
		}

        // --------------------------------
        // Method that wires up subviews and the methods that fire from the presenter
        // --------------------------------
        private void AttachSubViews()
        {
            _amt.Initialize(_presenter.AmountPresenter);

            // Only the picklist is checked for null; _amt is used above without a check.
            if(_picklist != null)
                _picklist.Initialize(_presenter.RMPPresenter);
        }

        // --------------------------------
        // Method that wires up subviews and the methods that fire from the presenter
        // --------------------------------
        private void HookupDelegates()
        {
            _presenter.WarningNoParent += ShowWarningNoParent;
            _presenter.AmountFocus += AmountFocus;

            // Initialized runs after both handlers are attached, so a warning or focus request it
            // raises is shown.
            _presenter.Initialized();
        }

        public void ShowWarningNoParent(String message)
        {
            // A null owner and an empty callback give a warning that is not tied to this window
            // and needs nothing done after it closes.
            MessageBoxNew.Warning(null, message, (o, e) => { });
        }

        // --------------------------------
        // Method that forces the focus into the amt box.  
        // Will be called from the presenter when user attempts to enter .5 into the restored field
        // --------------------------------
        public void AmountFocus()
        {
            // Called from the presenter when the restored entry is rejected, so the user can
            // correct the amount.
            _amt.Focus();
        }

        // --------------------------------
        // UI control handling methods.
        // --------------------------------
        private void _closeBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.CancelClicked();
        }

        // --------------------------------
        // UI control handling methods.
        // --------------------------------
        private void _okBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.OKClicked();
        }

        // --------------------------------
        // Method to handle pressing the Enter key to work as though user clicked _okBtn.
        // --------------------------------
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter goes through the same OK path as the button, and marking the event handled
                // stops it from reaching other handlers.
                _okBtn_Click(this, new RoutedEventArgs());
                e.Handled = true;
            }
        }

    }
}
