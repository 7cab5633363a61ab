/*
 * Shows four stacked item-replacement groups (heating, air conditioning, specialty systems,
 * fireplaces) and moves their values to and from the HomeSystemsDoc reached through the data
 * object's NewXVDoc.AsBuiltDoc. Initialize must run before LoadData, SaveData or any edit, because
 * it stores the data and writer objects and subscribes to each group's DataChanged. LoadData fills
 * each group in on-screen order and then enables or disables them according to the writer's
 * read-only flag. SaveData writes the groups back in the same order. The _onLoad flag keeps
 * loading from marking the writer as changed, so only edits made outside LoadData call SetChanged.
 */
using System;
using System.Windows.Forms;


using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Ixrerio.Busi.PL;
using Core.Data;
using XV.UI.Residential;

namespace XV.UI.AsBuilt
{
  public partial class HomeSystems : UserControl, IPage
  {
    /// <summary>
    /// Null until Initialize runs, so LoadData and SaveData throw a NullReferenceException if
    /// called before it.
    /// </summary>
    private XVDataAB _pXVData = null;
    private XVWriterAB _pXVWrit = null;
    /// <summary>
    /// True only while LoadData runs; OnDataChanged reads it so that filling the groups does not
    /// mark the document changed.
    /// </summary>
    private bool _onLoad = false;
    /// <summary>
    /// Holds the last value pushed to all four groups; the getter returns this field rather than
    /// reading a group.
    /// </summary>
    private bool _showErrorIcons;

    public HomeSystems()
    {
      // Double buffering with all painting in WM_PAINT reduces flicker while the groups resize and
      // move.
      this.SetStyle(ControlStyles.DoubleBuffer, true);
      this.SetStyle(ControlStyles.UserPaint, true);
      this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

      InitializeComponent();

      // Called after InitializeComponent so the child controls already exist when this control is
      // passed in.
      Core.UI.LanguageReplacer.Replace(this);
    }

    public void Initialize(XVDataAB xvData, XVWriterAB xvWrit)
    {
      _pXVData = xvData;
      _pXVWrit = xvWrit;

      // Each call adds another handler, so a second Initialize would run OnDataChanged twice for
      // each change.
      _irgControlFireplace.DataChanged += new EventHandler(OnDataChanged);
      _irgControlSpecialty.DataChanged += new EventHandler(OnDataChanged);
      _irgControlAC.DataChanged += new EventHandler(OnDataChanged);
      _irgControlHeating.DataChanged += new EventHandler(OnDataChanged);
    }

    /// <summary>
    /// Heating keeps its designer position and each later group starts at the previous group's
    /// Bottom, so a group that grows pushes the rest down. With the designer values (top 32,
    /// heights 29) AC lands at 61, specialty at 90 and fireplace at 119, giving a height of 148,
    /// which matches the designer size.
    /// </summary>
    private void LayoutControls()
    {
      _irgControlAC.Top = _irgControlHeating.Bottom;
      _irgControlSpecialty.Top = _irgControlAC.Bottom;
      _irgControlFireplace.Top = _irgControlSpecialty.Bottom;
      this.Height = _irgControlFireplace.Bottom;
    }

    /// <summary>
    /// If section is null, info is returned unchanged; if info is null, section becomes the head;
    /// otherwise section is appended through AddToList. Callers must assign the result, because the
    /// head can change.
    /// </summary>
    private PageErrorInfo AddErrorInfo(PageErrorInfo info, PageErrorInfo section)
    {
      if (section != null)
      {
        if (info == null)
        {
          info = section;
        }
        else
        {
          info.AddToList(section);
        }
      }
      return info;
    }

    private void SetEnabled(bool enabled)
    {
      _irgControlAC.SetEnabled(enabled);
      _irgControlFireplace.SetEnabled(enabled);
      _irgControlHeating.SetEnabled(enabled);
      _irgControlSpecialty.SetEnabled(enabled);
    }

    public PageErrorInfo ValidateData(int pageID)
    {
      PageErrorInfo info = null;
      PageErrorInfo section = null;

      // Groups are checked in on-screen order, so the combined errors follow the page from top to
      // bottom; the method returns null when no group reports an error.
      section = _irgControlHeating.ValidateData(pageID, null, null, 0);

      if (section != null)
      {
        info = AddErrorInfo(info, section);
      }

      section = _irgControlAC.ValidateData(pageID, null, null, 0);

      if (section != null)
      {
        info = AddErrorInfo(info, section);
      }

      section = _irgControlSpecialty.ValidateData(pageID, null, null, 0);

      if (section != null)
      {
        info = AddErrorInfo(info, section);
      }

      section = _irgControlFireplace.ValidateData(pageID, null, null, 0);

      if (section != null)
      {
        info = AddErrorInfo(info, section);
      }

      return info;
    }

    public bool HasData
    {
      get
      {
        // True as soon as any one of the four groups reports data.
        return _irgControlHeating.HasData || _irgControlAC.HasData ||
               _irgControlFireplace.HasData || _irgControlSpecialty.HasData;
      }
    }

    public bool ShowErrorIcons
    {
      get { return _showErrorIcons; }
      set 
      {
        _showErrorIcons = value;

        _irgControlFireplace.ShowErrorIcons = value;
        _irgControlSpecialty.ShowErrorIcons = value;
        _irgControlAC.ShowErrorIcons = value;
        _irgControlHeating.ShowErrorIcons = value;
      }
    }

    public void LoadData()
    {
      // Set before the groups are filled so that their DataChanged events are ignored until
      // loading ends.
      this._onLoad = true;

      XVDoc xvDoc = this._pXVData.NewXVDoc;
      XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
      HomeSystemsDoc systems = asBuiltDoc.HomeSystemsDoc;

      LoadHeatingData(systems);

      LoadAirConditioningData(systems);

      LoadSpecialtySystemsData(systems);

      LoadFireplaceData(systems);

      // Applied after the data is loaded, so the groups show their values even when they cannot be
      // edited.
      if (this._pXVWrit.IsReadOnly)
      {
        this.SetEnabled(false);
      }
      else
      {
        SetEnabled(true);
      }

      this._onLoad = false;
    }

    private void LoadHeatingData(HomeSystemsDoc pHomeSystemsDoc)
    {
      // Load the IRG selections.
      WorksheetAB.LoadIRGroupSelections(32, this._irgControlHeating, _pXVData, _pXVWrit);

      // Load the HomeSystems doc.
      if (pHomeSystemsDoc != null)
      {
        XVReplItemsDoc replItemsDoc = pHomeSystemsDoc.HeatingItemsDoc;
        WorksheetAB.LoadIRGroupFromReplItemsDoc(replItemsDoc, this._irgControlHeating, _pXVWrit);
      }
    }

    private void LoadAirConditioningData(HomeSystemsDoc pHomeSystemsDoc)
    {
      // Load the IRG selections.
      WorksheetAB.LoadIRGroupSelections(33, this._irgControlAC, _pXVData, _pXVWrit);

      // Load the HomeSystems doc.
      if (pHomeSystemsDoc != null)
      {
        XVReplItemsDoc replItemsDoc = pHomeSystemsDoc.AirConditioningItemsDoc;
        WorksheetAB.LoadIRGroupFromReplItemsDoc(replItemsDoc, this._irgControlAC, _pXVWrit);
      }
    }

    private void LoadSpecialtySystemsData(HomeSystemsDoc pHomeSystemsDoc)
    {
      // Load the IRG selections.
      WorksheetAB.LoadIRGroupSelections(34, this._irgControlSpecialty, _pXVData, _pXVWrit);

      // Load the HomeSystems doc.
      if (pHomeSystemsDoc != null)
      {
        XVReplItemsDoc replItemsDoc = pHomeSystemsDoc.SpecialtySystemsItemsDoc;
        WorksheetAB.LoadIRGroupFromReplItemsDoc(replItemsDoc, this._irgControlSpecialty, _pXVWrit);
      }
    }

    private void LoadFireplaceData(HomeSystemsDoc pHomeSystemsDoc)
    {
      // Load the IRG selections.
      WorksheetAB.LoadIRGroupSelections(35, this._irgControlFireplace, _pXVData, _pXVWrit);

      // Load the HomeSystems doc.
      if (pHomeSystemsDoc != null)
      {
        XVReplItemsDoc replItemsDoc = pHomeSystemsDoc.FireplaceItemsDoc;
        WorksheetAB.LoadIRGroupFromReplItemsDoc(replItemsDoc, this._irgControlFireplace, _pXVWrit);
      }
    }

    public void SetFocus()
    {
      this.Focus();
    }

    /// <summary>
    /// Left empty, so clearing the page leaves all four groups as they are.
    /// </summary>
    public void ClearData()
    {
    }

    public void SaveData(bool clearPicklists)
    {
      XVDoc xvDoc = this._pXVData.NewXVDoc;
      XVAsBuiltDoc asBuiltDoc = xvDoc.AsBuiltDoc;
      HomeSystemsDoc systems = asBuiltDoc.HomeSystemsDoc;

      // The save helpers read properties of systems without a null check, so AsBuiltDoc must
      // supply a HomeSystemsDoc here, unlike in LoadData.
      SaveHeatingData(systems, clearPicklists);
      SaveAirConditioningData(systems, clearPicklists);
      SaveSpecialtySystemsData(systems, clearPicklists);
      SaveFireplaceData(systems, clearPicklists);
    }

    private void SaveHeatingData(HomeSystemsDoc pHomeSystemsDoc, bool clearPicklists)
    {
      // Save the data.
      XVReplItemsDoc replItemsDoc = pHomeSystemsDoc.HeatingItemsDoc;
      WorksheetAB.SaveIRGroupToReplItemsDoc(replItemsDoc, this._irgControlHeating, clearPicklists, _pXVWrit);
    }

    private void SaveAirConditioningData(HomeSystemsDoc pHomeSystemsDoc, bool clearPicklists)
    {
      // Save the data.
      XVReplItemsDoc replItemsDoc = pHomeSystemsDoc.AirConditioningItemsDoc;
      WorksheetAB.SaveIRGroupToReplItemsDoc(replItemsDoc, this._irgControlAC, clearPicklists, _pXVWrit);
    }

    private void SaveSpecialtySystemsData(HomeSystemsDoc pHomeSystemsDoc, bool clearPicklists)
    {
      // Save the data.
      XVReplItemsDoc replItemsDoc = pHomeSystemsDoc.SpecialtySystemsItemsDoc;
      WorksheetAB.SaveIRGroupToReplItemsDoc(replItemsDoc, this._irgControlSpecialty, clearPicklists, _pXVWrit);
    }

    private void SaveFireplaceData(HomeSystemsDoc pHomeSystemsDoc, bool clearPicklists)
    {
      // Save the data.
      XVReplItemsDoc replItemsDoc = pHomeSystemsDoc.FireplaceItemsDoc;
      WorksheetAB.SaveIRGroupToReplItemsDoc(replItemsDoc, this._irgControlFireplace, clearPicklists, _pXVWrit);
    }

    public PageErrorInfo ValidatePage()
    {
      // Page-level validation always passes page ID 0.
      return ValidateData(0);
    }

    private void OnDataChanged(object sender, EventArgs e)
    {
      // Only edits made outside LoadData flag the writer as changed.
      if (!this._onLoad)
      {
        this._pXVWrit.SetChanged();
      }
    }
  }
}
