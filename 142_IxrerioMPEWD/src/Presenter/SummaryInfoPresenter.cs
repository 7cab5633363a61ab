/*
 * Drives a summary grouping grid by choosing visible columns from the model's mode and forwarding
 * calculation and depreciation edit checks to the model. A sketch-options request builds an
 * ItemPropertiesModel from the row's transfer item and raises ShowSketchOptions with a new
 * presenter. When that window closes, the model's UpdatbrimeRelOptions receives the presenter,
 * item and row. With no subscriber, nothing opens.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Ixrerio.Busi.Transfer;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter {
  public class SummaryInfoPresenter : GroupingControlPresenter {
    /// <summary>
    /// Backing delegate for ShowSketchOptions; it stays null until a handler is added, and
    /// SketchOptsRequested then returns before building any model.
    /// </summary>
    private Action<ItemPropertiesPresenter> EventShowSketchOptions;
    private readonly SummaryInfoModel _summaryModel;

    public event Action<ItemPropertiesPresenter> ShowSketchOptions {
      add { EventShowSketchOptions += value; }
      remove { EventShowSketchOptions -= value; }
    }

    public SummaryInfoPresenter([NotNull] SummaryInfoModel model) : base(model, false) {
      _summaryModel = model;

      ShowSketchOptsCommand = new RelayCommand<SummaryGroupingFilterInfo>(SketchOptsRequested);

      IsReadOnly = _summaryModel.IsReadOnly;
      // In summary mode the calc, sketch-options and quantity columns show and count hides;
      // depreciation also needs INSRPL_SU available, so summary mode without it leaves that column
      // hidden.
      ShowCalcColumn = ShowSketchOptsColumn = ShowQuantityColumn = _summaryModel.IsSummaryMode;
      ShowDepreciationColumn = _summaryModel.IsSummaryMode && _summaryModel.ED.Xm8State.IsAvailable(AvailableEnum.INSRPL_SU);
      ShowCountColumn = !_summaryModel.IsSummaryMode;
    }

    #region Properties

    private ICommand _showSketchOptsCommand;
    /// <summary>
    /// Показать варианты комплектаций для позиции
    /// </summary>
    public ICommand ShowSketchOptsCommand
    {
      [NotNull]
      get
      {
        return _showSketchOptsCommand; 
      }
      [NotNull]
      private set
      {
        _showSketchOptsCommand = value;
      }
    }

    /// <summary>
    /// Открыть окно выбора вариантов комплектации
    /// </summary>
    /// <param name="sketchOptsItem">Строка в группировке сводки</param>
    public void SketchOptsRequested([CanBeNull] SummaryGroupingFilterInfo sketchOptsItem)
    {
      // The object cast makes this a reference null check that skips any overloaded == on the
      // LineItem type.
      if (sketchOptsItem == null || (object)sketchOptsItem.LineItem == null)
      {
        return;
      }

      // открыть окно выбора вариантов комплектации item.SketchOptions
      var trItem = sketchOptsItem.TransferItem;
      var sketchOptions = new List<string> { trItem.SketchOptions };
      // Copying to a local lets the null check and the call use the same delegate even if handlers
      // are removed in between.
      var opts = EventShowSketchOptions;
      if (opts == null)
      {
        return;
      }
      var model = new ItemPropertiesModel(sketchOptions, trItem.ItemDef.ItemOptionsData, trItem.Act, trItem.SKU, 
        _summaryModel.IsReadOnly, _summaryModel.ED.Xm8State.IsGlobalVersion, _summaryModel.ED.Xm8State.Translator);
      var presenter = new ItemPropertiesPresenter(model);
      presenter.EventCloseWindow += () => _summaryModel.UpdatbrimeRelOptions(presenter, trItem, sketchOptsItem);
      opts(presenter);
    }

    #endregion Commands

    public bool NeedsDefaultCalc([NotNull] SummaryGroupingFilterInfo groupingInfo, out string defaultCalc)
    {
      return _summaryModel.NeedsDefaultCalc(groupingInfo, out defaultCalc);
    }

    public bool IsCalcValid([CanBeNull] string newDisplayCalc, [CanBeNull] SummaryGroupingFilterInfo groupingInfo, out string errorMsg)
    {
      return _summaryModel.IsCalcValid(newDisplayCalc, groupingInfo, out errorMsg);
    }

    public bool CalcEditEnded([CanBeNull] SummaryGroupingFilterInfo groupingInfo)
    {
      // A null row returns false without asking the model.
      return groupingInfo != null && _summaryModel.CalcEditEnded(groupingInfo);
    }

    public bool DeprecEditEnded([CanBeNull] SummaryGroupingFilterInfo groupingInfo)
    {
      return groupingInfo != null && _summaryModel.DeprecEditEnded(groupingInfo);
    }

  }
}
