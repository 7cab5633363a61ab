/*
 * Passes the labor minimum pane's visibility, enabled state, option list and selection straight
 * through to its model, and relays its change notices.
 */
using Core.Sys;
using Ixrerio.Data;
using System.Collections.ObjectModel;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
  public class LaborMinimumPresenter : Presenter<LaborMinimumModel>
  {
    public LaborMinimumPresenter(LaborMinimumModel model)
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

    public bool IsLaborMinimumEnabled
    {
      get { return _model.IsLaborMinimumEnabled; }
      set { _model.IsLaborMinimumEnabled = value; }
    }

    /// <summary>
    /// Returns the model's own observable instance, so changes made there reach the view.
    /// </summary>
    public ObservableCollection<LaborMinimumOptionRow> LaborMinimumList
    {
      get { return _model.LaborMinimumList; }
    }

    public LaborMinimumOptionRow SelectedLaborMinimum
    {
      get { return _model.SelectedLaborMinimum; }
      set { _model.SelectedLaborMinimum = value; }
    }
  }
}
