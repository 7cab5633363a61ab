/*
 * Shows a modal dialog for recutting one payment row. The constructor is private, so ShowDialog is
 * the only entry: it builds a view model from the row and the OK callback, attaches it, and shows
 * the dialog over the owner. The view model's CloseDialog event closes the dialog and is unhooked
 * on cleanup.
 */
using System;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;

namespace Ixrerio.UI.PaymentTracker
{
  public partial class RecutPaymentDialog
  {
    private RecutPaymentDialog() : base(false)
    {
      this.InitializeComponent();
    }

    private void Initialize([NotNull] RecutPaymentViewModel model)
    {
      _viewModel = model;
      this.DataContext = model;
      _viewModel.CloseDialog += Close;
    }

    public static void ShowDialog([NotNull] Action<string, DateTime, string, PTPayRow> okCallback, [NotNull] PTPayRow row, UIWindowBase owner)
    {
      var recutPaymentDialog = new RecutPaymentDialog();
      var viewModel = new RecutPaymentViewModel();
      viewModel.Initialize(okCallback, row);
      recutPaymentDialog.Initialize(viewModel);
      recutPaymentDialog.ShowDialog(owner);
    }

    protected override void OnClosedCleanUp()
    {
      _viewModel.CloseDialog -= Close;
      base.OnClosedCleanUp();
    }

    [NotNull]
    private RecutPaymentViewModel _viewModel;
  }
}
