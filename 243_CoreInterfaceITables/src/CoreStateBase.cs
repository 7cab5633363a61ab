/*
 * Holds the per-session state behind ICoreState and IBaseState: the current user, profile,
 * instance and company type, plus settings documents that load on first use. Those documents live
 * in an instance cache and a base-instance cache, fetched by data-set identity and instance
 * number, and each property calls its Load method only when its cache slot is empty. Save writes
 * user state first and then the settings documents, and Reset empties the caches so the next read
 * reloads. SetUserAndProfile, which ChangeUser and ChangeProfile use, writes the profile code into
 * CoreTables and re-fetches both caches for the user's instance. IsAvailable is the central
 * feature switch: it checks forced overrides, then an optional alternate checker, then a large
 * switch over feature flags, privileges, key codes, product, build and company type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Busi;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.ResourceStrings;
using TP = Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Implements both state interfaces on top of one UserStateBase. The settings it exposes are
    /// kept in cache objects fetched from GlobalInstanceCaches and GlobalBaseInstanceCaches by
    /// identity and instance number, not in plain fields of this object.
    /// </summary>
    public class CoreStateBase : ICoreState, IBaseState
    {
        /// <summary>
        /// Null until the instance cache is first read or SetCaches runs; the _instanceCache
        /// property fills it on demand.
        /// </summary>
        private InstanceCache _backingFieldForInstanceCacheProperty = null;
        /// <summary>
        /// Null until the base-instance cache is first read or SetCaches runs; the
        /// _baseInstanceCache property fills it on demand.
        /// </summary>
        private BaseInstanceCache _backingFieldForBaseInstanceCacheProperty = null;

        /// <summary>
        /// Supplies the user code, user xid, instance numbers, product and CoreTables for the
        /// properties below. Only the constructors set it, and a copy gets its own UserStateBase
        /// object built from the peer's.
        /// </summary>
        private readonly UserStateBase _userState;

        /// <summary>
        /// Backing value for AllowEmptyProfile; IsProfileOwner runs CheckProfile only when it is
        /// false.
        /// </summary>
        private bool _allowEmptyProfile;

        /// <summary>
        /// Reports a build-wide flag from BuildType, so the answer is the same for every state
        /// object in the process.
        /// </summary>
        public bool IsEldaVioBuildType()
        {
            return BuildType.IsEldaVio;
        }

        /// <summary>
        /// Instance-level cache. The instance Load methods below store their results in slots of
        /// this object, and the settings properties read those slots before loading anything.
        /// </summary>
        private InstanceCache _instanceCache
        {
            get
            {
                // On the first read, asks GlobalInstanceCaches for the cache matching Identity and
                // the user state's current Instance, and keeps it. Later reads reuse the kept
                // object until SetCaches replaces it.
                return _backingFieldForInstanceCacheProperty ??
                       (_backingFieldForInstanceCacheProperty =
                           GlobalInstanceCaches.Get(Identity, _userState.Instance));
            }
            // Written by SetCaches so that a change of user or profile points this state at the
            // matching cache.
            set { _backingFieldForInstanceCacheProperty = value; }
        }

        /// <summary>
        /// Cache keyed by BaseInstance. It holds documents shared at base-instance level: postal
        /// time zones, currency info, inspection settings and rules, device settings, the
        /// is-available overrides, company-type profiles and parsed zip-code subsets.
        /// </summary>
        private BaseInstanceCache _baseInstanceCache
        {
            get
            {
                // Works like the instance cache, but the lookup uses BaseInstance instead of
                // Instance.
                return _backingFieldForBaseInstanceCacheProperty ??
                       (_backingFieldForBaseInstanceCacheProperty =
                           GlobalBaseInstanceCaches.Get(Identity, _userState.BaseInstance));
            }
            // Written by SetCaches after the user state has been re-pointed.
            set { _backingFieldForBaseInstanceCacheProperty = value; }
        }

        #region Copy Constructors

        /// <summary>
        /// Builds a fresh state over a set of tables. The user state must exist before SetCaches,
        /// because SetCaches reads its Instance and BaseInstance to pick the caches.
        /// </summary>
        public CoreStateBase(ICoreTables coreTables)
        {
            _userState = new UserStateBase(coreTables);
            // Called with no user code, so the user state receives null before both caches are
            // fetched.
            SetCaches();
            // The translator is built from the global data table, not from instance data.
            Translator = new Translator(coreTables.GlobalData);
        }

        /// <summary>
        /// Copy constructor used by ConstructICopy. It copies the user state, re-applies the peer's
        /// user and profile, and copies the translator and the XactContents override. The lazily
        /// built FeatureMethods and LanguageMethods start empty on the copy and are rebuilt on
        /// first use.
        /// </summary>
        public CoreStateBase([NotNull] CoreStateBase peer)
        {
            // A null peer returns at once, leaving every field at its default, including a null
            // user state.
            if (peer == null) return;
            // The copy gets its own UserStateBase object, built from the peer's, so the two states
            // don't share one UserStateBase instance.
            _userState = peer._userState == null ? null : new UserStateBase(peer._userState);
            // Re-applying user and profile writes the profile code into CoreTables and runs
            // SetCaches, which fills the copy's cache fields. The reason output is discarded
            // because SetUserAndProfile returns true with a null reason.
            SetUserAndProfile(peer.UserCode, peer.ProfileCode, out _);
            // A null translator stays null. Otherwise the copy gets its own Translator object
            // built from the peer's, so CultureCode changes go through separate objects.
            Translator = peer.Translator == null ? null : new Translator(peer.Translator);
            // Copies the override so that IsXactContentsInstance answers the same on the copy.
            IsXactContentsInstanceOverride = peer.IsXactContentsInstanceOverride;
        }

        /// <summary>
        /// Re-points the user state for the given user code, then fetches the base-instance and
        /// instance caches for the resulting BaseInstance and Instance. The order matters: both
        /// lookups read numbers that the user state may have just changed.
        /// </summary>
        private void SetCaches([CanBeNull] string userCode = null)
        {
            _userState.SetCaches(userCode);
            _baseInstanceCache = GlobalBaseInstanceCaches.Get(Identity, _userState.BaseInstance);
            _instanceCache = GlobalInstanceCaches.Get(Identity, _userState.Instance);
        }

        /// <summary>
        /// Virtual so that a derived state can return a copy of its own type.
        /// ChangeProfileAsCopyAsync casts the result to ICoreState, which CoreStateBase implements.
        /// </summary>
        public virtual IBaseState ConstructICopy()
        {
            return new CoreStateBase(this);
        }

        #endregion

        /// <summary>
        /// Instance number of the current user state. It selects the instance cache and keys the
        /// instance-data records read and written below.
        /// </summary>
        public int Instance => _userState.Instance;

        /// <summary>
        /// Passes the new number to the user state only. The instance cache field is replaced only
        /// by SetCaches, which the user and profile setters call.
        /// </summary>
        public void SetInstance(int instance)
        {
            _userState.SetInstance(instance);
        }

        /// <summary>
        /// Base instance number. It selects the base-instance cache, and IsGlobalVersion tests it
        /// against -800.
        /// </summary>
        public int BaseInstance => _userState.BaseInstance;

        public BuildProductEnum InstanceProduct => _userState.InstanceProduct;

        public InstanceType InstanceType => _userState.InstanceType;

        /// <summary>
        /// Null means no override; true or false forces IsXactContentsInstance whatever
        /// InstanceType says.
        /// </summary>
        public bool? IsXactContentsInstanceOverride { get; set; }

        /// <summary>
        /// Example: with the override null and InstanceType XactContents the result is true. With
        /// the override set to false the result is false whatever the instance type.
        /// </summary>
        public bool IsXactContentsInstance => IsXactContentsInstanceOverride ?? InstanceType == InstanceType.XactContents;

        /// <summary>
        /// True when the base instance number is -800 or the instance product is XactContents.
        /// IsAvailable uses it directly, and most language values in IsLanguageAvailable return it.
        /// </summary>
        public bool IsGlobalVersion => BaseInstance == -800 || BuildProductEnum.XactContents == InstanceProduct;

        /// <summary>
        /// Read-only from outside; only the private field behind it can change its value.
        /// </summary>
        public bool AllowEmptyProfile
        {
            get { return _allowEmptyProfile; }
        }

        public UserStateBase UserStateBase => _userState;

        #region User State

        /// <summary>The user code for the user currently logged in.</summary>
        public string UserCode => _userState.UserCode;

        /// <summary>The xid of the user.</summary>
        public long UserXid => _userState.UserXid;

        /// <summary>Database instance, ITables in most other cases.</summary>
        public ICoreTables CoreTables => _userState.CoreTables;

        /// <summary>
        ///     This is the string value representing the TestableXWDataset.Identity.Key value.
        /// </summary>
        public string Identity => CoreTables.Identity;

        /// <summary>
        /// Read from CoreTables rather than stored here, so it is whatever SetUserAndProfile last
        /// wrote into those tables. An empty value makes FeatureSet treat every feature as set.
        /// </summary>
        public string ProfileCode => CoreTables.ProfileCode;

        /// <summary>
        /// Created on first use by the LanguageMethods property and then kept for the life of this
        /// object.
        /// </summary>
        private LanguageMethods _languageMethods;

        /// <summary>
        /// Created on first use by the FeatureMethods property and then kept for the life of this
        /// object.
        /// </summary>
        private FeatureMethods _featureMethods;

        /// <summary>
        /// Built once from the CoreTables in use at first access. HasFeature, IsProfileOwner and
        /// the roof-provider lookup all read TestableFeatures through it.
        /// </summary>
        public FeatureMethods FeatureMethods => _featureMethods ?? (_featureMethods = new FeatureMethods(CoreTables));

        /// <summary>
        /// Built once around this state object on first access; IsLanguageAvailable uses it to
        /// check whether a language record exists.
        /// </summary>
        public LanguageMethods LanguageMethods => _languageMethods ?? (_languageMethods = new LanguageMethods(this));

        /// <summary>
        /// Reads the company type cached on the instance cache. LoadCompanyType stores its result,
        /// including Unknown, so the debug setting and ini file are read only while that slot is
        /// empty.
        /// </summary>
        public CompanyTypeEnum CompanyType => _instanceCache._companyType ??
                                              LoadCompanyType();

        /// <summary>
        /// Evaluated on every access: the user state builds privileges for the XactNet application
        /// and the current company type. HasPrivilege reads this each time it tests a privilege.
        /// </summary>
        public TestablePrivileges<PrivilegeEnum> TestablePrivileges => _userState.GetAppPrivileges(ApplicationEnum.XactNet, CompanyType);

        #endregion

        #region Base Instance State

        /// <summary>
        /// Cached per base instance. LoadPostalTimeZones fills the slot and yields an empty
        /// document when global data has no record.
        /// </summary>
        public PostalTimeZonesDoc PostalTimeZones => _baseInstanceCache._postalTimeZones ??
                                                     LoadPostalTimeZones();

        /// <summary>
        /// Cached per base instance. The first read goes through LoadInspectionSettingsDoc, which
        /// gives CacheBase a reader, a default factory, and both the current and original slots.
        /// </summary>
        public InspectionSettingsDoc InspectionSettings => _baseInstanceCache._inspectionSettingsDoc ??
                                                           LoadInspectionSettingsDoc();

        /// <summary>
        /// Returns the cached rules when they were loaded for the same product, company type and
        /// profile. Otherwise it builds new document-based rules from InspectionSettings, stores
        /// them in the base-instance cache and returns them.
        /// </summary>
        public IInspectionRulesCache InspectionRulesCache
        {
            get
            {
                // The three keys are read once into locals, so the same values feed both the
                // loaded check and the reload.
                var instanceProduct = InstanceProduct;
                var companyType = CompanyType;
                var profileCode = ProfileCode;
                var inspectionRulesCache = _baseInstanceCache._inspectionRulesCache;
                // Comparing with true turns a null cache into a miss, in the same way as a cache
                // loaded for other keys.
                if (inspectionRulesCache?.IsCacheLoaded(instanceProduct, companyType, profileCode, true) == true)
                    return inspectionRulesCache;
                var docBasedInspectionRulesCache = new DocBasedInspectionRulesCache(InspectionSettings);
                docBasedInspectionRulesCache.LoadCache(instanceProduct, companyType, profileCode, true);
                // Replacing the slot means a later profile or company-type change causes one more
                // rebuild on the next read.
                _baseInstanceCache._inspectionRulesCache = docBasedInspectionRulesCache;
                return docBasedInspectionRulesCache;
            }
        }

        public UserRecord UserRecord => _userState.UserRecord;

        public UserLastUsedDoc UserLastUsed => _userState.UserLastUsedDoc;

        /// <summary>
        /// Marked NotNull; the user state supplies the search-options document.
        /// </summary>
        [NotNull]
        public Data.XCMil.XCSearchOptionsDoc XCSearchOptions => _userState.XCSearchOptions;

        public XCUserDataDoc XCUserData => _userState.XCUserData;

        #endregion

        #region Instance State

        /// <summary>
        /// Cached per instance. LoadInstanceSettingsDoc reads the InstanceSettings instance-data
        /// record, using the key style that InstanceStyleFromInstanceDataType gives for that type.
        /// </summary>
        public InstanceSettingsDoc InstanceSettings => _instanceCache._instanceSettingsDoc ??
                                                       LoadInstanceSettingsDoc();

        /// <summary>
        /// Maps a key-code id to a forced on or off value. It is loaded once per instance cache
        /// from instance data, and OnKeyCode, AnyOverrideOn and ApplyInstalledProfileOverrides
        /// consult it.
        /// </summary>
        private Dictionary<int, bool> InstalledProfileOverrides =>
            _instanceCache._installedProfileOverrides ??
            (_instanceCache._installedProfileOverrides = LoadInstalledProfileOverrides(CoreTables.InstanceData));

        /// <summary>
        /// Cached per base instance. HasAvailableOverride clears the slot when global data shows a
        /// newer modification time, and the next read here reloads it.
        /// </summary>
        public IsAvailableOverridesDoc IsAvailableOverrides =>
            _baseInstanceCache._isAvailableOverrides ?? LoadIsAvailableOverrides();

        /// <summary>
        /// Maps a company type number to the profile codes that type owns. It is built from the
        /// XactNet profile records and cached per base instance.
        /// </summary>
        public CompanyTypeProfiles CompanyTypeProfiles =>
            _baseInstanceCache._companyTypeProfiles ?? LoadCompanyTypeProfiles();

        /// <summary>
        /// Looks up the current company type in CompanyTypeProfiles. If there is no entry, each
        /// call returns a new empty dictionary that is not stored, so callers can test Count
        /// without a null check.
        /// </summary>
        public SysDictionary<string> OwnedProfiles
        {
            get
            {
                SysDictionary<string> profiles;
                if (!CompanyTypeProfiles.TryGetValue((int) CompanyType, out profiles))
                    profiles = null;
                return profiles ?? new SysDictionary<string>();
            }
        }

        #endregion

        /// <summary /><remarks>Application-level state</remarks>
        public CurrencyInfoDoc CurrencyInfo => _baseInstanceCache._currencyInfo ?? LoadCurrencyInfo();

        public bool IsRemoteClientServer => _userState.IsRemoteClientServer;

        /// <summary>
        /// Demo state is a key-code check, so an installed-profile override for id 199 can force it
        /// either way.
        /// </summary>
        private bool IsDemo => OnKeyCode(199);

        /// <summary>
        /// Trial state follows the same key-code route as demo state, with id 436.
        /// </summary>
        private bool IsTrial => OnKeyCode(436);

        public bool HasValuations => _userState.HasValuations;

        /// <summary>
        /// Asks BuildType whether the instance product is a remodeler product; dozens of
        /// IsAvailable cases switch off for it.
        /// </summary>
        private bool IsRemodelerProduct => BuildType.IsRemodeler(InstanceProduct);

        /// <summary>
        /// Static, so the marker-file check runs once per process and every state object shares the
        /// result.
        /// </summary>
        private static bool? _solveLioIsCanadianView;

        /// <summary>
        /// Static for the same reason; it records whether the view-all marker file was present at
        /// the first check.
        /// </summary>
        private static bool? _solveLioIsAdminView;

        /// <summary>
        /// Returns the country filter from the company type and, for SolveLio, from whether two
        /// marker files exist.
        /// </summary>
        public CountryFilterTypeEnum CountryFilterType
        {
            get
            {
                // Only the SolveLio company type is restricted. Every other company type sees all
                // countries.
                if (CompanyType == CompanyTypeEnum.SolveLio)//Default to showing all, if the file is not found
                {
                    // HasValue guards the first check, so a file that appears or disappears later
                    // in the process is not noticed.
                    if (!_solveLioIsCanadianView.HasValue)
                        _solveLioIsCanadianView = System.IO.File.Exists(@"C:\program files\quanedor_XW\Quanedor.txt");
                    if(!_solveLioIsAdminView.HasValue)
                        _solveLioIsAdminView = System.IO.File.Exists(@"C:\program files\quanedor_XW\viewall.txt");

                    // The view-all file wins over the Canadian one: with both files present the
                    // result is All.
                    if (_solveLioIsAdminView.HasValue && _solveLioIsAdminView.Value)
                        return TP.All;

                    if(_solveLioIsCanadianView.HasValue && _solveLioIsCanadianView.Value)
                        return TP.Canada;
                    // With neither file present, a SolveLio company gets the US filter.
                    return TP.US;
                }
                return TP.All;  //Show all countries
            }
        }

        #region StateBase Members

        /// <summary>
        /// Static cache for IRMSInstalled. Every state in the process shares it, and the first call
        /// that doesn't return early for TorleZa fills it.
        /// </summary>
        private static bool? _irmsInstalled;

        /// <summary>
        /// Returns how an instance-data type is keyed; a type missing from the map is treated as
        /// Instance.
        /// </summary>
        public static InstanceOrXidEnum InstanceStyleFromInstanceDataType(InstanceDataType type)
        {
            InstanceOrXidEnum instanceOrXid;
            return InstanceDataTypeToInstanceOrXidEnum.TryGetValue(type, out instanceOrXid)
                ? instanceOrXid
                : InstanceOrXidEnum.Instance;
        }

        /// <summary>
        /// Public static table. Every type listed here is keyed by instance number. Any type
        /// entered with Xid or BestMatch changes how GetInstanceDataDoc and
        /// AddOrUpdateInstanceDataDoc build their keys.
        /// </summary>
        public static readonly Dictionary<InstanceDataType, InstanceOrXidEnum> InstanceDataTypeToInstanceOrXidEnum =
            new Dictionary<InstanceDataType, InstanceOrXidEnum>
            {
                {InstanceDataType.InstanceSettings, InstanceOrXidEnum.Instance},
                {InstanceDataType.XactContentsOptions, InstanceOrXidEnum.Instance},
                {InstanceDataType.AerialSketchAllowAnyImage, InstanceOrXidEnum.Instance}
            };

        /// <summary>
        /// Reads one instance-data record for the given type and unpacks its document. Returns null
        /// when no record matches or the record can't be converted.
        /// </summary>
        public static XactDoc GetInstanceDataDoc(ICoreState coreState, InstanceDataType type)
        {
            var tbl = coreState.CoreTables.InstanceData;
            var instanceOrXid = InstanceStyleFromInstanceDataType(type);

            InstanceDataData data;
            // BestMatch asks the table for the closest record, giving both the instance and the
            // user xid. The true flag and the empty code go to the filter as they stand.
            if (instanceOrXid == InstanceOrXidEnum.BestMatch)
            {
                if (!tbl.GetBestMatch(
                    new InstanceDataFilter(coreState.Instance, coreState.UserXid, true, type,
                        string.Empty),
                    out data))
                    return null;
            }
            else
            {
                // On the exact-key path, the value not selected by the key style is zeroed.
                // Example: instance 7 and xid 42 in Instance style give key (7, 0, type, ""). In
                // Xid style they give (0, 42, type, "").
                var instance = instanceOrXid == InstanceOrXidEnum.Instance ? coreState.Instance : 0;
                var xid = instanceOrXid == InstanceOrXidEnum.Xid ? coreState.UserXid : 0;
                if (!tbl.Get(new InstanceDataKey(instance, xid, type, string.Empty), out data))
                    return null;
            }

            string reason;
            var rec = new InstanceDataRecord();
            // The conversion reason is discarded; callers see a failed conversion only as null.
            return rec.FromData(data, out reason) ? rec.Doc : null;
        }

        /// <summary>
        /// Writes a document as the instance-data record for a type. It updates the existing record
        /// when one is found and adds one otherwise. Returns false when the record can't be
        /// converted to data or the table write fails.
        /// </summary>
        public static bool AddOrUpdateInstanceDataDoc(ICoreState coreState, InstanceDataType type, XactDoc doc)
        {
            var tbl = coreState.CoreTables.InstanceData;
            var instanceOrXid = InstanceStyleFromInstanceDataType(type);
            var instance = instanceOrXid == InstanceOrXidEnum.Instance ? coreState.Instance : 0;
            // Here any style other than Instance, including BestMatch, keeps the user xid.
            // Example: instance 7 and xid 42 give (7, 0) in Instance style, and (0, 42) in Xid or
            // BestMatch style.
            var xid = instanceOrXid != InstanceOrXidEnum.Instance ? coreState.UserXid : 0;
            
            var key = new InstanceDataKey(instance, xid, type, string.Empty);
            InstanceDataKey bestMatchKey = null;
            var exists = false;

            // For BestMatch, the closest existing key replaces the built key, so the update lands
            // on the record that the best-match read would have found.
            if (instanceOrXid == InstanceOrXidEnum.BestMatch)
            {
                exists = tbl.BestMatchExists(
                    new InstanceDataFilter(coreState.Instance, coreState.UserXid, true, key.Type,
                        key.Code), ref bestMatchKey);
                if (exists) key = bestMatchKey;
            }
            else
            {
                // For exact keys, existence means at least one record matches the key turned into
                // a filter. bestMatchKey is set only then, and stays null when a new record is
                // added.
                exists = tbl.Count(key.ToFilter() as InstanceDataFilter) > 0;
                if (exists) bestMatchKey = key;
            }

            // The record is built from the final key and an empty description. Because &&
            // short-circuits, the table is written only if ToData succeeds.
            var rec = new InstanceDataRecord(
                new InstanceData2SelectionItem(key, string.Empty), doc);
            string reason;
            return rec.ToData(out var data, out reason) && tbl.AddOrUpdate(exists, bestMatchKey, data);
        }

        /// <summary>
        /// Decides the company type in this order: a debug-mode value other than Unknown, then the
        /// Company Type entry of the XactNet section in the ini file parsed as an integer,
        /// otherwise Unknown.
        /// </summary>
        private CompanyTypeEnum LoadCompanyType()
        {
            var companyType = CompanyTypeEnum.Unknown;
            if (Data.DebugMode.CompanyType != CompanyTypeEnum.Unknown)
            {
                companyType = Data.DebugMode.CompanyType;
            }
            else if (CoreTables.IniFile.Get("xcentral.ini", "XactNet", "Company Type", out var typeStr) &&
                int.TryParse(typeStr, out var typeInt))
            {
                // The parsed integer is cast directly, so a number with no named member still
                // becomes a CompanyTypeEnum value. IsMelviRix and some IsAvailable cases compare
                // such raw numbers.
                companyType = (CompanyTypeEnum) typeInt;
            }

            // Storing the result, even Unknown, stops CompanyType from calling this method again
            // while the slot keeps its value.
            _instanceCache._companyType = companyType;
            return companyType;
        }

        /// <summary>
        /// Starts from an empty document, copies the global record into it only when one exists,
        /// then caches the result.
        /// </summary>
        private PostalTimeZonesDoc LoadPostalTimeZones()
        {
            var settings = new PostalTimeZonesDoc();

            // The clone's success flag is not checked; the document is cached with whatever it
            // holds after the attempt.
            if (CoreTables.GlobalData.Get(GlobalDataType.PostalTimeZones, out var doc) && doc != null)
                settings.CloneReferenceFrom(doc);

            _baseInstanceCache._postalTimeZones = settings;
            return settings;
        }

        /// <summary>
        /// Writes the device-settings document from the base-instance cache to global data.
        /// SaveDeviceSettingsDoc hands this method to CacheBase as the writer.
        /// </summary>
        private bool AddOrUpdateDeviceSettingsDoc()
        {
            return CoreTables.GlobalData.AddOrUpdate(null, GlobalDataType.DeviceSettings,
                _baseInstanceCache._deviceSettingsDoc);
        }

        /// <summary>
        /// Fetches the inspection-settings record. If it is missing or has no document, a default
        /// document is written to global data before being returned, so the first read also creates
        /// the record.
        /// </summary>
        private XactDoc GetInspectionSettingsDoc()
        {
            var globalData = CoreTables.GlobalData;
            var exists = globalData.Get(GlobalDataType.InspectionSettings, out var doc);
            if (!exists || doc == null)
            {
                doc = GetDefaultInspectionSettingsDoc();
                // The exists flag tells AddOrUpdate whether it is updating a record that had no
                // document or adding a new one.
                globalData.AddOrUpdate(exists, GlobalDataType.InspectionSettings, doc);
            }
            return doc;
        }

        /// <summary>
        /// Default document, used both when the record is missing and by CacheBase.LoadXactDoc as
        /// its fallback.
        /// </summary>
        private static InspectionSettingsDoc GetDefaultInspectionSettingsDoc()
        {
            return new InspectionSettingsDoc();
        }

        /// <summary>
        /// Writer that SaveInspectionSettingsDoc hands to CacheBase; it stores the cached document
        /// under the InspectionSettings global type.
        /// </summary>
        private bool AddOrUpdateInspectionSettingsDoc()
        {
            return CoreTables.GlobalData.AddOrUpdate(null, GlobalDataType.InspectionSettings,
                _baseInstanceCache._inspectionSettingsDoc);
        }

        /// <summary>
        /// Passes the reader, the default factory, and the current and original cache slots by
        /// reference to CacheBase.LoadXactDoc, which returns the document to use.
        /// </summary>
        private InspectionSettingsDoc LoadInspectionSettingsDoc()
        {
            return CacheBase.LoadXactDoc(new CacheBase.GetXactDocHandler(GetInspectionSettingsDoc),
                new CacheBase.GetDefaultXactDocHandler<InspectionSettingsDoc>(GetDefaultInspectionSettingsDoc),
                ref _baseInstanceCache._inspectionSettingsDoc, ref _baseInstanceCache._origInspectionSettingsDoc);
        }

        /// <summary>
        /// Saves through CacheBase.SaveXactDoc with the current document, the original slot, the
        /// writer and a label. Save calls it only when profile data is being saved.
        /// </summary>
        private bool SaveInspectionSettingsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_baseInstanceCache._inspectionSettingsDoc,
                ref _baseInstanceCache._origInspectionSettingsDoc,
                AddOrUpdateInspectionSettingsDoc, "Inspection Settings Doc", out reason);
        }

        /// <summary>
        /// Public counterpart for device settings; Save also calls it on every save.
        /// </summary>
        public bool SaveDeviceSettingsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_baseInstanceCache._deviceSettingsDoc,
                                     ref _baseInstanceCache._origDeviceSettingsDoc,
                                     AddOrUpdateDeviceSettingsDoc, "Device Settings Doc", out reason);
        }

        /// <summary>
        /// Reads through the shared static helper, so the key style for InstanceSettings applies.
        /// </summary>
        private XactDoc GetInstanceSettingsDoc()
        {
            return GetInstanceDataDoc(this, InstanceDataType.InstanceSettings);
        }

        private static InstanceSettingsDoc GetDefaultInstanceSettingsDoc()
        {
            return new InstanceSettingsDoc();
        }

        /// <summary>
        /// Writer for SaveInstanceSettingsDoc; it uses the same key rules as the read.
        /// </summary>
        private bool AddOrUpdateInstanceSettingsDoc()
        {
            return AddOrUpdateInstanceDataDoc(this, InstanceDataType.InstanceSettings,
                _instanceCache._instanceSettingsDoc);
        }

        /// <summary>
        /// Same CacheBase load pattern as inspection settings, but using the instance cache.
        /// </summary>
        private InstanceSettingsDoc LoadInstanceSettingsDoc()
        {
            return CacheBase.LoadXactDoc(new CacheBase.GetXactDocHandler(GetInstanceSettingsDoc),
                new CacheBase.GetDefaultXactDocHandler<InstanceSettingsDoc>(GetDefaultInstanceSettingsDoc),
                ref _instanceCache._instanceSettingsDoc, ref _instanceCache._origInstanceSettingsDoc);
        }

        /// <summary>
        /// Save calls this on every save, whatever the flags.
        /// </summary>
        private bool SaveInstanceSettingsDoc(out string reason)
        {
            return CacheBase.SaveXactDoc(_instanceCache._instanceSettingsDoc, ref _instanceCache._origInstanceSettingsDoc,
                AddOrUpdateInstanceSettingsDoc, "Instance Settings Doc", out reason);
        }

        /// <summary>
        /// Never returns null: a missing address becomes an empty string, and isTemporary comes
        /// straight from IniFileRecord.
        /// </summary>
        [NotNull]
        public string GetXactNetAddress(out bool isTemporary)
        {
            return IniFileRecord.GetXactNetAddress(CoreTables, out isTemporary) ?? string.Empty;
        }

        /// <summary>
        /// Succeeds with a null reason every time, so the feature step in Save can't lower the
        /// result.
        /// </summary>
        private static bool SaveFeatures(out string reason)
        {
            reason = null;
            return true;
        }

        /// <summary>
        /// Builds the text whose CRC guards an installed-profile override. Example: instance 5,
        /// code "377" and description "Y" give "5|&lt;type name&gt;|377|Y". Its CRC with seed 0 is
        /// returned as decimal text.
        /// </summary>
        private static string GetCRCText(int instance, InstanceDataType type, string code, string desc)
        {
            return CRCClass.GetCRC(string.Format("{0}|{1}|{2}|{3}", instance, InstanceDataTypes.EnumToString(type), code, desc), 0u)
                .ToString();
        }

        /// <summary>
        /// Stores the CRC text on the item as a TextDoc, so CheckCRC can later rebuild the same
        /// text and compare the two.
        /// </summary>
        private static void SetCRCDoc(int instance, InstanceDataSelectionItem item)
        {
            var doc = new TextDoc();
            doc.Text = GetCRCText(instance, item.Type, item.Code, item.Desc);
            item.Doc = doc;
        }

        /// <summary>
        /// Returns true only when four things hold: the record converts, it carries a document,
        /// that document clones into a TextDoc, and the text equals the CRC rebuilt from instance,
        /// type, code and description. Any failed step returns false.
        /// </summary>
        private static bool CheckCRC(int instance, InstanceDataData data)
        {
            var rec = new InstanceDataRecord();
            string reason;
            if (!rec.FromData(data, out reason)) return false;
            if (rec.Doc == null) return false;

            var doc = new TextDoc();
            if (!doc.CloneReferenceFrom(rec.Doc)) return false;

            return GetCRCText(instance, rec.Type, rec.Code, rec.Desc) == doc.Text;
        }

        /// <summary>
        /// Reads every InstalledProfileOverride record for the table's instance with xid 0. Each
        /// record that passes CheckCRC and has an integer code becomes an entry: true when the
        /// description is exactly "Y", false otherwise.
        /// </summary>
        public static Dictionary<int, bool> LoadInstalledProfileOverrides(IInstanceData2 tbl)
        {
            var overrides = new Dictionary<int, bool>();
            // The false flag and the null code go to the filter as they stand.
            var items = tbl.GetDataItems(new InstanceDataFilter(tbl.Instance, 0L, false,
                InstanceDataType.InstalledProfileOverride, null));
            if (items != null)
                foreach (var item in items)
                {
                    // Records that fail the CRC or have a non-numeric code are skipped, and a
                    // later record with the same id overwrites an earlier one. Example: code "377"
                    // with "Y" and code "113" with "N" give {377: true, 113: false}.
                    if (CheckCRC(tbl.Instance, item) && int.TryParse(item.Code, out var id))
                        overrides[id] = item.Desc == "Y";
                }

            return overrides;
        }

        /// <summary>
        /// Brings the stored overrides in line with the given dictionary. New ids are added,
        /// changed values are updated, unchanged ones are left alone, and stored ids missing from
        /// the dictionary are deleted. It returns true in every case.
        /// </summary>
        public static bool SaveInstalledProfileOverrides(Dictionary<int, bool> overrides, IInstanceData tbl)
        {
            // Compares against what LoadInstalledProfileOverrides returns, so stored records that
            // fail the CRC count as absent.
            var existing = LoadInstalledProfileOverrides(tbl);
            foreach (var kv in overrides)
            {
                var item = new InstanceDataSelectionItem
                {
                    Type = InstanceDataType.InstalledProfileOverride,
                    Code = kv.Key.ToString(),
                    Desc = kv.Value ? "Y" : "N"
                };
                // Each record written carries a fresh CRC document, so the next load accepts it.
                SetCRCDoc(tbl.Instance, item);

                // Example: existing {377: true} and new {377: false, 113: true} update 377 and add
                // 113.
                if (existing.TryGetValue(kv.Key, out var oldValue))
                {
                    if (kv.Value != oldValue)
                        tbl.Update(item.Type, item.Code, item.Desc, item.Doc);
                }
                else
                {
                    tbl.Add(item.Type, item.Code, item.Desc, item.Doc);
                }
            }

            // Second pass: removes ids that are stored but absent from the new dictionary. An
            // empty dictionary deletes every stored override that passes the CRC.
            foreach (var kv in existing)
            {
                if (!overrides.ContainsKey(kv.Key))
                    tbl.Delete(InstanceDataType.InstalledProfileOverride, kv.Key.ToString());
            }

            return true;
        }

        /// <summary>
        /// Loads the is-available overrides from global data. A record whose document doesn't clone
        /// or fails its own CRC test is replaced by an empty overrides document.
        /// </summary>
        private IsAvailableOverridesDoc LoadIsAvailableOverrides()
        {
            var overrides = new IsAvailableOverridesDoc();
            if (CoreTables.GlobalData.Get(GlobalDataType.IsAvailableOverrides, string.Empty, out var desc, out var doc))
            {
                if (!overrides.CloneReferenceFrom(doc) || !overrides.TestCRC())
                    overrides = new IsAvailableOverridesDoc();
            }

            // LastChecked starts at now, so HasAvailableOverride waits a minute before polling
            // global data again.
            overrides.LastChecked = DateTime.UtcNow;
            // The record description holds the modification time. When it parses, it becomes
            // LastModified, which HasAvailableOverride compares with the dated items in global
            // data.
            if (DateTime.TryParse(desc, out var modified))
                overrides.LastModified = modified;

            _baseInstanceCache._isAvailableOverrides = overrides;
            return overrides;
        }

        /// <summary>
        /// Builds the map from company type to profile codes out of the XactNet profile records. A
        /// record with no code or no profile document is skipped.
        /// </summary>
        private CompanyTypeProfiles LoadCompanyTypeProfiles()
        {
            var companyTypeProfiles = new CompanyTypeProfiles();
            if (CoreTables.Profile.GetRecs(ApplicationEnum.XactNet, true, out List<ProfileRecord> recs))
                foreach (var rec in recs)
                {
                    if (rec.Code == null || rec.ProfileDoc == null) continue;
                    // A profile owned by several company types is listed under each of them.
                    foreach (var companyType in rec.ProfileDoc.OwnerCompanyTypes)
                    {
                        if (!companyTypeProfiles.TryGetValue(companyType, out var profiles))
                        {
                            profiles = new SysDictionary<string>();
                            companyTypeProfiles.Add(companyType, profiles);
                        }

                        // AddIfNotExists keeps each code once per company type, even when it
                        // repeats.
                        profiles.AddIfNotExists(rec.Code);
                    }
                }

            _baseInstanceCache._companyTypeProfiles = companyTypeProfiles;
            return companyTypeProfiles;
        }

        /// <summary>
        /// Same pattern as postal time zones: an empty document unless global data holds a currency
        /// record.
        /// </summary>
        private CurrencyInfoDoc LoadCurrencyInfo()
        {
            var currencyInfo = new CurrencyInfoDoc();

            if (CoreTables.GlobalData.Get(GlobalDataType.CurrencyInfo, out var doc) && doc != null)
                currencyInfo.CloneReferenceFrom(doc);

            _baseInstanceCache._currencyInfo = currencyInfo;
            return currencyInfo;
        }

        /// <summary>
        /// Saves user state first and stops with its reason if that fails. Then it saves the
        /// profile-level documents when profileData is set, then instance and device settings.
        /// clearAfterSave resets the caches afterwards.
        /// </summary>
        public virtual bool Save(bool userData, bool profileData, bool clearAfterSave, out string reason)
        {
            var ok = true;
            // Returning here skips every later save step, including instance and device settings.
            if (!_userState.Save(userData, clearAfterSave, out reason)) return false;

            if (profileData)
            {
                // TrySave runs a saver and folds its result into ok and reason. Each call is a
                // separate statement, so every saver is reached whatever the earlier ones
                // returned.
                UserStateBase.TrySave(SaveFeatures, ref ok, ref reason);
                UserStateBase.TrySave(SaveInspectionSettingsDoc, ref ok, ref reason);
            }

            // Instance and device settings are saved whatever the flags say.
            UserStateBase.TrySave(SaveInstanceSettingsDoc, ref ok, ref reason);
            UserStateBase.TrySave(SaveDeviceSettingsDoc, ref ok, ref reason);

            // The reset runs even when a save step has set ok to false.
            if (clearAfterSave) Reset(userData, profileData);
            return ok;
        }

        /// <summary>
        /// Both caches are reset whatever the flags. userData is passed on to the user state;
        /// profileData is not passed any further here.
        /// </summary>
        public virtual void Reset(bool userData, bool profileData)
        {
            _baseInstanceCache.Reset();
            _instanceCache.Reset();
            _userState.Reset(userData);
        }

        /// <summary>
        /// Clears the user state fully first, then resets both caches and the user data through
        /// Reset.
        /// </summary>
        public virtual void ResetAll()
        {
            _userState.ResetAll();
            Reset(true, true);
        }

        /// <summary>
        /// Applies a user and a profile. The user state gets the user code, the profile code is
        /// written into CoreTables, and SetCaches re-points both caches. It returns true with a
        /// null reason every time.
        /// </summary>
        public bool SetUserAndProfile(string userCode, string profileCode, out string reason)
        {
            // The user goes first, so SetCaches below sees the new user's instance numbers.
            _userState?.SetUser(userCode);
            // The profile code is stored on CoreTables, so anything holding the same tables object
            // sees the new code.
            CoreTables.ProfileCode = profileCode;
            SetCaches(userCode);
            reason = null;
            return true;
        }

        /// <summary>
        /// Keeps the current user and swaps the profile.
        /// </summary>
        public virtual bool ChangeProfile(string profileCode, out string reason)
        {
            return SetUserAndProfile(UserCode, profileCode, out reason);
        }

        /// <summary>
        /// Keeps the current profile code and swaps the user.
        /// </summary>
        public virtual bool ChangeUser(string userCode, out string reason)
        {
            return SetUserAndProfile(userCode, ProfileCode, out reason);
        }

        /// <summary>
        /// Despite its name, this runs on the calling thread. It copies this state, changes the
        /// profile on the copy, then calls OnComplete with the copy and the error text; a null
        /// OnComplete is skipped. This object's own cache fields are not reassigned.
        /// </summary>
        public virtual void ChangeProfileAsCopyAsync(string profileCode, Action<ICoreState, string> OnComplete)
        {
            ICoreState newCoreState = ConstructICopy() as ICoreState;
            string error;
            newCoreState.ChangeProfile(profileCode, out error);
            OnComplete?.Invoke(newCoreState, error);
        }

        /// <summary>
        /// Looks up a zip code through a per-base-instance dictionary of parsed subsets keyed by
        /// lookup key. A miss loads the subset from global data and stores it.
        /// </summary>
        public bool GetZipCodeRecord(CountryType country, string zipCode, out XEZipCodeRecord zipCodeRec)
        {
            var zipCodeData = _baseInstanceCache._zipCodeData;
            // The dictionary is created on first use and stored on the base-instance cache.
            if (zipCodeData == null) _baseInstanceCache._zipCodeData = zipCodeData = new Dictionary<string, XEZipCodeData>();

            var found = false;
            var lk = CountryCode.GetZipLookupKey(country, zipCode);

            // GetZipDataSubset returns an XEZipCodeData even when nothing matched, so empty
            // subsets are cached too and aren't read again from global data.
            if (!zipCodeData.TryGetValue(lk, out var data))
            {
                data = GetZipDataSubset(country, zipCode);
                if (data != null) zipCodeData[lk] = data;
            }

            if (data != null)
            {
                // The final match within the subset is done by XEZipCodeData.FindZipCodeRecord.
                found = data.FindZipCodeRecord(country, zipCode, out zipCodeRec);
            }
            else
            {
                // The out record is null whenever no subset is available, and the method returns
                // false.
                zipCodeRec = null;
            }

            return found;
        }

        /// <summary>
        /// Loads the compact zip text for a lookup key from global data and parses it into start
        /// and end zip ranges. Each range carries a country, price list and jurisdiction.
        /// </summary>
        public XEZipCodeData GetZipDataSubset(CountryType country, string zipCode)
        {
            var results = new List<Tuple<string, XEZipCodeRecord>>();
            // lk is the full lookup key used to find the record; zipOnly is the zip-only form used
            // to filter ranges later.
            var lk = CountryCode.GetZipLookupKey(country, zipCode);
            var zipOnly = CountryCode.GetZipLookupKeyZipcodeOnly(country, zipCode);

            var partialMatch = false;
            // First tries a global-data record whose code equals the lookup key exactly.
            var found = CoreTables.GlobalData.Get(GlobalDataType.ZipCodeJalterelCompact, lk, out _, out var doc);
            // Fallback: find the nearest stored key at or before lk among keys that share its
            // prefix, and mark the result as a partial match.
            if (!found)
            {
                var sp = new[] {'|'};
                // The prefix is the part of lk before the first '|'; only codes with the same
                // prefix are candidates.
                var prefix = lk.Split(sp)[0];
                var partial = CoreTables.GlobalData.GetSelectionItems(GlobalDataType.ZipCodeJalterelCompact);
                var partials = new SortedSet<string>();
                foreach (var si in partial)
                {
                    var code = si.Code.Split(sp)[0];
                    if (code == prefix) partials.Add(si.Code);
                }
                string from = null;
                // Walks the sorted candidates and keeps the last one that does not sort after lk
                // in ordinal order. Example: lk "A|12345" with candidates "A|12000", "A|12300" and
                // "A|12400" stops at "A|12400" and keeps "A|12300".
                foreach (var code in partials)
                {
                    if (string.CompareOrdinal(code, lk) > 0) break;
                    from = code;
                }

                // If no candidate qualifies, found stays false and the result is empty.
                if (!string.IsNullOrEmpty(from) && from != lk)
                    found = CoreTables.GlobalData.Get(GlobalDataType.ZipCodeJalterelCompact, from, out _, out doc);
                // partialMatch is set even when nothing was found. When set, every range in the
                // fetched text is kept, not only those starting with zipOnly.
                partialMatch = true;
            }

            if (found && doc != null)
            {
                // The stored document is cloned into a TextDoc so its text can be read.
                var doc2 = new TextDoc();
                doc2.CloneReferenceFrom(doc);
                var text = doc2.Text;
                if (!string.IsNullOrEmpty(text))
                {
                    var nl = new[] {'\n'};
                    var tab = new[] {'\t'};
                    var comma = new[] {','};
                    var colon = new[] {':'};
                    var minus = new[] {'-'};
                    // Carriage returns are dropped and empty lines skipped. Each remaining line
                    // needs exactly four tab-separated columns, or it is ignored: country, price
                    // list, jurisdiction, and a comma-separated code list.
                    foreach (var raw in text.Replace("\r", "").Split(nl, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var cols = raw.Split(tab);
                        if (cols.Length != 4) continue;
                        // Each code is a range "from-to", a single zip, or "prefix:from-to", where
                        // the prefix is joined onto both ends.
                        foreach (var code in cols[3].Split(comma, StringSplitOptions.RemoveEmptyEntries))
                        {
                            string f, t;
                            var codeparts = code.Split(colon, StringSplitOptions.RemoveEmptyEntries);
                            // With a colon present, index 1 picks the part after it; otherwise the
                            // whole code is used.
                            var i = codeparts.Length > 1 ? 1 : 0;
                            var parts = codeparts[i].Split(minus);
                            var ok = true;
                            // Example: "A1:100-199" gives f "A1100" and t "A1199". "A1:100" has a
                            // prefix but no dash, so it is skipped. "12345-12399" gives f "12345"
                            // and t "12399". "54321" gives f and t both "54321".
                            if (codeparts.Length > 1)
                            {
                                if (parts.Length > 1)
                                {
                                    f = codeparts[0] + parts[0];
                                    t = codeparts[0] + parts[1];
                                }
                                else
                                {
                                    ok = false;
                                    f = "";
                                    t = "";
                                }
                            }
                            else
                            {
                                if (parts.Length > 1)
                                {
                                    f = parts[0];
                                    t = parts[1];
                                }
                                else
                                {
                                    f = parts[0];
                                    t = parts[0];
                                }
                            }

                            if (ok)
                            {
                                // A range is kept when this was a partial match or either end
                                // starts with the zip-only key. Example: with zipOnly "12345",
                                // range 12345-12399 is kept and 54321-54321 is dropped.
                                if (partialMatch || f.StartsWith(zipOnly) || t.StartsWith(zipOnly))
                                {
                                    var rec = new XEZipCodeRecord
                                    {
                                        Country = cols[0],
                                        StartZip = f,
                                        EndZip = t,
                                        PriceList = cols[1],
                                        Jurisdiction = cols[2]
                                    };
                                    // Each record is paired with its start zip before the list
                                    // goes to XEZipCodeData.
                                    results.Add(Tuple.Create(f, rec));
                                }
                            }
                        }
                    }
                }
            }

            // Returns an XEZipCodeData in every case, empty when nothing was found or parsed.
            return new XEZipCodeData(results);
        }

        #endregion

        /// <summary>
        /// Staff status here is simply the SolveLio company type; dozens of IsAvailable cases test
        /// it.
        /// </summary>
        private bool IsSolveLioStaff => CompanyType == CompanyTypeEnum.SolveLio;

        /// <summary>
        /// Profile "8E" counts as TorleZa whatever the company type. The comparison ignores case
        /// using the current culture.
        /// </summary>
        private bool IsTorleZa => CompanyType == CompanyTypeEnum.TorleZa1
                                    || CompanyType == CompanyTypeEnum.TorleZa
                                    || string.Compare(ProfileCode, "8E", StringComparison.CurrentCultureIgnoreCase) == 0;

        /// <summary>
        /// Compares the raw company type number with a fixed value. Several IsAvailable cases use
        /// it to turn features on.
        /// </summary>
        private bool IsMelviRix => (int) CompanyType == 537;

        #region #### INTERFACE ####

        #region ####################### LANGUAGE ########################

        /// <summary>
        /// Set by the constructors; the protected setter lets derived states replace it.
        /// </summary>
        public Translator Translator { get; protected set; }

        /// <summary>
        /// Reads and writes the culture through Translator.
        /// </summary>
        public String CultureCode
        {
            get { return Translator.Culture; }
            set
            {
                // Null and the current culture are ignored, so setting the same value twice calls
                // SetCulture only once.
                if (value != CultureCode && value != null)
                {
                    Translator.SetCulture(value);
                }
            }
        }

        #endregion

        #region ####################### FEATURES ########################

        /// <summary>
        /// Returns false only when debug mode's CheckProfile is 0 and the profile code is null or
        /// empty; subject does not affect the result. Example: CheckProfile 0 with "" gives false,
        /// and CheckProfile 1 with "" gives true.
        /// </summary>
        public static bool CheckProfile([CanBeNull] string profileCode, [NotNull] string subject)
        {
            return !(Data.DebugMode.CheckProfile == 0 && String.IsNullOrEmpty(profileCode));
        }

        /// <summary>
        /// False when no feature set is loaded, so no feature counts as on without one.
        /// </summary>
        private bool HasFeature(Data.Enums.Feature feature)
        {
            var testableFeatures = FeatureMethods.TestableFeatures;
            // Casting null to TestableFeatures makes the comparison use that type's own inequality
            // operator if it defines one.
            return testableFeatures != (TestableFeatures) null && testableFeatures.FeatureOn(feature);
        }

        /// <summary>
        /// With no profile code every feature counts as set; otherwise the loaded feature set
        /// decides.
        /// </summary>
        private bool FeatureSet(Data.Enums.Feature currFeature)
        {
            if (String.IsNullOrEmpty(ProfileCode)) {
                return true; //No password (admin)
            }
            return HasFeature(currFeature);
        }

        /// <summary>
        /// Resolves a key code. An installed-profile override wins when present. Otherwise 377 is
        /// on if any of five listed overrides is on or the profile allows it, a fixed list of ids
        /// is off, and every other id asks the profile methods.
        /// </summary>
        private bool OnKeyCode(int id)
        {
            if (InstalledProfileOverrides.TryGetValue(id, out var onOverride))
                return onOverride;

            switch (id)
            {
                // Example: overrides {114: true} make 377 true even when the profile doesn't allow
                // it.
                case 377:
                    return AnyOverrideOn(new List<int> { 113, 114, 129, 130, 131})
                        || CoreTables.ProfileMethods.IsIDAllowed(id);
                case 113:
                case 114:
                case 121:
                case 129:
                case 130:
                case 131:
                case 138:
                case 170:
                case 171:
                case 191:
                    // Example: 170 with no override gives false; with an override of true, the
                    // first check returns true before this switch is reached.
                    return false;
            }

            return CoreTables.ProfileMethods.IsIDAllowed(id);
        }
        #endregion

        #region ####################### PRIVILEGES ########################

        /// <summary>
        /// True as soon as one of the ids has an override set to true. A null list, or ids without
        /// overrides, give false, and an override set to false doesn't count.
        /// </summary>
        private bool AnyOverrideOn(IEnumerable<int> ids)
        {
            if (ids != null)
            {
                bool onOverride;
                var overrides = InstalledProfileOverrides;
                foreach (var id in ids)
                {
                    if (overrides.TryGetValue(id, out onOverride) && onOverride)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False when no privileges object is available.
        /// </summary>
        private bool HasPrivilege(PrivilegeEnum privilege)
        {
            var privs = TestablePrivileges;
            return privs != null && privs.HasPriv(privilege);
        }

        #endregion

        public bool IRMSInstalled()
        {
            // TorleZa returns true straight away without filling the static cache.
            if (IsTorleZa)
                return true;

            // The first call that gets this far reads a machine registry value, falling back to a
            // path check under the classes root. The outcome is then kept for every later call and
            // every state object.
            if (!_irmsInstalled.HasValue)
            {
                var value = Registry.GetObject(RegistryRootEnum.RootLocalMachine,
                    @"SOFTWARE\PathTech\IRMS", @"Feature Level");
                _irmsInstalled = value != null ||
                                 Registry.DoesPathExist(RegistryRootEnum.RootClassesRoot,
                                     @"SOFTWARE\ODBC\ODBC.INI\BMSIMS");
            }

            // The fallback to false can't apply after the block above, because the cache always
            // holds a value by then.
            return _irmsInstalled ?? false;
        }

        /// <summary>
        /// profileLess skips the feature check entirely. Otherwise FeatureSet decides, and it also
        /// passes when the profile code is empty.
        /// </summary>
        private bool ProfileOrFeatureIsSet(bool profileLess, Data.Enums.Feature feature)
        {
            return profileLess || FeatureSet(feature);
        }

        #region ####################### AVAILABILITY ########################

        /// <summary>
        /// Reads the AerialSketchAllowAnyImage instance-data document on every call, clones it into
        /// an include/exclude list and asks whether this installation's CD key is included. No
        /// record means false.
        /// </summary>
        private bool IsAerialSketchAllowAnyImage()
        {
            var doc = GetInstanceDataDoc(this, InstanceDataType.AerialSketchAllowAnyImage);
            if (doc != null)
            {
                var incl = new IncludeExcludesDoc();
                incl.CloneReferenceFrom(doc);
                // A missing CD key is tested as an empty string.
                var cdKey = IniFileRecord.GetCDKey(CoreTables) ?? string.Empty;
                return incl.Include(cdKey, false);
            }
            return false;
        }

        /// <summary>
        /// Static, so the contents latch is read from instance data once per process and every
        /// state shares it.
        /// </summary>
        private static bool? _contentsLatched;

        /// <summary>
        /// An XactContents instance is never latched; other instances fall through to the cached
        /// license check.
        /// </summary>
        private bool ContentsIsLatched()
        {
            if (InstanceType == InstanceType.XactContents) return false;
            if (ContentsLicenseIsLatched()) return true;
            return false;
        }

        private bool ContentsLicenseIsLatched()
        {
            if (!_contentsLatched.HasValue)
                _contentsLatched = GetContentsIsLatched();
            return _contentsLatched.Value;
        }

        /// <summary>
        /// Reads the "Contents" license-latch record for this instance with xid 0. No record means
        /// not latched; a record that won't convert or fails its CRC counts as latched.
        /// </summary>
        private bool GetContentsIsLatched()
        {
            var key = new InstanceDataKey(Instance, 0, InstanceDataType.LicenseLatchDate, "Contents");
            if (!CoreTables.InstanceData.Get(key, out var data)) return false;

            string reason;
            var rec = new InstanceDataRecord();
            if (!rec.FromData(data, out reason)) return true;

            if (!rec.CheckCRC()) return true;

            var latch = XWDateTime.FromDb(rec.Desc);
            // Otherwise the license is latched only when the stored date is set and earlier than
            // the current local time. Example: a past latch date gives true; a future or empty
            // date gives false.
            return !XWDateTime.IsNullOrEmpty(latch) && latch.DateTime < DateTime.Now;
        }

        /// <summary>
        /// Returns the installed XactRemodel profile codes as decimals, with one extra code
        /// appended when contents are available.
        /// </summary>
        public static List<decimal> GetInstalledMIL(ICoreState coreState)
        {
            return InstalledMILRecsToList(coreState,
                coreState.CoreTables.GetInstalledProfileRecs(ApplicationEnum.XactRemodel, false, true, true));
        }

        private static List<decimal> InstalledMILRecsToList(ICoreState coreState,
            IEnumerable<JoinedProfileRecord> recs)
        {
            var list = new List<decimal>();
            // Each profile code goes through Convert.ToDecimal, which throws on text that isn't a
            // number.
            if (recs != null) list.AddRange(recs.Select(rec => Convert.ToDecimal(rec.Profile.Code)));

            var stuc = Convert.ToDecimal("2865");
            // The value is appended only when it isn't already in the list and UseXactContents is
            // available for this state.
            if (!list.Contains(stuc) && coreState.IsAvailable(AvailableEnum.UseXactContents))
                list.Add(stuc);

            return list;
        }

        /// <summary>
        /// True when the loaded feature set lists the current company type among its company types.
        /// No feature set, or an empty list, gives false.
        /// </summary>
        public bool IsProfileOwner()
        {
            if (!AllowEmptyProfile)
                CheckProfile(ProfileCode, string.Format("IsProfileOwner"));

            var testableFeatures = FeatureMethods.TestableFeatures;
            var companyTypes = testableFeatures != (TestableFeatures) null ? testableFeatures.CompanyTypes : null;
            return companyTypes != null && companyTypes.Length > 0 &&
                   companyTypes.Any(companyType => companyType == (int) CompanyType);
        }

        #endregion

        /// <summary>
        ///     Uses the installed roof providers list to filter for the ones with matching profiles with that owned.
        /// </summary>
        public static List<MsrProviderDoc> GetRoofProviders([CanBeNull] ObservableCollection<InstanceDataSelectionItem> items,
            [CanBeNull] TestableFeatures installedFeatures, int companyType,
            [CanBeNull] SysDictionary<int> installedSuiteIDs,
            [CanBeNull] SysDictionary<string> installedProfiles,
            out MsrProviderDoc defaultProvider)
        {
            // An item is kept only when its document clones into a provider document that has a
            // code and a name, passes its CRC, and matches installed suite IDs, features, company
            // type and profiles. Null features or profiles skip those two tests. A null items list
            // gives an empty list.
            defaultProvider = null;
            var list = new List<MsrProviderDoc>();
            if (items == null) return list;

            foreach (var item in items)
            {
                if (item == null) continue;
                if (item.Doc == null) continue;
                var doc = new MsrProviderDoc();
                if (!doc.CloneReferenceFrom(item.Doc)) continue;
                if (string.IsNullOrEmpty(doc.ProviderCode)) continue;
                if (string.IsNullOrEmpty(doc.ProviderName)) continue;
                if (!doc.TestCRC()) continue;
                if (!doc.SuiteIDsMatch(installedSuiteIDs)) continue;
                if (installedFeatures != null && !doc.FeatureFlagsMatch(installedFeatures)) continue;
                if (!doc.CompanyTypeMatches(companyType)) continue;
                if (installedProfiles != null && !doc.ProfilesMatch(installedProfiles)) continue;

                // If several accepted providers are primary, the last one in input order becomes
                // the default.
                if (doc.IsPrimary) defaultProvider = doc;
                list.Add(doc);
            }

            // Sorted by Order. List.Sort is not stable, so providers with equal Order may come
            // back in either order.
            list.Sort((i, j) => i.Order.CompareTo(j.Order));

            return list;
        }

        /// <summary>
        /// Builds the roof or property-view provider list asynchronously. It loads the provider
        /// items, then the installed profiles, filters them with GetRoofProviders, and passes the
        /// list and default provider to onComplete.
        /// </summary>
        public void GetRoofProviderCodesAsync(bool property,
            bool ignoreProfileChecks,
            Action<List<MsrProviderDoc>, MsrProviderDoc> onComplete)
        {
            // With no profile code, unless checks are ignored, the callback gets an empty list and
            // no default at once, without any data calls.
            if (!ignoreProfileChecks && string.IsNullOrEmpty(ProfileCode))
            {
                SysAction.RunAction(onComplete, new List<MsrProviderDoc>(), null);
                return;
            }

            // property selects PropertyViewProvider items, otherwise MeasureShopProvider; the true
            // flag is passed as it stands.
            CoreTables.InstanceData.GetSelectionItemsAsync(
                property ? InstanceDataType.PropertyViewProvider : InstanceDataType.MeasureShopProvider, true,
                items =>
                {
                    // Runs inside the items callback, so both lists are in hand before filtering.
                    CoreTables.GetInstalledProfileRecsAsync(ApplicationEnum.Unknown, false, true, recs =>
                    {
                        var ssd = new SysDictionary<string>();
                        var ids = new SysDictionary<int>();
                        if (recs != null)
                            foreach (var rec in recs.Where(rec => rec.IsValid(true)))
                            {
                                // Only codes of non-system XactNet profiles go into the profile
                                // set used for profile matching. Every valid profile's ID goes
                                // into the suite-ID set.
                                if (rec.Profile.Application == ApplicationEnum.XactNet
                                    && !rec.Profile.IsSystemProfile)
                                    ssd.AddIfNotExists(rec.Profile.Code);
                                ids.AddIfNotExists(rec.Profile.ID);
                            }

                        List<MsrProviderDoc> list;
                        MsrProviderDoc defProvider;
                        // Ignoring checks drops the feature and profile filters but keeps the
                        // suite-ID and company-type tests.
                        if (ignoreProfileChecks)
                            list = GetRoofProviders(items, null, (int) CompanyType, ids, null, out defProvider);
                        else
                            list = GetRoofProviders(items, FeatureMethods.TestableFeatures, (int) CompanyType, ids, ssd,
                                out defProvider);

                        SysAction.RunAction(onComplete, list, defProvider);
                    });
                });
        }

        /// <summary>
        /// Instance form of the check, using this state's company type and product.
        /// </summary>
        public bool IsGaltavexCompanyType()
        {
            return IsGaltavexCompanyType(CompanyType, InstanceProduct);
        }
        /// <summary>
        /// Null-safe form: a null state gives false.
        /// </summary>
        public static bool IsGaltavexCompanyType(ICoreState coreState)
        {
            return coreState != null && IsGaltavexCompanyType(coreState.CompanyType, coreState.InstanceProduct);
        }
        public static bool IsGaltavexCompanyType(CompanyTypeEnum companyType, BuildProductEnum product)
        {
            // Company type 402 counts as Galtavex, except under the XactContents product.
            return companyType == CompanyTypeEnum.GaltavexAndCompany
                   || ((int) companyType == 402 && product != BuildProductEnum.XactContents);
        }

        public List<string> GetPriceListProfiles(bool forEstimateSelection)
        {
            return CoreTables.ProfileMethods.GetPriceListProfileRestrictions(forEstimateSelection,this);
        }

        /// <summary>
        /// Runs synchronously and calls the callback before returning; derived states can override
        /// it.
        /// </summary>
        public virtual void GetPriceListProfilesAsync(bool forEstimateSelection,
            Action<IEnumerable<string>> onGetProfilesComplete)
        {
            var prs = CoreTables.ProfileMethods.GetPriceListProfileRestrictions(forEstimateSelection, this);
            onGetProfilesComplete(prs);
        }

        /// <summary>
        /// Instance form: supplies the cached overrides, whether GaltavexValuations is available,
        /// and the profile table.
        /// </summary>
        public IEnumerable<ProfilesSelectionItem> ApplyInstalledProfileOverrides(IEnumerable<JoinedProfileRecord> recs,
            ApplicationEnum app, bool excludeSystem)
        {
            var overrides = InstalledProfileOverrides;
            return ApplyInstalledProfileOverrides(recs, app, excludeSystem, IsAvailable(AvailableEnum.GaltavexValuations), overrides, CoreTables.Profile);
        }
        /// <summary>
        /// Applies installed-profile overrides to a set of installed profile records. It removes
        /// valuation profiles when they aren't allowed and profiles whose override is false, then
        /// adds each profile whose override is true but wasn't installed.
        /// </summary>
        public static IEnumerable<ProfilesSelectionItem> ApplyInstalledProfileOverrides(IEnumerable<JoinedProfileRecord> recs,
            ApplicationEnum app, bool excludeSystem,
            bool includeValuations,
            Dictionary<int, bool> overrides, IProfile tbl)
        {
            var profiles = new Dictionary<int, ProfilesSelectionItem>();
            if (recs != null)
                foreach (var rec in recs)
                {
                    // Valuation profiles are dropped unless includeValuations is set.
                    if (!includeValuations && rec.Profile.Application == ApplicationEnum.XactValuations) continue;
                    // Only an explicit false override removes a profile; a profile without an
                    // override stays. A profile ID repeated in recs makes Dictionary.Add throw.
                    if (overrides != null && overrides.TryGetValue(rec.Profile.ID, out var on) && !on) continue;
                    profiles.Add(rec.Profile.ID, rec.Profile);
                }

            Dictionary<int, ProfilesSelectionItem> byID = null;
            if (overrides != null)
                foreach (var kv in overrides)
                {
                    if (kv.Value)
                        if (!profiles.ContainsKey(kv.Key))
                        {
                            // The full profile list is fetched at most once per call, and only
                            // when some true override names a profile not already present.
                            if (byID == null)
                            {
                                byID = new Dictionary<int, ProfilesSelectionItem>();
                                foreach (var item in tbl.GetSelectionItems((ApplicationEnum[]) null))
                                    byID.Add(item.ID, item);
                            }

                            // A profile is added only when three things hold: the table knows the
                            // ID, its application matches (Unknown accepts any), and, with
                            // excludeSystem, its code isn't "00". Example: override {42: true}
                            // adds absent XactNet profile 42 when app is XactNet or Unknown.
                            if (byID.TryGetValue(kv.Key, out var profile))
                                if (app == ApplicationEnum.Unknown || app == profile.Application)
                                    if (!excludeSystem || profile.Code != "00")
                                        profiles.Add(profile.ID, profile);
                        }
                }

            // The order is the dictionary's enumeration order, not a sort.
            return profiles.Values;
        }

        /// <summary>
        /// Reads the installed profiles with the given filters, then applies the overrides above.
        /// </summary>
        public IEnumerable<ProfilesSelectionItem> GetInstalledProfileItemsWithOverrides(ApplicationEnum app,
            bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions = true)
        {
            var recs = CoreTables.GetInstalledProfileRecs(app, excludeSystem, excludeExpired, excludeDisallowedVersions);
            return ApplyInstalledProfileOverrides(recs, app, excludeSystem);
        }

        /// <summary>
        /// Optional static hook consulted by IsAvailable after the forced overrides; IsAvailable
        /// skips it while it is null.
        /// </summary>
        public static IAlternateAvailableCheck AlternateAvailableCheck => _alternateAvailableCheck;
        private static IAlternateAvailableCheck _alternateAvailableCheck = null;

        /// <summary>
        /// Checks whether avail has a forced value. Stored overrides for this instance, company
        /// type and profile come first, then the AvailableOverrides table.
        /// </summary>
        private bool HasAvailableOverride(AvailableEnum avail, out bool value)
        {
            var now = DateTime.UtcNow;
            var lastChecked = IsAvailableOverrides.LastChecked;
            // Polls global data at most once a minute per cached overrides document. Example: a
            // last check 90 seconds ago triggers a poll; one 30 seconds ago does not.
            if (now.Subtract(lastChecked).TotalMinutes > 1.0)
            {
                // Stamped before polling, so another poll can't start within the next minute even
                // if nothing changed.
                IsAvailableOverrides.LastChecked = now;
                var found = false;
                // Only items with an empty code and a description that parses as a time count. The
                // first one newer than LastModified clears the cached document.
                foreach (var item in CoreTables.GlobalData.GetSelectionItems(GlobalDataType.IsAvailableOverrides))
                    if (string.IsNullOrEmpty(item.Code) && DateTime.TryParse(item.Desc, out var time))
                    {
                        found = true;
                        if (time > IsAvailableOverrides.LastModified)
                        {
                            _baseInstanceCache._isAvailableOverrides = null;
                            break;
                        }
                    }
                // If no dated item exists at all, the cache is also cleared, so the next
                // IsAvailableOverrides read reloads.
                if (!found) _baseInstanceCache._isAvailableOverrides = null;
            }

            // If the slot was cleared above, this read of IsAvailableOverrides reloads the
            // document.
            if (IsAvailableOverrides.HasOverrideValue(avail, Instance, (int)CompanyType, ProfileCode, out value))
                return true;

            // Falls back to the AvailableOverrides table; a miss there returns false.
            return AvailableOverrides.TryGetValue(avail, out value);
        }

        /// <summary>
        /// True only when the user record holds all three licenses: desktop, mobile and online.
        /// </summary>
        private bool HasProLicense()
        {
            return UserRecord.DesktopLicense && UserRecord.MobileLicense && UserRecord.OnlineLicense;
        }

        /// <summary>
        /// Asks the user data for a scope-script license of the given type for this instance and
        /// user; the reason is discarded.
        /// </summary>
        private bool HasScopeScriptLicense(string scriptType)
        {
            string reason;
            return IUserDataMethods.HasScopeScriptLicense(CoreTables.UserData, Instance, UserCode, scriptType,
                out reason);
        }

        /// <summary>
        /// Valuation suites are off for the XactContents product, remodeler products and desktop
        /// builds. They also need the Val360Login privilege before the key code is checked.
        /// </summary>
        private bool Valuation360Available(int suiteId)
        {
            if (InstanceProduct == BuildProductEnum.XactContents
                || IsRemodelerProduct
                || BuildType.Online == BuildOnlineEnum.Desktop)
                return false;
            if (!HasPrivilege(PrivilegeEnum.Val360Login))
                return false;
            // Goes through OnKeyCode, so suites 113, 114, 129, 130 and 131 are off unless
            // overridden, while 377 follows its own rule there.
            return OnKeyCode(suiteId);
        }

        /// <summary>
        ///     This is the very core method for determining if a features is turned on in settings.
        /// </summary>
        public virtual bool IsAvailable(AvailableEnum avail)
        {
            // Resolution order: a forced override, then the alternate checker, then the switch.
            // The first source that answers wins.
            bool value;
            if (HasAvailableOverride(avail, out value))
                return value;

            // The alternate check's value is used only when it reports that it handled avail.
            if (AlternateAvailableCheck != null)
                if (AlternateAvailableCheck.CheckIsAvailable(this, avail, out value))
                    return value;

            // Cases that call IsAvailable for another value go through the overrides again.
            // Forcing one value therefore also changes every case built on it.
            switch (avail)
            {
                case AvailableEnum.IsLayoutPremium:
                    return HasFeature(Data.Enums.Feature.IsLayoutPremium);
                case AvailableEnum.IsDemo:
                    return IsDemo;
                case AvailableEnum.IsLayoutPremiumAvail:
                    return HasFeature(Data.Enums.Feature.IsLayoutPremiumAvail);
                // Uses the Galtavex company-type rule; Available37, 44, 97 and 98 return the same
                // test.
                case AvailableEnum.ShowCredit:
                    return IsGaltavexCompanyType();
                case AvailableEnum.IsLayoutPremiumKeyword:
                    return !HasFeature(Data.Enums.Feature.ShowKeywordFlags) && !IsRemodelerProduct;
                case AvailableEnum.ShowEstimateManager:
                    return !IsSolveLioStaff &&
                           Data.ApplicationData.IsWorkStation &&
                           HasPrivilege(PrivilegeEnum.ProfileMethodsAdmin);
                case AvailableEnum.IsScpLayoutAvail:
                    return !HasFeature(Data.Enums.Feature.IsScpLayoutUnavailable);
                // Depends on ShowPaint through IsAvailable, so an override on ShowPaint carries
                // over here.
                case AvailableEnum.ShowExpressSketch:
                    return IsAvailable(AvailableEnum.ShowPaint) && !HasFeature(Data.Enums.Feature.IsXERestricted);
                case AvailableEnum.ShowSketchVoiceRecorder:
                    return HasFeature(Data.Enums.Feature.ShowSketchVoice);
                // All five conditions must hold. Debug mode's AllowProfilesInXactRemodel can lift
                // the remodeler restriction.
                case AvailableEnum.ShowProfiles:
                    return HasPrivilege(PrivilegeEnum.ProfileMethodsAdmin) &&
                        !IsDemo &&
                        (!IsRemodelerProduct || Data.DebugMode.AllowProfilesInXactRemodel) &&
                        !IsSolveLioStaff &&
                        BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available10:
                    return HasFeature(Data.Enums.Feature.Feature89);
                // IsMelviRix turns this on even when Feature229 is set.
                case AvailableEnum.Available517:
                    return !HasFeature(Data.Enums.Feature.Feature229) || IsMelviRix;
                // && binds tighter than ||. So this is true with Feature229, or else when the
                // product isn't XactContents and Available403 is off. Example: no Feature229, a
                // product other than XactContents and Available403 off give true.
                case AvailableEnum.Available11:
                    return HasFeature(Data.Enums.Feature.Feature229) ||
                           InstanceProduct != BuildProductEnum.XactContents && !IsAvailable(AvailableEnum.Available403);
                case AvailableEnum.Available12:
                    return InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available13:
                    return HasFeature(Data.Enums.Feature.Feature4);
                // Queries report templates for this company type and profile on every call; on
                // when at least one report template exists.
                case AvailableEnum.Available14:
                {
                    var templates = CoreTables.ReportTemplate.GetSelectionItems(CompanyType, ProfileCode,
                        new[] {TemplateTypeEnum.Report});
                    return templates != null && templates.Count > 0;
                }
                case AvailableEnum.Available15:
                    return OnKeyCode(239);
                case AvailableEnum.Available16:
                    return OnKeyCode(226) && HasFeature(Data.Enums.Feature.Feature5);
                // Reads instance data on every call through IsAerialSketchAllowAnyImage.
                case AvailableEnum.Available17:
                    return IsAerialSketchAllowAnyImage();
                case AvailableEnum.Available18:
                    return HasFeature(Data.Enums.Feature.Feature6) && !IsRemodelerProduct;
                // Either its own feature or Available392, which needs Feature238 plus key code 170
                // or a remodeler product.
                case AvailableEnum.Available19:
                    return HasFeature(Data.Enums.Feature.Feature228) || IsAvailable(AvailableEnum.Available392);
                case AvailableEnum.Available20:
                    return HasFeature(Data.Enums.Feature.Feature7);
                case AvailableEnum.Available21:
                    return HasFeature(Data.Enums.Feature.Feature8);
                case AvailableEnum.Available22:
                    return HasFeature(Data.Enums.Feature.Feature9);
                case AvailableEnum.Available23:
                    return !IsSolveLioStaff;
                case AvailableEnum.ShowEstimateMerge:
                    return HasPrivilege(PrivilegeEnum.ShowMerge);
                // On for any company type other than SolveLio; SolveLio needs the supervisor
                // privilege.
                case AvailableEnum.ActiveProfile:
                    return CompanyType != CompanyTypeEnum.SolveLio || HasPrivilege(PrivilegeEnum.ShowSolveLioSupervisor);
                case AvailableEnum.Available479:
                    return HasFeature(Data.Enums.Feature.Feature12);
                case AvailableEnum.Available457:
                    return OnKeyCode(376);
                case AvailableEnum.Available26:
                    return IsSolveLioStaff;
                case AvailableEnum.Available27:
                    return IsRemodelerProduct;
                case AvailableEnum.Available28:
                    return !HasFeature(Data.Enums.Feature.Feature182);
                case AvailableEnum.Available466:
                    return false;
                case AvailableEnum.Available29:
                    return HasFeature(Data.Enums.Feature.Feature14);
                case AvailableEnum.Available30:
                    return HasFeature(Data.Enums.Feature.Feature15);
                case AvailableEnum.Available31:
                    return HasFeature(Data.Enums.Feature.Feature16);
                case AvailableEnum.Available32:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available33:
                    return HasFeature(Data.Enums.Feature.Feature17);
                case AvailableEnum.Available34:
                    return HasFeature(Data.Enums.Feature.Feature18);
                case AvailableEnum.Available35:
                    return false;
                case AvailableEnum.Available36:
                    return HasFeature(Data.Enums.Feature.Feature20);
                case AvailableEnum.Available37:
                    return IsGaltavexCompanyType();
                case AvailableEnum.Available38:
                    return HasFeature(Data.Enums.Feature.Feature21) && !IsSolveLioStaff &&
                           BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available39:
                    return HasFeature(Data.Enums.Feature.Feature23);
                case AvailableEnum.Available40:
                    return false;
                case AvailableEnum.Available41:
                    return IsSolveLioStaff;
                case AvailableEnum.Available503:
                    return IsSolveLioStaff;
                case AvailableEnum.Available42:
                    return HasFeature(Data.Enums.Feature.Feature24) && BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available43:
                    // Demo always turns this off. A remote client-server turns it on. Otherwise it
                    // needs to be neither SolveLio staff nor a workstation.
                    return !IsDemo && (IsRemoteClientServer || !IsSolveLioStaff && !Data.ApplicationData.IsWorkStation);
                case AvailableEnum.Available511:
                    return HasFeature(Data.Enums.Feature.Feature25);
                case AvailableEnum.Available44:
                    return IsGaltavexCompanyType();
                case AvailableEnum.Available45:
                    return HasPrivilege(PrivilegeEnum.Privilege14);
                case AvailableEnum.Available46:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available47:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available48:
                    return !IsRemodelerProduct && HasFeature(Data.Enums.Feature.Feature27);
                // Builds on Available48, so it is also off for remodeler products.
                case AvailableEnum.Available49:
                    return !HasFeature(Data.Enums.Feature.Feature175) && IsAvailable(AvailableEnum.Available48);
                case AvailableEnum.Available50:
                    return IsSolveLioStaff;
                case AvailableEnum.Available51:
                    return HasFeature(Data.Enums.Feature.Feature91);
                case AvailableEnum.Available52:
                    return HasFeature(Data.Enums.Feature.Feature28);
                case AvailableEnum.Available53:
                    // Off for SolveLio and for raw company type 233; Available301 repeats this
                    // test.
                    return CompanyType != CompanyTypeEnum.SolveLio && (int) CompanyType != 233;
                case AvailableEnum.Available54:
                    return HasPrivilege(PrivilegeEnum.Privilege2);
                case AvailableEnum.Available55:
                    return HasFeature(Data.Enums.Feature.Feature30);
                case AvailableEnum.Available56:
                    return HasFeature(Data.Enums.Feature.Feature32) && HasFeature(Data.Enums.Feature.Feature31);
                case AvailableEnum.Available57:
                    // Needs Feature32 and Available407, which resolves to Feature29 through
                    // IsAvailable.
                    return HasFeature(Data.Enums.Feature.Feature32) && IsAvailable(AvailableEnum.Available407);
                case AvailableEnum.Available58:
                    return HasFeature(Data.Enums.Feature.Feature33) && !IsSolveLioStaff;
                case AvailableEnum.Available59:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available60:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available61:
                    return !HasFeature(Data.Enums.Feature.Feature279) && !IsRemodelerProduct;
                case AvailableEnum.Available62:
                    return !HasFeature(Data.Enums.Feature.Feature284) && !IsRemodelerProduct;
                case AvailableEnum.Available63:
                    return !HasFeature(Data.Enums.Feature.Feature268) && !IsRemodelerProduct;
                case AvailableEnum.Available64:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available65:
                    return !HasFeature(Data.Enums.Feature.Feature176) && !IsRemodelerProduct;
                case AvailableEnum.Available66:
                    return !HasFeature(Data.Enums.Feature.ShowKeywordFlags) && !IsRemodelerProduct;
                // Parsed as ShowPaint && (Feature34 || (!Available395 && Available399));
                // Available284 uses the same expression.
                case AvailableEnum.Available67:
                    return IsAvailable(AvailableEnum.ShowPaint) &&
                           (HasFeature(Data.Enums.Feature.Feature34) ||
                            !IsAvailable(AvailableEnum.Available395) && IsAvailable(AvailableEnum.Available399));
                // Also off for profile code "8H"; Available285 repeats this expression.
                case AvailableEnum.Available68:
                    return IsAvailable(AvailableEnum.ShowPaint) && !IsAvailable(AvailableEnum.Available399) &&
                           ProfileCode != "8H";
                case AvailableEnum.Available69:
                    return HasFeature(Data.Enums.Feature.Feature35) && BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available70:
                    return HasFeature(Data.Enums.Feature.Feature36) && !IsRemodelerProduct;
                case AvailableEnum.Available488:
                    return HasFeature(Data.Enums.Feature.Feature37);
                // Also depends on the process culture being English (US), through
                // Cultures.IsEnglishUS.
                case AvailableEnum.Available71:
                    return !HasFeature(Data.Enums.Feature.ShowKeywordFlags) &&
                           InstanceProduct != BuildProductEnum.XactContents && !IsRemodelerProduct &&
                           Core.Sys.Cultures.IsEnglishUS;
                case AvailableEnum.Available449:
                    return InstanceProduct == BuildProductEnum.XactContents && !IsRemodelerProduct;
                case AvailableEnum.Available520:
                    return HasFeature(Data.Enums.Feature.Feature39);
                case AvailableEnum.Available72:
                    return !IsRemodelerProduct && !HasFeature(Data.Enums.Feature.Feature83);
                case AvailableEnum.Available73:
                    return IsRemodelerProduct;
                case AvailableEnum.Available74:
                    return IsRemodelerProduct;
                case AvailableEnum.Available75:
                    return !HasFeature(Data.Enums.Feature.Feature178);
                case AvailableEnum.Available76:
                    return HasFeature(Data.Enums.Feature.Feature40);
                case AvailableEnum.Available79:
                    return true;
                case AvailableEnum.Available80:
                    return HasFeature(Data.Enums.Feature.Feature41) && IsGlobalVersion;
                case AvailableEnum.Available81:
                    return HasFeature(Data.Enums.Feature.Feature42) || IsGaltavexCompanyType();
                case AvailableEnum.Available82:
                    return HasFeature(Data.Enums.Feature.Feature43);
                case AvailableEnum.Available472:
                    return OnKeyCode(384);
                case AvailableEnum.Available83:
                    return HasFeature(Data.Enums.Feature.Feature44) && !IsRemodelerProduct;
                // When Available456 is on, this and several other privilege-based cases switch
                // off.
                case AvailableEnum.Available84:
                    return HasPrivilege(PrivilegeEnum.Privilege3) && !IsAvailable(AvailableEnum.Available456);
                case AvailableEnum.Available85:
                    return HasPrivilege(PrivilegeEnum.Privilege4) && !IsAvailable(AvailableEnum.Available456);
                case AvailableEnum.Available88:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available89:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available90:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available91:
                    return HasFeature(Data.Enums.Feature.Feature45);
                case AvailableEnum.Available92:
                    return HasFeature(Data.Enums.Feature.Feature46) && BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available93:
                    return IsSolveLioStaff || !HasFeature(Data.Enums.Feature.Feature179);
                case AvailableEnum.Available94:
                    return false;
                case AvailableEnum.Available95:
                    return !IsSolveLioStaff;
                // Parsed as (!Feature180 && !remodeler) || Available94. Available94 returns false
                // in the switch, so only an override on it can turn ShowPaint on for a remodeler.
                case AvailableEnum.ShowPaint:
                    return !HasFeature(Data.Enums.Feature.Feature180) && !IsRemodelerProduct ||
                           IsAvailable(AvailableEnum.Available94);
                case AvailableEnum.Available97:
                    return IsGaltavexCompanyType();
                case AvailableEnum.Available98:
                    return IsGaltavexCompanyType();
                case AvailableEnum.Available99:
                    return HasPrivilege(PrivilegeEnum.Privilege5) && !IsAvailable(AvailableEnum.Available456);
                case AvailableEnum.Available102:
                    return HasFeature(Data.Enums.Feature.Feature47);
                case AvailableEnum.Available103:
                    return IsAvailable(AvailableEnum.Available369) || HasFeature(Data.Enums.Feature.Feature48);
                case AvailableEnum.Available104:
                    return !HasFeature(Data.Enums.Feature.Feature117);
                case AvailableEnum.Available531:
                    return HasFeature(Data.Enums.Feature.Feature234);
                // Either privilege qualifies, but trial or demo turns it off; after that it is on
                // only when Available456 is off.
                case AvailableEnum.Available105:
                    if (HasPrivilege(PrivilegeEnum.Privilege51) || HasPrivilege(PrivilegeEnum.Privilege49)) {
                        if (!IsTrial && !IsDemo)
                            return !IsAvailable(AvailableEnum.Available456);
                    }
                    return false;
                case AvailableEnum.Available106:
                    return !IsSolveLioStaff && !IsDemo && !IsAvailable(AvailableEnum.Available456);
                case AvailableEnum.Available496:
                    return HasFeature(Data.Enums.Feature.Feature90);
                case AvailableEnum.Available107:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available108:
                    return HasFeature(Data.Enums.Feature.Feature13) && !IsRemodelerProduct;
                case AvailableEnum.Available109:
                    return HasFeature(Data.Enums.Feature.Feature49);
                // Off for profile "8H", and off when Available117 and Available115 are both on.
                case AvailableEnum.Available110:
                    return ProfileCode != "8H" &&
                           (!IsAvailable(AvailableEnum.Available117) || !IsAvailable(AvailableEnum.Available115));
                case AvailableEnum.Available111:
                    return HasFeature(Data.Enums.Feature.Feature50) && !IsRemodelerProduct;
                case AvailableEnum.Available112:
                    return HasFeature(Data.Enums.Feature.Feature51) && !IsRemodelerProduct;
                // Available114 is !Available112 && remodeler, so without overrides this reduces to
                // !Available112 && !remodeler.
                case AvailableEnum.Available113:
                    return !IsAvailable(AvailableEnum.Available112) && !IsAvailable(AvailableEnum.Available114);
                case AvailableEnum.Available114:
                    return !IsAvailable(AvailableEnum.Available112) && IsRemodelerProduct;
                case AvailableEnum.Available115:
                    return HasFeature(Data.Enums.Feature.Feature52) || IsRemodelerProduct;
                case AvailableEnum.Available116:
                    return !IsAvailable(AvailableEnum.Available111) && IsRemodelerProduct;
                case AvailableEnum.Available117:
                    return HasFeature(Data.Enums.Feature.Feature53) && !IsRemodelerProduct;
                case AvailableEnum.Available118:
                    return HasFeature(Data.Enums.Feature.Feature92);
                case AvailableEnum.Available119:
                    return HasFeature(Data.Enums.Feature.Feature54);
                case AvailableEnum.Available485:
                    return IsAvailable(AvailableEnum.Available119) && HasFeature(Data.Enums.Feature.Feature55);
                case AvailableEnum.Available120:
                    return HasFeature(Data.Enums.Feature.Feature56);
                case AvailableEnum.Available486:
                    return IsAvailable(AvailableEnum.Available120) && HasFeature(Data.Enums.Feature.Feature57);
                // Off when Feature327 is set, when Available111 is on, or when Available116 is on
                // (that is, !Available111 on a remodeler product).
                case AvailableEnum.Available121:
                    return !HasFeature(Data.Enums.Feature.Feature327) &&
                           !IsAvailable(AvailableEnum.Available111) && !IsAvailable(AvailableEnum.Available116);
                case AvailableEnum.Available122:
                    return HasFeature(Data.Enums.Feature.Feature93);
                case AvailableEnum.Available123:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available124:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available125:
                    return IsSolveLioStaff || !HasFeature(Data.Enums.Feature.Feature181);
                // Both profile checks compare with "72", as do UsesOldEnviroClaim, Available355
                // and Available547.
                case AvailableEnum.ProfileIsClaimAnalyzerOwner:
                    return ProfileCode == "72";
                case AvailableEnum.ProfileIsDisasterMasters:
                    return ProfileCode == "72";
                case AvailableEnum.Available501:
                    return HasFeature(Data.Enums.Feature.Feature58);
                case AvailableEnum.Available515:
                    return HasFeature(Data.Enums.Feature.Feature59);
                case AvailableEnum.Available504:
                    return HasFeature(Data.Enums.Feature.Feature60);
                case AvailableEnum.Available128:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available129:
                    return !HasFeature(Data.Enums.Feature.Feature183);
                case AvailableEnum.Available130:
                    return IsRemodelerProduct;
                case AvailableEnum.Available454:
                    return !HasFeature(Data.Enums.Feature.Feature85);
                case AvailableEnum.Available131:
                    return InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available132:
                    return HasPrivilege(PrivilegeEnum.Privilege6);
                case AvailableEnum.Available133:
                    return !HasFeature(Data.Enums.Feature.Feature184);
                case AvailableEnum.Available455:
                    return HasPrivilege(PrivilegeEnum.Privilege7);
                case AvailableEnum.Available134:
                    return HasPrivilege(PrivilegeEnum.Privilege8);
                case AvailableEnum.Available135:
                    return HasPrivilege(PrivilegeEnum.Privilege9);
                case AvailableEnum.Available136:
                    return false;
                case AvailableEnum.Available137:
                    return true;
                case AvailableEnum.Available138:
                    return HasFeature(Data.Enums.Feature.Feature61);
                case AvailableEnum.Available139:
                    return HasFeature(Data.Enums.Feature.Feature62);
                case AvailableEnum.Available140:
                    return HasFeature(Data.Enums.Feature.Feature64);
                case AvailableEnum.Available141:
                    return HasFeature(Data.Enums.Feature.Feature66);
                // Available142 to 147 each need Available148 plus their own feature, so Feature185
                // or a remodeler product turns them all off.
                case AvailableEnum.Available142:
                    return IsAvailable(AvailableEnum.Available148) && HasFeature(Data.Enums.Feature.Feature63);
                case AvailableEnum.Available143:
                    return IsAvailable(AvailableEnum.Available148) && HasFeature(Data.Enums.Feature.Feature68);
                case AvailableEnum.Available144:
                    return IsAvailable(AvailableEnum.Available148) && HasFeature(Data.Enums.Feature.Feature65);
                case AvailableEnum.Available145:
                    return IsAvailable(AvailableEnum.Available148) && HasFeature(Data.Enums.Feature.Feature67);
                case AvailableEnum.Available146:
                    return IsAvailable(AvailableEnum.Available148) && HasFeature(Data.Enums.Feature.Feature70);
                case AvailableEnum.Available147:
                    return IsAvailable(AvailableEnum.Available148) && HasFeature(Data.Enums.Feature.Feature72);
                case AvailableEnum.Available148:
                    return !IsRemodelerProduct && !HasFeature(Data.Enums.Feature.Feature185);
                // Repeats Available148's test inline rather than calling IsAvailable, so an
                // override on Available148 doesn't reach this case.
                case AvailableEnum.Available149:
                    return !IsRemodelerProduct && !HasFeature(Data.Enums.Feature.Feature185) &&
                           HasPrivilege(PrivilegeEnum.Privilege19);
                case AvailableEnum.Available150:
                    return IsAvailable(AvailableEnum.Available148);
                case AvailableEnum.Available151:
                    return HasFeature(Data.Enums.Feature.Feature69);
                case AvailableEnum.Available152:
                    return HasFeature(Data.Enums.Feature.Feature71);
                case AvailableEnum.Available499:
                    return !HasFeature(Data.Enums.Feature.Feature118);
                // Checks both the build's product and the instance's XactContents flag, which
                // IsXactContentsInstanceOverride may force.
                case AvailableEnum.Available495:
                    return HasFeature(Data.Enums.Feature.Feature73) && BuildType.Product != BuildProductEnum.XactContents &&
                           !IsXactContentsInstance;
                case AvailableEnum.Available153:
                    return HasFeature(Data.Enums.Feature.Feature75);
                case AvailableEnum.Available487:
                    return HasFeature(Data.Enums.Feature.Feature76);
                case AvailableEnum.Available490:
                    return HasFeature(Data.Enums.Feature.Feature78);
                case AvailableEnum.Available493:
                    return BuildType.Online == BuildOnlineEnum.Online;
                case AvailableEnum.Available512:
                    return HasFeature(Data.Enums.Feature.Feature82);
                case AvailableEnum.Available154:
                    return !HasFeature(Data.Enums.Feature.Feature77);
                case AvailableEnum.Available155:
                    return IsRemodelerProduct;
                case AvailableEnum.Available156:
                    return !HasFeature(Data.Enums.Feature.Feature119);
                case AvailableEnum.Available157:
                    return IsSolveLioStaff;
                case AvailableEnum.Available158:
                    return HasPrivilege(PrivilegeEnum.Privilege10);
                case AvailableEnum.Available159:
                    return IsAvailable(AvailableEnum.Available158) || HasPrivilege(PrivilegeEnum.Privilege11);
                case AvailableEnum.Available160:
                    return !HasFeature(Data.Enums.Feature.Feature202);
                case AvailableEnum.Available162:
                    return false;
                case AvailableEnum.Available163:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available489:
                    return true;
                case AvailableEnum.Available164:
                    return HasFeature(Data.Enums.Feature.Feature246);
                case AvailableEnum.Available165:
                    return HasFeature(Data.Enums.Feature.Feature99);
                case AvailableEnum.Available166:
                    return HasFeature(Data.Enums.Feature.Feature101);
                case AvailableEnum.Available167:
                    return HasFeature(Data.Enums.Feature.Feature122);
                case AvailableEnum.Available168:
                    return HasFeature(Data.Enums.Feature.Feature102);
                case AvailableEnum.Available169:
                    return !HasFeature(Data.Enums.Feature.Feature186) && BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available480:
                    return HasFeature(Data.Enums.Feature.Feature103);
                case AvailableEnum.Available494:
                    return HasFeature(Data.Enums.Feature.Feature104);
                case AvailableEnum.Available542:
                    return HasFeature(Data.Enums.Feature.Feature105);
                case AvailableEnum.Available170:
                    return HasPrivilege(PrivilegeEnum.Privilege13);
                case AvailableEnum.Available463:
                    return HasFeature(Data.Enums.Feature.Feature106);
                case AvailableEnum.Available464:
                    return HasFeature(Data.Enums.Feature.Feature107);
                case AvailableEnum.Available465:
                    return HasFeature(Data.Enums.Feature.Feature108);
                case AvailableEnum.Available451:
                    return HasPrivilege(PrivilegeEnum.Privilege31) && !IsDemo;
                case AvailableEnum.Available174:
                    return HasFeature(Data.Enums.Feature.Feature109) && !IsGaltavexCompanyType();
                case AvailableEnum.Available175:
                    return HasFeature(Data.Enums.Feature.Feature110) && !IsGaltavexCompanyType();
                case AvailableEnum.Available176:
                    return !IsGaltavexCompanyType() && (HasFeature(Data.Enums.Feature.Feature243) || IsRemodelerProduct);
                case AvailableEnum.Available178:
                    return OnKeyCode(150);
                case AvailableEnum.Available173:
                    return !IsXactContentsInstance && OnKeyCode(374);
                case AvailableEnum.Available453:
                    return HasFeature(Data.Enums.Feature.Feature111);
                case AvailableEnum.Available179:
                    return HasFeature(Data.Enums.Feature.Feature112);
                case AvailableEnum.Available180:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available181:
                    return InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available183:
                    return HasFeature(Data.Enums.Feature.Feature113);
                case AvailableEnum.Available184:
                    return HasFeature(Data.Enums.Feature.Feature115);
                case AvailableEnum.Available185:
                    return false;
                // Parsed as InstanceType XactContents || (ContentsLicense &&
                // !ContentsIsLatched()). The license path closes once the contents latch date has
                // passed.
                case AvailableEnum.UseXactContents:
                    return InstanceType == InstanceType.XactContents || UserRecord.ContentsLicense && !ContentsIsLatched();
                case AvailableEnum.Available187:
                    return !IsRemodelerProduct && !HasFeature(Data.Enums.Feature.Feature187);
                case AvailableEnum.Available500:
                    return !HasFeature(Data.Enums.Feature.Feature121);
                case AvailableEnum.Available188:
                    return HasFeature(Data.Enums.Feature.Feature131);
                case AvailableEnum.Available189:
                    return OnKeyCode(338);
                case AvailableEnum.Available190:
                    return HasFeature(Data.Enums.Feature.Feature132);
                case AvailableEnum.Available491:
                    return HasFeature(Data.Enums.Feature.Feature133);
                case AvailableEnum.Available533:
                    return HasFeature(Data.Enums.Feature.Feature134);
                case AvailableEnum.Available518:
                    return IsMelviRix;
                case AvailableEnum.Available191:
                    return HasFeature(Data.Enums.Feature.Feature135) && BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available192:
                    return HasFeature(Data.Enums.Feature.Feature136) || IsAvailable(AvailableEnum.Available191);
                case AvailableEnum.Available546:
                    return false;
                case AvailableEnum.Available193:
                    return HasFeature(Data.Enums.Feature.Feature137);
                case AvailableEnum.Available194:
                    return !HasFeature(Data.Enums.Feature.Feature123) && !IsRemodelerProduct;
                case AvailableEnum.Available195:
                    return HasFeature(Data.Enums.Feature.Feature138);
                case AvailableEnum.Available196:
                    return !HasFeature(Data.Enums.Feature.Feature139);
                case AvailableEnum.Available197:
                    return !HasFeature(Data.Enums.Feature.Feature140);
                // On with the pro license (all three license flags) or an Interior scope-script
                // license. Available540 and 538 do the same for Mitigation and Roof.
                case AvailableEnum.Available539:
                    return HasProLicense() || HasScopeScriptLicense("Interior");
                case AvailableEnum.Available199:
                    return !HasFeature(Data.Enums.Feature.Feature124);
                // Only outside desktop builds; many privilege-based cases switch off when this is
                // on.
                case AvailableEnum.Available456:
                    return BuildType.Online != BuildOnlineEnum.Desktop && OnKeyCode(375);
                case AvailableEnum.Available200:
                    return IsSolveLioStaff;
                case AvailableEnum.Available530:
                    return IsTrial;
                case AvailableEnum.Available201:
                    return IsXactContentsInstance;
                case AvailableEnum.Available1000:
                    return false;
                case AvailableEnum.Available202:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available203:
                    return HasFeature(Data.Enums.Feature.Feature143) && OnKeyCode(196);
                case AvailableEnum.Available204:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available492:
                    return HasFeature(Data.Enums.Feature.Feature144);
                case AvailableEnum.Available205:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available206:
                    return !IsRemodelerProduct;

                #region Language Overrides
                // These sixteen language values go to IsLanguageAvailable with profileLess false,
                // so the es-MX and fr-CA cases there need the profile feature check.
                case AvailableEnum.Available207:
                case AvailableEnum.Available208:
                case AvailableEnum.Available209:
                case AvailableEnum.Available210:
                case AvailableEnum.Available211:
                case AvailableEnum.EnableEsMX:
                case AvailableEnum.EnableFrCA:
                case AvailableEnum.Available214:
                case AvailableEnum.Available215:
                case AvailableEnum.Available216:
                case AvailableEnum.Available475:
                case AvailableEnum.Available476:
                case AvailableEnum.Available481:
                case AvailableEnum.Available482:
                case AvailableEnum.Available483:
                case AvailableEnum.Available498:
                    return IsLanguageAvailable(avail, false);
                #endregion

                case AvailableEnum.Available217:
                    return !IsSolveLioStaff && HasFeature(Data.Enums.Feature.Feature155);
                case AvailableEnum.Available218:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available219:
                    return true;
                // On only for profile codes "6F" and "9O", compared exactly.
                case AvailableEnum.Available545:
                    return ProfileCode == "6F" || ProfileCode == "9O";
                case AvailableEnum.Available220:
                    return !IsAvailable(AvailableEnum.Available399) && !IsRemodelerProduct;
                case AvailableEnum.Available222:
                    return HasFeature(Data.Enums.Feature.Feature159);
                case AvailableEnum.Available258:
                    return !HasFeature(Data.Enums.Feature.Feature157);
                case AvailableEnum.Available221:
                    return HasFeature(Data.Enums.Feature.Feature158);
                case AvailableEnum.Available223:
                    return IsSolveLioStaff;
                case AvailableEnum.Available224:
                    return !HasFeature(Data.Enums.Feature.ShowKeywordFlags) && !IsRemodelerProduct &&
                           IsAvailable(AvailableEnum.Available148);
                case AvailableEnum.Available225:
                    return HasFeature(Data.Enums.Feature.Feature163);
                case AvailableEnum.Available226:
                    return HasFeature(Data.Enums.Feature.Feature164);
                case AvailableEnum.Available227:
                    return HasFeature(Data.Enums.Feature.Feature165);
                case AvailableEnum.Available228:
                    return HasFeature(Data.Enums.Feature.Feature166);
                case AvailableEnum.Available229:
                    return HasFeature(Data.Enums.Feature.Feature167);
                case AvailableEnum.Available230:
                    return HasFeature(Data.Enums.Feature.Feature168);
                case AvailableEnum.Available505:
                    return HasFeature(Data.Enums.Feature.Feature169);
                case AvailableEnum.Available231:
                    return HasFeature(Data.Enums.Feature.Feature170);
                case AvailableEnum.Available232:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available233:
                    return HasFeature(Data.Enums.Feature.Feature172);
                case AvailableEnum.Available234:
                    return !IsSolveLioStaff && HasPrivilege(PrivilegeEnum.ProfileMethodsAdmin) && !IsDemo &&
                           !IsRemodelerProduct && BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available235:
                    return HasFeature(Data.Enums.Feature.Feature173);
                case AvailableEnum.Available236:
                    return IsRemodelerProduct;
                case AvailableEnum.Available237:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available238:
                    return InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available540:
                    return HasProLicense() || HasScopeScriptLicense("Mitigation");
                case AvailableEnum.Available239:
                    return HasPrivilege(PrivilegeEnum.Privilege16);
                case AvailableEnum.Available240:
                    return false;
                case AvailableEnum.Available241:
                    return false;
                // Needs Privilege17, and if Feature156 is set the state must also own the profile
                // through IsProfileOwner. Available247, 251 and 253 follow this pattern with other
                // privileges and features.
                case AvailableEnum.Available242:
                    return HasPrivilege(PrivilegeEnum.Privilege17) &&
                           (!HasFeature(Data.Enums.Feature.Feature156) || IsProfileOwner());
                case AvailableEnum.Available243:
                    return ProfileCode != "72";
                case AvailableEnum.Available478:
                    return HasPrivilege(PrivilegeEnum.Privilege18);
                // Needs a non-empty profile code, profile ownership and Privilege48.
                case AvailableEnum.Available245:
                    return !string.IsNullOrEmpty(ProfileCode) && IsProfileOwner() && HasPrivilege(PrivilegeEnum.Privilege48);
                case AvailableEnum.Available244:
                    return HasPrivilege(PrivilegeEnum.Privilege27);
                case AvailableEnum.Available246:
                    return false;
                case AvailableEnum.Available247:
                    return HasPrivilege(PrivilegeEnum.Privilege21) &&
                           (!HasFeature(Data.Enums.Feature.Feature160) || IsProfileOwner());
                case AvailableEnum.Available248:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available249:
                    return HasFeature(Data.Enums.Feature.Feature174);
                case AvailableEnum.Available250:
                    return HasPrivilege(PrivilegeEnum.Privilege22);
                case AvailableEnum.Available484:
                    return HasPrivilege(PrivilegeEnum.Privilege23);
                case AvailableEnum.Available519:
                    return ProfileCode != "2T";
                case AvailableEnum.Available251:
                    return HasPrivilege(PrivilegeEnum.ShowSolveLioSupervisor) &&
                           (!HasFeature(Data.Enums.Feature.Feature161) || IsProfileOwner());
                case AvailableEnum.Available252:
                    return HasPrivilege(PrivilegeEnum.ProfileMethodsAdmin);
                case AvailableEnum.Available513:
                    return BuildType.Online != BuildOnlineEnum.Desktop && HasPrivilege(PrivilegeEnum.Privilege20);
                case AvailableEnum.Available461:
                    return HasPrivilege(PrivilegeEnum.Privilege26);
                case AvailableEnum.Available253:
                    return HasPrivilege(PrivilegeEnum.Privilege27) &&
                           (!HasFeature(Data.Enums.Feature.Feature162) || IsProfileOwner());
                case AvailableEnum.Available254:
                    return HasFeature(Data.Enums.Feature.Feature11);
                case AvailableEnum.Available255:
                    return HasPrivilege(PrivilegeEnum.Privilege28);
                case AvailableEnum.Available256:
                    return HasPrivilege(PrivilegeEnum.Privilege29);
                case AvailableEnum.Available257:
                    return HasPrivilege(PrivilegeEnum.Privilege29);
                case AvailableEnum.Available259:
                    return !IsAvailable(AvailableEnum.Available399) && !IsRemodelerProduct &&
                           !HasFeature(Data.Enums.Feature.Feature125);
                // SolveLio company type, and only when the instance type isn't XactContents.
                case AvailableEnum.Available260:
                    return CompanyType == CompanyTypeEnum.SolveLio && InstanceType != InstanceType.XactContents;
                case AvailableEnum.Available554:
                    return false;
                case AvailableEnum.Available261:
                    return HasFeature(Data.Enums.Feature.Feature94);
                case AvailableEnum.Available262:
                    return HasFeature(Data.Enums.Feature.Feature95) && BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available263:
                    return InstanceProduct != BuildProductEnum.XactContents && !IsAvailable(AvailableEnum.Available403);
                case AvailableEnum.Available264:
                    return HasFeature(Data.Enums.Feature.Feature188);
                case AvailableEnum.Available265:
                    return HasFeature(Data.Enums.Feature.Feature194);
                case AvailableEnum.Available266:
                    return HasPrivilege(PrivilegeEnum.Privilege30);
                case AvailableEnum.Available267:
                    return HasFeature(Data.Enums.Feature.Feature195) &&
                           (ProfileCode != "2T" || InstanceType != InstanceType.XactContents);
                case AvailableEnum.Available268:
                    return HasFeature(Data.Enums.Feature.Feature248);
                case AvailableEnum.Available269:
                    return !HasFeature(Data.Enums.Feature.Feature79);
                case AvailableEnum.Available270:
                    return !HasFeature(Data.Enums.Feature.Feature80);
                // True for any of six listed profile codes, compared exactly.
                case AvailableEnum.ProfileIsClaimAnalyzerEstimateOnly:
                    return ProfileCode == "72" || ProfileCode == "8K" || ProfileCode == "75" || ProfileCode == "8X" ||
                           ProfileCode == "92" || ProfileCode == "5M";
                case AvailableEnum.Available272:
                    return !IsRemodelerProduct && !HasFeature(Data.Enums.Feature.Feature189);
                case AvailableEnum.Available273:
                    return CompanyType == CompanyTypeEnum.SolveLio;
                case AvailableEnum.Available274:
                    return HasFeature(Data.Enums.Feature.Feature196);
                case AvailableEnum.Available275:
                    return !HasFeature(Data.Enums.Feature.Feature190) && BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available276:
                    return HasFeature(Data.Enums.Feature.Feature197);
                case AvailableEnum.Available277:
                    return HasFeature(Data.Enums.Feature.Feature198) && !IsRemodelerProduct && !IsTrial;
                case AvailableEnum.Available278:
                    return HasFeature(Data.Enums.Feature.Feature199);
                case AvailableEnum.Available279:
                    return HasFeature(Data.Enums.Feature.Feature100);
                case AvailableEnum.Available452:
                    return HasPrivilege(PrivilegeEnum.Privilege31);
                case AvailableEnum.Available280:
                    return !HasFeature(Data.Enums.Feature.Feature200);
                case AvailableEnum.Available281:
                    return HasFeature(Data.Enums.Feature.Feature201);
                case AvailableEnum.Available282:
                    return true;
                case AvailableEnum.Available283:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available284:
                    return IsAvailable(AvailableEnum.ShowPaint) &&
                           (HasFeature(Data.Enums.Feature.Feature34) ||
                            !IsAvailable(AvailableEnum.Available395) && IsAvailable(AvailableEnum.Available399));
                case AvailableEnum.Available285:
                    return IsAvailable(AvailableEnum.ShowPaint) && !IsAvailable(AvailableEnum.Available399) &&
                           ProfileCode != "8H";
                case AvailableEnum.Available286:
                    return HasFeature(Data.Enums.Feature.Feature96);
                case AvailableEnum.Available287:
                    return !HasFeature(Data.Enums.Feature.Feature126);
                case AvailableEnum.Available288:
                    return !HasFeature(Data.Enums.Feature.Feature81);
                case AvailableEnum.Available289:
                    return HasFeature(Data.Enums.Feature.Feature203) && BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available290:
                    return !HasFeature(Data.Enums.Feature.Feature127);
                case AvailableEnum.Available291:
                    return !HasFeature(Data.Enums.Feature.Feature128);
                case AvailableEnum.UsesOldEnviroClaim:
                    return ProfileCode == "72";
                // On when any of seven feature and key-code pairs holds or IRMS is installed, and
                // off in demo mode. The pairs are those of Available305, 306, 307, 309, 310, 311
                // and 312.
                case AvailableEnum.Available293:
                    return (HasFeature(Data.Enums.Feature.Feature206) && OnKeyCode(177) ||
                            HasFeature(Data.Enums.Feature.Feature205) && OnKeyCode(178) ||
                            HasFeature(Data.Enums.Feature.Feature204) && OnKeyCode(179) ||
                            HasFeature(Data.Enums.Feature.Feature208) && OnKeyCode(180) ||
                            HasFeature(Data.Enums.Feature.Feature209) && OnKeyCode(183) ||
                            HasFeature(Data.Enums.Feature.Feature210) && OnKeyCode(182) ||
                            HasFeature(Data.Enums.Feature.Feature211) && OnKeyCode(184) ||
                            IRMSInstalled()) && !IsDemo;
                case AvailableEnum.Available294:
                    return true;
                case AvailableEnum.Available295:
                    return HasFeature(Data.Enums.Feature.Feature249);
                case AvailableEnum.Available296:
                    return !IsRemodelerProduct || Data.DebugMode.AllowProfilesInXactRemodel;
                case AvailableEnum.Available297:
                    return IsProfileOwner();
                case AvailableEnum.Available298:
                    return IsSolveLioStaff;
                case AvailableEnum.Available299:
                    return IsRemodelerProduct;
                case AvailableEnum.Available300:
                    return false;
                case AvailableEnum.Available301:
                    return CompanyType != CompanyTypeEnum.SolveLio && (int) CompanyType != 233;
                case AvailableEnum.Available302:
                    return InstanceProduct != BuildProductEnum.MobileServer;
                case AvailableEnum.Available303:
                    return !IsRemodelerProduct;
                // True when any of the seven listed checks is on. Each goes through IsAvailable,
                // so overrides apply, and evaluation stops at the first true.
                case AvailableEnum.CheckForPrimaryViolations:
                    return IsAvailable(AvailableEnum.Available307) ||
                           IsAvailable(AvailableEnum.Available306) ||
                           IsAvailable(AvailableEnum.Available305) ||
                           IsAvailable(AvailableEnum.Available309) ||
                           IsAvailable(AvailableEnum.Available311) ||
                           IsAvailable(AvailableEnum.Available310) ||
                           IsAvailable(AvailableEnum.Available312);
                // Available305 to 312 share this shape: the feature and key-code pair, or an IRMS
                // installation, and not demo. IRMSInstalled returns true straight away for
                // TorleZa.
                case AvailableEnum.Available305:
                    return (HasFeature(Data.Enums.Feature.Feature204) && OnKeyCode(179) || IRMSInstalled()) && !IsDemo;
                case AvailableEnum.Available306:
                    return (HasFeature(Data.Enums.Feature.Feature205) && OnKeyCode(178) || IRMSInstalled()) && !IsDemo;
                case AvailableEnum.Available307:
                    return (HasFeature(Data.Enums.Feature.Feature206) && OnKeyCode(177) || IRMSInstalled()) && !IsDemo;
                case AvailableEnum.Available308:
                    return (HasFeature(Data.Enums.Feature.Feature207) && OnKeyCode(181) || IRMSInstalled()) && !IsDemo;
                case AvailableEnum.Available309:
                    return (HasFeature(Data.Enums.Feature.Feature208) && OnKeyCode(180) || IRMSInstalled()) && !IsDemo;
                case AvailableEnum.Available310:
                    return (HasFeature(Data.Enums.Feature.Feature209) && OnKeyCode(183) || IRMSInstalled()) && !IsDemo;
                case AvailableEnum.Available311:
                    return (HasFeature(Data.Enums.Feature.Feature210) && OnKeyCode(182) || IRMSInstalled()) && !IsDemo;
                case AvailableEnum.Available312:
                    return (HasFeature(Data.Enums.Feature.Feature211) && OnKeyCode(184) || IRMSInstalled()) && !IsDemo;
                case AvailableEnum.Available313:
                    return false;
                case AvailableEnum.Available314:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available315:
                    return HasFeature(Data.Enums.Feature.Feature212);
                case AvailableEnum.Available316:
                    return !HasFeature(Data.Enums.Feature.Feature213);
                case AvailableEnum.Available317:
                    return true;
                case AvailableEnum.Available318:
                    return IsSolveLioStaff;
                case AvailableEnum.Available319:
                    return HasPrivilege(PrivilegeEnum.Privilege32);
                case AvailableEnum.Available320:
                    return HasPrivilege(PrivilegeEnum.Privilege33);
                case AvailableEnum.Available321:
                    return HasFeature(Data.Enums.Feature.Feature214);
                case AvailableEnum.Available322:
                    return HasFeature(Data.Enums.Feature.Feature215);
                case AvailableEnum.ProfileIsSolveLio:
                    return ProfileCode == "2T";
                case AvailableEnum.Available324:
                    return HasFeature(Data.Enums.Feature.Feature216);
                case AvailableEnum.Available325:
                    return HasFeature(Data.Enums.Feature.Feature217) && InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available326:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available327:
                    return HasPrivilege(PrivilegeEnum.Privilege34) && !IsDemo;
                case AvailableEnum.Available552:
                    return true;
                case AvailableEnum.Available328:
                    return IsRemodelerProduct;
                // Desktop only; then either SolveLio staff on a non-workstation, or Feature219.
                case AvailableEnum.Available329:
                    return BuildType.Online == BuildOnlineEnum.Desktop &&
                           (IsSolveLioStaff && !Data.ApplicationData.IsWorkStation ||
                            HasFeature(Data.Enums.Feature.Feature219));
                case AvailableEnum.Available330:
                    return HasPrivilege(PrivilegeEnum.Privilege35);
                case AvailableEnum.Available331:
                    return HasPrivilege(PrivilegeEnum.Privilege36);
                case AvailableEnum.Available333:
                    return !IsRemodelerProduct;
                // Needs the XactContents product, plus Available333 (not remodeler) and
                // Available187.
                case AvailableEnum.Available334:
                    return InstanceProduct == BuildProductEnum.XactContents && IsAvailable(AvailableEnum.Available333) &&
                           IsAvailable(AvailableEnum.Available187);
                // On for demo or trial, each decided by its own key code.
                case AvailableEnum.Available335:
                    return IsDemo || IsTrial;
                case AvailableEnum.Available336:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available337:
                    return false;
                case AvailableEnum.Available338:
                    return HasPrivilege(PrivilegeEnum.Privilege37);
                case AvailableEnum.Available339:
                    return HasPrivilege(PrivilegeEnum.Privilege38);
                case AvailableEnum.Available340:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available341:
                    return HasPrivilege(PrivilegeEnum.Privilege50) && !IsDemo;
                case AvailableEnum.Available535:
                    return true;
                case AvailableEnum.Available536:
                    return false;
                case AvailableEnum.Available532:
                    return true;
                case AvailableEnum.Available534:
                    return HasFeature(Data.Enums.Feature.Feature220);
                case AvailableEnum.Available342:
                    return !HasFeature(Data.Enums.Feature.Feature86);
                case AvailableEnum.Available343:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available344:
                    return !HasFeature(Data.Enums.Feature.Feature88);
                case AvailableEnum.Available345:
                    return true;
                case AvailableEnum.Available346:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available538:
                    return HasProLicense() || HasScopeScriptLicense("Roof");
                case AvailableEnum.Available510:
                    return HasFeature(Data.Enums.Feature.Feature221) && InstanceType != InstanceType.XactContents;
                case AvailableEnum.Available347:
                    return HasFeature(Data.Enums.Feature.Feature222);
                case AvailableEnum.Available348:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available509:
                    return HasFeature(Data.Enums.Feature.Feature223);
                case AvailableEnum.Available506:
                    return IsSolveLioStaff &&
                           (BuildType.Online == BuildOnlineEnum.Desktop || HasFeature(Data.Enums.Feature.Feature224));
                case AvailableEnum.Available349:
                    return HasFeature(Data.Enums.Feature.Feature225);
                case AvailableEnum.Available350:
                    return HasFeature(Data.Enums.Feature.Feature226);
                case AvailableEnum.Available351:
                    return OnKeyCode(197) && InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available352:
                    return HasFeature(Data.Enums.Feature.Feature114) && OnKeyCode(198) &&
                           InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available353:
                    return !IsRemodelerProduct && ProfileCode != "2T";
                case AvailableEnum.Available354:
                    return HasFeature(Data.Enums.Feature.Feature227);
                case AvailableEnum.Available355:
                    return ProfileCode == "72";
                case AvailableEnum.Available356:
                    return Data.DebugMode.SaveIteration;
                // Also off when a data path override is set, that is when its length isn't zero.
                case AvailableEnum.Available357:
                    return !IsDemo && Data.Paths.DataPathOverride.Length == 0 &&
                           (HasPrivilege(PrivilegeEnum.Privilege46) || HasPrivilege(PrivilegeEnum.Privilege51));
                case AvailableEnum.Available358:
                    return (int) CompanyType != 233 &&
                           (HasPrivilege(PrivilegeEnum.Privilege42) || HasPrivilege(PrivilegeEnum.ProfileMethodsAdmin));
                case AvailableEnum.Available359:
                    return !HasFeature(Data.Enums.Feature.Feature87);
                case AvailableEnum.Available551:
                    return true;
                case AvailableEnum.Available360:
                    return CompanyType == CompanyTypeEnum.SolveLio;
                case AvailableEnum.Available361:
                    return InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available362:
                    return IsSolveLioStaff;
                case AvailableEnum.Available363:
                    return IsSolveLioStaff;
                case AvailableEnum.Available459:
                    return ProfileCode == "2T" && HasFeature(Data.Enums.Feature.Feature196);
                case AvailableEnum.Available364:
                    return IsSolveLioStaff;
                case AvailableEnum.Available365:
                    return true;
                case AvailableEnum.Available366:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available522:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available367:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available368:
                    return InstanceProduct != BuildProductEnum.XactContents && !IsSolveLioStaff;
                case AvailableEnum.Available369:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available370:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available514:
                    return HasFeature(Data.Enums.Feature.Feature230);
                case AvailableEnum.Available371:
                    return IsSolveLioStaff;
                case AvailableEnum.Available537:
                    return HasFeature(Data.Enums.Feature.Feature232);
                case AvailableEnum.Available548:
                    return false;
                case AvailableEnum.Available372:
                    return !IsXactContentsInstance && HasFeature(Data.Enums.Feature.Feature233);
                case AvailableEnum.Available553:
                    return false;
                case AvailableEnum.Available373:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available374:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available375:
                    return !IsRemodelerProduct &&
                           Data.ApplicationRegion.GetApplicationRegion() != ApplicationRegionEnum.International;
                case AvailableEnum.Available376:
                    return true;
                case AvailableEnum.Available377:
                    return OnKeyCode(244);
                case AvailableEnum.Available460:
                    return !HasFeature(Data.Enums.Feature.Feature130);
                case AvailableEnum.Available378:
                    return HasFeature(Data.Enums.Feature.Feature235);
                case AvailableEnum.Available379:
                    return BuildType.Online == BuildOnlineEnum.Desktop;
                // Compares the process culture name with "nl-NL".
                case AvailableEnum.Available380:
                    return Core.Sys.Cultures.Current != "nl-NL";
                case AvailableEnum.Available381:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available382:
                    return IsRemodelerProduct;
                case AvailableEnum.Available383:
                    return IsRemodelerProduct;
                case AvailableEnum.Available384:
                    return true;
                case AvailableEnum.Available385:
                    return true;
                case AvailableEnum.Available386:
                    return InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available387:
                    return InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available497:
                    return HasFeature(Data.Enums.Feature.Feature236);
                case AvailableEnum.Available388:
                    return !HasFeature(Data.Enums.Feature.Feature120);
                case AvailableEnum.Available389:
                    return !HasFeature(Data.Enums.Feature.Feature120);
                case AvailableEnum.Available390:
                    return InstanceProduct != BuildProductEnum.XactContents && !IsAvailable(AvailableEnum.Available179);
                case AvailableEnum.Available391:
                    return HasFeature(Data.Enums.Feature.Feature237);
                // Feature238 plus key code 170 or a remodeler product. OnKeyCode keeps key code
                // 170 off unless an installed-profile override turns it on.
                case AvailableEnum.Available392:
                    return HasFeature(Data.Enums.Feature.Feature238) && (OnKeyCode(170) || IsRemodelerProduct);
                case AvailableEnum.Available462:
                    return HasFeature(Data.Enums.Feature.Feature239);
                case AvailableEnum.Available393:
                    return HasFeature(Data.Enums.Feature.Feature97) && BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available394:
                    return HasFeature(Data.Enums.Feature.Feature240) || CompanyType == CompanyTypeEnum.SolveLio;
                case AvailableEnum.Available395:
                    return HasFeature(Data.Enums.Feature.Feature241);
                case AvailableEnum.Available396:
                    return HasFeature(Data.Enums.Feature.Feature231);
                case AvailableEnum.Available397:
                    return HasFeature(Data.Enums.Feature.Feature242);
                case AvailableEnum.Available398:
                    return ProfileCode != "2T" && InstanceProduct != BuildProductEnum.XactContents;
                case AvailableEnum.Available399:
                    return HasFeature(Data.Enums.Feature.Feature243);
                case AvailableEnum.Available400:
                    return IsRemodelerProduct;
                case AvailableEnum.Available401:
                    return !IsRemodelerProduct && IsAvailable(AvailableEnum.ShowPaint) &&
                           !IsAvailable(AvailableEnum.Available399);
                case AvailableEnum.Available402:
                    return InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available403:
                    return HasFeature(Data.Enums.Feature.Feature244);
                case AvailableEnum.Available404:
                    return InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available405:
                    return InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available406:
                    return InstanceProduct == BuildProductEnum.XactContents;
                case AvailableEnum.Available407:
                    return HasFeature(Data.Enums.Feature.Feature29);
                case AvailableEnum.IsGlobalVersion:
                    return IsGlobalVersion;
                case AvailableEnum.Available408:
                    return ProfileCode == "2T";
                case AvailableEnum.Available409:
                    return HasFeature(Data.Enums.Feature.Feature245);
                case AvailableEnum.Available410:
                    return !IsDemo;
                case AvailableEnum.Available411:
                    return IsAvailable(AvailableEnum.Available43) && !IsSolveLioStaff;
                case AvailableEnum.Available412:
                    return IsSolveLioStaff && IsAvailable(AvailableEnum.Available43);
                case AvailableEnum.Available413:
                    return HasFeature(Data.Enums.Feature.Feature247);
                case AvailableEnum.Available417:
                    return true;
                case AvailableEnum.Available414:
                    return HasPrivilege(PrivilegeEnum.Privilege44) || HasPrivilege(PrivilegeEnum.Privilege45) ||
                           HasPrivilege(PrivilegeEnum.Privilege29) || HasPrivilege(PrivilegeEnum.Privilege28);
                case AvailableEnum.Available415:
                    return !IsSolveLioStaff;
                case AvailableEnum.Available416:
                    return IsSolveLioStaff && IsAvailable(AvailableEnum.Available414);
                case AvailableEnum.Available418:
                    return IsSolveLioStaff || HasFeature(Data.Enums.Feature.Feature251);
                case AvailableEnum.Available502:
                    return HasFeature(Data.Enums.Feature.Feature250);
                case AvailableEnum.Available543:
                    return false;
                case AvailableEnum.Available544:
                    return false;
                // The Val360KeyCode cases all share this form: off for an XactContents instance,
                // otherwise Valuation360Available with the named key code.
                case AvailableEnum.Val360KeyCode377:
                    return !IsXactContentsInstance && Valuation360Available(377);
                case AvailableEnum.Available473:
                    return OnKeyCode(385);
                case AvailableEnum.Available541:
                    return false;
                case AvailableEnum.Val360KeyCode129:
                    return !IsXactContentsInstance && Valuation360Available(129);
                case AvailableEnum.Val360KeyCode114:
                    return !IsXactContentsInstance && Valuation360Available(114);
                case AvailableEnum.Val360KeyCode130:
                    return !IsXactContentsInstance && Valuation360Available(130);
                case AvailableEnum.Val360KeyCode131:
                    return !IsXactContentsInstance && Valuation360Available(131);
                case AvailableEnum.Val360KeyCode113:
                    return !IsXactContentsInstance && Valuation360Available(113);
                // Six conditions must all hold: instance type, the user's valuations flag,
                // product, privilege, remodeler product and desktop build.
                // ApplyInstalledProfileOverrides uses this value to decide whether valuation
                // profiles stay.
                case AvailableEnum.GaltavexValuations:
                    return !IsXactContentsInstance &&
                        HasValuations &&
                        InstanceProduct != BuildProductEnum.XactContents &&
                        HasPrivilege(PrivilegeEnum.Val360Login) &&
                        !IsRemodelerProduct &&
                        BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available420:
                    return HasFeature(Data.Enums.Feature.Feature252);
                case AvailableEnum.Available474:
                    return HasFeature(Data.Enums.Feature.Feature253);
                // True only for the three listed profile codes, compared exactly.
                case AvailableEnum.IsProfileStuc:
                    switch (ProfileCode)
                    {
                        case "FD":
                        case "EY":
                        case "G3":
                            return true;
                        default:
                            return false;
                    }
                case AvailableEnum.Available421:
                    return IsAvailable(AvailableEnum.Available158) || HasPrivilege(PrivilegeEnum.Privilege40);
                case AvailableEnum.Available450:
                    return HasPrivilege(PrivilegeEnum.Privilege41);
                case AvailableEnum.Available422:
                    return true;
                case AvailableEnum.Available423:
                    return HasPrivilege(PrivilegeEnum.Privilege42);
                case AvailableEnum.Available424:
                    return HasPrivilege(PrivilegeEnum.Privilege39);
                case AvailableEnum.Available425:
                    return HasPrivilege(PrivilegeEnum.Privilege43);
                case AvailableEnum.Available426:
                    return HasPrivilege(PrivilegeEnum.Privilege44);
                case AvailableEnum.Available427:
                    return HasPrivilege(PrivilegeEnum.Privilege45);
                case AvailableEnum.Available428:
                    return HasFeature(Data.Enums.Feature.Feature255) || IsSolveLioStaff;
                case AvailableEnum.Available429:
                    return IsRemodelerProduct;
                case AvailableEnum.Available430:
                    return HasFeature(Data.Enums.Feature.Feature256);
                case AvailableEnum.Available431:
                    return !HasFeature(Data.Enums.Feature.Feature84);
                case AvailableEnum.Available432:
                    return HasFeature(Data.Enums.Feature.Feature257) && !IsRemodelerProduct &&
                           BuildType.Online == BuildOnlineEnum.Desktop;
                case AvailableEnum.Available433:
                    return HasPrivilege(PrivilegeEnum.Privilege46);
                case AvailableEnum.Available507:
                    return false;
                case AvailableEnum.Available508:
                    return true;
                case AvailableEnum.Available516:
                    return HasFeature(Data.Enums.Feature.Feature254);
                case AvailableEnum.Available434:
                    return !IsRemodelerProduct;
                case AvailableEnum.Available435:
                    return OnKeyCode(205) || OnKeyCode(364);
                case AvailableEnum.Available436:
                    return HasPrivilege(PrivilegeEnum.Val360Login);
                case AvailableEnum.Available437:
                    return !HasFeature(Data.Enums.Feature.Feature193);
                case AvailableEnum.Available438:
                    return HasFeature(Data.Enums.Feature.Feature258);
                case AvailableEnum.Available439:
                    return HasFeature(Data.Enums.Feature.Feature259);
                case AvailableEnum.Available440:
                    return !HasFeature(Data.Enums.Feature.Feature260);
                case AvailableEnum.Available441:
                    return false;
                // Needs Privilege48, at least one profile owned by the company type, and a
                // non-desktop build.
                case AvailableEnum.Available442:
                    return HasPrivilege(PrivilegeEnum.Privilege48) && OwnedProfiles.Count != 0 &&
                           BuildType.Online != BuildOnlineEnum.Desktop;
                case AvailableEnum.Available443:
                    return HasPrivilege(PrivilegeEnum.Privilege49);
                case AvailableEnum.Available444:
                    return HasPrivilege(PrivilegeEnum.Privilege50) && !IsDemo && !IsAvailable(AvailableEnum.Available456);
                case AvailableEnum.Available445:
                    return HasPrivilege(PrivilegeEnum.Privilege51) && !IsDemo && !IsTrial;
                case AvailableEnum.Available446:
                    return HasFeature(Data.Enums.Feature.Feature261);
                case AvailableEnum.Available447:
                    return IsSolveLioStaff;
                case AvailableEnum.Available448:
                    return HasFeature(Data.Enums.Feature.Feature98);
                case AvailableEnum.Available2000:
                    return !HasFeature(Data.Enums.Feature.Feature263);
                case AvailableEnum.Available2001:
                    return HasFeature(Data.Enums.Feature.Feature264);
                case AvailableEnum.Available2002:
                    return !HasFeature(Data.Enums.Feature.Feature265);
                case AvailableEnum.Available2003:
                    return HasFeature(Data.Enums.Feature.Feature266);
                case AvailableEnum.Available2005:
                    return !HasFeature(Data.Enums.Feature.Feature267);
                case AvailableEnum.Available2006:
                    return HasFeature(Data.Enums.Feature.Feature268);
                case AvailableEnum.Available2007:
                    return !HasFeature(Data.Enums.Feature.Feature269);
                case AvailableEnum.Available2008:
                    return HasFeature(Data.Enums.Feature.Feature270);
                case AvailableEnum.Available2009:
                    return !HasFeature(Data.Enums.Feature.Feature271);
                case AvailableEnum.Available2010:
                    return HasFeature(Data.Enums.Feature.Feature272);
                case AvailableEnum.Available2011:
                    return !HasFeature(Data.Enums.Feature.Feature273);
                case AvailableEnum.Available2012:
                    return HasFeature(Data.Enums.Feature.Feature274);
                case AvailableEnum.Available2016:
                    return !HasFeature(Data.Enums.Feature.Feature275);
                case AvailableEnum.Available2017:
                    return HasFeature(Data.Enums.Feature.Feature276);
                case AvailableEnum.Available2018:
                    return !HasFeature(Data.Enums.Feature.Feature277);
                case AvailableEnum.Available2019:
                    return HasFeature(Data.Enums.Feature.Feature278);
                case AvailableEnum.Available2020:
                    return !HasFeature(Data.Enums.Feature.Feature279);
                case AvailableEnum.Available2021:
                    return HasFeature(Data.Enums.Feature.Feature280);
                case AvailableEnum.Available2022:
                    return HasFeature(Data.Enums.Feature.Feature281);
                case AvailableEnum.Available2023:
                    return HasFeature(Data.Enums.Feature.Feature282);
                case AvailableEnum.Available2024:
                    return !HasFeature(Data.Enums.Feature.Feature283);
                case AvailableEnum.Available2025:
                    return !HasFeature(Data.Enums.Feature.Feature284);
                case AvailableEnum.Available2026:
                    return !HasFeature(Data.Enums.Feature.Feature285);
                case AvailableEnum.Available2027:
                    return HasFeature(Data.Enums.Feature.Feature286);
                case AvailableEnum.Available2028:
                    return HasFeature(Data.Enums.Feature.Feature287);
                case AvailableEnum.Available2029:
                    return HasFeature(Data.Enums.Feature.Feature288);
                case AvailableEnum.Available2030:
                    return HasFeature(Data.Enums.Feature.Feature289);
                case AvailableEnum.Available2031:
                    return HasFeature(Data.Enums.Feature.Feature290);
                case AvailableEnum.Available2032:
                    return HasFeature(Data.Enums.Feature.Feature291);
                case AvailableEnum.Available2033:
                    return HasFeature(Data.Enums.Feature.Feature292);
                case AvailableEnum.Available2034:
                    return HasFeature(Data.Enums.Feature.Feature293);
                case AvailableEnum.Available2035:
                    return !HasFeature(Data.Enums.Feature.Feature294);
                // Builds on Available277, which needs Feature198, no remodeler product and no
                // trial; Available2042 follows the same form.
                case AvailableEnum.Available2036:
                    return IsAvailable(AvailableEnum.Available277) && !HasFeature(Data.Enums.Feature.Feature296);
                case AvailableEnum.Available2037:
                    return !HasFeature(Data.Enums.Feature.Feature297);
                case AvailableEnum.Available2038:
                    return !HasFeature(Data.Enums.Feature.Feature298);
                case AvailableEnum.Available2039:
                    return !HasFeature(Data.Enums.Feature.Feature299);
                case AvailableEnum.Available2040:
                    return HasFeature(Data.Enums.Feature.Feature300);
                case AvailableEnum.Available2041:
                    return HasFeature(Data.Enums.Feature.Feature301);
                case AvailableEnum.Available2042:
                    return IsAvailable(AvailableEnum.Available277) && !HasFeature(Data.Enums.Feature.Feature302);
                case AvailableEnum.Available2043:
                    return !HasFeature(Data.Enums.Feature.Feature303);
                case AvailableEnum.Available2044:
                    return !HasFeature(Data.Enums.Feature.Feature304);
                case AvailableEnum.Available2045:
                    return !HasFeature(Data.Enums.Feature.Feature305);
                case AvailableEnum.Available2046:
                    return !HasFeature(Data.Enums.Feature.Feature306);
                case AvailableEnum.Available2047:
                    return !HasFeature(Data.Enums.Feature.Feature307);
                case AvailableEnum.Available2048:
                    return !HasFeature(Data.Enums.Feature.Feature308);
                case AvailableEnum.Available2049:
                    return !HasFeature(Data.Enums.Feature.Feature309);
                case AvailableEnum.Available2050:
                    return !HasFeature(Data.Enums.Feature.Feature310);
                case AvailableEnum.Available2051:
                    return !HasFeature(Data.Enums.Feature.Feature311);
                case AvailableEnum.Available2052:
                    return !HasFeature(Data.Enums.Feature.Feature312);
                case AvailableEnum.Available2053:
                    return !HasFeature(Data.Enums.Feature.Feature313);
                case AvailableEnum.Available2054:
                    return !HasFeature(Data.Enums.Feature.Feature314);
                case AvailableEnum.Available2055:
                    return !HasFeature(Data.Enums.Feature.Feature315);
                case AvailableEnum.Available2056:
                    return !HasFeature(Data.Enums.Feature.Feature316);
                case AvailableEnum.Available2057:
                    return !HasFeature(Data.Enums.Feature.Feature317);
                case AvailableEnum.Available2058:
                    return !HasFeature(Data.Enums.Feature.Feature318);
                case AvailableEnum.Available2059:
                    return !HasFeature(Data.Enums.Feature.Feature319);
                case AvailableEnum.Available2060:
                    return !HasFeature(Data.Enums.Feature.Feature320);
                case AvailableEnum.Available2061:
                    return !HasFeature(Data.Enums.Feature.Feature321);
                case AvailableEnum.Available2062:
                    return !HasFeature(Data.Enums.Feature.Feature322);
                case AvailableEnum.Available2063:
                    return !HasFeature(Data.Enums.Feature.Feature323);
                case AvailableEnum.Available2064:
                    return !HasFeature(Data.Enums.Feature.Feature324);
                case AvailableEnum.Available2065:
                    return !HasFeature(Data.Enums.Feature.Feature325);
                case AvailableEnum.Available2066:
                    return !HasFeature(Data.Enums.Feature.Feature326);
                case AvailableEnum.Available2069:
                    return !HasFeature(Data.Enums.Feature.Feature328);
                case AvailableEnum.Available2070:
                    return !HasFeature(Data.Enums.Feature.Feature329);
                case AvailableEnum.Available2071:
                    return !HasFeature(Data.Enums.Feature.Feature330);
                case AvailableEnum.Available2072:
                    return !HasFeature(Data.Enums.Feature.Feature333);
                case AvailableEnum.Available2073:
                    return !HasFeature(Data.Enums.Feature.Feature331);
                case AvailableEnum.Available2074:
                    return !HasFeature(Data.Enums.Feature.Feature332);
                case AvailableEnum.Available2076:
                    return !HasFeature(Data.Enums.Feature.Feature335);
                case AvailableEnum.Available2077:
                    return !HasFeature(Data.Enums.Feature.Feature336);
                case AvailableEnum.Available2078:
                    return !HasFeature(Data.Enums.Feature.Feature337);
                case AvailableEnum.Available2079:
                    return !HasFeature(Data.Enums.Feature.Feature339);
                case AvailableEnum.Available2082:
                    return HasFeature(Data.Enums.Feature.Feature341);
                case AvailableEnum.Available2083:
                    return HasFeature(Data.Enums.Feature.Feature342);
                case AvailableEnum.Available2080:
                    return HasFeature(Data.Enums.Feature.Feature343);
                case AvailableEnum.Available2081:
                    return HasFeature(Data.Enums.Feature.Feature344);
                // IsMelviRix forces this on, as it does for Available2086, 2088 and 2093.
                case AvailableEnum.Available2084:
                    return HasFeature(Data.Enums.Feature.Feature345) || IsMelviRix;
                case AvailableEnum.Available2085:
                    return HasFeature(Data.Enums.Feature.Feature346);
                case AvailableEnum.Available2086:
                    return HasFeature(Data.Enums.Feature.Feature347) || IsMelviRix;
                case AvailableEnum.Available2087:
                    return HasFeature(Data.Enums.Feature.Feature348);
                case AvailableEnum.Available2088:
                    return HasFeature(Data.Enums.Feature.Feature349) || IsMelviRix;
                case AvailableEnum.Available2089:
                    return HasFeature(Data.Enums.Feature.Feature350);
                case AvailableEnum.Available2090:
                    return HasFeature(Data.Enums.Feature.Feature351);
                case AvailableEnum.Available2093:
                    return HasFeature(Data.Enums.Feature.Feature352) || IsMelviRix;
                case AvailableEnum.Available2094:
                    return HasFeature(Data.Enums.Feature.Feature353);
                case AvailableEnum.Available2091:
                    return HasFeature(Data.Enums.Feature.Feature354);
                case AvailableEnum.Available2092:
                    return HasFeature(Data.Enums.Feature.Feature355);
                case AvailableEnum.Available2095:
                    return HasFeature(Data.Enums.Feature.Feature356);
                case AvailableEnum.Available547:
                    return ProfileCode == "72";
                // Any value without a case is off unless an override or the alternate check
                // answered first.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Answers the language values. es-MX and fr-CA need a language record and, unless
        /// profileLess, the matching profile feature. The other listed values follow
        /// IsGlobalVersion, and any other value is false.
        /// </summary>
        public bool IsLanguageAvailable(AvailableEnum avail, bool profileLess)
        {
            switch (avail)
            {
                case AvailableEnum.EnableEsMX:
                    // Example: with an es-MX record and profileLess true the result is true
                    // without looking at features. With profileLess false and an empty profile
                    // code, FeatureSet also passes.
                    return LanguageMethods.RecExists("es-MX")
                                   && ProfileOrFeatureIsSet(profileLess, Data.Enums.Feature.EnableEsMX);
                case AvailableEnum.EnableFrCA:
                    return LanguageMethods.RecExists("fr-CA")
                           && ProfileOrFeatureIsSet(profileLess, Data.Enums.Feature.EnableFrCA);

                // These fourteen values don't depend on the profile at all, only on
                // IsGlobalVersion.
                case AvailableEnum.Available481:
                case AvailableEnum.Available482:
                case AvailableEnum.Available207:
                case AvailableEnum.Available208:
                case AvailableEnum.Available209:
                case AvailableEnum.Available498:
                case AvailableEnum.Available210:
                case AvailableEnum.Available211:
                case AvailableEnum.Available475:
                case AvailableEnum.Available483:
                case AvailableEnum.Available214:
                case AvailableEnum.Available476:
                case AvailableEnum.Available215:
                case AvailableEnum.Available216:
                    return IsGlobalVersion;
                default:
                    return false;
            }
        }

        #endregion
    }
}
