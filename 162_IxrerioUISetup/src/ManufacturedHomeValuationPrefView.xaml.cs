/*
 * A WPF view for manufactured-home valuation preferences. It only binds itself to its presenter.
 */
namespace Ixrerio.UI.Setup
{
  using System.Windows;
  using System.Windows.Controls;

  using Core.Sys;
  using Ixrerio.MP.Proj.Model.Preferences.Valuation;
  using Ixrerio.MP.Proj.Presenter.Preferences.Valuation;
  using Core.UI;

  public partial class ManufacturedHomeValuationPrefView : ControlBase, IViewControl<ManufacturedHomeValuationPrefPresenter, ManufacturedHomeValuationPrefModel>
  {

    public ManufacturedHomeValuationPrefView()
    {
      InitializeComponent();
    }

    #region IViewControl<ManufacturedHomeValuationPrefPresenter,ManufacturedHomeValuationPrefModel> Members

    public void Initialize(ManufacturedHomeValuationPrefPresenter presenter) {
      // The presenter is not kept in a field; bindings reach it only through DataContext.
      DataContext = presenter;
    }

    #endregion
  }
}
