using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.MP.Proj.Model.VendorInvoice;

namespace Ixrerio.MP.Proj.Presenter.VendorInvoice
{
  /// <summary>
  /// Dialog presenter for roof hail damage; each roof is a RoofPresenter in the model's collection.
  /// </summary>
  public class DamageEvalAndDeprPresenter : PresenterDialog<DamageEvalAndDeprModel>
  {
    public ICommand AddAditionalRoofCommand
    {
      get { return _model.AddAditionalRoofCommand; }
      set { _model.AddAditionalRoofCommand = value; }
    }

    public ICommand RemoveRoofCommand
    {
      get { return _model.RemoveRoofCommand; }
      set { _model.RemoveRoofCommand = value; }
    }

    public DamageEvalAndDeprPresenter(DamageEvalAndDeprModel model)
      : base(model)
    {
      // Only closing is wired; this presenter forwards no property changes, so its bindings depend
      // on the collection and commands.
      _model.CloseEvent += CloseWindow;
    }

    public override void Initialized()
    {

    }

    public ObservableCollection<RoofPresenter> RoofPresenters
    {
      get { return _model.RoofPresenters; }
    }

    public ButtonListModel ButtonList
    {
      get { return _model.ButtonList; }
    }
  }
}
