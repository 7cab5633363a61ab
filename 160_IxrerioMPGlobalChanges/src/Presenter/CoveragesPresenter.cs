/*
 * Exposes the coverage change pane's model to the view. Visibility, enabled state, warning text,
 * the coverage list and the selection pass straight through, and model change notices are relayed
 * through OnChange.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
  public class CoveragesPresenter : Presenter<CoveragesModel>
  {
    public CoveragesPresenter(CoveragesModel model)
      : base(model)
    {
      _model.OnPropertyChange += OnChange;
    }

    public override void Initialized()
    { }

    public bool IsVisible
    {
      get { return _model.IsVisible; }
      set { _model.IsVisible = value; }
    }

    public bool IsCoverageEnabled
    {
      get { return _model.IsCoverageEnabled; }
      set { _model.IsCoverageEnabled = value; }
    }

    public bool IsWarningMsgVisible
    {
      get { return _model.IsWarningMsgVisible; }
      set { _model.IsWarningMsgVisible = value; }
    }

    public string WarningText
    {
      get { return _model.WarningText; }
      set { _model.WarningText = value; }
    }

    /// <summary>
    /// Read-only here, so the view changes the pane only through SelectedCoverage.
    /// </summary>
    public List<CoverageDataRow> CoverageList
    {
      get { return _model.CoverageList; }
    }

    public CoverageDataRow SelectedCoverage
    {
      get { return _model.SelectedCoverage; }
      set { _model.SelectedCoverage = value; }
    }
  }
}
