using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
  /// <summary>
  /// One fee line on the invoice; the model decides its price, total and whether it counts.
  /// </summary>
  public class VendorFeeItemPresenter : Presenter<VendorFeeItemModel>
  {
    public VendorFeeItemPresenter(VendorFeeItemModel model)
      : base(model)
    {
      // Forwards model changes so visibility and enabled state refresh in the view.
      _model.OnPropertyChanged += OnChange;
    }

    public override void Initialized()
    {
      
    }

    /// <summary>
    /// Whether the fee counts toward the invoice; the model recalculates Total from it.
    /// </summary>
    public bool IsIncludeFee
    {
      get { return _model.IsIncludeFee; }
      set { _model.IsIncludeFee = value; }
    }

    public double Price
    {
      get { return _model.Price; }
      set { _model.Price = value; }
    }

    public bool ShowPrice
    {
      get { return _model.ShowPrice; }
      set { _model.ShowPrice = value; }
    }

    public double Total
    {
      get { return _model.Total; }
      set { _model.Total = value; }
    }

    public bool ShowTotal
    {
      get { return _model.ShowTotal; }
      set { _model.ShowTotal = value; }
    }

    public bool IsEnabled
    {
      get { return _model.IsEnabled; }
      set { _model.IsEnabled = value; }
    }

    public bool IsVisible
    {
      get { return _model.IsVisible; }
      set { _model.IsVisible = value; }
    }
  }
}
