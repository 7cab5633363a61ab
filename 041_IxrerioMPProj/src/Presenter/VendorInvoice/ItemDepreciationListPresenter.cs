using System.Collections.Generic;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
  /// <summary>
  /// One depreciation row. Removal is reported through RemoveEvent, and the owner takes the row off
  /// its list.
  /// </summary>
  public class ItemDepreciationListPresenter : Presenter<ItemDepreciationListModel>
  {
    public ICommand RemoveCommand { get; set; }
    internal event System.Action<ItemDepreciationListPresenter> RemoveEvent;


    public ItemDepreciationListPresenter(ItemDepreciationListModel model)
      : base(model)
    {
      _model.OnPropertyChanged += OnChange;
      RemoveCommand = new RelayCommand(RemoveItem);
    }

    public override void Initialized()
    {

    }

    public string SelectedDeprAdjustment
    {
      get { return _model.SelectedDeprAdjustment; }
      set { _model.SelectedDeprAdjustment = value; }
    }

    public string Item
    {
      get { return _model.Item; }
      set { _model.Item = value; }
    }

    public double Age
    {
      get { return _model.Age; }
      set { _model.Age = value; }
    }

    public double LifeExpectancy
    {
      get { return _model.LifeExpectancy; }
      set { _model.LifeExpectancy = value; }
    }

    public double FinalDepreciation
    {
      get { return _model.FinalDepreciation; }
      set { _model.FinalDepreciation = value; }
    }

    public double Depreciation
    {
      get { return _model.Depreciation; }
      set { _model.Depreciation = value; }
    }

    public double RDF
    {
      get { return _model.RDF; }
      set { _model.RDF = value; }
    }

    public List<string> DeprAdjustments
    {
      get { return _model.DeprAdjustments; }
    }

    private void RemoveItem()
    {
      // Fields are reset to their defaults before the owner is told, so a row that is kept or
      // reused carries no old values.
      Item = string.Empty;
      Age = 0.0;
      LifeExpectancy = 0.0;
      Depreciation = 0.0;
      FinalDepreciation = 0.0;
      // RDF goes back to 1.0, not 0, unlike the other numbers it resets.
      RDF = 1.0;
      // Only the owner is told; with no subscriber the row is cleared but stays in its list.
      if (RemoveEvent != null) RemoveEvent(this);
    }
  }
}
