using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
  /// <summary>
  /// Facade over a CoreStateBase that holds the real state. Switching user or profile builds a new
  /// CoreStateBase and swaps the field, so copies made through ConstructICopy never share mutable
  /// state with this instance.
  /// </summary>
  public class CoreState : ICoreState
  {
    protected CoreStateBase CoreStateBase;

    #region Constructors and Copier

    /// <summary>
    /// A null coreTables leaves CoreStateBase null, and every member that forwards to it will then
    /// throw NullReferenceException.
    /// </summary>
    public CoreState(ICoreTables coreTables)
    {
      if (coreTables != null)
      {
        CoreStateBase = new CoreStateBase(coreTables);
      }
    }

    /// <summary> Copy Ctor.  Copies the given CoreState </summary>
    /// <param name="coreState"> CoreState to copy </param>
    protected CoreState(CoreState coreState)
    {
      if (coreState != null)
      {
        CoreStateBase = new CoreStateBase(coreState.CoreStateBase);
      }
    }

    /// <summary>
    /// Leaves CoreStateBase null; a derived class using this constructor must assign it before any
    /// forwarding member is called.
    /// </summary>
    protected CoreState()
    {
    }

    /// <summary>
    /// Returns a deep copy through the copy constructor, so changing profile on the copy leaves
    /// this state untouched.
    /// </summary>
    public virtual IBaseState ConstructICopy()
    {
      return new CoreState(this);
    }

    #endregion

    #region Public Interface to CoreStateBase

    public bool AllowEmptyProfile { get { return CoreStateBase.AllowEmptyProfile; } set { CoreStateBase.AllowEmptyProfile = value; } }

    public ApplicationEnum Application { get { return CoreStateBase.Application; } }

    public bool IsRemote { get { return CoreStateBase.IsRemote; } set { CoreStateBase.IsRemote = value; } }

    public int Instance { get { return CoreStateBase.Instance; } }

    public void SetInstance(int instance)
    {
      CoreStateBase.SetInstance(instance);
    }

    public int BaseInstance { get { return CoreStateBase.BaseInstance; } }

    public void SetBaseInstance(int baseInstance)
    {
      CoreStateBase.SetBaseInstance(baseInstance);
    }

    public BuildProductEnum InstanceProduct { get { return CoreStateBase.InstanceProduct; } }

    public  InstanceType InstanceType { get { return CoreStateBase.InstanceType; } }

    public bool IsXactContentsOnline { get { return CoreStateBase.IsXactContentsOnline; } }

    public bool IsGlobalVersion { get { return CoreStateBase.IsGlobalVersion; } }

    /// <summary>
    /// Returns code of user (for this profile)
    /// </summary>
    public string UserCode { get { return CoreStateBase.UserCode; } }

    public ICoreTables CoreTables { get { return CoreStateBase.CoreTables; } }

    public virtual ITableManagerCollection TableManagerCollection { get { return CoreStateBase.TableManagerCollection; } }

    /// <summary> Current profile </summary>
    public string ProfileCode { get { return CoreStateBase.ProfileCode; } }
    /// <summary> Hash file of current profile. </summary>
    public PhaseHash PhaseHash { get { return CoreStateBase.PhaseHash; } set { CoreStateBase.PhaseHash = value; } }

    #region Language methods for current CoreState

    public virtual LanguageMethods LanguageMethods { get { return CoreStateBase.LanguageMethods; } }

    public CompanyTypeEnum CompanyType { get { return CoreStateBase.CompanyType; } }
    
    public InstallTypeEnum InstallType { get { return CoreStateBase.InstallType; } }

    public SecurityMasterDoc SecurityMasterDoc { get { return CoreStateBase.SecurityMasterDoc; } }

    public UserRecord UserRecord { get { return CoreStateBase.UserRecord; } }
    public long UserXid => CoreStateBase.UserXid;

    public SmartListsDoc SmartListsDoc { get { return CoreStateBase.SmartListsDoc; } }

    public LastUsedProjectsDoc LastUsedProjectsDoc { get { return CoreStateBase.LastUsedProjectsDoc; } }

    public XcoSmartListsDoc XcoCcSmartListsDoc { get { return CoreStateBase.XcoCcSmartListsDoc; } set { CoreStateBase.XcoCcSmartListsDoc = value; } }

    public XcoSmartListsDoc XcoEwSmartListsDoc { get { return CoreStateBase.XcoEwSmartListsDoc; } set { CoreStateBase.XcoEwSmartListsDoc = value; } }

    [NotNull]
    public XCSearchOptionsDoc XCSearchOptions { get { return CoreStateBase.XCSearchOptions; } }

    public DialogsDoc DialogsDoc { get { return CoreStateBase.DialogsDoc; } }

    public SL2sDoc SL2sDoc { get { return CoreStateBase.SL2sDoc; } }
    
    public UsageCounts UsageCounts { get { return CoreStateBase.UsageCounts; } }
    
    public PostalTimeZonesDoc PostalTimeZones { get { return CoreStateBase.PostalTimeZones; } }

    public InappropriateWordsDoc InappropriateWords { get { return CoreStateBase.InappropriateWords; } }

    public ChangesEstimateTotalCollectionDoc ChangesEstimateTotalCollection { get { return CoreStateBase.ChangesEstimateTotalCollection; } }

    public InstanceSettingsDoc InstanceSettings { get { return CoreStateBase.InstanceSettings; } }

    public UserLastUsedDoc UserLastUsed { get { return CoreStateBase.UserLastUsed; } }

    public Translator Translator { get { return CoreStateBase.Translator; } }

    public string CultureCode { get { return CoreStateBase.CultureCode; } set { CoreStateBase.CultureCode = value; } }

    public XCOptionsDoc XCOptions { get { return CoreStateBase.XCOptions; } }

    public CompanyTypeProfiles CompanyTypeProfiles { get { return CoreStateBase.CompanyTypeProfiles; } }

    public SysDictionary<string> OwnedProfiles { get { return CoreStateBase.OwnedProfiles; } }

    public CurrencyInfoDoc CurrencyInfo { get { return CoreStateBase.CurrencyInfo; } }

    public Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum CountryFilterType { get { return CoreStateBase.CountryFilterType; } }

    public TestablePrivileges<PrivilegeEnum> TestablePrivileges { get { return CoreStateBase.TestablePrivileges; } }

    #endregion

    #endregion

    #region Generic MIL link

    public string GenericMILText { get { return CoreStateBase.GenericMILText; } }

    public void GenericMILTextAsync(Action<string> OnComplete)
    {
      CoreStateBase.GenericMILTextAsync(OnComplete);
    }

    #endregion

    #region Save Settings

    /// <summary> Save XcoSmartListsDoc </summary>
    /// <param name="reason"> if can't save then reason is passed back </param>
    /// <returns> true if saved </returns>
    public bool SaveXcoCcSmartListsDoc(out string reason)
    {
      return CoreStateBase.SaveXcoCcSmartListsDoc(out reason);
    } //SaveXcoCcSmartListsDoc

    public bool SaveXcoEwSmartListsDoc(out string reason)
    {
      return CoreStateBase.SaveXcoEwSmartListsDoc(out reason);
    } //SaveXcoEwSmartListsDoc

    /// <summary> Save XCSearchOptionsDoc </summary>
    /// <param name="reason"> if can't save then reason is passed back </param>
    /// <returns> true if saved </returns>
    public bool SaveXCSearchOptionsDoc(out string reason)
    {
      return CoreStateBase.SaveXCSearchOptionsDoc(out reason);
    }

    /// <summary> Save XCOptionsDoc </summary>
    /// <param name="reason"> if can't save then reason is passed back </param>
    /// <returns> true if saved </returns>
    public bool SaveXCOptionsDoc(out string reason)
    {
      return CoreStateBase.SaveXCOptionsDoc(out reason);
    } //SaveXCOptionsDoc

    /// <summary> Save UserRecord </summary>
    /// <param name="reason"> if can't save then reason is passed back </param>
    /// <returns> true if saved </returns>
    public bool SaveUserRecord(out string reason)
    {
      return CoreStateBase.SaveUserRecord(out reason);
    } //SaveUserRecord

    public void ClearUserRecord()
    {
      CoreStateBase.ClearUserRecord();
    }

    /// <summary> Save UsageCounts </summary>
    /// <param name="reason"> if can't save then reason is passed back </param>
    /// <returns> true if saved </returns>
    public bool SaveUsageCounts(out string reason)
    {
      return CoreStateBase.SaveUsageCounts(out reason);
    }

    /// <summary> Save the user's last-used document </summary>
    public bool SaveUserLastUsedDoc(out string reason)
    {
      return CoreStateBase.SaveUserLastUsedDoc(out reason);
    }

    /// <summary> Save InstanceSettingsDoc </summary>
    /// <param name="reason"> if can't save then reason is passed back </param>
    /// <returns> true if saved </returns>
    public bool SaveInstanceSettings(out string reason)
    {
      return CoreStateBase.SaveInstanceSettings(out reason);
    } //SaveInstanceSettingsDoc

    [NotNull]
    public virtual string GetXactNetAddress(out bool isTemporary)
    {
      return CoreStateBase.GetXactNetAddress(out isTemporary);
    }

    /// <summary>
    /// Forwards to CoreStateBase.Save; the overload below picks which parts to save.
    /// </summary>
    public bool Save(out string reason)
    {
      return CoreStateBase.Save( out reason );
    }

    /// <summary>
    /// Save state
    /// </summary>
    /// <param name="userData">Flag indicating user data should be saved</param>
    /// <param name="profileData">Flag indicating profile data should be saved</param>
    /// <param name="clearAfterSave">Flag indicating all sub classes of state data should be cleared</param>
    /// <param name="reason">Outputs any errors</param>
    /// <returns>Flag indicating any data requested was NOT saved</returns>
    protected bool Save(bool userData, bool profileData, bool clearAfterSave, out string reason)
    {
      return CoreStateBase.Save( userData, profileData, clearAfterSave, out reason );
    }

    /// <summary> Reset CoreState changes!!  Use only if designated profile is corrupt in some way. </summary>
    public void ResetAll()
    {
      CoreStateBase.ResetAll();
    }
    #endregion Save Settings

    #region Support of CS.Serialize

    public virtual void Serialize( Dictionary<string, object> properties, SerializeFlags flags )
    {
      CoreStateBase.Serialize( properties, flags );
    }

    public virtual void Deserialize( Dictionary<string, object> properties, DeserializeFlags flags )
    {
      CoreStateBase.Deserialize(properties, flags);
    }
    #endregion Support of CS.Serialize

    #region Setting user/profile

    /// <summary> Set current user and profile</summary>
    /// <param name="userCode"> user to change to; if null, remains unchanged </param>
    /// <param name="profileCode"> profile to change to; if null, remains unchanged</param>
    /// <param name="reason"> can't change reason </param>
    /// <returns></returns>
    public bool SetUserAndProfile(string userCode, string profileCode, out string reason)
    {
      // Reasons from the save step and the switch step are joined, each ending in a newline. The
      // result is empty only if both succeed.
      reason = string.Empty;
      bool res = true;
      string reasonIn;  //Need temp string because all "out" parameter must be set before we exit.

      // Save current user and/or profile data before changing away from them.
      bool forceUserSave = (userCode != UserCode) && (UserCode != null);
      // Saves only when the code really changes and the old code is not null, so a first-time set
      // with nothing current loaded does no save.
      bool forceProfileSave = (profileCode != ProfileCode) && (ProfileCode != null);
      if (forceUserSave || forceProfileSave)
      {
        // The save runs before the switch so the outgoing user's or profile's data is written
        // while it is still current. A failed save is reported but does not stop the switch.
        if (!CoreStateBase.Save(forceUserSave, forceProfileSave, false, out reasonIn))
        {
          res = false;
          reason += reasonIn + "\n";
        }
      }

      // Copy current state
      CoreStateBase coreStateBase = new CoreStateBase( CoreStateBase );
      // Set user and profile in copy
      if (!coreStateBase.SetUserAndProfile(userCode, profileCode, out reasonIn))
      {
        // The copy is still swapped in even when the switch fails, so the state may be partly
        // changed; callers should check the return value and the reason.
        res = false;
        reason += reasonIn + "\n";
      }

      // Save changed state
      CoreStateBase = coreStateBase;

      return res;
    } //SetUserAndProfile

    /// <summary> Set current profile. </summary>
    /// <param name="profileCode"> profile to change to </param>
    /// <param name="reason"> can't change reason </param>
    /// <returns></returns>
    public bool ChangeProfile(string profileCode, out string reason)
    {
      // Keeps the current user, so only a profile change can trigger a save.
      return SetUserAndProfile(UserCode, profileCode, out reason);
    } //ChangeProfile

    /// <summary> Set current user</summary>
    /// <param name="userCode"> user to change to </param>
    /// <param name="reason"> can't change reason </param>
    /// <returns></returns>
    public bool ChangeUser(string userCode, out string reason)
    {
      // Keeps the current profile, so only a user change can trigger a save.
      return SetUserAndProfile(userCode, ProfileCode, out reason);
    } //ChangeUser

    /// <summary>
    /// Runs synchronously on a copy and leaves this state unchanged; the callback gets the new
    /// state and the reason text.
    /// </summary>
    public virtual void ChangeProfileAsCopyAsync(string profileCode, Action<ICoreState, string> OnComplete)
    {
      string reason;

      var other = ConstructICopy() as ICoreState;

      // The return value is ignored, so failure shows only through a non-empty reason.
      other.SetUserAndProfile(other.UserCode, profileCode, out reason);

      if (OnComplete != null) { OnComplete(other, reason); }
    }

    /// <summary> Set current profile, asynchronously </summary>
    /// <param name="profileCode"> profile to change to </param>
    /// <param name="OnComplete"> action to run when complete: sets reason can't change </param>
    public virtual void ChangeProfileAsync(string profileCode, Action<string> OnComplete)
    {
      string reason;
      // Runs synchronously; the callback fires on the calling thread once the switch is done, and
      // gets an empty reason on success.
      SetUserAndProfile(UserCode, profileCode, out reason);

      // Done with this step
      if (OnComplete != null) { OnComplete(reason); }
    }

    /// <summary> Set current user, asynchronously </summary>
    /// <param name="userCode"> user to change to </param>
    /// <param name="OnComplete"> action to run when complete: sets reason can't change </param>
    public virtual void ChangeUserAsync(string userCode, Action<string> OnComplete)
    {
      string reason;
      SetUserAndProfile(userCode, ProfileCode, out reason);

      // Done with this step
      if (OnComplete != null) { OnComplete(reason); }
    }
  #endregion Setting user/profile

    #region Price List locators and accessors

    public virtual void GetDuplicatePLProfileNamesAsync(Action<ObservableCollection<string>> OnComplete)
    {
      // Lists translated names of every profile allowed to create price lists, sorted so related
      // entries sit together.
      List<string> profileCodes = GetProfilesWithAvailable(AvailableEnum.CreatePriceLists);
      List<string> rval = new List<string> ( profileCodes.Count );

      rval.AddRange ( profileCodes
                      .Select(profileCode => CoreTables.ProfileMethods.GetProfileName(profileCode))
                      .Select(Language.GetTranslatedProfileName));
      // Sorting after translation orders the list by the names the user sees, not by profile code.
      rval.Sort();      // Sort translated names, to be alphabetical (then phase entries will be appropriately grouped)

      if (OnComplete != null) { OnComplete(new ObservableCollection<string> (rval)); }
    } //GetDuplicatePLProfileNamesAsync

    #endregion Price List Accessors

    #region sundry clear methods

    public void ClearWindowPositions()
    {
      CoreStateBase.ClearWindowPositions();
    }

    public void ClearInstanceSettingsDoc()
    {
      CoreStateBase.ClearInstanceSettingsDoc();
    }

    public void ClearCompanyType()
    {
      CoreStateBase.ClearCompanyType();
    } //ClearCompanyType

    public void ClearInstallType()
    {
      CoreStateBase.ClearInstallType();
    }


    public void ClearPostalTimeZones()
    {
      CoreStateBase.ClearPostalTimeZones();
    }

    public void ClearFeatures()
    {
      CoreStateBase.ClearFeatures();
    }

    public void GetRoofProviderCodesAsync(bool forProperty, Action<List<MsrProviderDoc>, MsrProviderDoc> onComplete)
    {
      CoreStateBase.GetRoofProviderCodesAsync(forProperty, onComplete);
    }

    #endregion sundry clear methods

    #region Zip code data access methods

    public bool GetZipCodeRecord(CountryType country, string zipCode, out XEZipCodeRecord zipCodeRec)
    {
      return CoreStateBase.GetZipCodeRecord(country, zipCode, out zipCodeRec);
    }

    public virtual void GetZipCodeRecordAsync(CountryType country, string zipCode, Action<bool, XEZipCodeRecord> onComplete)
    {
      CoreStateBase.GetZipCodeRecordAsync(country, zipCode, onComplete);
    }

    public XEZipCodeData GetCountryZipData(CountryType country)
    {
      return CoreStateBase.GetCountryZipData(country);
    }

    public void ClearXEZipCodes()
    {
      CoreStateBase.ClearXEZipCodes();
    }

    #endregion

    #region SE License copy

    public bool MoveLicensesBetweenInstalls(string previousDataPath, string previousDataStoredVersion, bool toPrevious, bool replace, out string reason)
    {
      return CoreStateBase.MoveLicensesBetweenInstalls(previousDataPath, previousDataStoredVersion, toPrevious, replace, out reason);
    }

    #endregion

    /// <summary> Indicates whether local CoreState is actually a remote one (e.g. XactNet) </summary>
    public bool IsRemoteClientServer { get { return CoreStateBase.IsRemoteClientServer; } }

    public virtual bool IsLanguageAvailable(string cultureCode, bool profileLess)
    {
      return CoreStateBase.IsLanguageAvailable(cultureCode, profileLess);
    }

    /// <summary> Determine if application and current profile support a particular function </summary>
    /// <param name="avail"> function of interest </param>
    /// <returns> indicator of availability </returns>
    public virtual bool IsAvailable(AvailableEnum avail)
    {
      return CoreStateBase.IsAvailable (avail);
    } //IsAvailable

    /// <summary> Determine if application and current profile support a particular function </summary>
    /// <param name="avail"> function of interest </param>
    public virtual void IsAvailableAsync(AvailableEnum avail, Action<bool> OnComplete)
    {
      // Done here; no background going on
      if (OnComplete != null) { OnComplete ( IsAvailable (avail) ); }
    } //IsAvailableAsync

    public virtual void GetPriceListProfilesAsync(bool forEstimateSelectionItem, Action<IEnumerable<string>> onGetProfilesComplete)
    {
      CoreStateBase.GetPriceListProfilesAsync(forEstimateSelectionItem, onGetProfilesComplete);
    } //GetPriceListProfilesAsync

    /// <summary> Get all profiles supporting a function, for current application and current instance </summary>
    /// <param name="avail"> function of interest </param>
    /// <returns> all profiles </returns>
    public List<string> GetProfilesWithAvailable(AvailableEnum avail)
    {
      return CoreStateBase.GetProfilesWithAvailable(avail);
    } //GetProfilesWithAvailable

    /// <summary> Get all profiles supporting a function, for current application and current instance </summary>
    /// <param name="avail"> function of interest </param>
    /// <param name="OnComplete"> action to execute upon completion </param>
    public virtual void GetProfilesWithAvailableAsync(AvailableEnum avail, Action<List<string>> OnComplete)
    {
      CoreStateBase.GetProfilesWithAvailableAsync(avail, OnComplete);
    } //GetProfilesWithAvailableAsync

    /// <summary> Determine if *any* profiles support a particular function, for current application and instance </summary>
    /// <param name="avail"> function of interest </param>
    /// <param name="OnComplete"> action to execute upon completion </param>
    public virtual void AnyProfilesWithAvailableAsync(AvailableEnum avail, Action<bool> OnComplete)
    {
      CoreStateBase.AnyProfilesWithAvailableAsync(avail, OnComplete);
    } //AnyProfilesWithAvailableAsync

    /// <summary> Determine if *any* profiles support a particular function, for current application and instance </summary>
    /// <param name="avail"> function of interest </param>
    public bool AnyProfilesWithAvailable(AvailableEnum avail)
    {
      return CoreStateBase.AnyProfilesWithAvailable(avail);
    } //AnyProfilesWithAvailable

    public bool IRMSInstalled()
    {
      return CoreStateBase.IRMSInstalled();
    }

    public List<string> GetPriceListProfiles(bool forEstimateSelection)
    {
      return CoreStateBase.GetPriceListProfiles(forEstimateSelection);
    }

    #region Handling profile/instance/user changes

    public void AddInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler)
    {
      CoreStateBase.AddInstanceChangingHandler(handler);
    }

    public void RemoveInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler)
    {
      CoreStateBase.RemoveInstanceChangingHandler(handler);
    }

    public void AddUserChangingHandler(CoreStateDelegates.UserChangingHandler handler)
    {
      CoreStateBase.AddUserChangingHandler(handler);
    }

    public void RemoveUserChangingHandler(CoreStateDelegates.UserChangingHandler handler)
    {
      CoreStateBase.RemoveUserChangingHandler(handler);
    }

    public void AddProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler)
    {
      CoreStateBase.AddProfileChangingHandler(handler);
    }

    public void RemoveProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler)
    {
      CoreStateBase.RemoveProfileChangingHandler(handler);
    }

    #endregion Handling profile/instance/user changes


    #region Access to CoreStateBase guts

    public BaseInstanceCache GetBaseInstanceCacheDirect()
    {
      return CoreStateBase.GetBaseInstanceCacheDirect();
    }

    public void SetBaseInstanceCacheDirect(BaseInstanceCache baseInstanceCache)
    {
      CoreStateBase.SetBaseInstanceCacheDirect(baseInstanceCache);
    }

    public InstanceCache GetInstanceCacheDirect()
    {
      return CoreStateBase.GetInstanceCacheDirect();
    }

    public void SetInstanceCacheDirect(InstanceCache instanceCache)
    {
      CoreStateBase.SetInstanceCacheDirect( instanceCache );
    }

    public UserCache GetUserCacheDirect()
    {
      return CoreStateBase.GetUserCacheDirect();
    }

    public void SetUserCacheDirect(UserCache userCache)
    {
      CoreStateBase.SetUserCacheDirect(userCache);
    }
    #endregion
    #region Static methods

    /// <summary>
    /// Works out base instance, product and type for an instance. Defaults are product None, type
    /// -1 and base 0; these remain if the table read fails.
    /// </summary>
    public static void GetInstanceInfo([NotNull]IInstanceData instanceDataTable, out int baseInstance, out BuildProductEnum instanceProduct, out InstanceType instanceType)
    {
      var instance = instanceDataTable.Instance;

      instanceProduct = BuildProductEnum.None;
      instanceType = (InstanceType)(-1);
      baseInstance = 0;

      // For instances defining their own InstanceData, we can avoid a call to get InstanceData; for others, call to get info
      switch ( (BaseInstanceEnum) instance )
      {
        case BaseInstanceEnum.GARVIDOR:
          instanceProduct = BuildProductEnum.Garvidor;
          baseInstance = instance;
          return;

        case BaseInstanceEnum.BEACON:
          instanceProduct = BuildProductEnum.Beacon;
          baseInstance = instance;
          return;

        case BaseInstanceEnum.FENSALIX:
          instanceProduct = BuildProductEnum.FENSALIX;
          baseInstance = instance;
          return;

        default:
          break;
      }

      // Any exception from the table returns the defaults as set so far. The BuildType fallback
      // below is then skipped, so the product can still be None.
      try   // User defined instance tables could return unexpected data
      {
        // Grab InstanceData that specifies details about this instance
        var instanceDataTypes = new List<InstanceDataType>()
        {
          InstanceDataType.BaseInstance,
          InstanceDataType.BuildProduct,
          InstanceDataType.InstanceType
        };

        // Change eligible instance data type to corresponding instance variable
        var typesAndValues = instanceDataTable.GetSelectionItems(instanceDataTypes, false);

        int value;
        if (typesAndValues != null)
        {
          foreach (InstanceDataSelectionItem item in typesAndValues)
          {
            // Null items and descriptions that are not integers are skipped one by one, so one bad
            // entry does not drop the others.
            if ((item == null) || !Int32.TryParse(item.Desc, out value)) { continue; }

            switch (item.Type)
            {
              case InstanceDataType.BaseInstance:
                baseInstance = value;
                break;

              case InstanceDataType.BuildProduct:
                instanceProduct = (BuildProductEnum)value;
                break;

              case InstanceDataType.InstanceType:
                instanceType = (InstanceType)value;
                break;

              default:
                break;
            }
          }
        }
      }
      catch // We allow invalid InstanceData (e.g. user deleted required InstanceData, or BuildProduct etc did not parse to Int)
      {
        return;
      }

      // When no product was read, the build's own product is used, and lazarus is mapped to
      // XactNet.
      if (instanceProduct == BuildProductEnum.None)
      {
        instanceProduct = BuildType.Product;

        if (instanceProduct == BuildProductEnum.lazarus) { instanceProduct = BuildProductEnum.XactNet; }
      }
    } //GetInstanceInfo

    #region Eligible Version support

    /// <summary>
    /// Reads the "Last Reconciled" entry. A missing table or document returns an empty new document
    /// rather than null.
    /// </summary>
    public static DesiredProfileVersionsDoc GetDesiredProfileVersionsDoc(ISharedInstanceData tbl)
    {
      DesiredProfileVersionsDoc rval = new DesiredProfileVersionsDoc();
      string tag;
      XactDoc doc;
      if ((tbl != null) && tbl.Get(SharedInstanceDataType.DesiredProfileVersions, "Last Reconciled", out tag, out doc) && (doc != null))
      {
        rval.CloneReferenceFrom(doc);
      }
      return rval;
    } //GetDesiredProfileVersionsDoc

    /// <summary>
    /// Returns false when there is no table; the tag is passed as an empty string.
    /// </summary>
    public static bool UpdateDesiredProfileVersionsDoc(DesiredProfileVersionsDoc doc, ISharedInstanceData tbl)
    {
      if (tbl != null)
      {
        return tbl.AddOrUpdate(null, SharedInstanceDataType.DesiredProfileVersions, "Last Reconciled", string.Empty, doc);
      }
      return false;
    } //UpdateDesiredProfileVersionsDoc

    /// <summary> Gets Allowed Profile Versions set on this instance.  If doc is found, normalizes its versions and saves it if any changed </summary>
    /// <param name="tbl"></param>
    /// <returns> AllowedProfileVersionsDoc or new one, if saved doc not found </returns>
    public static AllowedProfileVersionsDoc GetAllowedProfileVersionsDoc(ISharedInstanceData tbl)
    {
      AllowedProfileVersionsDoc rval = new AllowedProfileVersionsDoc();
      string tag;
      XactDoc doc;
      if ((tbl != null) && tbl.Get(SharedInstanceDataType.AllowedProfileVersions, "Last Reconciled", out tag, out doc) && (doc != null))
      {
        rval.CloneReferenceFrom(doc);
        FixVersionsIfNeeded(rval, tbl);
      }
      return rval;
    } //GetAllowedProfileVersionsDoc

    /// <summary>
    /// Round-trips each actual version through the XactNet format and back. Any version that comes
    /// back different is replaced, and LastModified is set again before the save.
    /// </summary>
    private static void FixVersionsIfNeeded([NotNull]AllowedProfileVersionsDoc doc, ISharedInstanceData tbl)
    {
      bool changed = false;
      ProfileVersionDoc ppd;
      // GetFirst and GetNext walk the nested lists. An empty profile or allowed-version list skips
      // its loop.
      if (doc.ProfileVersions.GetFirst(out ppd))
      {
        do
        {
          AllowedVersionDoc av;
          if (ppd.AllowedVersions.GetFirst(out av))
          {
            do
            {
              string actualVersion = av.ActualVersion;
              var newValue = VersionData.JalterelVersionToXactNetVersion(actualVersion, '.');
              newValue = VersionData.XactNetVersionToJalterelVersion(newValue, '.');
              if (newValue != actualVersion)
              {
                av.ActualVersion = newValue;
                changed = true;
              }
            } 
            while (ppd.AllowedVersions.GetNext(ref av));
          }
        }
        while (doc.ProfileVersions.GetNext(ref ppd));
      }
      if (changed)
      {
        doc.LastModified = new XWDateTime();
        // The result of the save is ignored; the caller still gets the fixed document even if the
        // save failed.
        UpdateAllowedProfileVersionsDoc(doc, tbl);
      }
    } //FixVersionsIfNeeded

    public static bool UpdateAllowedProfileVersionsDoc(AllowedProfileVersionsDoc doc, ISharedInstanceData tbl)
    {
      if (tbl != null)
      {
        return tbl.AddOrUpdate(null, SharedInstanceDataType.AllowedProfileVersions, "Last Reconciled", string.Empty, doc);
      }
      return false;
    } //UpdateAllowedProfileVersionsDoc

    public static LiveProfileVersionsDoc GetLiveProfileVersionsDoc(ISharedInstanceData tbl)
    {
      LiveProfileVersionsDoc rval = new LiveProfileVersionsDoc();
      string tag;
      XactDoc doc;
      if ((tbl != null) && tbl.Get(SharedInstanceDataType.LiveProfileVersions, "Last Reconciled", out tag, out doc) && (doc != null))
      {
        rval.CloneReferenceFrom(doc);
      }
      return rval;
    } //GetLiveProfileVersionsDoc

    public static bool UpdateLiveProfileVersionsDoc(LiveProfileVersionsDoc doc, ISharedInstanceData tbl)
    {
      if (tbl != null)
      {
        return tbl.AddOrUpdate(null, SharedInstanceDataType.LiveProfileVersions, "Last Reconciled", string.Empty, doc);
      }
      return false;
    } //UpdateLiveProfileVersionsDoc

    /// <summary>
    /// Two copies of version data are kept, in VersionsLookup1 and VersionsLookup2. This call
    /// always brings them back in step before returning one.
    /// </summary>
    public static VersionDataDoc GetVersionDataDoc(ISharedInstanceData tbl)
    {
      if (tbl == null)
      {
        return new VersionDataDoc();
      }
      VersionDataDoc doc1 = new VersionDataDoc();
      XactDoc doc;
      var hasDoc1 = tbl.Get(SharedInstanceDataType.VersionsLookup1, out doc);
      if (hasDoc1 && (doc != null))
      {
        doc1.CloneReferenceFrom(doc);
      }

      VersionDataDoc doc2 = new VersionDataDoc();
      var hasDoc2 = tbl.Get(SharedInstanceDataType.VersionsLookup2, out doc);
      if (hasDoc2 && (doc != null))
      {
        doc2.CloneReferenceFrom(doc);
      }

      VersionDataDoc rval;
      if (hasDoc1)
      {
        if (hasDoc2)
        {
          // Both exist; check LastModified and return appropriate one
          if (doc1.LastModified != doc2.LastModified)
          {
            if (doc1.LastModified > doc2.LastModified)
            {
              tbl.Update(SharedInstanceDataType.VersionsLookup2, doc1);
              rval = doc1;
            }
            else
            {
              tbl.Update(SharedInstanceDataType.VersionsLookup1, doc2);
              rval = doc2;
            }
          }
          else
          { // Equal modified (should be) so just return 1
            rval = doc1;
          }
        }
        else
        {
          // Only slot 1 exists, so it is copied into slot 2. Add is used here because slot 2 was
          // not found.
          tbl.Add(SharedInstanceDataType.VersionsLookup2, doc1);
          rval = doc1;
        }
      }
      else if (hasDoc2)
      {
        tbl.Add(SharedInstanceDataType.VersionsLookup1, doc2);
        rval = doc2;
      }
      else
      {
        // Neither exists; an empty document is returned and nothing is written.
        rval = new VersionDataDoc();
      }

      return rval;
    } //GetVersionDataDoc

    #endregion Eligible Version support

    /// <summary> Get SharedSettingsDoc saved in this instance </summary>
    /// <param name="tbl"> SharedInstanceData </param>
    /// <returns> SharedSettingsDoc </returns>
    public static SharedSettingsDoc GetSharedSettingsDoc(string user, ISharedInstanceData tbl)
    {
      SharedSettingsDoc rval = new SharedSettingsDoc();
      XactDoc doc;
      string tag;
      if ((tbl != null) && tbl.Get(SharedInstanceDataType.SharedSettings, user, out tag, out doc) && (doc != null))
      {
        rval.CloneReferenceFrom(doc);
      }
      return rval;
    } //GetSharedSettingsDoc

    /// <summary> Update or add SharedSettingsDoc to instance table </summary>
    public static bool UpdateSharedSettingsDoc(SharedSettingsDoc doc, string user, ISharedInstanceData tbl)
    {
      return (tbl != null) && tbl.AddOrUpdate(null, SharedInstanceDataType.SharedSettings, user, "", doc);
    } //UpdateSharedSettingsDoc

    /// <summary> Move installed profiles from 'online' to 'desktop' versions </summary>
    /// <param name="tbl"> tbl to move profiles </param>
    /// <returns> T/F indicator of no errors </returns>
    public static bool MoveInstalledProfilesFromOnlineToDestktopVersion([NotNull]IInstalledProfile tbl, [CanBeNull] out string reason)
    {
      // Get the online version
      ResourceBuildInfo onlineVersion = new ResourceBuildInfo(BuildProductEnum.lazarus);
      if ((onlineVersion.MajorVersion == null) || (onlineVersion.BaseMinorVersion == null))
      {
        reason = RS.COULD_NOT_DETERMINE_ONLINE_VERSION; return false;
      }

      string filter = VersionData.FormatVersionStoredValue(onlineVersion.MajorVersion, onlineVersion.BaseMinorVersion, false);

      // Find IPs for that online version
      InstalledProfileRecord[] onlineVersionIPs = tbl.Get(filter, -1);
      var reasons = new List<string> ();

      string onlineVersionValue;
      foreach (var onlineVersionIP in onlineVersionIPs)
      {
        // The old version is kept so the old record can still be found and deleted once Version is
        // changed on the same object.
        onlineVersionValue = onlineVersionIP.Version;
        onlineVersionIP.Version = VersionData.CurrentVersionStoredValue;
        // Add comes before delete, so a failed add can still be followed by deleting the old
        // record. Every error is collected and the loop goes on.
        if (!tbl.AddOrUpdate(null, onlineVersionIP))  // must use this method because it does not test for "isNewValue" before changing
        {
          reasons.Add( RS.COULD_NOT_ADD_TYPE_CODE(tbl.GetName(NameStyleEnum.Display), onlineVersionIP.ID) );
        }
        if (!tbl.Delete(onlineVersionValue, onlineVersionIP.ID))
        {
          reasons.Add( RS.COULD_NOT_DELETE_TYPES_CODES(tbl.GetName(NameStyleEnum.Display), onlineVersionIP.ID) );
        }
      } //foreach
      // Errors are joined with CRLF. The result is empty and the method returns true only when
      // every record moved.
      reason = string.Join("\r\n", reasons.ToArray());
      return reasons.Count == 0;
    } //MoveInstalledProfilesFromOnlineToDestktopVersion

    #endregion Static methods
  } //class CoreState

  public class ProfilesAvailableList : Dictionary<string, ProfileAvailable>
  {
  } //ProfilesAvailableList

  /// <summary>
  /// Lists the available functions for one profile, and whether the entry is specific to that
  /// profile.
  /// </summary>
  public class ProfileAvailable
  {
    #region  Data
    internal readonly bool ProfileSpecific;

    internal readonly AvailableList Avaiable = new AvailableList ();
    #endregion  Data

    #region Construction

    internal ProfileAvailable (bool profileSpecific)
    {
      ProfileSpecific = profileSpecific;
    } //ProfileAvailable

    #endregion Construction
  } //class ProfileAvailable

  public class AvailableList : List<AvailableEnum> { }
} //namespace Core.Interface.ITables
