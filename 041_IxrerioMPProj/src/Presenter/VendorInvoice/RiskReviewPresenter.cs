using System.Collections.ObjectModel;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
  /// <summary>
  /// Dialog presenter for risk review categories and comments.
  /// </summary>
  public class RiskReviewPresenter : PresenterDialog<RiskReviewModel>
  {
    public RiskReviewPresenter(RiskReviewModel model)
      : base(model)
    {
      // This model's event is OnPropertyChange, not OnPropertyChanged as in the other models; both
      // are routed to OnChange.
      _model.OnPropertyChange += OnChange;
      _model.CloseEvent += CloseWindow;
    }

    public override void Initialized()
    {

    }

    public ObservableCollection<RiskCategory> RiskCategories
    {
      get { return _model.RiskCategories; }
    }

    public string RiskReviewComments
    {
      get { return _model.RiskReviewComments; }
      set { _model.RiskReviewComments = value; }
    }

    public ButtonListModel ButtonList
    {
      get { return _model.ButtonList; }
    }
  }
}
