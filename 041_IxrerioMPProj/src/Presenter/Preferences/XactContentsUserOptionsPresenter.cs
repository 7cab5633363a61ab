/*
 * Exposes per-user content options to a preferences page: whether to use local data, which country
 * searches use, and that country's department document. Each property forwards to the model.
 */
using System.Collections.ObjectModel;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
  public class XactContentsUserOptionsPresenter : PreferencePagePresenter<Model.Preferences.XactContentsUserOptionsModel>
  {
    public XactContentsUserOptionsPresenter([NotNull]Model.Preferences.XactContentsUserOptionsModel model)
      : base(model)
    {

    }
    public override void Initialized() { }

    #region Properties
    [CanBeNull]public Core.Data.XCMILDepartmentsDoc CurrentCountryDepartments { get { return _model.CurrentCountryDepartments; } }

    public bool UseLocalXCMIL {
      get { return _model.UseLocalXCMIL; }
      set{
        _model.UseLocalXCMIL = value;
        OnChange("UseLocalXCMIL");
      }
    }

    [NotNull]public ObservableCollection<string> SearchCountries { get { return _model.SearchCountries; } }
    public int SelectedSearchCountry { 
      get { return _model.SelectedSearchCountry; }
      set{
        _model.SelectedSearchCountry = value;
        OnChange("SelectedSearchCountry");
        // The department document is raised along with the country, so the view reads it again for
        // the new selection.
        OnChange("CurrentCountryDepartments");
      } 
    }
    public bool DownloadLocalXCMIL { get{ return _model.DownloadLocalXCMIL; } }
    #endregion Properties

    #region BEHAVIOR FUNCTIONS
    public void DepartmentChanged() { _model.DepartmentChanged(); }
    #endregion BEHAVIOR FUNCTIONS
  }
}
