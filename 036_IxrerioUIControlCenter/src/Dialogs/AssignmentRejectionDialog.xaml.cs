/*
 * Modal dialog that collects a rejection reason. Typing copies the text into
 * RejectAssignmentResult and enables OK only for a non-blank reason, and each button sets
 * Successful before closing so the caller can read the outcome afterwards.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixrerio.UI.ControlCenter.Dialogs
{
    using Shared.IoC;
    using Ixrerio.MP.ControlCenter.Model;

    public partial class AssignmentRejectionDialog
    {
        /// <summary>
        /// Starts with an empty reason and unsuccessful, so closing the window any other way reads
        /// as not confirmed.
        /// </summary>
        public RejectAssignmentResult RejectAssignmentResult { get; } = new RejectAssignmentResult(string.Empty, false);

        public AssignmentRejectionDialog()
        {
            InitializeComponent();
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            RejectAssignmentResult.Successful = true;
            Close();
        }

        private void UpdateOkButton()
        {
            _okButton.IsEnabled=!string.IsNullOrWhiteSpace(RejectAssignmentResult.Reason);
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            RejectAssignmentResult.Successful = false;
            Close();
        }

        private void OnReasonChanged(object sender, TextChangedEventArgs e)
        {
            RejectAssignmentResult.Reason = _reasonInput.Text;
            UpdateOkButton();
        }
    }
}
