/*
 * Code-behind for a collaboration import window. After the XAML is loaded, LanguageReplacer is run
 * over the window, and OnInitialize points the presenter's EventPrint callback at direct printing
 * before base initialization. The OK and Print buttons only forward clicks to the presenter, which
 * builds the report and calls back through OnEventPrint. Enter or Escape closes the window.
 */
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using Ixrerio.MP.EWD.Model.XactContents.Collaboration;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.EWD.XactContents.Collaboration
{
    /// <summary>
    /// Interaction logic for CollaborationImportView.xaml
    /// </summary>
    public partial class CollaborationImportView : CollaborationImportViewWrapper
    {
        public CollaborationImportView()
        {
            InitializeComponent();
            Core.UI.LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// The callback is assigned before base.OnInitialize so it is already set when base
        /// initialization runs.
        /// </summary>
        protected override void OnInitialize(CollaborationImportViewModel viewModel)
        {
            // Set Callback for printing
            _presenter.EventPrint = OnEventPrint;

            base.OnInitialize(viewModel);
        }

        /// <summary>
        /// Prints the report string the presenter supplies, using its Xm8State and dialog title.
        /// </summary>
        private void OnEventPrint(string logReportString)
        {
            Ixrerio.UI.PrintLib.PrintLibUI.DirectPrintFromString(logReportString, _presenter.Xm8State, _presenter.DialogTitle);
        }

        /// <summary>
        /// Marked handled before closing; base.OnKeyDown still runs for every key.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Close on Enter or Escape
            if (e.Key == Key.Return || e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }

            base.OnKeyDown(e);
        }
        private void _okBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.OKButtonClicked();
        }

        private void _printBtn_Click(object sender, RoutedEventArgs e)
        {
            _presenter.PrintButtonClicked();
        }
    }
}
