using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
  /// <summary>
  /// Presenter for one roof: its attributes, its faces and its depreciation rows, all held by
  /// RoofModel.
  /// </summary>
  public class RoofPresenter : Presenter<RoofModel>
  {

    public ICommand AddItemCommand
    {
      get { return _model.AddItemCommand; }
      set { _model.AddItemCommand = value; }
    }

    public RoofPresenter(RoofModel model)
      : base(model)
    {
      _model.OnPropertyChanged += OnChange;

      // Created once over the model's faces model, so the faces view and the roof share state.
      RoofFacesPresenter = new RoofFacesPresenter(_model.RoofFacesModel);
    }

    public override void Initialized()
    {

    }

    /// <summary>
    /// Internal so the owning presenter can reach the roof document without exposing it to
    /// bindings.
    /// </summary>
    internal VIRoofDoc RoofDoc
    {
      get { return _model.RoofDoc; }
    }

    public RoofFacesPresenter RoofFacesPresenter { get; private set; }

    public bool IsSelected
    {
      get { return _model.IsSelected; }
      set { _model.IsSelected = value; }
    }

    public string RoofName
    {
      get { return _model.RoofName; }
      set { _model.RoofName = value; }
    }

    public string ShingleType
    {
      get { return _model.ShingleType; }
      set { _model.ShingleType = value; }
    }

    public string Layers
    {
      get { return _model.Layers; }
      set { _model.Layers = value; }
    }

    public string Pitch
    {
      get { return _model.Pitch; }
      set { _model.Pitch = value; }
    }

    public double Waste
    {
      get { return _model.Waste; }
      set { _model.Waste = value; }
    }

    public string ClaimNumber
    {
      get { return _model.ClaimNumber; }
      set { _model.ClaimNumber = value; }
    }

    public bool IsFelt
    {
      get { return _model.IsFelt; }
      set { _model.IsFelt = value; }
    }

    /// <summary>
    /// Each No/Not flag beside an Is flag backs a yes/no pair of controls; how the two stay
    /// consistent is up to the model.
    /// </summary>
    public bool IsNotFelt
    {
      get { return _model.IsNotFelt; }
      set { _model.IsNotFelt = value; }
    }

    public bool IsSpacedDecking
    {
      get { return _model.IsSpacedDecking; }
      set { _model.IsSpacedDecking = value; }
    }

    public bool NoSpacedDecking
    {
      get { return _model.NoSpacedDecking; }
      set { _model.NoSpacedDecking = value; }
    }

    public bool IsDripEdge
    {
      get { return _model.IsDripEdge; }
      set { _model.IsDripEdge = value; }
    }

    public bool NoDripEdge
    {
      get { return _model.NoDripEdge; }
      set { _model.NoDripEdge = value; }
    }

    public bool IsHeightAllowance
    {
      get { return _model.IsHeightAllowance; }
      set { _model.IsHeightAllowance = value; }
    }

    public bool NoHeightAllowance
    {
      get { return _model.NoHeightAllowance; }
      set { _model.NoHeightAllowance = value; }
    }

    public ObservableCollection<ItemDepreciationListPresenter> ItemDepreciationListPresenters
    {
      get { return _model.ItemDepreciationListPresenters; }
    }

    /// <summary>
    /// Writes the roof's values through the model; the owner calls this when saving, as it is
    /// internal.
    /// </summary>
    internal void SaveData()
    {
      _model.SaveData();
    }
  }
}
