using System.Windows.Input;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
  /// <summary>
  /// One roof face row. Removal is only reported through RemoveEvent, and the owning list must take
  /// the row out.
  /// </summary>
  public class RoofFacePresenter : Presenter<RoofFaceModel>
  {
    public ICommand RemoveCommand { get; set; }
    internal event System.Action<RoofFacePresenter> RemoveEvent;


    public RoofFacePresenter(RoofFaceModel model)
      : base(model)
    {
      // Forwards model changes so the totals and percentage shown refresh when the model
      // recalculates them.
      _model.OnPropertyChanged += OnChange;
      RemoveCommand = new RelayCommand(RemoveRoofFace);
    }

    public override void Initialized()
    {

    }

    public string Slope
    {
      get { return _model.Slope; }
      set { _model.Slope = value; }
    }

    public double HailHits
    {
      get { return _model.HailHits; }
      set { _model.HailHits = value; }
    }

    public double FootFall
    {
      get { return _model.FootFall; }
      set { _model.FootFall = value; }
    }

    public double TotalCount
    {
      get { return _model.TotalCount; }
      set { _model.TotalCount = value; }
    }

    public double ReplacementThreshold
    {
      get { return _model.ReplacementThreshold; }
      set { _model.ReplacementThreshold = value; }
    }

    public double SFPerSlope
    {
      get { return _model.SFPerSlope; }
      set { _model.SFPerSlope = value; }
    }

    public double PercentOfTotalRoof
    {
      get { return _model.PercentOfTotalRoof; }
      set { _model.PercentOfTotalRoof = value; }
    }

    private void RemoveRoofFace()
    {
      // Nothing happens when no handler is attached; the face then stays in its list.
      if (RemoveEvent != null) RemoveEvent(this); 
    }
  }
}
