/*
 * Holds one user's state on top of an ICoreTables object: lazily loaded documents, settings and
 * per-application privileges, all kept in a UserCache taken from GlobalUserCaches by identity,
 * instance and user code. Each document property reads its UserCache field and calls a Load method
 * when it is null; that method reads from UserData, GlobalData, SecurityMaster or User, or builds
 * a default. The Save methods write changes back, and Save(bool, bool, out) runs them in a fixed
 * order and gathers failure reasons. Switching user or instance goes through SetCaches, which
 * raises the user-changing event and swaps the cache. Privilege loading can first rewrite the user
 * record's roles from configured or provisioned roles, and Serialize/Deserialize move the instance
 * settings and the cache key between app states.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using System.Text;
using Core.Data;
using Core.Data.Enums;
using Core.Data.Res;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
  /// <summary>
  /// Every per-user value lives in UserCache rather than in fields of this class, so states that
  /// obtain the same cache from GlobalUserCaches see the same documents. Only CoreTables, IsRemote,
  /// the contents flag and the event are per instance.
  /// </summary>
  public class UserStateBase : IBaseState
  {
    /// <summary>
    /// Raised by SetCaches before the cache is swapped, with the old and new user codes. It is
    /// copied to a peer by the copy constructor, and handlers are added and removed through
    /// AddUserChangingHandler and RemoveUserChangingHandler.
    /// </summary>
    private event CoreStateDelegates.UserChangingHandler _userChanging;
    /// <summary>
    /// Shape used by TrySave: any Save method taking only an out reason and returning success fits,
    /// so Save can chain them one after another.
    /// </summary>
    public delegate bool SaveFunctionHandler(out string reason);

    /// <summary>
    /// Static, so one lock is shared by every instance; it only guards the assignment of UserCache
    /// in SetCaches.
    /// </summary>
    private static readonly object _syncRoot = new object();
    /// <summary>
    /// Null means the contents-or-generic decision has not been made yet. GenericMILText fills it
    /// on first use and the copy constructor carries it over.
    /// </summary>
    private bool? _isContents = null;
    /// <summary>
    /// Static, so an override applies to every state in the process; it is read by
    /// LoadAppPrivileges.
    /// </summary>
    private static string _userCodeOverride;

    /// <summary>
    /// User code whose roles are used when no roles are configured for the specific user
    /// </summary>
    public const string USER_ROLES_DEFAULT_USER = "<DEFAULT>";
    /// <summary>
    /// The copy constructor gives the new state the result of the peer's ConstructICopy rather than
    /// the peer's own object, so SetInstance on one state writes to its own tables object.
    /// </summary>
    public readonly ICoreTables CoreTables;
    /// <summary>
    /// Serializes calls into the native DecriptCdKey across all instances and threads.
    /// </summary>
    private static object _decryptCdKeyLock = new object();
#pragma warning disable 1591
    /// <summary>
    /// Native decrypt routine: cdKey receives the decrypted key and compType the company type as a
    /// short, which DecryptCDKey casts to CompanyTypeEnum. It is only called from DecryptCDKey,
    /// under _decryptCdKeyLock.
    /// </summary>
    [DllImport("XWKey32.DLL", EntryPoint = "DecriptCdKey")]
    private static extern bool DecriptCdKey(int cdKeySize, StringBuilder cdKey, int encryptedKeySize, string encryptedKey, out short compType);
#pragma warning restore 1591

    /// <summary>
    /// Carried through Serialize and Deserialize as the strings produced by bool.ToString.
    /// </summary>
    public bool IsRemote { get; set; }


    /// <summary>
    /// SetCaches(null) gives a new state a cache for no user, so UserCache is never null after
    /// construction. No event fires here because no handler has been added yet.
    /// </summary>
    public UserStateBase(ICoreTables coreTables)
    {
      CoreTables = coreTables;
      SetCaches(null);
    }


    /// <summary>
    /// Order matters: CoreTables is set first because SetUser uses CoreTables.Locks, and SetCaches
    /// uses Identity and Instance. The handlers are copied last, so the peer's handlers are not
    /// raised while the copy switches to the peer's user. The peer must already have a UserCache.
    /// </summary>
    public UserStateBase([NotNull] UserStateBase peer)
    {
      CoreTables = (peer.CoreTables != null) ? peer.CoreTables.ConstructICopy() : null;
      _isContents = peer._isContents;
      IsRemote = peer.IsRemote;

      SetUser(peer.UserCache.UserCode);

      this._userChanging = peer._userChanging;
    }


    /// <summary>
    /// Always call this, don't directly set the UserCache.
    /// </summary>
    internal void SetCaches(string userCode)
    {
      // UserCode reads UserCache.UserCode, so the first call (UserCache still null) takes null
      // instead. Example: moving from null to "ABC" raises the event with (null, "ABC"); calling
      // again with "ABC" raises nothing.
      string prevUserCode = (UserCache != null) ? UserCode : null;
      if (userCode != prevUserCode && _userChanging != null)
        _userChanging(this, new UserChangingEventArgs(prevUserCode, userCode));

      // The event has already fired at this point, so handlers run while this state still points
      // at the old cache.
      lock(_syncRoot)
        UserCache = GlobalUserCaches.Get(Identity, Instance, userCode);
    }


    #region ConstructICopy

    /// <summary>
    /// Constructs a separate instance copy of this state class.
    /// </summary>
    public IBaseState ConstructICopy()
    {
      // The copy constructor does the work; see it for which fields are carried.
      return new UserStateBase(this);
    }

    #endregion ConstructICopy


    #region Common properties

    /// <summary>
    /// Virtual so derived states can supply another collection; the base just passes CoreTables'
    /// collection through.
    /// </summary>
    public virtual ITableManagerCollection TableManagerCollection => CoreTables.TableManagerCollection;


    /// <summary>
    /// Connect is reported as Jalterel and every other application passes through unchanged. This
    /// value is the key used for the security master document.
    /// </summary>
    public ApplicationEnum Application => ApplicationData.Application != ApplicationEnum.Connect ? ApplicationData.Application : ApplicationEnum.Jalterel;

    public int Instance => CoreTables.Instance;

    /// <summary>
    /// Instance is part of the cache key, so after changing it the cache is fetched again for the
    /// same user code. No user-changing event fires because the code is unchanged.
    /// </summary>
    public void SetInstance(int instance)
    {
      CoreTables.Instance = instance;

      SetCaches(UserCode);
    }

    public int BaseInstance => CoreTables.BaseInstance;

    /// <summary>
    /// Unlike SetInstance, this does not fetch the cache again; the base instance is not part of
    /// the cache key.
    /// </summary>
    public void SetBaseInstance(int baseInstance)
    {
      CoreTables.BaseInstance = baseInstance;
    }

    public BuildProductEnum InstanceProduct => CoreTables.InstanceProduct;

    public InstanceType InstanceType => CoreTables.InstanceType;

    public string UserCode => UserCache.UserCode;

    public string Identity => CoreTables.Identity;


    /// <summary>
    /// Internal with a private setter. It is replaced only by SetCaches, Deserialize and
    /// SetUserCacheDirect, and the comment on SetCaches asks that it be the normal route.
    /// </summary>
    internal UserCache UserCache { get; private set; }


    public CompanyTypeEnum CompanyType
    {
      // LoadCompanyType always stores a value, so the Public fallback only applies if that field
      // is cleared again between the load and the return.
      get
      {
        if (UserCache._companyType == null)
          LoadCompanyType();
        return UserCache._companyType ?? CompanyTypeEnum.Public;
      }
    }


    public InstallTypeEnum InstallType
    {
      // LoadInstallType always stores at least Unknown, so the load runs once until
      // ClearInstallType resets the field.
      get
      {
        if (UserCache._installType == null)
          LoadInstallType();
        return UserCache._installType ?? InstallTypeEnum.Unknown;
      }
    }


    public TestablePrivileges<PrivilegeEnum> TestablePrivileges
    {
      // Always reports the Jalterel privileges, whatever Application returns.
      get
      {
        return GetAppPrivileges(ApplicationEnum.Jalterel);
      }
    }


    public PostalTimeZonesDoc PostalTimeZones
    {
      // LoadPostalTimeZones stores an empty doc before trying GlobalData, so this returns a doc
      // even when no data exists; ClearPostalTimeZones forces a reload.
      get
      {
        if (UserCache._postalTimeZones == null)
          LoadPostalTimeZones();
        return UserCache._postalTimeZones;
      }
    }


    public InappropriateWordsDoc InappropriateWords
    {
      get
      {
        if (UserCache._inappropriateWords == null)
          LoadInappropriateWords();
        return UserCache._inappropriateWords;
      }
    }


    public ChangesEstimateTotalCollectionDoc ChangesEstimateTotalCollection
    {
      // Reloads when nothing is cached or when the cached doc's culture is set and differs from
      // the current culture upper-cased. Example: cached "EN-US" while the current culture is
      // "fr-FR" gives "FR-FR", which does not match, so the doc is reloaded.
      get
      {
        var reload = false;
        if (UserCache._changesEstimateTotalCollection == null)
          reload = true;
        else if (!string.IsNullOrEmpty(UserCache._changesEstimateTotalCollection.CultureAsUpperCaseString))
        {
          var result = !UserCache._changesEstimateTotalCollection.CultureAsUpperCaseString.Equals(Cultures.Current.ToUpper());
          if (result)
            reload = true;
        }
        // The load can leave the field null when neither culture has data, so this getter can
        // return null; the next access then tries again.
        if (reload)
          LoadChangesEstimateTotalCollection();
        return UserCache._changesEstimateTotalCollection;
      }
    }


    /// <summary>The signed-in user's xid, 0 without a user record (as 243's copy has it).</summary>
    public long UserXid => UserRecord?.Xid ?? 0;

    public UserRecord UserRecord
    {
      // LoadUserRecord always passes a record to SetUserRecord. ClearUserRecord and a role sync
      // that changes the user set it back to null, so the next access reads the User table again.
      get
      {
        if (UserCache._userRecord == null)
          LoadUserRecord();
        return UserCache._userRecord;
      }
    }


    public SecurityMasterDoc SecurityMasterDoc
    {
      get
      {
        if (UserCache._securityMasterDoc == null)
          LoadSecurityMasterDoc();
        return UserCache._securityMasterDoc;
      }
    }


    public SmartListsDoc SmartListsDoc
    {
      get
      {
        if (UserCache._smartListsDoc == null)
          LoadSmartListsDoc();
        return UserCache._smartListsDoc;
      }
    }


    public LastUsedProjectsDoc LastUsedProjectsDoc
    {
      get
      {
        if (UserCache._lastUsedProjectsDoc == null)
          LoadLastUsedProjectsDoc();
        return UserCache._lastUsedProjectsDoc;
      }
    }


    public UserLastUsedDoc UserLastUsedDoc
    {
      get
      {
        if (UserCache._userLastUsedDoc == null)
          LoadUserLastUsedDoc();
        return UserCache._userLastUsedDoc;
      }
    }

    
    /// <summary>
    /// The setter writes straight into the cache without saving. Setting null makes the next get
    /// load the doc again.
    /// </summary>
    public XcoSmartListsDoc XcoCcSmartListsDoc
    {
      get
      {
        if (UserCache._xcoCcSmartListsDoc == null)
          LoadXcoCcSmartListsDoc();
        return UserCache._xcoCcSmartListsDoc;
      }

      set { UserCache._xcoCcSmartListsDoc = value; }
    }


    /// <summary>
    /// Same pattern as XcoCcSmartListsDoc, stored under the XcoEwSlInfo user data type.
    /// </summary>
    public XcoSmartListsDoc XcoEwSmartListsDoc
    {
      get
      {
        if (UserCache._xcoEwSmartListsDoc == null)
          LoadXcoEwSmartListsDoc();
        return UserCache._xcoEwSmartListsDoc;
      }

      set { UserCache._xcoEwSmartListsDoc = value; }
    }


    [NotNull]
    public XCSearchOptionsDoc XCSearchOptions
    {
      get
      {
        if (UserCache._xcSearchOptionsDoc == null)
          LoadXCSearchOptionsDoc();
        // If loading still leaves the field null, a new empty doc is returned to keep the NotNull
        // promise, but that doc is not put in the cache.
        return UserCache._xcSearchOptionsDoc ?? new XCSearchOptionsDoc();
      }
      set { UserCache._xcSearchOptionsDoc = value; }
    }


    public DialogsDoc DialogsDoc
    {
      get
      {
        if (UserCache._dialogsDoc == null)
          LoadDialogsDoc();
        return UserCache._dialogsDoc;
      }
    }


    public SL2sDoc SL2sDoc
    {
      get
      {
        if (UserCache._sL2sDoc == null)
          LoadSL2sDoc();
        return UserCache._sL2sDoc;
      }
    }


    /// <summary>
    /// This is the process-wide UsageCounts.Current, not a per-user value; SaveUsageCounts clears
    /// it after a successful save.
    /// </summary>
    public UsageCounts UsageCounts => UsageCounts.Current;

    /// <summary>
    /// Determines whether the we are using XactContents or Generic MIL logic to display text/labels/headers/tips, etc.
    /// Both return the same text, but for different reasons. Generic MIL replied on the logic in the server code and ItemList.itl file.
    /// Xactcontents depends upon having text stored within the XCT schema.
    /// Without the property, all labels and text shown to the user was hard coded, in the past.
    /// The use of the ItemList and Xactcontents was a solution to that problem.
    /// This property solves the problem of determining the logic to use in presenting the agreed upon text.
    /// The result is determined on first use and then cached.
    /// </summary>
    public string GenericMILText
    {
      get
      {
        // The loop stops after counting two records and remembers the first record's profile ID.
        // Traces: no records gives contents; one record with ID 104 gives contents; one record
        // with another ID gives generic; two or more records give generic.
        if (this._isContents == null)
        {
          var recs = this.CoreTables.GetInstalledProfileRecs(ApplicationEnum.MIL, true, true);
          var xactContentsProgramCount = 0;
          var xCProfileId = 0;
          foreach (var rec in recs)
          {
            if(xactContentsProgramCount==0)
              xCProfileId = rec.Profile.ID;
            xactContentsProgramCount++;
            if (xactContentsProgramCount > 1)
              break;
          }
          // A profile of 104 means a Xactcontents profile is installed that has the text shipped with it.
          this._isContents = (xactContentsProgramCount == 0 || (xactContentsProgramCount == 1 && xCProfileId == 104));
        }
        // The decision is made once per state and is carried to copies, so later profile installs
        // are not seen by this state.
        if (this._isContents == true)
          return RS.XACTCONTENTS;

        return RS.GENERIC_MIL;
      }
    }

    /// <summary>
    /// Determines whether we are using XactContents or Generic MIL logic to display text/labels/headers/tips/etc (async method/lazy load approach).
    /// </summary>
    /// <param name="OnComplete">The callback to call once we have determined whether the client is using XactContents or Generic MIL</param>
    public void GenericMILTextAsync([NotNull] Action<string> OnComplete)
    {
      // Unlike the property, this counts the whole collection and does not store the result in
      // _isContents. A null collection gives GENERIC_MIL, and the callback is always invoked
      // exactly once.
      this.CoreTables.GetInstalledProfileRecsAsync(ApplicationEnum.MIL, true, true, true,
        delegate(ObservableCollection<JoinedProfileRecord> recs)
          {
            var genericMIL = RS.GENERIC_MIL;
            if (recs != null)
            {
              var count = recs.Count;
              if (count == 0 || (count==1 && recs[0].Profile.ID==104))
              {
                genericMIL = RS.XACTCONTENTS;
              }
            }
            //call the callback async no worried about an idle time out
            OnComplete(genericMIL);
          });
    }


    /// <summary>
    /// This determines to the client if remote or not client/server and if there is a remote server
    /// </summary>
    public bool IsRemoteClientServer
    {
      get
      {
        // A new SetupIni is read on every access; the value is not cached.
        SetupIni setupIni = new SetupIni(true);
        return setupIni.IsValueYes("HaveRemoteServer");
      }
    }

    /// <summary>
    /// Forwards to the profile methods of CoreTables; nothing is cached here.
    /// </summary>
    public bool HasValuations => CoreTables.ProfileMethods.HasAnyValuations;

    #endregion Common properties


    #region Privacy accessors and modifiers

    private void LoadCompanyType()
    {
      // A debug company type other than Public wins outright, and the CD key is never read.
      if (DebugMode.CompanyType != CompanyTypeEnum.Public)
      {
        UserCache._companyType = DebugMode.CompanyType;
        return;
      }

      // Public is stored first, so it remains the result when there is no key or decryption fails.
      UserCache._companyType = CompanyTypeEnum.Public;

      string encryptedKey = IniFileRecord.GetCDKey(CoreTables);
      if (encryptedKey != null)
      {
        // The decrypted key goes into a 12-character buffer, and the size passed for the encrypted
        // key is its length plus one. Only the company type that comes back is kept; the decrypted
        // key text is discarded.
        StringBuilder cdKey = new StringBuilder(12);
        CompanyTypeEnum cdKeyCompanyType;
        bool result = DecryptCDKey(CoreTables, 12, cdKey, encryptedKey.Length + 1, encryptedKey, out cdKeyCompanyType);
        // True also covers the case where the key library is missing, in which case DecryptCDKey
        // reports DebugCD.
        if (result)
          UserCache._companyType = cdKeyCompanyType;
      }
    }

    private void LoadInstallType()
    {
      // Unknown stays unless the User/Connect entry in xcentral.ini equals "Xactnet" ignoring
      // case; any other value or a failed read gives Unknown.
      UserCache._installType = InstallTypeEnum.Unknown;

      string value;
      var result = CoreTables.IniFile.Get(@"xcentral.ini", "User", "Connect", out value);
      if (result && String.Compare(value, @"Xactnet", StringComparison.InvariantCultureIgnoreCase) == 0)
        UserCache._installType = InstallTypeEnum.XactNet;
    }

    private void LoadPostalTimeZones()
    {
      // The empty doc is stored before the GlobalData read, so a missing or failed entry still
      // leaves a non-null doc and the property does not reload.
      this.UserCache._postalTimeZones = new PostalTimeZonesDoc();

      XactDoc xactDoc;
      var result = CoreTables.GlobalData.Get(GlobalDataType.PostalTimeZones, out xactDoc);
      if (result && xactDoc != null)
        this.UserCache._postalTimeZones.CloneReferenceFrom(xactDoc);
    }


    private void LoadInappropriateWords()
    {
      UserCache._inappropriateWords = new InappropriateWordsDoc();

      XactDoc xactDoc;
      var result = CoreTables.GlobalData.Get(GlobalDataType.InappropriateWords, out xactDoc);
      if (result && xactDoc != null)
        UserCache._inappropriateWords.CloneReferenceFrom(xactDoc);
    }

    private void LoadChangesEstimateTotalCollection()
    {
      // Tries the current culture first, then EN-US, and stores the culture actually used on the
      // doc. The actualCulture output of Get is not consulted.
      UserCache._changesEstimateTotalCollection = new ChangesEstimateTotalCollectionDoc();

      XactDoc xactDoc;
      string cultureAsUpperCaseString = Cultures.Current.ToUpper();
      string actualCulture;
      var result = CoreTables.GlobalData.Get(GlobalDataType.ChangesEstimateTotalCollection, cultureAsUpperCaseString, out actualCulture, out xactDoc);
      if (result && xactDoc != null)
      {
        UserCache._changesEstimateTotalCollection.CloneReferenceFrom(xactDoc);
        UserCache._changesEstimateTotalCollection.CultureAsUpperCaseString = cultureAsUpperCaseString;
      }
      else
      {
        result = CoreTables.GlobalData.Get(GlobalDataType.ChangesEstimateTotalCollection, "EN-US", out actualCulture, out xactDoc);
        if (result && xactDoc != null)
        {
          UserCache._changesEstimateTotalCollection.CloneReferenceFrom(xactDoc);
          UserCache._changesEstimateTotalCollection.CultureAsUpperCaseString = "EN-US";
        }
        else
          UserCache._changesEstimateTotalCollection = null;
      }
    }

    #endregion Privacy accessors and modifiers


    private XactDoc GetSecurityMasterDoc()
    {
      SecurityMasterDoc doc;
      // Reads the doc for the mapped Application with profile "00". It is only returned when its
      // CRC check passes, so a missing or failing doc yields null.
      if (CoreTables.SecurityMaster.Get(Application, "00", out doc))
        if (doc.TestCRC())
          return doc;

      return null;
    }


    private SecurityMasterDoc GetDefaultSecurityMasterDoc()
    {
      // Default used when no valid stored doc exists: profile "00" for the current mapped
      // Application, with no roles set here.
      return new SecurityMasterDoc {Profile = "00", Application = Application};
    }


    /// <summary>
    /// Adds or updates using the application and profile of the cached doc, so it requires the doc
    /// to have been loaded or defaulted first.
    /// </summary>
    private bool AddOrUpdateSecurityMasterDoc()
    {
      var table = CoreTables.SecurityMaster;

      SecurityMasterDoc doc = UserCache._securityMasterDoc;
      bool exists = table.Exists(doc.Application, doc.Profile);
      if (!exists)
        return table.Add(doc);

      return table.Update(doc.Application, doc.Profile, doc);
    }


    protected void LoadSecurityMasterDoc()
    {
      // Each document uses the same trio of functions: a getter returning null when nothing is
      // stored, a default factory, and the working and original fields passed by reference. The
      // matching Save passes the same original field.
      CacheBase.LoadXactDoc(GetSecurityMasterDoc, GetDefaultSecurityMasterDoc, ref UserCache._securityMasterDoc, ref UserCache._origSecurityMasterDoc);
    }


    protected bool SaveSecurityMasterDoc(out string reason)
    {
      // The name string is what appears in the failure reason that Save collects.
      return CacheBase.SaveXactDoc(UserCache._securityMasterDoc, ref UserCache._origSecurityMasterDoc, AddOrUpdateSecurityMasterDoc, "Security Master Doc", out reason);
    }


    /// <summary>
    /// User data documents are stored per UserCode and UserDataType. The getter returns null when
    /// the read fails, so LoadXactDoc receives the default factory as well.
    /// </summary>
    private XactDoc GetSmartListsDoc()
    {
      XactDoc doc;
      if (CoreTables.UserData.Get(UserCode, UserDataType.SmartListInfo, out doc))
        return doc;

      return null;
    }


    [NotNull]
    private static SmartListsDoc GetDefaultSmartListsDoc()
    {
      return new SmartListsDoc();
    }


    private bool AddOrUpdateSmartListsDoc()
    {
      // Writes the cached working doc for the current user; it is called only through
      // SaveSmartListsDoc.
      return CoreTables.UserData.AddOrUpdate(null, UserCode, UserDataType.SmartListInfo, UserCache._smartListsDoc);
    }


    protected void LoadSmartListsDoc()
    {
      CacheBase.LoadXactDoc(GetSmartListsDoc, GetDefaultSmartListsDoc, ref UserCache._smartListsDoc, ref UserCache._origSmartListsDoc);
    }


    protected bool SaveSmartListsDoc(out string reason)
    {
      return CacheBase.SaveXactDoc(UserCache._smartListsDoc, ref UserCache._origSmartListsDoc, AddOrUpdateSmartListsDoc, "SmartLists Doc", out reason);
    }


    private XactDoc GetLastUsedProjectsDoc()
    {
      XactDoc doc;
      if (CoreTables.UserData.Get(UserCode, UserDataType.LastUsedProjects, out doc))
        return doc;

      return null;
    }


    [NotNull]
    private static LastUsedProjectsDoc GetDefaultLastUsedProjectsDoc()
    {
      return new LastUsedProjectsDoc();
    }


    private bool AddOrUpdateLastUsedProjectsDoc()
    {
      return CoreTables.UserData.AddOrUpdate(null, UserCode, UserDataType.LastUsedProjects, UserCache._lastUsedProjectsDoc);
    }


    internal void LoadLastUsedProjectsDoc()
    {
      CacheBase.LoadXactDoc(GetLastUsedProjectsDoc, GetDefaultLastUsedProjectsDoc, ref UserCache._lastUsedProjectsDoc, ref UserCache._origLastUsedProjectsDoc);
    }


    internal bool SaveLastUsedProjectsDoc(out string reason)
    {
      return CacheBase.SaveXactDoc(UserCache._lastUsedProjectsDoc, ref UserCache._origLastUsedProjectsDoc, AddOrUpdateLastUsedProjectsDoc, "Last Used Projects Doc", out reason);
    }


    private XactDoc GetUserLastUsedDoc()
    {
      XactDoc doc;
      if (CoreTables.UserData.Get(UserCode, UserDataType.LastUsed, out doc))
        return doc;

      return null;
    }


    [NotNull]
    private static UserLastUsedDoc GetDefaultUserLastUsedDoc()
    {
      // A brand-new last-used doc starts with USA as the country.
      return new UserLastUsedDoc {Country = CountryType.USA};
    }


    private bool AddOrUpdateUserLastUsedDoc()
    {
      return CoreTables.UserData.AddOrUpdate(null, UserCode, UserDataType.LastUsed, UserCache._userLastUsedDoc);
    }


    internal void LoadUserLastUsedDoc()
    {
      CacheBase.LoadXactDoc(GetUserLastUsedDoc, GetDefaultUserLastUsedDoc, ref UserCache._userLastUsedDoc, ref UserCache._origUserLastUsedDoc);
    }


    internal bool SaveUserLastUsedDoc(out string reason)
    {
      return CacheBase.SaveXactDoc(UserCache._userLastUsedDoc, ref UserCache._origUserLastUsedDoc, AddOrUpdateUserLastUsedDoc, "User Last Used Doc", out reason);
    }


    /// <summary>
    /// The Control Center smart-list layout uses the XcoCcSlInfo type; the Estimate Writer one
    /// below uses XcoEwSlInfo.
    /// </summary>
    private XactDoc GetXcoCcSmartListsDoc()
    {
      XactDoc doc;
      if (CoreTables.UserData.Get(UserCode, UserDataType.XcoCcSlInfo, out doc))
        return doc;

      return null;
    }


    [NotNull]
    private static XcoSmartListsDoc GetDefaultXcoCcSmartListsDoc()
    {
      return new XcoSmartListsDoc();
    }


    private bool AddOrUpdateXcoCcSmartListsDoc()
    {
      return CoreTables.UserData.AddOrUpdate(null, UserCode, UserDataType.XcoCcSlInfo, UserCache._xcoCcSmartListsDoc);
    }


    internal void LoadXcoCcSmartListsDoc()
    {
      CacheBase.LoadXactDoc(GetXcoCcSmartListsDoc, GetDefaultXcoCcSmartListsDoc, ref UserCache._xcoCcSmartListsDoc, ref UserCache._origXcoCcSmartListsDoc);
    }


    internal bool SaveXcoCcSmartListsDoc(out string reason)
    {
      return CacheBase.SaveXactDoc(UserCache._xcoCcSmartListsDoc, ref UserCache._origXcoCcSmartListsDoc, AddOrUpdateXcoCcSmartListsDoc, "XactContents Control Center SmartLists Doc", out reason);
    }


    private XactDoc GetXcoEwSmartListsDoc()
    {
      XactDoc doc;
      if (CoreTables.UserData.Get(UserCode, UserDataType.XcoEwSlInfo, out doc))
        return doc;

      return null;
    }


    [NotNull]
    private static XcoSmartListsDoc GetDefaultXcoEwSmartListsDoc()
    {
      return new XcoSmartListsDoc();
    }


    private bool AddOrUpdateXcoEwSmartListsDoc()
    {
      return CoreTables.UserData.AddOrUpdate(null, UserCode, UserDataType.XcoEwSlInfo, UserCache._xcoEwSmartListsDoc);
    }


    internal void LoadXcoEwSmartListsDoc()
    {
      CacheBase.LoadXactDoc(GetXcoEwSmartListsDoc, GetDefaultXcoEwSmartListsDoc, ref UserCache._xcoEwSmartListsDoc, ref UserCache._origXcoEwSmartListsDoc);
    }


    internal bool SaveXcoEwSmartListsDoc(out string reason)
    {
      return CacheBase.SaveXactDoc(UserCache._xcoEwSmartListsDoc, ref UserCache._origXcoEwSmartListsDoc, AddOrUpdateXcoEwSmartListsDoc, "XactContents Estimate Writer SmartLists Doc", out reason);
    }


    /// <summary>
    ///   Get the XCSearchOptions xml doc from disk (if any)
    /// </summary>
    [CanBeNull]
    private XactDoc GetXCSearchOptionsDoc()
    {
      XactDoc doc;
      if (CoreTables.UserData.Get(UserCode, UserDataType.XactContentsSearchOptions, out doc))
        return doc;

      return null;
    }


    /// <summary>
    ///   Get the empty XCSearchOptions driver object to use when there is no xml doc
    /// </summary>
    [NotNull]
    private static XCSearchOptionsDoc GetDefaultXCSearchOptionsDoc()
    {
      return new XCSearchOptionsDoc();
    }


    private bool AddOrUpdateXCSearchOptionsDoc()
    {
      return CoreTables.UserData.AddOrUpdate(null, UserCode, UserDataType.XactContentsSearchOptions, UserCache._xcSearchOptionsDoc);
    }


    internal void LoadXCSearchOptionsDoc()
    {
      CacheBase.LoadXactDoc(GetXCSearchOptionsDoc, GetDefaultXCSearchOptionsDoc, ref UserCache._xcSearchOptionsDoc, ref UserCache._origXCSearchOptionsDoc);
    }


    internal bool SaveXCSearchOptionsDoc([CanBeNull] out string reason)
    {
      return CacheBase.SaveXactDoc(UserCache._xcSearchOptionsDoc, ref UserCache._origXCSearchOptionsDoc, AddOrUpdateXCSearchOptionsDoc, "XactContents Search Options Doc", out reason);
    }

    
    /// <summary>
    /// Dialog layouts are stored under SmartListDialogInfo; ClearWindowPositions deletes this type
    /// together with the smart-list types.
    /// </summary>
    private XactDoc GetDialogsDoc()
    {
      XactDoc doc;
      if (CoreTables.UserData.Get(UserCode, UserDataType.SmartListDialogInfo, out doc))
        return doc;

      return null;
    }


    [NotNull]
    private static DialogsDoc GetDefaultDialogsDoc()
    {
      return new DialogsDoc();
    }


    private bool AddOrUpdateDialogsDoc()
    {
      return CoreTables.UserData.AddOrUpdate(null, UserCode, UserDataType.SmartListDialogInfo, UserCache._dialogsDoc);
    }


    internal void LoadDialogsDoc()
    {
      CacheBase.LoadXactDoc(GetDialogsDoc, GetDefaultDialogsDoc, ref UserCache._dialogsDoc, ref UserCache._origDialogsDoc);
    }


    internal bool SaveDialogsDoc(out string reason)
    {
      return CacheBase.SaveXactDoc(UserCache._dialogsDoc, ref UserCache._origDialogsDoc, AddOrUpdateDialogsDoc, "Dialogs Doc", out reason);
    }


    /// <summary>
    /// SL2s docs are stored under SmartList2Info, which ClearWindowPositions also deletes.
    /// </summary>
    private XactDoc GetSL2sDoc()
    {
      XactDoc doc;
      if (CoreTables.UserData.Get(UserCode, UserDataType.SmartList2Info, out doc))
        return doc;

      return null;
    }


    [NotNull]
    private static SL2sDoc GetDefaultSL2sDoc()
    {
      return new SL2sDoc();
    }


    private bool AddOrUpdateSL2sDoc()
    {
      return CoreTables.UserData.AddOrUpdate(null, UserCode, UserDataType.SmartList2Info, UserCache._sL2sDoc);
    }


    internal void LoadSL2sDoc()
    {
      CacheBase.LoadXactDoc(GetSL2sDoc, GetDefaultSL2sDoc, ref UserCache._sL2sDoc, ref UserCache._origSL2sDoc);
    }


    internal bool SaveSL2sDoc(out string reason)
    {
      return CacheBase.SaveXactDoc(UserCache._sL2sDoc, ref UserCache._origSL2sDoc, AddOrUpdateSL2sDoc, "SmartList2s Doc", out reason);
    }


    private void LoadUserRecord()
    {
      UserRecord rec;
      // Three outcomes: with no user code, a blank record; when the User table has no row, a
      // record holding only the code; otherwise the stored row from Get.
      if (UserCache.UserCode == null)
      {
        rec = new UserRecord();
      }
      else if (!CoreTables.User.Get(UserCache.UserCode, out rec))
      {
        rec = new UserRecord {Code = UserCache.UserCode};
      }

      UserCache.SetUserRecord(rec);
    }


    /// <summary>
    /// Writes only when the record was loaded and differs from the original copy; otherwise it
    /// returns true without touching the table. An existing row is updated and a missing one added;
    /// afterwards the saved record goes back through SetUserRecord.
    /// </summary>
    public bool SaveUserRecord(out string reason)
    {
      reason = null;
      var userRec = UserCache._userRecord;
      if (userRec != null)
      {
        if (!userRec.Equals(UserCache._origUserRecord))
        {
          IUser table = CoreTables.User;
          bool exists = table.Exists(UserCache.UserCode);
          var result = exists ? table.Update(UserCache.UserCode, userRec) : table.Add(userRec);
          if (!result)
          {
            // The resulting text is "Could not save User Record", which TrySave appends to the
            // combined reason.
            reason = string.Format("Could not save {0}", "User Record");
            return false;
          }

          UserCache.SetUserRecord(userRec);
        }
      }

      return true;
    }


    public void ClearUserRecord()
    {
      // Drops the cached record so the next UserRecord access reads the User table again.
      UserCache.SetUserRecord(null);
    }


    /// <summary>
    /// Merges this process's counts into the counts stored for the instance instead of overwriting
    /// them. The stored text is parsed, the in-memory counts are merged in, and the result is
    /// written back.
    /// </summary>
    public bool SaveUsageCounts(out string reason)
    {
      reason = null;
      if (UsageCounts != null && !UsageCounts.IsEmpty)
      {
        #region Get existing value

        TextDoc textDoc = new TextDoc();
        XactDoc instanceDoc;
        var result = CoreTables.InstanceData.Get(InstanceDataType.UsageCounts, out instanceDoc);
        if (result && instanceDoc != null)
          textDoc.CloneReferenceFrom(instanceDoc);

        #endregion Get existing value


        #region Setup new value

        var counts = new UsageCounts();
        // If the stored text does not parse, nothing is written, the in-memory counts are kept and
        // the method still returns true.
        if (counts.FromString(textDoc.Text))
        {
          counts.Merge(UsageCounts);
          textDoc.Text = counts.ToString();
          #endregion Setup new value


          // Passes whether the earlier Get succeeded along with the merged doc.
          var saveResult = CoreTables.InstanceData.AddOrUpdate(result, InstanceDataType.UsageCounts, textDoc);
          if (!saveResult)
          {
            reason = string.Format("Could not save {0}", "Usage Counts");
            return false;
          }
          // Cleared only after a successful write, so counts are not lost when the save fails and
          // are not merged twice when it succeeds.
          UsageCounts.Current.Clear();
        }
      }

      return true;
    }


    internal static void DowngradePrivilege(PrivilegeEnum from, PrivilegeEnum to, PrivilegesDoc doc)
    {
      // Nothing changes unless the doc currently grants the from privilege; the target privilege
      // is then granted in its place.
      if (doc != null && doc.HasPrivilege(from))
      {
        doc.SetPrivilege(from, false);
        doc.SetPrivilege(to, true);
      }
    }

    internal static void DowngradePrivilegeIfNeeded(string roleCode, PrivilegesDoc doc, CompanyTypeEnum companyType)
    {
      // Applies only outside OnlineClient builds and only for the XactNet company type. Roles
      // SECURITY and SECURITY_2T (any case) keep Modify; every other role has Modify swapped for
      // ModifyByVA.
      if (BuildType.Online != BuildOnlineEnum.OnlineClient)
      {
        if (companyType == CompanyTypeEnum.XactNet)
        {
          // Modifications need to be downgraded unless the ADMIN role was in effect
          var isAdmin = string.Compare(roleCode, "SECURITY", StringComparison.InvariantCultureIgnoreCase) == 0 || string.Compare(roleCode, "SECURITY_2T", StringComparison.InvariantCultureIgnoreCase) == 0;
          if (!isAdmin)
          {
            DowngradePrivilege(PrivilegeEnum.Modify, PrivilegeEnum.ModifyByVA, doc);
          }
        }
      }
    }


    /// <summary>
    ///   A user matches if the roles of the user doc match those of the roles doc
    /// </summary>
    private static bool RolesMatch([NotNull] RolesDoc a, [NotNull] RolesDoc b)
    {
      // Compares role codes only and ignores order. Example: a = {A, B} and b = {B, A} match,
      // while a = {A} and b = {A, B} fail on count. Two empty docs match because GetFirst finds
      // nothing.
      if (a.Count == b.Count)
      {
        RoleDoc doc1;

        #region For each user doc role, check that the entry matches
        if (a.GetFirst(out doc1))
        {
          do
          {
            RoleDoc doc2 = null;
            if (!b.Get(doc1.Code, out doc2))
            {
              return false;
            }
          } while (a.GetNext(ref doc1));
        }
        return true;

        #endregion
      }
      return false;
    }

    /// <summary>
    /// Resets the User doc roles to match the specified roles doc
    /// </summary>
    public static bool ResetRolesToMatch([NotNull] UserRecord userRec, [CanBeNull]UserRolesDoc roles)
    {
      // Returns true when nothing had to change. A null roles argument becomes an empty doc, so a
      // user holding global roles then has them replaced by an empty RolesDoc.
      bool alreadyMatch = true;

      if (userRec.UserDoc == null)
        userRec.UserDoc = new UserDoc();

      var userDoc = userRec.UserDoc;

      if (roles == null)
        roles = new UserRolesDoc();

      var rolesDoc = roles.Roles ?? new RolesDoc();
      #region Check user's privileges vs. role's privileges, reset the user's if they don't match
      if (!RolesMatch(userDoc.Roles, rolesDoc))
        {
          alreadyMatch = false;                                 // Keep track that the user and roles didn't match
        userDoc.Roles = rolesDoc;
        }

      // Check all global (not profile) application privileges
      ApplicationRoleDoc appRoleDoc;
      // Only application entries whose Roles.Use flag is set are applied. Applications present on
      // the user but absent from roles are left as they are.
      if (roles.Applications.GetFirst(out appRoleDoc))
      {
        do
        {
          if (appRoleDoc.Roles.Use)
          {
            UserApplicationDoc userAppDoc;
            userDoc.GetApplicationDoc(appRoleDoc.Application, out userAppDoc, true);

            var appRoles = appRoleDoc.Roles ?? new RolesDoc();

            if (!RolesMatch(userAppDoc.Roles, appRoles))
            {
              alreadyMatch = false;
              userAppDoc.Roles = appRoles;
            }
          }
        } while (roles.Applications.GetNext(ref appRoleDoc));
      }

      #endregion
      return alreadyMatch;
    }


    /// <summary>
    /// Resets the User doc roles to match the specified RolesDoc instance or the developer provisioned ones
    /// </summary>
    private static bool ResetRolesToDefaults([NotNull] UserRecord userRec, [CanBeNull] ref UserRolesDoc userRoles, [NotNull] ICoreTables coreTables, out bool alreadyMatch)
    {
      // Always start with the provisioning decision doc, (and the roles doc provisioned by the developer)
      var securMasterDocArray = GetSecurityMasterDocs(coreTables);

      if (userRoles == null)
      {
        userRoles = new UserRolesDoc();
        foreach (var doc in securMasterDocArray)
        {
          // The Fendanex security master document supplies the global roles. Documents with profile
          // "00" supply each application's roles.
          if (doc.Application == ApplicationEnum.Fendanex)
          {
            // The Roles objects taken from the security master docs are assigned, and Use is set
            // on those same objects.
            userRoles.Roles = doc.Roles;
            userRoles.Roles.Use = true;
          }
          else if (doc.Profile == "00")
          {
            ApplicationRoleDoc appRoleDoc = null;
            if (userRoles.GetApplicationDoc(doc.Application, out appRoleDoc, true))
            {
              appRoleDoc.Roles = doc.Roles;
              appRoleDoc.Roles.Use = true;
            }
          }
        }
      }

      alreadyMatch = ResetRolesToMatch(userRec, userRoles);

      return true;
    }


    #region SyncRoles

    /// <summary>
    /// Makes the user's roles match the roles configured for the user, for the default user or the provisioned defaults
    /// </summary>
    private static bool SyncUserRoles([NotNull] string currentUser, [NotNull] ICoreTables coreTables, out bool changed)
    {
      // Roles come from the user's own UserRoles record, then from the USER_ROLES_DEFAULT_USER
      // record, then from the provisioned security master defaults. It returns false only when a
      // User table write fails, and changed is true whenever a row was written.
      changed = false;

      // If the 'SUPER' user is logged in, don't bother Roles/Privileges can't make SUPER powerless
      if (currentUser == @"SUPER")
        return true;

      IUserRoles userRolesTable = coreTables.UserRoles;
      UserRolesRecord userRolesRec;
      if (!userRolesTable.Get(currentUser, out userRolesRec))
        userRolesRec = null;

      if (userRolesRec == null)
        if (!userRolesTable.Get(USER_ROLES_DEFAULT_USER, out userRolesRec))
          userRolesRec = null;


      UserRecord userRec;
      IUser userTable = coreTables.User;
      // A missing User row is not an error here; the branches below create and add the user
      // instead.
      if (!userTable.Get(currentUser, out userRec))
        userRec = null;

      if (userRec != null && userRec.UserDoc == null)
        userRec.UserDoc = new UserDoc();

      // If it turns out that there is a user specific (or default) role/privilege configured we should go with what the role dictates.
      if (userRolesRec != null)
      {
        // user's from user table are cached per login. This allows them to have modified roles per session if they have sufficient
        // privileges
        if (userRec != null)
        {
          if (!ResetRolesToMatch(userRec, userRolesRec.Roles))
          {
            // Assumes role overrode user's config
            if (!userTable.Update(userRec.Code, userRec))
              return false;

            changed = true;
          }
        }
        else
        {
          // CreateUser already applies the provisioned defaults, and ResetRolesToMatch then
          // replaces them with the configured roles before the row is added.
          userRec = CreateUser(currentUser, null, coreTables);

          ResetRolesToMatch(userRec, userRolesRec.Roles);

          if (!userTable.Add(userRec))
            return false;

          changed = true;
        }
      }
      else
      {
        bool alreadyMatched;
        
        UserRolesDoc userRoles = null;
        
        if (userRec != null)
        {
          // ResetRolesToDefaults currently always succeeds, so in practice the update below
          // depends only on alreadyMatched.
          if (!ResetRolesToDefaults(userRec, ref userRoles, coreTables, out alreadyMatched))
            return false;

          // Check if we need to add/update the user table caches on "next launch"?
          if (!alreadyMatched)
          {
            if (!userTable.Update(userRec.Code, userRec))
              return false;
            changed = true;
          }
        }
        else
        {
          userRec = CreateUser(currentUser, null, coreTables);
          if (!ResetRolesToDefaults(userRec, ref userRoles, coreTables, out alreadyMatched))
            return false;

          if (!userTable.Add(userRec))
            return false;

          changed = true;
        }
      }

      return true;
    }


    [NotNull]
    public static IEnumerable<SecurityMasterDoc> GetSecurityMasterDocs([NotNull] ICoreTables coreTables)
    {
      List<SecurityMasterDoc> array;
      // A failed read yields an empty array, so callers can iterate without a null check.
      if (coreTables.SecurityMaster.GetAll(ApplicationEnum.Fendanex, out array))
        return array;

      return new SecurityMasterDoc[] {};
    }


    /// <summary>
    ///   Get a user with the provisioned roles, privilege, preferences, window positions and filter settings
    /// </summary>
    [NotNull]
    public static UserRecord CreateUser([NotNull] string code, [CanBeNull] UserDoc doc, [NotNull] ICoreTables coreTables)
    {
      // When doc is given, the record is built from it; code and UserID are then set from code
      // either way. The record is returned unsaved, and the caller adds it to the User table.
      UserRecord userRec = (doc == null) ? new UserRecord() : new UserRecord(doc);
      userRec.Code = code;

      Core.Data.UserDoc userDoc = userRec.UserDoc;
      userDoc.UserID = code;


      // App roles and pref will be inherited from the global roles and pref
      UserApplicationDoc appDoc;
      userDoc.GetApplicationDoc(ApplicationEnum.Jalterel, out appDoc, true);

      // And role/privileges from security master
      bool alreadyMatch;
      UserRolesDoc roles = null;
      // Applies the provisioned security master roles, since roles is null going in.
      ResetRolesToDefaults(userRec, ref roles, coreTables, out alreadyMatch);


      // CreateDate and ClaimsCount are 0
      userRec.Instance = coreTables.Instance;
      userRec.InstanceType = coreTables.InstanceType;

      return userRec;
    }

    #endregion


    #region Debug mode user

    public static string UserCodeOverride
    {
      get
      {
        return _userCodeOverride;
      }

      // Resetting the privileges of every cache makes each state rebuild them with the new user
      // code on the next GetAppPrivileges.
      set
      {
        _userCodeOverride = value;
        GlobalUserCaches.ResetAllPrivileges();
      }
    }
    #endregion Debug mode user


    #region Privileges

    private void LoadAppPrivileges(ApplicationEnum app, [NotNull] TestablePrivileges<PrivilegeEnum> privileges)
    {
      if (UserCache._privileges == null)
        UserCache._privileges = new AppPrivDictionary<PrivilegeEnum>();

      // An override user wins over the signed-in user for the role sync and for the record whose
      // roles are read.
      var userCode = UserCodeOverride ?? UserCode;

      // Make sure user is consistent w/ configured roles & privileges
      if ((CompanyType == CompanyTypeEnum.XactNet) && (userCode != null) && (CoreTables != null))
      {
        // if the user's privilege's have to change we need to cause an reload from Db
        bool changed;
        // A failed sync returns early, so the caller stores the privileges empty.
        if (!SyncUserRoles(userCode, CoreTables, out changed))
          return;

        // A changed row means the cached record is stale; clearing it makes the UserRecord read
        // below fetch the updated row.
        if (changed)
          UserCache.SetUserRecord(null);
      }

      // An override user replaces the current user, for debugging purposes
      UserRecord userRecord = UserRecord;
      UserRecord userRec;
      // The override's record replaces the current one only when the override is non-empty and its
      // row exists; otherwise the signed-in user's record is used.
      if (!string.IsNullOrEmpty(UserCodeOverride) && (CoreTables != null))
      {
        if (CoreTables.User.Get(UserCodeOverride, out userRec))
          userRecord = userRec;
      }

      LoadUserAppPrivileges(userRecord, app, privileges, CoreTables, CompanyType);
    }


    private static void LoadUserAppPrivileges([NotNull] UserRecord userRec, ApplicationEnum app, [NotNull] TestablePrivileges<PrivilegeEnum> privileges, [CanBeNull] ICoreTables coreTables, CompanyTypeEnum companyType)
    {
      // An admin user gets IsSuper and no role merging at all.
      if (userRec.IsAdmin)
      {
        privileges.IsSuper = true;
        return;
      }

      // Roles are looked up for the given application with profile "--". Missing roles, null
      // records and roles failing their CRC check are skipped, and with null tables nothing is
      // merged.
      var roleCodes = userRec.UserDoc.GetRoleCodes(app);
      foreach (string roleCode in roleCodes)
      {
        RoleRecord roleRec;
        if ((coreTables != null) && coreTables.Role.Get(app, "--", roleCode, out roleRec))
          if (roleRec != null && roleRec.CheckCRC)
          {
            var doc = roleRec.PrivilegesDoc;

            DowngradePrivilegeIfNeeded(roleRec.Code, doc, companyType);

            // Privileges from all of the user's roles are merged into one set, after the XactNet
            // Modify downgrade has been applied to each role's doc.
            privileges.Merge(doc);
          }
      }
    }


    private void LoadAppPrivileges(ApplicationEnum app)
    {
      var dict = UserCache._privileges;
      if (dict == null)
      {
        dict = new AppPrivDictionary<PrivilegeEnum>();
        UserCache._privileges = dict;
      }
      // A fresh set is built on every call and replaces any existing entry, so repeated loads do
      // not add up.
      TestablePrivileges<PrivilegeEnum> privileges = new TestablePrivileges<PrivilegeEnum>(new Privileges());
      // Fendanex never gets privileges loaded here, so its entry is always an empty set.
      if (app != ApplicationEnum.Fendanex)
      {
        LoadAppPrivileges(app, privileges);
      }

      // The entry is stored even when the inner load returned early, so GetAppPrivileges finds it
      // and does not try again.
      if (dict.ContainsKey(app))
        dict[app] = privileges;
      else
        dict.Add(app, privileges);
    }


    private TestablePrivileges<PrivilegeEnum> GetAppPrivileges(ApplicationEnum app)
    {
      var dict = UserCache._privileges;

      // The load runs only on the first pass. If the entry is still missing, for example because
      // the privileges were reset meanwhile, the loop re-reads the dictionary and waits 50 ms per
      // pass. Trace: i = 0 loads, then passes with i = 2 to 7 each sleep, so at most six sleeps,
      // about 300 ms.
      for (int i = 0; (dict == null || !dict.ContainsKey(app)) && (i < 7); dict = UserCache._privileges)
      {
        if (i == 0)
          LoadAppPrivileges(app);

        ++i;
        if (i > 1)
          System.Threading.Thread.Sleep(50);
      }

      if ((UserCache._privileges != null) && UserCache._privileges.ContainsKey(app))
        return UserCache._privileges[app];

      // Fallback when no entry appeared: an empty set that is not stored, so the next call tries
      // again.
      return new TestablePrivileges<PrivilegeEnum>(new Privileges());
    }

    #endregion Privileges


    #region SaveAndReset

    /// <summary>
    /// Save the changed docs to Database if we have a tablecollection to save too.
    /// </summary>
    public bool Save(out string reason)
    {
      // The common case: saves user data and keeps the caches in memory.
      return Save(true, false, out reason);
    }


    public static void TrySave([NotNull] SaveFunctionHandler function, ref bool result, ref string reason)
    {
      string r;
      // result only ever goes from true to false, and each failure's reason is appended with a
      // trailing newline. Example: two failures give "r1\nr2\n".
      if (!function(out r))
      {
        result = false;
        reason = reason + r + '\n';
      }
    }


    /// <summary>
    /// Every save runs even after an earlier one fails, so one failure does not block the rest. The
    /// security master, usage counts and both Xco smart-list docs are saved whether or not userData
    /// is set.
    /// </summary>
    public bool Save(bool userData, bool clearAfterSave, out string reason)
    {
      reason = string.Empty;

      bool result = true;
      if (userData)
      {
        TrySave(SaveUserRecord, ref result, ref reason);
        TrySave(SaveSmartListsDoc, ref result, ref reason);
        TrySave(SaveLastUsedProjectsDoc, ref result, ref reason);
        TrySave(SaveUserLastUsedDoc, ref result, ref reason);
        TrySave(SaveDialogsDoc, ref result, ref reason);
        TrySave(SaveSL2sDoc, ref result, ref reason);
        TrySave(SaveXCSearchOptionsDoc, ref result, ref reason);
      }
      TrySave(SaveSecurityMasterDoc, ref result, ref reason);
      TrySave(SaveUsageCounts, ref result, ref reason);
      TrySave(SaveXcoCcSmartListsDoc, ref result, ref reason);
      TrySave(SaveXcoEwSmartListsDoc, ref result, ref reason);

      // The cache is reset even when some saves failed, so unsaved changes are dropped in that
      // case.
      if (clearAfterSave)
        Reset(userData);

      return result;
    }

    /// <summary>
    ///   Clears local memory so that reference to the whole data is released
    /// </summary>
    public void Reset(bool userData)
    {
      // What is released depends on UserCache.Reset; userData is passed straight through.
      UserCache.Reset(userData);
    }

    /// <summary>
    ///   Clears local memory so that reference to the whole data is released also clears the user cache
    /// </summary>
    public void ResetAll()
    {
      Reset(true);
    }

    #endregion SaveAndReset


    #region Support for cross app state

    /// <summary>
    /// Fills every lazy document field that is still empty, so a Serialize with LoadAllData carries
    /// them. The estimate totals collection and the privileges are not preloaded here.
    /// </summary>
    private void PreLoadUserStateDocs()
    {
      if (UserCache._installType == null)
        LoadInstallType();

      if (UserCache._companyType == null)
        LoadCompanyType();

      if (UserCache._userRecord == null)
        LoadUserRecord();

      if (UserCache._securityMasterDoc == null)
        LoadSecurityMasterDoc();

      if (UserCache._dialogsDoc == null)
        LoadDialogsDoc();

      if (UserCache._inappropriateWords == null)
        LoadInappropriateWords();

      if (UserCache._lastUsedProjectsDoc == null)
        LoadLastUsedProjectsDoc();

      if (UserCache._userLastUsedDoc == null)
        LoadUserLastUsedDoc();

      if (UserCache._postalTimeZones == null)
        LoadPostalTimeZones();

      if (UserCache._sL2sDoc == null)
        LoadSL2sDoc();

      if (UserCache._smartListsDoc == null)
        LoadSmartListsDoc();

      if (UserCache._xcoCcSmartListsDoc == null)
        LoadXcoCcSmartListsDoc();

      if (UserCache._xcoEwSmartListsDoc == null)
        LoadXcoEwSmartListsDoc();

      if (UserCache._xcSearchOptionsDoc == null)
        LoadXCSearchOptionsDoc();
    }

    public void Serialize(Dictionary<string, object> properties, SerializeFlags flags)
    {
      // Preloading happens only when LoadAllData is set; otherwise only the fields already loaded
      // reach UserCache.Serialize.
      if (SysMath.IsFlagOn((uint)flags, (uint)SerializeFlags.LoadAllData))
        PreLoadUserStateDocs();

      // Booleans and ints are stored as strings, while product and type are stored as boxed ints;
      // Deserialize reads them back in the same forms.
      properties["IsRemote"] = IsRemote.ToString();
      properties["Instance"] = Instance.ToString();
      properties["BaseInstance"] = BaseInstance.ToString();
      properties["ProfileCode"] = CoreTables.ProfileCode;
      properties["InstanceProduct"] = (int)InstanceProduct;
      properties["InstanceType"] = (int)InstanceType;

      UserCache.Serialize(properties, flags);
    }


    public void Deserialize([NotNull] Dictionary<string, object> properties, DeserializeFlags flags)
    {
      // Instance is set before base instance, product and type. SetInstance fetches a cache that
      // is then replaced below by the one named in the serialized key.
      IsRemote = Convert.ToBoolean(properties["IsRemote"]);
      SetInstance(Convert.ToInt32(properties["Instance"]));
      SetBaseInstance(Convert.ToInt32(properties["BaseInstance"]));
      CoreTables.ProfileCode = (string)properties["ProfileCode"];
      var product = (BuildProductEnum)properties["InstanceProduct"];
      var type = (InstanceType)properties["InstanceType"];
      CoreTables.SetInstanceProductAndType(product, type);

      string instanceIdentity;
      int instance;
      string userCode;
      UserCache.DeserializeKey(properties, out instanceIdentity, out instance, out userCode);
      // Assigned directly rather than through SetCaches, so no user-changing event fires even if
      // the user code differs.
      UserCache = GlobalUserCaches.Get(instanceIdentity, instance, userCode);

      UserCache.Deserialize(properties, flags);
    }


    public void SetUser(string userCode)
    {
      // The lock owner is set before the cache switch, so the new user owns any locks taken
      // afterwards.
      CoreTables.Locks.DefaultOwner = userCode;

      SetCaches(userCode);
    }


    public void ChangeUser(string userCode)
    {
      // Same as SetUser.
      SetUser(userCode);
    }

    #endregion Support for cross app state



    public void ClearWindowPositions()
    {
      // Drops the five cached layout docs and then deletes their stored rows for the current user,
      // so the next access to each property falls back to its default doc.
      UserCache.SetSmartListsDoc(null);
      UserCache.SetXcoCcSmartListsDoc(null);
      UserCache.SetXcoEwSmartListsDoc(null);
      UserCache.SetDialogsDoc(null);
      UserCache.SetSL2sDoc(null);

      var userData = CoreTables.UserData;
      var userCode = UserCache.UserCode;
      userData.Delete(userCode, UserDataType.SmartListInfo);
      userData.Delete(userCode, UserDataType.XcoCcSlInfo);
      userData.Delete(userCode, UserDataType.XcoEwSlInfo);
      userData.Delete(userCode, UserDataType.SmartListDialogInfo);
      userData.Delete(userCode, UserDataType.SmartList2Info);
    }


    public void ClearCompanyType()
    {
      // Forces CompanyType to run LoadCompanyType again on the next access.
      UserCache._companyType = null;
    }


    public void ClearInstallType()
    {
      // Forces InstallType to read xcentral.ini again on the next access.
      UserCache._installType = null;
    }


    public void ClearPostalTimeZones()
    {
      this.UserCache._postalTimeZones = null;
    }


    public bool GetZipCodeRecord(CountryType country, string zipCode, out XEZipCodeRecord zipCodeRec)
    {
      // The per-country zip cache is created on first use and lives in the UserCache, so it is
      // shared with other states using that cache.
      if (this.UserCache._zipCodeData == null)
        this.UserCache._zipCodeData = new Dictionary<CountryType, XEZipCodeData>();

      XEZipCodeData zipData;
      
      // Are there any cached items already for this country?
      if (!this.UserCache._zipCodeData.TryGetValue(country, out zipData))
      {
        // Only countries with data are cached, so a country without data is looked up in
        // GlobalData again on every call.
        zipData = GetCountryZipData(country);
        if (zipData != null)
          this.UserCache._zipCodeData.Add(country, zipData);
      }

      bool result;
      if (zipData != null)
        result = zipData.FindZipCodeRecord(country, zipCode, out zipCodeRec);
      else
      {
        result = false;
        zipCodeRec = null;
      }


      return result;
    }


    /// <summary>
    /// Retrieves the XEZipCodeData object from the XactDoc read from the supplied ZipCode.xml file
    /// DevUtil needs to work with a ZipCode.xml doc outside of the normal file system.
    /// </summary>
    public static XEZipCodeData GetZipCodeData(CountryType country, XactDoc xactDoc)
    {
      // A null xactDoc leaves an empty zip codes doc, so the loop finds nothing and the result is
      // null.
      var doc = new XEZipCodesDoc();
      if (xactDoc != null)
        doc.CloneReferenceFrom(xactDoc);

      XEZipCodeCountryDoc zipCountryDoc;
      if (doc.GetFirst(out zipCountryDoc))
      {
        do
        {
          // A null code is passed as the string "<null>" so that GetFromCode is never given null.
          // The first country doc that maps to the requested country is used.
          var zipCountry = CountryCode.GetFromCode(zipCountryDoc.Code ?? "<null>");
          if (country == zipCountry)
          {
            // Sized from the country doc's entry count before the records are added.
            XEZipCodeData zipData = new XEZipCodeData(zipCountryDoc.Count);

            AddZipCodeDataCache(zipCountryDoc, zipData);

            return zipData;
          }
        } while (doc.GetNext(ref zipCountryDoc));
      }

      return null;
    }


    public XEZipCodeData GetCountryZipData(CountryType country)
    {
      // GlobalData is read on every call; caching is left to GetZipCodeRecord. A failed read gives
      // null.
      XEZipCodeData zipData = null;
      XactDoc xactDoc;
      if (CoreTables.GlobalData.Get(GlobalDataType.ZipCodeJalterel, out xactDoc))
      {
        zipData = GetZipCodeData(country, xactDoc);
      }

      return zipData;
    }


    private static void AddZipCodeDataCache([NotNull] XEZipCodeCountryDoc zipCountryDoc, [NotNull] XEZipCodeData data)
    {
      XEZipCodeDoc zipDoc;
      if (zipCountryDoc.GetFirst(out zipDoc))
      {
        do
        {
          // One record per zip range, keyed in the data by its start zip.
          XEZipCodeRecord zipCodeRecord = new XEZipCodeRecord
          {
            StartZip = zipDoc.StartZip,
            EndZip = zipDoc.EndZip,
            PriceList = zipDoc.Pricelist,
            Jurisdiction = zipDoc.Jurisdiction
          };
          data.Add(zipCodeRecord.StartZip, zipCodeRecord);
        } while (zipCountryDoc.GetNext(ref zipDoc));
      }
    }


    public void ClearXEZipCodes()
    {
      // Empties the dictionary but keeps the instance, so the next lookup per country reloads from
      // GlobalData.
      if (UserCache._zipCodeData != null)
        UserCache._zipCodeData.Clear();
    }


    /// <summary>
    ///   This is the core method that is used to move licenses between installs
    /// </summary>
    /// <param name = "previousDataPath">Convention will be when null or empty AllUsers dir</param>
    public bool MoveLicensesBetweenInstalls([CanBeNull] string previousDataPath, string previousDataStoredVersion, bool toPrevious, bool replace, out string reason)
    {
      // reason is null on every path. A null or empty previous path returns false before anything
      // is changed.
      reason = null;

      if (string.IsNullOrEmpty(previousDataPath))
        return false;

      // toPrevious rewrites the stored version from the current value to the previous one;
      // otherwise it goes from previous to current. A failed update returns false.
      if (toPrevious)
      {
        if (!CoreTables.Shared.Config.UpdateVersion(VersionData.CurrentVersionStoredValue, previousDataStoredVersion))
          return false;
      }
      else
      {
        if (!CoreTables.Shared.Config.UpdateVersion(previousDataStoredVersion, VersionData.CurrentVersionStoredValue))
          return false;
      }

      return true;
    }


    public void AddInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler)
    {
      // Instance-change handlers are kept by CoreTables, not by this state.
      CoreTables.AddInstanceChangingHandler(handler);
    }


    public void RemoveInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler)
    {
      CoreTables.RemoveInstanceChangingHandler(handler);
    }


    #region UseChanging

    public void AddUserChangingHandler(CoreStateDelegates.UserChangingHandler handler)
    {
      // User-change handlers are kept on this state and raised by SetCaches; a copy made later
      // receives the same delegate.
      _userChanging += handler;
    }


    public void RemoveUserChangingHandler(CoreStateDelegates.UserChangingHandler handler)
    {
      _userChanging -= handler;
    }

    #endregion UseChanging


    public void AddProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler)
    {
      // Profile-change handlers are kept by CoreTables, not by this state.
      CoreTables.AddProfileChangingHandler(handler);
    }


    public void RemoveProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler)
    {
      CoreTables.RemoveProfileChangingHandler(handler);
    }


    /// <summary>
    /// Direct access to the shared cache, skipping the lazy properties.
    /// </summary>
    public UserCache GetUserCacheDirect()
    {
      return UserCache;
    }


    /// <summary>
    /// Skips SetCaches, so no user-changing event fires and _syncRoot is not taken.
    /// </summary>
    public void SetUserCacheDirect(UserCache userCache)
    {
      UserCache = userCache;
    }


    public static bool DecryptCDKey([CanBeNull] ICoreTables coreTables, int cdKeySize, StringBuilder cdKey, int encryptedKeySize, string encryptedKey, out CompanyTypeEnum companyType)
    {
      // Outcomes: null key gives Public and false; native success gives the cast type and true;
      // native failure falls through to Public and false; a missing library gives DebugCD and
      // true; any other exception gives Public and false.
      if (encryptedKey != null)
      {
        short scompanyType;
        try
        {
          bool returnValue;
          lock (_decryptCdKeyLock)
            returnValue = DecriptCdKey(cdKeySize, cdKey, encryptedKeySize, encryptedKey, out scompanyType);

          if (returnValue)
          {
            companyType = (CompanyTypeEnum)scompanyType;
            return true;
          }
        }
        catch (DllNotFoundException)
        {
          // Without the key library, fall back to the debug company type
          companyType = CompanyTypeEnum.DebugCD;

          return true;
        }
        catch
        {
          // Default to Public
          companyType = CompanyTypeEnum.Public;

          return false;
        }
      }

      companyType = CompanyTypeEnum.Public;

      return false;
    }
  }
}
