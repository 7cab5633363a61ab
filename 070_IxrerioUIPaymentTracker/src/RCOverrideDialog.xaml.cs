using System.Windows;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;

namespace Ixrerio.UI.PaymentTracker
{
  /// <summary>
  /// Interaction logic for RCOverrideDialog.xaml
  /// </summary>
  public partial class RCOverrideDialog : DialogBase
  {
    RCOverrideViewModel _viewModel;

    #region Constructors

    /// <summary>
    /// The constructor is private; dialogs are made only through ShowDialog so that Initialize
    /// always runs.
    /// </summary>
    RCOverrideDialog() : base(true)
    {
      InitializeComponent();
      _newAmount.SetNumberBox<NumberBoxPT>();
      LanguageReplacer.Replace(this);
    }

    #endregion Constructors

    #region Methods

    protected override void OnClosedCleanUp()
    {
      if (_viewModel != null)
      {
        // Unhooks the view-model events so the closed dialog is no longer referenced from the view
        // model.
        _viewModel.CloseDialog -= Close;
        _viewModel.ShowMissingReasonMessage -= _viewModel_ShowMissingReasonMessage;
        _viewModel = null;
      }

      base.OnClosedCleanUp();
    }

    void Initialize([NotNull] RCOverrideViewModel viewModel)
    {
      _viewModel = viewModel;
      _viewModel.CloseDialog += Close;
      DataContext = viewModel;
      _viewModel.ShowMissingReasonMessage += _viewModel_ShowMissingReasonMessage;
      // The number boxes are set up again once the view model is known; the constructor already
      // set _newAmount.
      _newAmount.SetNumberBox<NumberBoxPT>();
      _approvedARC.SetNumberBox<NumberBoxPT>();
    }

    void _viewModel_ShowMissingReasonMessage(string message)
    {
      MessageBoxNew.Info(this, message, (r, m) =>
      {
      });
    }

    /// <summary>
    /// Shows the dialog
    /// </summary>
    /// <param name="owner">The owner.</param>
    /// <param name="name">The name.</param>
    /// <param name="viewModel">The view model.</param>
    static public void ShowDialog([NotNull] UIWindowBase owner, [CanBeNull] string name, [NotNull] RCOverrideViewModel viewModel)
    {
      var dlg = new RCOverrideDialog();
      dlg.Initialize(viewModel);
      dlg.ShowDialog(owner);
    }

    /// <summary>
    /// Creates a payment callback that forwards to the row callback for the given row
    /// </summary>
    /// <param name="row">The row.</param>
    /// <param name="callback">The row callback.</param>
    [NotNull]
    static public RCPaymentCallback CreateCallback([NotNull] PTRow row, [NotNull] RCPaymentCallbackRow callback)
    {
      // Binds the row into the callback so the dialog's callback needs no row argument.
      return (amount, notes, reason, otherReason) =>
      {
        callback(row, amount, notes, reason, otherReason);
      };
    }

    #endregion Methods
  }
}
