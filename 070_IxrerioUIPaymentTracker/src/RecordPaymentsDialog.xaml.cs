/*
 * Shows the payment-recording view model in a modal dialog. Both static ShowDialog overloads build
 * the dialog, call Initialize to set the data context and hook the view model's events, then show
 * it against a control or a window owner. Through those events the view model can close the
 * dialog, ask a yes/no question, get the dialog itself as its owner window, and switch whether the
 * dialog may close. OnClosedCleanUp unhooks the same four handlers, so the view model holds no
 * reference to the closed dialog.
 */
using Core.MP.Model;
using Core.UI;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.MP.Proj.Model.PaymentTracker;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;
using Ixrerio.UI.Converters;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Ixrerio.UI.PaymentTracker
{
  public partial class RecordPaymentsDialog : DialogBase
  {
    public RecordPaymentsDialog()
      : base(true)
    {
      Core.UI.LanguageReplacer.Replace(this);
      InitializeComponent();
    }

    /// <summary>
    /// Must run before the dialog is shown; each call adds the handlers again, and close unhooks
    /// only the view model stored last.
    /// </summary>
    public void Initialize([NotNull] RecordPaymentsViewModel viewModel)
    {
      DataContext = viewModel;
      _viewModel = viewModel;
      _viewModel.CloseDialog += Close;
      _viewModel.ShowYesNoMessage += ShowYesNoMessage;
      _viewModel.GetIwin32Window += GetOwnerWindow;
      _viewModel.UpdateCanClose += _viewModel_UpdateCanClose;
    }

    public static void ShowDialog([NotNull] RecordPaymentsViewModel viewModel, ControlBase owner)
    {
      var paymentTrackerDetailDialog = new RecordPaymentsDialog();
      paymentTrackerDetailDialog.Initialize(viewModel);
      paymentTrackerDetailDialog.ShowDialog(owner);
    }

    public static void ShowDialog([NotNull] RecordPaymentsViewModel viewModel, UIWindowBase owner)
    {
      var paymentTrackerDetailDialog = new RecordPaymentsDialog();
      paymentTrackerDetailDialog.Initialize(viewModel);
      paymentTrackerDetailDialog.ShowDialog(owner);
    }

    protected override void OnClosedCleanUp()
    {
      if (_viewModel != null)
      {
        _viewModel.CloseDialog -= Close;
        _viewModel.ShowYesNoMessage -= ShowYesNoMessage;
        _viewModel.GetIwin32Window -= GetOwnerWindow;
        _viewModel.UpdateCanClose -= _viewModel_UpdateCanClose;
        _viewModel = null;
      }
      base.OnClosedCleanUp();
    }

    private object GetOwnerWindow()
    {
      return this;
    }

    /// <summary>
    /// Pushes the new check state into the bound source first, so UpdateFromCoverageChange reads
    /// the changed value and not the old one.
    /// </summary>
    private void CheckBox_Checked(object sender, RoutedEventArgs e)
    {
      if (sender is CheckBox)
      {
        var checkBox = sender as CheckBox;
        UpdateCheckBoxSource(checkBox);
      }

      _viewModel.UpdateFromCoverageChange();
    }

    private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
    {
      if (sender is CheckBox)
      {
        var checkBox = sender as CheckBox;
        UpdateCheckBoxSource(checkBox);
      }

      _viewModel.UpdateFromCoverageChange();
    }

    private void UpdateCheckBoxSource(CheckBox checkBox)
    {
      var bindingExpression = checkBox.GetBindingExpression(ToggleButton.IsCheckedProperty);
      if (bindingExpression != null)
      {
        bindingExpression.UpdateSource();
      }
    }

    private void ShowYesNoMessage(string message, MessageBoxModel.MessageBoxDialogClosed callback)
    {
      MessageBoxNew.YesNoQuestion(this, message, callback);
    }

    /// <summary>
    /// Stores the flag in CanClose, then applies the window style again after the change.
    /// </summary>
    private void _viewModel_UpdateCanClose(bool obj)
    {
      CanClose = obj;
      this.SetWindowStyle();
    }

    private RecordPaymentsViewModel _viewModel;
  }
}
