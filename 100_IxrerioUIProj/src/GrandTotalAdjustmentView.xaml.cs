/*
 * Places four circles on a horizontal line to show a homeowner total, a contractor total, an
 * adjusted grand total and a comparable average, and runs a save prompt before leaving for the
 * parameters tab. OnInitialize builds a linear amount-to-x mapping from the line's endpoints and
 * the view model's two totals, and places all four circles. It then subscribes to view-model
 * change events that move the adjusted and average circles; CleanUpEvents removes those
 * subscriptions when the window closes. The save prompt starts as an automatic No and becomes a
 * Yes/No/Cancel message box after the first adjusted-amount change. OnInitialize must run before
 * any change event fires, because _amountToPosition stays unset until then.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Core.UI;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.ViewModel;

namespace Ixrerio.UI.Proj
{
  public class GrandTotalAdjustmentViewWrapper : WindowBaseVM<ViewModelBaseEventArgs, GrandTotalAdjustmentViewModel>
  {
  }
  public partial class GrandTotalAdjustmentView : GrandTotalAdjustmentViewWrapper
  {
    /// <summary>
    /// Fraction of the line length from the left end where the homeowner circle sits; the
    /// contractor circle sits at 0.9, so the two are 0.8 of the length apart.
    /// </summary>
    const double FROM_END = 0.1;
    Func<double, double> _amountToPosition;
    /// <summary>
    /// Answers No at once, so leaving before any adjustment skips the save and still navigates.
    /// </summary>
    Action<Action<Result>> AskAboutSaving { get; set; } = onResponse => onResponse(Result.No);

    public event Action<EWDestination> NavigateRequested;

    public GrandTotalAdjustmentView()
    {
      InitializeComponent();

      var greenBrush = Resources["thatGreen"] as Brush;
      _grandTotalNumberBox.SetCurrencyBoxForeground(greenBrush);
      _adjustmentPercentBox.SetNumericBoxForeground(greenBrush);

      Closed += CleanUpEvents;
    }

    public override void OnInitialize(GrandTotalAdjustmentViewModel viewModel)
    {
      base.OnInitialize(viewModel);

      //set up references that can only be known after view model and view are initialized
      double lengthOfLine = _theLine.X2 - _theLine.X1;
      // Example: with X1 = 0, X2 = 200, homeowner 1000 and contractor 2000, the homeowner sits at
      // 20, the contractor at 180, and 1000 of amount spans 160 pixels.
      var homeOwnerOffset = (_theLine.X1 + FROM_END * lengthOfLine);
      var contractorOffset = _theLine.X1 + 0.9 * lengthOfLine;
      double deltaX = 0.8 * lengthOfLine;
      double deltaAmount = viewModel.ContractorTotalDouble - viewModel.HomeownerTotalDouble;

      // Covers a contractor total less than 1 above the homeowner total, including equal or lower
      // totals. Both circles go to the centre and the whole line spans deltaAmount. Example: both
      // totals 500 on a 0..200 line gives deltaAmount 1000 and an offset of 0, so 500 maps to 100.
      if (deltaAmount < 1)
      {
        if (viewModel.ContractorTotalDouble > 0)
          deltaAmount = 2 * viewModel.ContractorTotalDouble; //fake it so that can has no room to wiggle
        else
          deltaAmount = 100;
        deltaX = lengthOfLine;
        var centerOffset = (_theLine.X2 + _theLine.X1) / 2;
        homeOwnerOffset = centerOffset;
        contractorOffset = centerOffset;
      }
      // Chosen so the homeowner total maps exactly onto homeOwnerOffset; continuing the 1000/2000
      // example, offset = 20 - 0.16 * 1000 = -140, so 1500 maps to 100.
      var offset = homeOwnerOffset - deltaX / deltaAmount * viewModel.HomeownerTotalDouble;
      _amountToPosition = amount =>
      {
        // Rounded to a whole pixel, then clamped so out-of-range amounts pin to the line's ends.
        var retVal = Math.Round((deltaX / deltaAmount * amount) + offset, 0);
        if(retVal < _theLine.X1)
          return _theLine.X1;
        if(retVal > _theLine.X2)
          return _theLine.X2;
        return retVal;
      };

      // Subtracting half the width centres each circle on its computed x.
      Canvas.SetLeft(_homeOwnerCircle, homeOwnerOffset - _homeOwnerCircle.Width / 2);
      Canvas.SetLeft(_contractorCircle, contractorOffset - _contractorCircle.Width / 2);

      Canvas.SetLeft(_adjCircle, _amountToPosition(viewModel.AdjustedGTAmt) - _adjCircle.Width / 2);
      Canvas.SetLeft(_compAveCircle, _amountToPosition(viewModel.ComparableAverageDouble) - _compAveCircle.Width / 2);

      //watch for changes on the properties that control the location of the items on the line
      _viewModel.AdjustedGTAmtChanged += OnAdjustedGtAmtChanged;
      _viewModel.CompAverageChanged += OnCompAverageChanged;
      // The first adjusted-amount change replaces the automatic No with a real prompt.
      _viewModel.AdjustedGTAmtChanged += SetAskAboutSavingDelegate;
    }

    private void CloseWindow(object sender = null, RoutedEventArgs e = null)
    {
      Close();
    }

    private void CleanUpEvents(object sender, EventArgs e)
    {
      // Also unsubscribes itself, so a second Closed raise does nothing.
      Closed -= CleanUpEvents;
      _viewModel.AdjustedGTAmtChanged -= OnAdjustedGtAmtChanged;
      _viewModel.CompAverageChanged -= OnCompAverageChanged;
      _viewModel.AdjustedGTAmtChanged -= SetAskAboutSavingDelegate;
    }

    // Need to make the New Estimate text visible when we start editing it
    private void _estimateName_Loaded(object sender, RoutedEventArgs e)
    {
      ((Control)sender).Focus();
    }

    private void Taxes_LinkClicked(object sender, RoutedEventArgs e)
    {
      // Taxes and Pricing links follow the same save-then-navigate path.
      CloseAndGoToParams(_viewModel.SaveComparableEstimates, AskAboutSaving, _viewModel.SaveAdjustment, GoToParamsTab);
    }

    private void Pricing_LinkClicked(object sender, RoutedEventArgs e)
    {
      CloseAndGoToParams(_viewModel.SaveComparableEstimates, AskAboutSaving, _viewModel.SaveAdjustment, GoToParamsTab);
    }

    /// <summary>
    /// Comparables are always saved first. The adjustment is saved only on a Yes answer, while the
    /// view changes only on a Yes or No answer; any other answer stays on this window.
    /// </summary>
    public static void CloseAndGoToParams(Action saveComparables, Action<Action<Result>> askAboutSaving, Action saveAdjustment, Action changeView)
    {
      saveComparables?.Invoke();
      if (askAboutSaving != null)
        askAboutSaving(result =>
      {
        if (result == Result.Yes)
          saveAdjustment?.Invoke();
        if (result == Result.Yes || result == Result.No)
          changeView?.Invoke();
      });
      else
        changeView?.Invoke();
    }

    private void OnAdjustedGtAmtChanged(double newAmt)
    {
      // Ignores the argument and rereads the view model's current value.
      var leftOffset = _amountToPosition(_viewModel.AdjustedGTAmt) - _adjCircle.Width / 2;
      Canvas.SetLeft(_adjCircle, leftOffset);
    }

    private void OnCompAverageChanged(double newAve)
    {
      var leftOffset = _amountToPosition(_viewModel.ComparableAverageDouble) - _compAveCircle.Width / 2;
      Canvas.SetLeft(_compAveCircle, leftOffset);
    }

    private void SetAskAboutSavingDelegate(double unused)
    {
      // The message box result is handed to the waiting callback through SysAction.RunAction;
      // Owner ties the dialog to this window.
      AskAboutSaving = (onResponse) =>
        {
          var info = new MessageBoxInfo
          {
            Owner = this,
            ClosedEvent = (result, model) =>
            {
              SysAction.RunAction(onResponse, result);
            }
          };
          MessageBoxNew.Show(MessageType.YesNoCancel, RS.SAVE_CHANGES_QUESTION, info);
        };
    }

    private void GoToParamsTab()
    {
      // The window closes before NavigateRequested is raised.
      Close();
      NavigateRequested?.Invoke(EWDestination.Parameters);
    }
  }
}
