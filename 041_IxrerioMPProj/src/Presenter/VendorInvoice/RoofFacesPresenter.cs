using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
  /// <summary>
  /// List of faces for one roof, with the totals kept by the model.
  /// </summary>
  public class RoofFacesPresenter : Presenter<RoofFacesModel>
  {
    public ICommand AddSlopeFaceCommand
    {
      get { return _model.AddSlopeFaceCommand; }
      set { _model.AddSlopeFaceCommand = value; }
    }

    public RoofFacesPresenter(RoofFacesModel model)
      : base(model)
    {
      _model.OnPropertyChanged += OnChange;
    }

    public override void Initialized()
    {

    }

    public ObservableCollection<RoofFacePresenter> RoofFacePresenters
    {
      // The collection is the model's own, so adding or removing faces in the model shows up
      // directly in bindings.
      get { return _model.RoofFacePresenters; }
    }

    public double TotalSquareFootage
    {
      get { return _model.TotalSquareFootage; }
      set { _model.TotalSquareFootage = value; }
    }

    public double Total
    {
      get { return _model.Total; }
      set { _model.Total = value; }
    }
  }
}
