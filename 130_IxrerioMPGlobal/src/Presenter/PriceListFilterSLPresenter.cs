/*
 * Dialog presenter for choosing a price list filter from a smart list, with add, edit, duplicate,
 * OK, None and Cancel actions. Smart list button events are routed to handlers here, except
 * duplicate, which goes straight to the model. Add and Edit build a CustomPLFilterPresenter and
 * hand it to subscribers of ShowCustomPLFilter; WindowOpened blocks a second window until the
 * close callback resets it. A close with OK refreshes the data and selects the saved filter name.
 * OK, None and Cancel set NoneSelected and DialogAccepted on the model and close.
 */
using System;
using Core.Data.Res ;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;
using Ixrerio.Data.SmartListRows;

namespace Ixrerio.MP.Global.Presenter
{
  public class PriceListFilterSLPresenter : PresenterDialog<PriceListFilterSLModel>
  {
    #region Public properties

    public SmartListPresenter SLPresenter { get; set; }

    #endregion
    /// <summary>
    /// Raised with a ready presenter so the view can show the custom filter window; without
    /// subscribers Add and Edit do nothing.
    /// </summary>
    public event Action<CustomPLFilterPresenter> ShowCustomPLFilter;

    public PriceListFilterSLPresenter(PriceListFilterSLModel model) : base(model)

    {
      SLPresenter = new SmartListPresenter(_model, false);

      SLPresenter.AddButtonClick += AddClick;
      SLPresenter.EditButtonClick += EditClick;
      SLPresenter.DuplicateMenuClick += _model.DuplicateMenuClick;
      SLPresenter.OkButtonClick += OkButtonClick;
      SLPresenter.NoneLinkClick += NoneLinkClick;
      SLPresenter.CancelButtonClick += CancelButtonClick;
    }

    public override void Initialized() { }

    /// <summary>
    /// True while a custom filter window opened from here is showing; reset by AddFilterClosed or
    /// EditFilterClosed.
    /// </summary>
    private bool WindowOpened { get; set; }

    private void AddClick(object sender, EventArgs e)
    {
      if (!WindowOpened)
      {
        var handler = ShowCustomPLFilter;

        if (handler != null)
        {
          var customPLFilterModel = new CustomPLFilterModel(_model.PlFilterData, _model.Xm8State);
          var customPLFilter = new CustomPLFilterPresenter(customPLFilterModel);

          // The close handler is attached before the window is shown, so its close is always seen
          // and WindowOpened is always reset.
          customPLFilter.WindowClosedEvent += AddFilterClosed;
          
          WindowOpened = true;

          //Go to AddFilterClosed
          handler(customPLFilter);
        }
      }
    }

    /// <summary>
    /// WindowOpened is reset whether the window closed with OK or not; the list is only refreshed
    /// on OK.
    /// </summary>
    private void AddFilterClosed(CustomPLFilterModel closedModel)
    {
      if (closedModel.OkClicked)
      {
        RefreshData();
        // After the refresh the selection is replaced by the new filter's name alone.
        _model.SelectedKeys.Clear();
        _model.SelectedKeys.Add(new[] { closedModel.PlFilterName });
      }

      WindowOpened = false;
    }

    private void CancelButtonClick(object sender, EventArgs e)
    {
      CloseSmartList(false, false);
    }

    /// <summary>
    /// Flag pairs: OK gives accepted and not none, None gives accepted and none, Cancel gives
    /// neither.
    /// </summary>
    private void CloseSmartList(bool result, bool wasNonePressed)
    {
      _model.NoneSelected = wasNonePressed;
      _model.DialogAccepted =  result;
      CloseWindow();
    }

    private void EditClick(object sender, EventArgs e)
    {
      if (!WindowOpened)
      {
        // Edit needs the current item to be a PriceListFilterHeaderRow; its name tells the model
        // which filter to load for editing.
        var row = _model.CurrentItem as PriceListFilterHeaderRow;
        var handler = ShowCustomPLFilter;

        if (handler != null && row != null)
        {
          var name = row.Name;

          var customGPModel = new CustomPLFilterModel(_model.PlFilterData, _model.Xm8State, name);
          var customGP = new CustomPLFilterPresenter(customGPModel);

          customGP.WindowClosedEvent += EditFilterClosed;
                    
          WindowOpened = true;

          //Go to EditFilterClosed.
          handler(customGP);
        }
      }
    }

    private void EditFilterClosed(CustomPLFilterModel closedModel)
    {
      if(closedModel.OkClicked)
      {
        RefreshData();
        _model.SelectedKeys.Clear();
        _model.SelectedKeys.Add(new [] { closedModel.PlFilterName });
      }

      WindowOpened = false;
    }

    private void NoneLinkClick(object sender, EventArgs e)
    {
      CloseSmartList(true, true);
    }

    private void OkButtonClick(object sender, EventArgs e)
    {
      CloseSmartList(true, false);
    }

    private void RefreshData()
    {
      _model.RefreshData();
    }
  }
}
