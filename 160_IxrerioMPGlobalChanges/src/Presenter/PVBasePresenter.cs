/*
 * Dialog presenter for a post-wizard step that shows room and item details, runs the change
 * through its model, and closes when the model raises ClosePV. The navigation presenter is built
 * over the same model, so both work on one shared state.
 */
using System;
using Ixrerio.MP.GlobalChanges.Model;
using Core.Sys;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
  public class PVBasePresenter : PresenterDialog<PVBaseModel>,
    IPostWizardPresenter
  {
    PVNavigationPresenter _pvNavigationPresenter;

    public event Action<string> ShowMessage
    {
      add { _model.ShowMessage += value; }
      remove { _model.ShowMessage -= value; }
    }

    public PVBasePresenter(PVBaseModel model)
      : base(model)
    {
      _model.OnPropertyChange += OnChange;
      _pvNavigationPresenter = new PVNavigationPresenter(model);
      // The model closes this dialog by raising ClosePV.
      _model.ClosePV += CloseWindow;
    }

    public bool Run()
    {
      // Returns the model's RunChanges result to the wizard caller.
      return _model.RunChanges();
    }

    public override void Initialized()
    { }

    public bool ViewShouldBeClosed
    {
      get { return _model.ViewShouldBeClosed; }
    }

    public int ItemCount
    {
      get { return _model.ItemCount; }
    }

    public PVNavigationPresenter PVNavigationPresenter
    {
      get { return _pvNavigationPresenter; }
    }

    public string RoomName
    {
      get { return _model.RoomName; }
      set { _model.RoomName = value; }
    }

    public string Title
    {
      get { return _model.Title; }
      set { _model.Title = value; }
    }

    public bool IsPV
    {
      get { return _model.IsPV; }
      set { _model.IsPV = value; }
    }

    public string Item
    {
      get { return _model.Item; }
      set { _model.Item = value; }
    }
  }
}
