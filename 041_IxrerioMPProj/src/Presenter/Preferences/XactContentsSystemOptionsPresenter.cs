/*
 * Exposes system-wide content download options to a preferences page: the web address and HTTP
 * scheme, the download throttle, local downloading, and which countries to download. Nearly every
 * property reads from or writes to the model. Setters raise change notices by string name for each
 * property that depends on the value, so those strings must match the property names. Turning a
 * country's download on or off, or changing local downloading, moves the view to a country tab. It
 * does this through FindCountryTabCallback, which turns a country into a tab index that is stored
 * in SelectedCountry.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
  public class XactContentsSystemOptionsPresenter : PreferencePagePresenter<Model.Preferences.XactContentsSystemOptionsModel>
  {
    public delegate int FindTabCallback(CountryType country);
    /// <summary>
    /// The public field and the FindCountryTabCallback property hold the same delegate. While it is
    /// null, no tab is ever selected.
    /// </summary>
    public FindTabCallback _findCountryTabCallback;
    public XactContentsSystemOptionsPresenter([NotNull]Model.Preferences.XactContentsSystemOptionsModel model)
      : base(model)
    {

    }
    public override void Initialized() { }

    #region PROPERTIES

    #region Controls Enabled/Disabled
    public bool EnableInputControls { get { return _model.EnableInputControls; } }
    #endregion Controls Enabled/Disabled
    [NotNull]public List<string> HttpOptions { get { return _model.HttpOptions; } }
    [NotNull]public string WebAddress { 
      get{ return _model.WebAddress; } 
      set{
        _model.WebAddress = value;
        // Raises notices for the five department documents but not for WebAddress itself.
        OnChange("DepartmentsUSA");
        OnChange("DepartmentsCanada");
        OnChange("DepartmentsUK");
        OnChange("DepartmentsIreland");
        OnChange("DepartmentsNetherlands");
      } 
    }
    /// <summary>
    /// This setter and the DownloadThrottle setter raise no change notice.
    /// </summary>
    [NotNull]public string SelectedHttp { get{ return _model.SelectedHttp; } set{ _model.SelectedHttp = value; } }
    public bool DownloadLocalXCMIL {
      get{ return _model.DownloadLocalXCMIL; }
      set{
        _model.DownloadLocalXCMIL = value;
        OnChange("DownloadLocalXCMIL");
        // DownloadBy, both opacity values and every country's enabled flag depend on this setting,
        // so all of them are raised.
        OnChange("DownloadBy");
        OnChange("IsEnabledOpacity");
        OnChange("SimulatedEnableAppearance");
        OnChange("IsEnabledUSA");
        OnChange("IsEnabledCanada");
        OnChange("IsEnabledUK");
        OnChange("IsEnabledIreland");
        OnChange("IsEnabledNetherlands");
        // Moves to the USA tab for a USA product, and to the UK tab otherwise.
        SelectActiveTab(IsUSAProduct ? CountryType.USA : CountryType.UK);
      }
    }
    public bool AllowWorkHourDownload { 
      get { return _model.AllowWorkHourDownload; }
      set{
        _model.AllowWorkHourDownload = value;
        OnChange("AllowWorkHourDownload");
      }
    }
    public int DownloadThrottle { get{ return _model.DownloadThrottle; } set{ _model.DownloadThrottle = value; } }
    public int DownloadThrottleMax { get { return _model.DownloadThrottleMax; } }
    public int DownloadThrottleMin { get { return _model.DownloadThrottleMin; } }
    
    public bool IsUSAProduct { get { return _model.IsUSAProduct; } }
    /// <summary>
    /// USA vs International
    /// </summary>
    public bool IsInternationalProduct { get { return _model.IsInternationalProduct; } }

    /// <summary>
    /// Holds the tab index that the callback returns, not a CountryType value.
    /// </summary>
    public int SelectedCountry { get { return _model.SelectedCountry; } set { _model.SelectedCountry = value; OnChange("SelectedCountry"); } }
    [CanBeNull]public Core.Data.XCMILDepartmentsDoc DepartmentsUSA { get { return _model.DepartmentsUSA; } }
    [CanBeNull]public Core.Data.XCMILDepartmentsDoc DepartmentsCanada { get { return _model.DepartmentsCanada; } }
    [CanBeNull]public Core.Data.XCMILDepartmentsDoc DepartmentsUK { get { return _model.DepartmentsUK; } }
    [CanBeNull]public Core.Data.XCMILDepartmentsDoc DepartmentsIreland { get { return _model.DepartmentsIreland; } }
    [CanBeNull]public Core.Data.XCMILDepartmentsDoc DepartmentsNetherlands { get { return _model.DepartmentsNetherlands; } }
    public int TotalDownloadSize { get { return _model.TotalDownloadSize; } }
    public bool DoDownloadUSA {
      get { return _model.DoDownloadUSA; }
      set
      {
        _model.DoDownloadUSA = value;
        OnChange("DoDownloadUSA");
        OnChange("IsEnabledUSA");
        // Turning a country on moves to that country's tab. Turning it off falls back to the USA
        // tab for a USA product, or the UK tab otherwise. The same pattern applies to each country
        // setter below.
        SelectActiveTab(value ? CountryType.USA : IsUSAProduct ? CountryType.USA : CountryType.UK);
      }
    }
    public bool DoDownloadCanada {
      get { return _model.DoDownloadCanada; }
      set
      {
        _model.DoDownloadCanada = value;
        OnChange("DoDownloadCanada");
        OnChange("IsEnabledCanada");
        SelectActiveTab(value ? CountryType.CANADA : IsUSAProduct ? CountryType.USA : CountryType.UK);
      }
    }
    public bool DoDownloadUK {
      get { return _model.DoDownloadUK; }
      set
      {
        _model.DoDownloadUK = value;
        OnChange("DoDownloadUK");
        OnChange("IsEnabledUK");
        SelectActiveTab(value ? CountryType.UK : IsUSAProduct ? CountryType.USA : CountryType.UK);
      }
    }
    public bool DoDownloadIreland {
      get { return _model.DoDownloadIreland; }
      set
      {
        _model.DoDownloadIreland = value;
        OnChange("DoDownloadIreland");
        OnChange("IsEnabledIreland");
        SelectActiveTab(value ? CountryType.IRELAND : IsUSAProduct ? CountryType.USA : CountryType.UK);
      }
    }
    public bool DoDownloadNetherlands {
      get { return _model.DoDownloadNetherlands; }
      set
      {
        _model.DoDownloadNetherlands = value;
        OnChange("DoDownloadNetherlands");
        OnChange("IsEnabledNetherlands");
        SelectActiveTab(value ? CountryType.NETHERLANDS : IsUSAProduct ? CountryType.USA : CountryType.UK);
      }
    }
    public bool IsEnabledUSA { get { return _model.IsEnabledUSA; } }
    public bool IsEnabledCanada { get { return _model.IsEnabledCanada; } }
    public bool IsEnabledUK { get { return _model.IsEnabledUK; } }
    public bool IsEnabledIreland { get { return _model.IsEnabledIreland; } }
    public bool IsEnabledNetherlands { get { return _model.IsEnabledNetherlands; } }
    /// <summary>
    /// Any country not listed here counts as not enabled.
    /// </summary>
    public bool IsCountryEnabled(CountryType country) {
      if (country == CountryType.USA)
        return IsEnabledUSA;
      if (country == CountryType.CANADA)
        return IsEnabledCanada;
      if (country == CountryType.UK)
        return IsEnabledUK;
      if (country == CountryType.IRELAND)
        return IsEnabledIreland;
      if (country == CountryType.NETHERLANDS)
        return IsEnabledNetherlands;
      return false;
    }

    public FindTabCallback FindCountryTabCallback { get{ return _findCountryTabCallback; } set{ _findCountryTabCallback = value; } }

    public string DownloadBy { 
      get{ 
        var whoAmI = _model.DownloadBy;
        // Empty when the model has no name. Otherwise the name is formatted into the resource
        // message.
        return string.IsNullOrEmpty(whoAmI) ? string.Empty : Ixrerio.Data.Res.RS.XC_DOWNLOAD_RUNNING_ON(whoAmI); 
      } 
    }

    public bool IsWorkstation { get { return _model.IsWorkstation; } }
    /// <summary>
    /// 0.5 when local download is on but IsSameSystem is false, otherwise 1. IsEnabledOpacity below
    /// is 1 only while local download is on. Both values are raised from the DownloadLocalXCMIL
    /// setter.
    /// </summary>
    public double SimulatedEnableAppearance { get { return (DownloadLocalXCMIL && !_model.IsSameSystem) ? .5 : 1; } }
    public double IsEnabledOpacity { get { return DownloadLocalXCMIL ? 1 : .5; } }
    #endregion PROPERTIES

    #region BEHAVIOR FUNCTIONS
    public void DepartmentChanged() { _model.DepartmentChanged(); }
    #endregion BEHAVIOR FUNCTIONS

    void SelectActiveTab(CountryType country)
    {
      // The SelectedCountry setter raises its own change notice, so the view follows the new tab.
      var eh = FindCountryTabCallback;
      if (null != eh)
        SelectedCountry = eh(country);
    }
  }
}
