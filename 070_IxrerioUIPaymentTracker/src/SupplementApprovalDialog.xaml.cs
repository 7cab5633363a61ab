/*
 * Modal dialog for a SuppCorrViewModel. ShowDialog builds it through a private constructor, and
 * Initialize connects the model's close request, change-warning delegate and info-message event to
 * the dialog and makes the model its DataContext. OnClosedCleanUp undoes that wiring when the
 * dialog closes. The change warning is a yes/no confirmation whose header and text depend on
 * whether the model's Type is a correction or a supplement, and the user's answer goes back to the
 * model through a callback.
 */
using System;
using System.Windows;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.ViewModel.PaymentTracker;

namespace Ixrerio.UI.PaymentTracker
{
  public partial class SuppCorrDialog : DialogBase
  {
    private SuppCorrViewModel _viewModel = null;

    private SuppCorrDialog()
    {
      InitializeComponent();
    }

    private void Initialize([NotNull]SuppCorrViewModel viewModel)
    {
      _viewModel = viewModel;
      _viewModel.CloseDialog += Close;
      // This is a plain delegate property, not an event, so cleanup clears it by assigning null.
      _viewModel.ShowChangeWarning = ViewModelShowChangeWarning;
      _viewModel.ShowInfoWithNoParentEvent += this._viewModel_ShowInfoWithNoParentEvent;
      this.DataContext = _viewModel;
    }

    void _viewModel_ShowInfoWithNoParentEvent(string obj)
    {
      MessageBoxNew.Info(this, obj, (Result result, MessageBoxModel model) => { });
    }

    private void ViewModelShowChangeWarning(Action<Result> onComplete)
    {
      DialogParameters parameters = new DialogParameters();

      // A null model yields "ERROR", and any Type other than Correction is treated as a
      // supplement.
      parameters.Header = _viewModel == null
        ? "ERROR"
        : _viewModel.Type == EstChangeType.Correction
          ? RS.PMT_TRACKER_CORRECTED_EST
          : RS.PMT_TRACKER_SUPP_EST;

      parameters.Content = new System.Windows.Controls.TextBlock()
      {
        Text = _viewModel == null
          ? "ERROR"
          : _viewModel.Type == EstChangeType.Correction
            ? RS.PMT_TRACKER_CORRECTED_EST_WARN
            : RS.PMT_TRACKER_SUPP_EST_WARN,
        TextWrapping = TextWrapping.Wrap
      };

      parameters.OkButtonContent = RS.YES;

      parameters.CancelButtonContent = RS.NO;

      // The handler is kept in a field so it can remove itself from Closed after its first run. A
      // DialogResult of true maps to Yes, while false or null maps to No.
      _onClosed = (r, m) =>
      {
        SysAction.RunAction(onComplete, m.DialogResult == true ? Result.Yes : Result.No);
        parameters.Closed -= _onClosed;
      };
      parameters.Closed += _onClosed;

      RadWindow.Confirm(parameters);
    }

    private EventHandler<WindowClosedEventArgs> _onClosed;

    protected override void OnClosedCleanUp()
    {
      Visibility = System.Windows.Visibility.Collapsed;
      if (_viewModel != null)
      {
        _viewModel.CloseDialog -= Close;
        _viewModel.ShowChangeWarning = null;
        _viewModel.ShowInfoWithNoParentEvent -= this._viewModel_ShowInfoWithNoParentEvent;
      }
      base.OnClosedCleanUp();
    }

    public static void ShowDialog([NotNull]ControlBase owner, [NotNull]SuppCorrViewModel viewModel)
    {
      SuppCorrDialog dialog = new SuppCorrDialog();
      dialog.Initialize(viewModel);
      dialog.SetOwnerControl(owner);
      dialog.ShowDialog();
    }

    /// <summary>
    /// The same for a window owner (149's change-status action provider opens it from its window).
    /// </summary>
    public static void ShowDialog([NotNull]UIWindowBase owner, [NotNull]SuppCorrViewModel viewModel)
    {
      SuppCorrDialog dialog = new SuppCorrDialog();
      dialog.Initialize(viewModel);
      dialog.SetOwner(owner);
      dialog.ShowDialog();
    }
  }
}
