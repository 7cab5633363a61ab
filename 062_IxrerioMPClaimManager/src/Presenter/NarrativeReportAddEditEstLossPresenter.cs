/*
 * Backs a dialog that edits an item's description, insurance value and estimated loss. Each
 * property writes straight through to the model and raises a change notification. OK sets the
 * model's DialogResult to true before closing, while Cancel only closes.
 */
using System;
using System.Windows;
using Core.Sys;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
  public class NarrativeReportAddEditEstLossPresenter
    : PresenterDialog<NarrativeReportAddEditEstLossModel>
  {
  #region ctl

    public RelayCommandBase OkButtonCommand 
      { get; private set; }
    public RelayCommandBase CancelButtonCommand 
      { get; private set; }

  #endregion

    public NarrativeReportAddEditEstLossPresenter(NarrativeReportAddEditEstLossModel model)
      : base(model)
    {
      OkButtonCommand = new RelayCommand(OnOkClicked);
      CancelButtonCommand = new RelayCommand(OnCancelClicked);
    }

    public override void Initialized()
    {
    }

    private void OnOkClicked()
    {
      // Only this path sets the flag. Cancel closes with DialogResult left as the model already
      // had it.
      _model.DialogResult = true;
      CloseWindow();
    }

    private void OnCancelClicked()
    {
      CloseWindow();
    }

    public String ItemDesc
    {
      get { return _model.ItemDesc; }
      set 
      { 
        _model.ItemDesc = value;
        OnChange("ItemDesc");
      }
    }

    public Double InsuranceValue
    {
      get { return _model.InsuranceValue; }
      set
      {
        _model.InsuranceValue = value;
        OnChange("InsuranceValue");
      }
    }

    public Double EstimatedLoss
    {
      get { return _model.EstimatedLoss; }
      set
      {
        _model.EstimatedLoss = value;
        OnChange("EstimatedLoss");
      }
    }

    /// <summary>
    /// This is a constant 40 and is not read from the model.
    /// </summary>
    [NotNull] public int ItemTxtMaxLen { get { return 40; } }

  }
}
