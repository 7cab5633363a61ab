/*
 * Wraps an XfrCacheSLModel with a smart list presenter built on the same model, and passes through
 * the model's transfer data type, cache refresh and selected rows. Selection is read through the
 * model's GetSelectedRows delegate, which may be null: GetSelectedRows then returns null, while
 * GetSelectedItems returns an empty array.
 */
using System.Collections.Generic;
using Core.MP;
using Core.MP.Presenter;
using Core.Busi;
using Core.Data;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.DataTransfer.Presenter
{
  public class XfrCacheSLPresenter : Presenter<XfrCacheSLModel>, IDataSelectionProvider
  {
    #region Fields
    private SmartListPresenter _slPresenter;
    #endregion Fields

    #region Properties
    [NotNull]
    public SmartListPresenter SLPresenter
    {
      get {return _slPresenter;}
      [UsedImplicitly]
      [param: NotNull]
      set {_slPresenter = value;}
    }
    public XfrDataType XferDataType
    {
      get { return _model.XferDataType; }
    }
    #endregion Properties

    #region Constructor
    public XfrCacheSLPresenter([NotNull] XfrCacheSLModel model) : base(model)
    {
      SLPresenter = new SmartListPresenter(_model, false);
    }
    #endregion Constructor

    #region Methods
    public override void Initialized()
    {
    }
    /// <summary>
    /// Only delegates to the model, which owns the cached data.
    /// </summary>
    public void RefreshCache()
    {
      _model.RefreshCache();
    }
    [CanBeNull]
    public List<SmartListRow> GetSelectedRows()
    {
      if (_model.GetSelectedRows == null)
      {
        return null;
      }
      return _model.GetSelectedRows();
    }
    #endregion Methods

    #region IDataSelectionProvider Members
    public IEnumerable<object> GetSelectedItems()
    {
      var selectedItems = new List<object>();

      if (_model.GetSelectedRows != null)
        selectedItems.AddRange(_model.GetSelectedRows());

      return selectedItems.ToArray();
    }
    #endregion
  }
}
