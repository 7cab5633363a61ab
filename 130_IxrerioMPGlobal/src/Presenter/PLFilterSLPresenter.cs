/*
 * Lists price list filters in a smart list with Name and System columns and exposes the user's
 * selection to other code through IDataSelectionProvider. The constructor builds a
 * SmartListPresenter over the same model, adds the columns and starts an asynchronous fill. The
 * model's WaitingForData flag is true from the request until the callback has filled the rows.
 * GetSelectedItems reads the selection through the model's GetSelectedRows delegate.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Core.Sys;
using Core.MP.Model;
using Core.MP.Presenter;
using Ixrerio.Busi.PL;
using Ixrerio.MP.Global.Model;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;

namespace Ixrerio.MP.Global.Presenter
{
  public class PLFilterSLPresenter : Presenter<PLFilterSLModel>, IDataSelectionProvider
  {
    #region Shortcuts

    [NotNull]
    private IXm8State Xm8State { get { return _model.Xm8State; } }

    [NotNull]
    private PLFilterData PlFilterData { get { return _model.PlFilterData; } }

    #endregion

    #region Properties

    [NotNull]
    public SmartListPresenter SLPresenter { get; set; }

    #endregion

    #region Ctors and Init

    public PLFilterSLPresenter(PLFilterSLModel model) : base(model)
    {
      SLPresenter = new SmartListPresenter(model, false);
      InitializeSmartList();
    }

    public override void Initialized() { }

    private void InitializeSmartList()
    {
      SLPresenter.ColumnsList.Add(new SmartListColumn("Name", RS.GLOBAL_FILTER_NAME, typeof (string), false, false, false, true, true, false));
      SLPresenter.ColumnsList.Add(new SmartListColumn("System", RS.GLOBAL_SYSTEM, typeof (bool), false, false, false, false, true, false));

      FillSmartList();
    }

    private void FillSmartList()
    {
      _model.WaitingForData = true;

      var isXactContentsOnline = Xm8State.IsXactContentsOnline;
      var isPLStyleEditActive = Xm8State.IsAvailable(AvailableEnum.PriceListStyleEdit);

      // Which standard filter types are requested depends on whether contents are online and
      // whether PriceListStyleEdit is available.
      var plFilterTypes = PLFilterData.GetStandardPLFilterTypes(isXactContentsOnline, isPLStyleEditActive);

      PlFilterData.GetCustomPlFilterListAsync(plFilterTypes, delegate(List<PlFilterInfo> list)
                                                             {
                                                               // Rows are cleared inside the callback, so a repeat
                                                               // fill replaces the list instead of appending to it.
                                                               SLPresenter.ListData.Clear();

                                                               foreach (var filter in list)
                                                               {
                                                                 // Each row shows the translator's display form of
                                                                 // the filter code and whether it is a system filter.
                                                                 var row = new PLFilterSLRow(Xm8State.Translator.PLFilterCodeToDisplay(filter._plFilterName), filter._isSysPlFilter);
                                                                 SLPresenter.ListData.Add(row);
                                                               }

                                                               _model.WaitingForData = false;
                                                             }
                                );
    }

    #endregion

    #region IDataSelectionProvider

    /// <summary>
    /// Returns an empty array when no GetSelectedRows delegate is set; otherwise the selected rows
    /// are copied into a new array.
    /// </summary>
    public IEnumerable<object> GetSelectedItems()
    {
      var plFilters = new List<object>();

      if (_model.GetSelectedRows != null)
      {
        plFilters.AddRange(_model.GetSelectedRows().Cast<object>());
      }

      return plFilters.ToArray();
    }

    #endregion
  }
}
