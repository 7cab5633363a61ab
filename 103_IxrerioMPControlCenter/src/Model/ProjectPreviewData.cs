/*
 * A view model for a preview pane that shows the projects currently picked in a grid.
 * UpdateSelected is the entry point: it stores the rows, the state and a list-refresh callback. It
 * builds feature flags for the first row's profile, loads that row's fields, starts map loading in
 * the background and decides whether editing is allowed. For a multi-row selection, any field that
 * differs across the rows is collapsed to a "multiple" marker. Turning Editing back off saves the
 * changes: a renamed project is validated first, then the estimate document and record are written
 * under the old name, and the recent list and grid are refreshed.
 */
using Core.Data;
using Core.Data.Enums;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Shared.Data;
using Shared.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ControlCenter.Model
{
  public class ProjectPreviewData : NotifyingData
  {
    /// <summary>
    /// The row whose values are shown and which edits are saved back to; SetValues sets it to the
    /// first selected row.
    /// </summary>
    ProjectGridRow _row;

        ValuationType _valuationType;
    string _typeOfLoss;
    string _typeOfLossDesc;
    string _insuredName;
    /// <summary>
    /// The project code as it was loaded. Lookups, the lock check and the save all use this name
    /// even after ProjectName has been edited.
    /// </summary>
    string _oldProjectName;
    string _projectName;
    string _claimNumber;
    string _projectTitle;
    string _projectSubtitle;
    string _xactNetAddress;

    public Ixrerio.Interface.ITables.IXm8State State => _state;
    public System.Windows.Input.ICommand ShowPreviewCommand { get; set; }
    /// <summary>
    /// Built lazily from the current selection. SetValues and ClearAll null the field, so the next
    /// read rebuilds it for the new rows.
    /// </summary>
    public PreviewMappingData MappingData
    {
      get
      {
        return _mappingData ?? (_mappingData = new PreviewMappingData(SelectedProjects));
      }
    }

    List<ProjectGridRow> _selectedProjects;
    List<ProjectGridRow> SelectedProjects
    {
      get
      {
        return _selectedProjects;
      }
      set
      {
        _selectedProjects = value;
        OnChange("ProjectPreviewIsVisible");
      }
    }

    /// <summary>
    /// A null selection counts as zero rows. The result is true only with at least one row and the
    /// preview enabled.
    /// </summary>
    public bool ProjectPreviewIsVisible
    {
      get
      {
        int? count;
        if (SelectedProjects == null)
        {
          count = new int?();
        }
        else
        {
          List<ProjectGridRow> selectedProjects = _selectedProjects;
          count = selectedProjects != null ? selectedProjects.Count : 0 as int?;
        }
        return (count ?? 0) > 0 && ProjectPreviewIsEnabled;
      }
    }

    bool _projectPreviewIsEnabled = false;
    /// <summary>
    /// InitMappingData runs before the change notice, so enabling the preview while rows are
    /// selected starts map loading at once.
    /// </summary>
    public bool ProjectPreviewIsEnabled
    {
      get
      {
        return _projectPreviewIsEnabled;
      }
      set
      {
        _projectPreviewIsEnabled = value;
        InitMappingData();
        OnChange("ProjectPreviewIsVisible");
      }
    }

    #region Job information properties

    public string Address { get; set; }
    public string AddressType { get; set; }
    public string Email { get; set; }

    /// <summary>
    /// The cached title is regenerated whenever it is empty: the insured name, or the project name
    /// if there is none. For example, insured "" and project "ABC" give "ABC".
    /// </summary>
    public string ProjectTitle
    {
      get
      {
        if (string.IsNullOrEmpty(_projectTitle))
        {
          _projectTitle = String.IsNullOrEmpty(_insuredName) ? _projectName : _insuredName;
        }
        return _projectTitle;
      }
      set
      {
        _projectTitle = value;
        OnChange("ProjectTitle");
      }
    }
    /// <summary>
    /// Regenerated from GenerateProjectSubtitle whenever the cached value is empty; SetValues and
    /// ClearAll empty it for each new selection.
    /// </summary>
    public string ProjectSubtitle
    {
      get
      {
        if (string.IsNullOrEmpty(_projectSubtitle))
        {
          _projectSubtitle = GenerateProjectSubtitle();
        }
        return _projectSubtitle;
      }
      set
      {
        _projectSubtitle = value;
        OnChange("ProjectSubtitle");
      }
    }

    public bool XactNetAddressVisible => !XactNetAddress.IsNullOrEmpty();
    public string XactNetAddress
    {
      get
      {
        return _xactNetAddress;
      }
      set
      {
        _xactNetAddress = value;
        OnChange("XactNetAddress");
        OnChange("XactNetAddressVisible");
      }
    }
    
    public string InsuredName
    {
      get
      {
        return _insuredName;
      }
      set
      {
        _insuredName = value;
        OnChange("InsuredName");
      }
    }
    
    public string ClaimNumber
    {
      get
      {
        return _claimNumber;
      }
      set
      {
        _claimNumber = value;
        OnChange("ClaimNumber");
      }
    }

    public string ProjectName
    {
      get
      {
        return _projectName;
      }
      set
      {
        _projectName = value;
        OnChange("ProjectName");
        OnChange("ErrorColor");
      }
    }

    bool _canEditClaimNumber;
    public bool CanEditClaimNumber
    {
      get
      {
        return _canEditClaimNumber;
      }
      set
      {
        _canEditClaimNumber = value;
        OnChange("CanEditClaimNumber");
      }
    }

    bool _canEditInsuredName;
    public bool CanEditInsuredName
    {
      get
      {
        return _canEditInsuredName;
      }
      set
      {
        _canEditInsuredName = value;
        OnChange("CanEditInsuredName");
      }
    }

    bool _canEdit;
    public bool CanEdit
    {
      get
      {
        return _canEdit;
      }
      set
      {
        _canEdit = value;
        OnChange("CanEdit");
      }
    }

    bool _editing;
    public bool Editing
    {
      get
      {
        return _editing;
      }
      set
      {
        _editing = value;
        // Clearing the cached title makes ProjectTitle rebuild it from the possibly edited insured
        // or project name.
        _projectTitle = string.Empty;
        // An empty property name is passed instead of a single one, covering every bound value
        // after the mode switch.
        OnChange(string.Empty);
        // Only leaving edit mode saves; entering it just refreshes.
        if (!_editing)
        {
          SaveAfterEditing();
        }
      }
    }

    public string ProjectMask
    {
      get
      {
        return _projectMask;
      }
      set
      {
        _projectMask = value;
        OnChange("ProjectMask");
      }
    }

    public string PhoneNumber { get; set; }
    public string PhoneNumberType { get; set; }

    public string Notes { get; set; }

    /// <summary>
    /// Unknown, which also stands for mixed selections, shows the unknown text. Commercial and
    /// CommercialWIC show commercial, and every other type shows residential.
    /// </summary>
    public string PolicyType
    {
      get
      {
        switch (_valuationType)
        {
          case ValuationType.Unknown:
            return RS.PROJECT_TYPE_UNKNOWN;

          case ValuationType.Commercial:
          case ValuationType.CommercialWIC:
            return RS.COMMERCIAL;
        }
        return RS.RESIDENTIAL;
      }
    }
    #endregion

    /// <summary>
    /// The translator combines the loss code and its description; visibility depends on the code
    /// alone.
    /// </summary>
    public string TypeOfLoss => ((Translator)GlobalXm8StateWrapper.Xm8State.Translator).TOLDescToDisplay(_typeOfLoss, _typeOfLossDesc);
    public bool TypeOfLossVisible => !string.IsNullOrEmpty(_typeOfLoss);

    const string Bullet = "•";

    public Action<ProjectGridRow, SyncSource, bool> NotifySync { get; set; }
    public Action<string, ProjectStatus?, string, SyncSource> NotifySyncDone { get; set; }

    PreviewMappingData _mappingData;
    IXm8State _state;
    Action _refreshList;
    private string _projectMask;
    TestableFeatures _features;

    /// <summary>
    /// Red while the project name is empty. The ProjectName setter raises a change for this
    /// property so the colour follows edits.
    /// </summary>
    public SolidColorBrush ErrorColor
    {
      get
      {
        return !string.IsNullOrEmpty(ProjectName) ? Brushes.Black : Brushes.Red;
      }
    }

    /// <summary>
    /// Without an insured name, only the claim number is returned. Otherwise the project name is
    /// returned, plus a bullet and the claim number when there is one. Example: project "P1" and
    /// claim "C9" give "P1 • C9".
    /// </summary>
    string GenerateProjectSubtitle()
    {
      return String.IsNullOrEmpty(_insuredName)
          ? _claimNumber
          : _projectName + (String.IsNullOrEmpty(_claimNumber) ? "" : String.Format(" {0} {1}", Bullet, _claimNumber));
    }

    void InitMappingData()
    {
      if (ProjectPreviewIsVisible && SelectedProjects.Count > 0)
      {
        // Street view and then map view are initialised on a worker thread, so the caller does not
        // wait for them.
        Task.Run(() =>
        {
          MappingData.InitStreetView();
          MappingData.InitMapView();
        });
      }
    }

    public void UpdateSelected(IXm8State xm8State, List<ProjectGridRow> rows, Action refreshList)
    {
      SelectedProjects = rows;
      _state = xm8State;
      _refreshList = refreshList;
      // An empty or null selection resets the shown fields and skips the feature, edit and map
      // setup below.
      if (rows == null || rows.Count == 0)
      {
        ClearAll();
        return;
      }

      // A copy of the core tables gets the first row's profile code, so the feature checks in
      // SetValues reflect that profile. _features must be set before SetValues reads it.
      var coreTables = (_state as ICoreState).CoreTables.ConstructICopy();
      coreTables.ProfileCode = SelectedProjects[0].ProfileCode;
      _features = new FeatureMethods(coreTables).TestableFeatures;

      SetValues(rows[0]);
      InitMappingData();
      // _row was just set to rows[0] by SetValues.
      var item = _row.CloudEstimate.EstimateItem;
      // Editing requires exactly one row, an estimate status that is not read-only, and no modify
      // lock on the project under its original name.
      CanEdit = rows.Count == 1 && 
                    !Ixrerio.Busi.EstimateData.EstData.IsReadOnlyStatus(item.Status, item.ProgressLock, item.SentToAltaBex) && 
                    !_state.Xm8Tables.Estimate.IsLocked(_row.ProfileCode, _oldProjectName, LockTypeEnum.Modify);
      if (rows.Count > 1)
      {
        // Row 0 already supplied the baseline values, so only the remaining rows are compared
        // against it.
        foreach (var row in rows.GetRange(1, rows.Count - 1))
        {
          var itemCompare = row.CloudEstimate.EstimateItem;
          UpdateField(() => Address, newVal =>
          {
            Address = newVal;
          }, itemCompare.PrimaryAddress.StreetCityStatePostal("\r\n", "\r\n"));
          UpdateField(() => Email, newVal =>
          {
            Email = newVal;
          }, itemCompare.Email);
          UpdateField(() => PhoneNumber, newVal =>
          {
            PhoneNumber = newVal;
          }, itemCompare.PrimaryPhoneNumber.GetFullPhoneNumber(itemCompare.PrimaryPhoneNumber.Extension, false));
          UpdateField(() => Notes, newVal =>
          {
            Notes = newVal;
          }, row.Notes);
          UpdateField(() => _valuationType, newVal =>
          {
            _valuationType = newVal;
          }, row.ValuationType);
          UpdateField(() => _typeOfLoss, newVal =>
          {
            _typeOfLoss = newVal;
          }, itemCompare.TypeOfLoss);
          UpdateField(() => _typeOfLossDesc, newVal =>
          {
            _typeOfLossDesc = newVal;
          }, itemCompare.TypeOfLossDescription);
        }
        // For several rows, title and subtitle become fixed resource texts and the type labels are
        // cleared, as they describe only the first row.
        ProjectTitle = RS.MULTIPLE_PROJECTS_SELECTED;
        ProjectSubtitle = RS.SOME_INFO_MAY_NOT_DISPLAY;
        PhoneNumberType = "";
        AddressType = "";
        OnChange(null);
      }
    }

    private void UpdateProjectMask()
    {
      ProjectMask = ProjectUtils.GetProjCodeMask(_row.ProjectType == ProjectType.Fendanex, State.IsAvailable(AvailableEnum.megaampcodemask));
    }

    /// <summary>
    /// Replaces the current value with RS.RSP_MULTIPLE when it differs from the compared row's
    /// value. Once marked, the value stays marked. Example: emails "a", "b", "a" give the marker
    /// after the second row, and it remains.
    /// </summary>
    static void UpdateField(Func<string> getProperty, Action<string> updateProperty, string value)
    {
      bool notEqual = !string.Equals(getProperty?.Invoke(), RS.RSP_MULTIPLE);
      bool notEqual1 = !string.Equals(getProperty?.Invoke(), value);
      if (notEqual && notEqual1)
      {
        updateProperty?.Invoke(RS.RSP_MULTIPLE);
      }
    }

    /// <summary>
    /// Unknown plays the role of "multiple" for the valuation type, so PolicyType then shows
    /// RS.PROJECT_TYPE_UNKNOWN. A Commercial row followed by a Residential row gives Unknown.
    /// </summary>
    static void UpdateField(Func<ValuationType> getProperty, Action<ValuationType> updateProperty, ValuationType value)
    {
      // Equal values and an existing Unknown are left unchanged.
      if (getProperty?.Invoke() != ValuationType.Unknown && getProperty?.Invoke() != value)
      {
        updateProperty?.Invoke(ValuationType.Unknown);
      }
    }

    void SaveAfterEditing()
    {
      // NotifySync runs before validation or saving starts, whether or not the name changed.
      NotifySync?.Invoke(_row, SyncSource.LocalList, true);
      // The name is only reformatted and validated when it differs from the loaded code. Otherwise
      // the save proceeds with no rename.
      if (!_oldProjectName.Equals(_projectName))
      {
        ValidProjData.SetProjNameCurrentFormat(ref _projectName, _state);
        ValidateProjectName(_projectName, _state, _valuationType, (success, error) =>
        {
          // A rejected name passes null, so the record keeps its old name, while the insured name
          // and claim number are still saved.
          SaveAfterValidating(success ? _projectName : null);
        });
      }
      else
      {
        SaveAfterValidating();
      }
    }

    public async static Task<bool> IsProjectNameValid(IXm8State state, string projName)
    {
      ValidProjData.SetProjNameCurrentFormat(ref projName, state);
      bool valid = false;
      // valid starts false and is set only inside the validation callback. Unknown is passed as
      // the valuation type.
      await Task.Run(() =>
      {
        ValidateProjectName(projName, state, ValuationType.Unknown, (success, error) =>
        {
          valid = success;
        });
      });
      return valid;
    }

    void SaveAfterValidating(string projectName = null)
    {
      EstimateDoc estimateDoc = new EstData(_state).EstimateDoc;
      EstimateRecordEx estRecord = null;
      // The record is fetched by the original name and filled in through the callback before the
      // fields below are set on it.
      _state.Xm8Tables.Estimate.GetRecordExAsync(_state, estimateDoc, _row.ProfileCode, _oldProjectName, (record) =>
      {
        estRecord = record;
      });
      if (projectName != null)
      {
        estRecord.Name = _projectName;
      }
      // Each chained assignment writes the edited value into both the estimate document and the
      // grid row.
      estimateDoc.Contacts.Client.Name = _row.InsuredName = InsuredName;
      estimateDoc.Adm.CoverageLossInfo.Claim = _row.ClaimNumber = ClaimNumber;
      // The document is written under the old name. The rename is carried only by the record name
      // set above.
      _state.Xm8Tables.Estimate.UpdateDoc(_state, _row.ProfileCode, _oldProjectName, estimateDoc);

      estRecord.Modified = new XWDateTime(true);
      _state.Xm8Tables.Estimate.UpdateRecordExAsync(_state, estimateDoc, _row.ProfileCode, _oldProjectName, estRecord, (saved) =>
      {
        if (saved)
        {
          // The recent projects list is moved from the old name to the validated new one only after
          // a successful save; a refused name leaves it. The list refresh happens only then as well.
          _state.LastUsedProjectsDoc.UpdateRecentProjectsList(estRecord.Profile, _oldProjectName, projectName ?? _oldProjectName);
          _refreshList?.Invoke();
        }
      });
    }

    public static void ValidateProjectName(string projName, IXm8State state, ValuationType valType, Action<bool, string> onComplete)
    {
      // An empty name fails at once with a resource message and never reaches the asynchronous
      // validation.
      if (projName.Length == 0)
      {
        onComplete?.Invoke(false, RS.DATA_XFER_REN_EMPTY_NAME);
        return;
      }

      // The first argument is true only for ValuationType.Unknown. The state's profile code is
      // used, not the row's, and only ProjectNameStatusEnum.Ok counts as success.
      ProjectNameValidation.ValidateProjectNameAsync(valType == ValuationType.Unknown, projName, state.ProfileCode, state, (status, projCode, reason) =>
      {
        onComplete?.Invoke(status == ProjectNameStatusEnum.Ok, reason);
      });
    }

    /// <summary>
    /// Loads one row into the shown fields and resets the cached title, subtitle and map data, then
    /// raises one change for all properties.
    /// </summary>
    void SetValues(ProjectGridRow row)
    {
      var estimateItem = row.CloudEstimate.EstimateItem;
      Address = estimateItem.PrimaryAddress.StreetCityStatePostal("\r\n", "\r\n");
      Email = estimateItem.Email;
      PhoneNumber = estimateItem.PrimaryPhoneNumber.GetFullPhoneNumber(estimateItem.PrimaryPhoneNumber.Extension, false);
      Notes = row.Notes;

      _row = row;
      _projectTitle = string.Empty;
      _projectSubtitle = string.Empty;
      _insuredName = row.InsuredName;
      // Both names start equal, so SaveAfterEditing sees a rename only if ProjectName is edited.
      _oldProjectName = _projectName = row.ProjectCode;
      _claimNumber = row.ClaimNumber;
      _valuationType = row.ValuationType;
      _typeOfLoss = estimateItem.TypeOfLoss;
      _mappingData = null;
      _typeOfLossDesc = estimateItem.TypeOfLossDescription;
      // These two flags come from the feature set built for the first row's profile in
      // UpdateSelected.
      CanEditInsuredName = _features.FeatureOn(Feature.EditInsuredName);
      CanEditClaimNumber = _features.FeatureOn(Feature.EditClaimNumber);
      // The type labels are a bullet, a space and the type, and are set only when the address or
      // phone number is present.
      AddressType = !string.IsNullOrEmpty(Address) ? string.Format("{0} {1}", Bullet, estimateItem.PrimaryAddress.Type) : "";
      PhoneNumberType = !string.IsNullOrEmpty(PhoneNumber) ? string.Format("{0} {1}", Bullet, estimateItem.PrimaryPhoneNumber.Type) : "";
      UpdateProjectMask();
      OnChange(null);
    }

    /// <summary>
    /// Resets the shown values and caches but leaves _row, _oldProjectName and the edit flags as
    /// they were.
    /// </summary>
    void ClearAll()
    {
      Address = null;
      PhoneNumber = null;
      Email = null;
      Notes = null;
      PhoneNumber = null;
      _projectTitle = null;
      _projectSubtitle = null;
      _insuredName = null;
      _projectName = null;
      _claimNumber = null;
      _typeOfLoss = null;
      _typeOfLossDesc = null;
      _valuationType = ValuationType.Unknown;
      _mappingData = null;
      OnChange(null);
    }
  }
}
