using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
  /// <summary>
  /// One invoice line item with an integer quantity and a double price.
  /// </summary>
  public class VendorInvoiceItemPresenter : Presenter<VendorInvoiceItemModel>
  {
    public VendorInvoiceItemPresenter(VendorInvoiceItemModel model)
      : base(model)
    {
      // Forwards model changes so a Total recalculated by the model reaches the view.
      _model.OnPropertyChanged += OnChange;
    }

    public override void Initialized()
    {
      
    }

    public bool IsVisible
    {
      get { return _model.IsVisible; }
      set { _model.IsVisible = value; }
    }

    public bool IsEnabled
    {
      get { return _model.IsEnabled; }
      set { _model.IsEnabled = value; }
    }

    public int Quantity
    {
      get { return _model.Quantity; }
      set { _model.Quantity = value; }
    }

    public double Price
    {
      get { return _model.Price; }
      set { _model.Price = value; }
    }

    /// <summary>
    /// Writable, so a value set here goes to the model as is and may differ from quantity times
    /// price.
    /// </summary>
    public double Total
    {
      get { return _model.Total; }
      set { _model.Total = value; }
    }
  }
}
