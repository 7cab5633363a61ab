/*
 * Shows a ReceiptFormViewModel in a modal window: the static ShowDialog builds the window, calls
 * Initialize to hook the view model's close, full-image and message events and set it as
 * DataContext, and then shows it. When the window loads, focus goes to the description field, and
 * this happens only once. OnClosedCleanUp detaches the same three handlers and releases the named
 * number-box controls, so the view model keeps no reference to the closed window.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;
using Core.UI.Converters;
using Core.UI.WPF;
using System.Windows;
using Core.UI.Extended;
using Core.Data.Res;
using Telerik.Windows.Controls.GridView;


namespace Ixrerio.UI.PaymentTracker
{
    /// <summary>
    /// Interaction logic for ReceiptFormDialog.xaml
    /// </summary>
    public partial class ReceiptFormDialog
    {

        #region Fields

        /// <summary>
        /// Set only by Initialize and cleared in OnClosedCleanUp. It is null before Initialize and
        /// after close, which is why cleanup checks it first.
        /// </summary>
        private ReceiptFormViewModel _viewModel;

        #endregion

        #region Ctors

        public ReceiptFormDialog()
            : base(false)
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run after construction and before the window is shown, because the bindings and the
        /// Close call depend on the DataContext and the event wiring set here.
        /// </summary>
        private void Initialize([NotNull]ReceiptFormViewModel vm)
        {
            _viewModel = vm;
            _viewModel.CloseDialog += Close;
            _viewModel.ShowFullImage += ShowFullImage;
            _viewModel.ShowMessage += ShowMessage;
            DataContext = _viewModel;
            _cbvOverDef.SetNumberBox<NumberBoxPT>();
            _cbvQty.SetNumberBox<NumberBoxPT>();
            Loaded += ReceiptFormDialog_Loaded;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The empty callback means the user's response to the warning is not acted on.
        /// </summary>
        private void ShowMessage(string obj)
        {
            MessageBoxNew.Warning(this, obj, (r, m) => { });
        }

        private void ShowFullImage([NotNull]byte[] image, [NotNull]string name, [CanBeNull]Action removeCallback, [NotNull] Action<byte[]> rotateCallback)
        {
            ViewImageDialog.ShowDialog(image, name, removeCallback, rotateCallback);
        }

        /// <summary>
        /// Removing each handler drops the view model's references to this window, so a view model
        /// that outlives the dialog cannot call Close or show messages through it afterwards.
        /// </summary>
        protected override void OnClosedCleanUp()
        {
            if (_viewModel != null)
            {
                _viewModel.CloseDialog -= Close;
                _viewModel.ShowFullImage -= ShowFullImage;
                _viewModel.ShowMessage -= ShowMessage;
                _viewModel = null;
            }

            if (_cbvQty != null)
            {
                _cbvQty.CleanUpControl();
            }

            if (_cbvOverDef != null)
            {
                _cbvOverDef.CleanUpControl();
            }

            if (_cbvTaxRate != null)
            {
                _cbvTaxRate.CleanUpControl();
            }


            if (_cbvTotalPriceAfterTax != null)
            {
                _cbvTotalPriceAfterTax.CleanUpControl();
            }

            if (_cbvTotalPriceBeforeTax != null)
            {
                _cbvTotalPriceBeforeTax.CleanUpControl();
            }


            base.OnClosedCleanUp();
        }

        public static void ShowDialog(
            [NotNull] UIWindowBase owner, [NotNull] ReceiptFormViewModel viewModel)
        {
            var dialog = new ReceiptFormDialog();
            dialog.Initialize(viewModel);
            dialog.ShowDialog(owner);
        }

        private void ReceiptFormDialog_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself, so focus is set only on the first Loaded and not again
            // if the window is loaded a second time.
            Loaded -= ReceiptFormDialog_Loaded;
            SetFocus();
        }

        private void SetFocus()
        {
            _desc.Focus();
        }

        #endregion

    }

}
