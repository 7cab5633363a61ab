/*
 * Binds the category and selector change pane to its model. Every property and command reads and
 * writes the model directly, and the model's change notices are relayed through OnChange. The two
 * smart-list events are added to and removed from the model's own events, so the model calls any
 * handler attached here.
 */
using System;
using Core.Sys;
using System.Collections.Generic;
using Ixrerio.Busi.PL;
using System.Windows.Input;
using Ixrerio.Data.Res;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
  public class CatSelChangePresenter : Presenter<CatSelChangeModel>
  {
    /// <summary>
    /// No handler is stored in this presenter; subscribing attaches straight to the model's event.
    /// </summary>
    public event Action<CatSLPresenter> ShowCatSL
    {
      add { _model.ShowCatSL += value; }
      remove { _model.ShowCatSL -= value; }
    }

    public event Action<Proj.Presenter.EstimateSelectorSmartListPresenter> ShowSelectorSL
    {
      add { _model.ShowSelectorSL += value; }
      remove { _model.ShowSelectorSL -= value; }
    }

    public ICommand CatSLClickedCommand
    {
      get { return _model.CatSLClickedCommand; }
      set { _model.CatSLClickedCommand = value; }
    }

    public ICommand CatTextChangedCommand
    {
      get { return _model.CatTextChangedCommand; }
      set { _model.CatTextChangedCommand = value; }
    }

    public ICommand SelSLClickedCommand
    {
      get { return _model.SelSLClickedCommand; }
      set { _model.SelSLClickedCommand = value; }
    }

    public CatSelChangePresenter(CatSelChangeModel model)
      : base(model)
    {
      // Relays the model's change notices so bindings on these pass-through properties refresh.
      _model.OnPropertyChange += OnChange;
    }

    public bool IsVisible
    {
      get { return _model.IsVisible; }
      set { _model.IsVisible = value; }
    }

    public bool IsLifeExpectancy
    {
      get { return _model.IsLifeExpectancy; }
      set { _model.IsLifeExpectancy = value; }
    }

    public bool IsLifeExpectancyEnabled
    {
      get { return _model.IsLifeExpectancyEnabled; }
      set { _model.IsLifeExpectancyEnabled = value; }
    }

    public bool ShouldShowLifeExpectancy
    {
      get { return _model.ShouldShowLifeExpectancy; }
      set { _model.ShouldShowLifeExpectancy = value; }
    }

    public bool IsSelEnabled
    {
      get { return _model.IsSelEnabled; }
      set { _model.IsSelEnabled = value; }
    }

    public string SelectedSelector
    {
      get { return _model.SelectedSelector; }
      set { _model.SelectedSelector = value; }
    }

    /// <summary>
    /// Assigning a list replaces the model's list reference rather than copying items.
    /// </summary>
    public List<string> SelList
    {
      get { return _model.SelList; }
      set { _model.SelList = value; }
    }

    public List<string> CatList
    {
      get { return _model.CatList; }
      set { _model.CatList = value; }
    }

    public string SelectedCategory
    {
      get { return _model.SelectedCategory; }
      set { _model.SelectedCategory = value; }
    }

    public override void Initialized()
    { }
  }
}
