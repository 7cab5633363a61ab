/*
 * Shows a modal smart list for a ReceiptSLViewModel. The static ShowDialog creates the window,
 * sets its owner, and wires the view model's events: opening a receipt form as a child dialog,
 * exporting the grid to Excel, printing with or without preview, and closing. The newest instance
 * is kept in a static field until OnClosedCleanUp, which calls the view model's CleanUp, detaches
 * every handler and clears the field.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Data.Res;
using Core.Sys;
using Core.UI;
using System.Windows.Controls;
using Core.UI.Converters;
using Core.UI.Extended;
using Core.UI.Reporting;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;
using Core.UI.WPF;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;


namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// Interaction logic for ReceiptSLDialog.xaml
    /// </summary>
    public partial class ReceiptSLDialog
    {
        #region Fields

        private ReceiptSLViewModel _viewModel;
        /// <summary>
        /// Holds the most recently shown dialog; each ShowDialog call overwrites it and closing
        /// resets it to null.
        /// </summary>
        private static ReceiptSLDialog _dialog;

        #endregion

        #region Ctors

        /// <summary>
        /// Private, so instances are created only through ShowDialog.
        /// </summary>
        private ReceiptSLDialog()
            : base(false)
        {
            InitializeComponent();
        }

        private void Initialize([NotNull] ReceiptSLViewModel viewModel)
        {
            _viewModel = viewModel;
            _viewModel.ShowForm += ViewModelShowForm;
            _viewModel.SendToExcel += SendToExcelHandler;
            _viewModel.PrintPreviewEvent += PrintPreviewHandler;
            _viewModel.PrintEvent += PrintHandler;
            _viewModel.CloseDialog += Close;
            DataContext = viewModel;
        }

        /// <summary>
        /// Passing this window as owner makes the receipt form a child of the list.
        /// </summary>
        private void ViewModelShowForm([NotNull] ReceiptFormViewModel viewModel)
        {
            ReceiptFormDialog.ShowDialog(this, viewModel);
        }

        #endregion

        #region Methods

        protected override void OnClosedCleanUp()
        {
            if (_viewModel != null)
            {
                _viewModel.CleanUp();
                _viewModel.SendToExcel -= SendToExcelHandler;
                _viewModel.ShowForm -= ViewModelShowForm;
                _viewModel.PrintPreviewEvent -= PrintPreviewHandler;
                _viewModel.PrintEvent -= PrintHandler;
                _viewModel.CloseDialog -= Close;
                _viewModel = null;
            }

            base.OnClosedCleanUp();
            _dialog = null;
        }

        private void Print(bool showPreview)
        {
            // The third argument is !showPreview, so a preview request passes false and a direct
            // print passes true; both print the same grid.
            var p = new SLPrinting(ColScaleTypes.OneFix, true) { SecondaryView = null, GridView = ReceiptSmartLsit.GridView };
            p.SendToPDF(new[] { string.Empty }, RS.GLOBAL_SMART_LIST, !showPreview, false);
        }

        private void PrintPreviewHandler()
        {
            Print(true);
        }

        private void PrintHandler()
        {
            Print(false);
        }

        private void SendToExcelHandler()
        {
            // Skips the export when the grid control does not exist.
            if (ReceiptSmartLsit != null)
                SLGridUtils.SendToExcel((GridViewDataControl) ReceiptSmartLsit.GridView, true);
        }

        public static void ShowDialog(
            [NotNull] UIWindowBase owner, [NotNull] ReceiptSLViewModel viewModel)
        {
            // The owner is set before Initialize and before the window is shown, so the dialog
            // opens as a child of the owner window.
            _dialog = new ReceiptSLDialog();
            _dialog.SetOwner(owner);
            _dialog.Initialize(viewModel);
            _dialog.ShowDialog();
        }
        #endregion
    }
}
