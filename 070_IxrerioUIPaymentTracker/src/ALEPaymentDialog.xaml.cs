using System.Runtime.CompilerServices;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;

namespace Ixrerio.UI.PaymentTracker
{
	/// <summary>
    /// Interaction logic for ALEPaymentDialog.xaml
    /// </summary>
    public partial class ALEPaymentDialog : DialogBase
    {
        private ALEPaymentViewModel _viewModel;

        /// <summary>
        /// The constructor is private so that the dialog is only built through the static
        /// ShowDialog, which always calls Initialize first.
        /// </summary>
        private ALEPaymentDialog()
		    : base(false)
        {
            InitializeComponent();
	        LanguageReplacer.Replace(this);
        }

	    private void Initialize([NotNull] ALEPaymentViewModel vm)
		{
			_viewModel = vm;
		    DataContext = _viewModel;
            // These subscriptions keep the view model linked to this window. They are removed in
            // OnClosedCleanUp before the base cleanup clears the DataContext.
            _viewModel.CloseDialog += Close;
		    _viewModel.ShowYesNoMessage += ShowYesNoMessage;
		}

        private void ShowYesNoMessage(string message, MessageBoxModel.MessageBoxDialogClosed callback)
        {
            MessageBoxNew.YesNoQuestion(this, message, callback);          
        }
        /// <summary>
        /// Unreference viewmodel events if the ALEPaymentDialog is closed without using the button.
        /// </summary>
		protected override void OnClosedCleanUp()
		{
            if (this._viewModel != null)
            {
                this._viewModel.CloseDialog -= Close;
                this._viewModel.ShowYesNoMessage -= ShowYesNoMessage;
                // Clearing the field makes a second cleanup call do nothing.
                this._viewModel = null;
            }
            base.OnClosedCleanUp();
		}

	    /// <summary>
	    /// Static method to open a Loss of Use Expenses Dialog with the data from row
	    /// </summary>
	    /// <param name="owner">Parent Dialog Needed for Telerik</param>
	    /// <param name="vm">ViewModel</param>
	    public static void ShowDialog([NotNull] UIWindowBase owner, [NotNull] ALEPaymentViewModel vm)
	    {
			var dialog = new ALEPaymentDialog();
			dialog.Initialize(vm);
			dialog.ShowDialog(owner);
	    }
    }
}
