/*
 * Exposes the desktop app's device preferences through one lazily created shared object. Most
 * properties read fields of Xm8State.DeviceSettings, and on write store the value and persist it
 * through the base class's Save. User values such as tokens, cookies and IDs pass through to the
 * UserDeviceSettings singleton, and instance values go to InstanceSettings, with no save here.
 * Folder and file paths are built from Paths.DataXM8DataPath. Changing the region format rewrites
 * the culture and zeroes other cultures' help-file timestamps inside a single batched save.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Core.Busi;
using Urls = Core.Busi.Urls;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using static Core.Sys.RegionLanguage;
using Shared.Data;
using Shared.Interfaces;
using Shared.IoC;
using Shared.Models;
using Shared.Networking.Bridge;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project;

namespace Ixrerio.MP.Global.Model
{
    public class DeviceSettings : DeviceSettingsBase, IPreferences, IPreferenceFactory
    {
        /// <summary>
        /// Holds the shared object; Instance sets it once under _padlock and nothing here replaces
        /// it.
        /// </summary>
        private static DeviceSettings _instance;
        /// <summary>
        /// Cache for NetworkFactory; it is resolved from the IoC container on the first read and
        /// reused after that.
        /// </summary>
        private INetworkFactory _factory;
        public INetworkFactory NetworkFactory { get { return _factory ?? (_factory = IoCContainer.Instance.Resolve<INetworkFactory>()); } }

        /// <summary>
        /// Singleton.
        /// </summary>
        public static DeviceSettings Instance
        {
            get
            {
                // Getting the transferred Xm8State instance has removed the need to
                // instantiate thru the constructor with an Xm8State argument. This ensures that
                // this class always has an up-to-date reference to the Xm8State object.
                if (_instance == null)
                {
                    // The second null check inside the lock stops two threads that both passed the
                    // first check from each creating an instance.
                    lock (_padlock)
                    {
                        if (_instance == null)
                        {
                            // GlobalXm8StateWrapper.Xm8State is read only here, when the object is
                            // first created. Later reads return this same object with that state,
                            // unless Xm8State is reassigned through the base class's public
                            // setter.
                            _instance = new DeviceSettings(GlobalXm8StateWrapper.Xm8State);
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Lock object used only for the one-time creation in Instance.
        /// </summary>
        private static readonly object _padlock = new object();
        private string _ssoAuthorityUrl;
        /// <summary>
        /// {0} takes a new Guid, so generated IDs are "DESKTOP" followed by the 36-character
        /// hyphenated GUID text.
        /// </summary>
        private const string DEVICE_ID_FORMAT_STRING = "DESKTOP{0}";

        /// <summary>
        /// Filled once by the constructor; ResetUrl and CreateUrl return these when no override is
        /// stored.
        /// </summary>
        private string DefaultResetUrl, DefaultCreateUrl;
        /// <summary>
        /// Both properties fetch the singleton on each access. The Model. prefix is needed because
        /// inside this class the property name hides the type name.
        /// </summary>
        private InstanceSettings InstanceSettings { get { return Model.InstanceSettings.Instance; } }
        private UserDeviceSettings UserDeviceSettings { get { return Model.UserDeviceSettings.Instance; } }

        /// <summary>
        /// Every folder and file path in this class is built with Path.Combine under DataDir,
        /// except LogFileDir and InboxDir. Nothing here creates the folders.
        /// </summary>
        public string SyncDataFilesDir
        {
            get { return Path.Combine(DataDir, "syncData"); }
        }

        public string ImageCacheDir
        {
            get { return Path.Combine(DataDir, "pricelistitemimagecache"); }
        }

        /// <summary>
        /// The true flag makes any compiled reference to this member an error, so code that uses it
        /// fails to build.
        /// </summary>
        [Obsolete("DO NOT USE - Desktop HAS NOT IMPLEMENTED GOOGLE CLOUD PRINT AT THIS TIME", true)]
        public int CloudPrintAuthType
        {
            get;
            set;
        }

        [Obsolete("DO NOT USE - Desktop HAS NOT IMPLEMENTED GOOGLE CLOUD PRINT AT THIS TIME", true)]
        public string CloudPrintEmail
        {
            get;
            set;
        }

        public string BaseUrl
        {
            get
            {
                // Resolution order is the cached field, then the persisted StoredUrl, then an
                // asynchronous lookup. The lookup's callback fills both the field and StoredUrl,
                // and StoredUrl's setter saves. This getter returns whatever _baseUrl holds when
                // it returns, so it gives the fetched URL only if the callback has already run.
                // Otherwise it returns null until a later read.
                if (_baseUrl == null)
                {
                    if (string.IsNullOrEmpty(StoredUrl))
                    {
                        Urls.GetUrlAsync(UrlEnum.API, UrlPrefixEnum.None, Xm8State, url =>
                        {
                            _baseUrl = url;
                            StoredUrl = _baseUrl;
                        });
                    }
                    else
                    {
                        _baseUrl = StoredUrl;
                    }
                }
                return _baseUrl;
            }
            set
            {
                // The setter updates the cache, the persisted copy (with a Save) and the live
                // network configuration. The getter's fetch path does not touch the network
                // configuration.
                _baseUrl = value;
                StoredUrl = value;
                NetworkFactory.Configuration.BaseUrl = value;
            }
        }

        /// <summary>
        /// Most properties below follow this pattern: read straight from Xm8State.DeviceSettings,
        /// and on write store the value then call Save. Save is skipped while a PerformBatchChange
        /// is running.
        /// </summary>
        public int EnvironmentOverride
        {
            get { return Xm8State.DeviceSettings.EnvironmentOverride; }
            set
            {
                Xm8State.DeviceSettings.EnvironmentOverride = value;
                Save();
            }
        }
        public int RegionOverride
        {
            get { return Xm8State.DeviceSettings.RegionOverride; }
            set
            {
                Xm8State.DeviceSettings.RegionOverride = value;
                Save();
            }
        }

        public string EnvironmentConfigXmlOverride
        {
            get { return Xm8State.DeviceSettings.EnvironmentConfigXmlOverride; }
            set
            {
                Xm8State.DeviceSettings.EnvironmentConfigXmlOverride = value;
                Save();
            }
        }

        public string StoredUrl
        {
            get { return Xm8State.DeviceSettings.StoredUrl; }
            set
            {
                Xm8State.DeviceSettings.StoredUrl = value;
                Save();
            }
        }

        private string _baseUrl;

        /// <summary>
        /// Pass-throughs to UserDeviceSettings like this one do not call Save; storing those values
        /// is left to that class.
        /// </summary>
        public string XidTicket
        {
            get { return UserDeviceSettings.XidTicket; }
            set { UserDeviceSettings.XidTicket = value; }
        }

        public long XidTicketTicks
        {
            get { return UserDeviceSettings.XidTicketTicks; }
            set { UserDeviceSettings.XidTicketTicks = value; }
        }

        public Platform Platform { get { return Platform.Desktop; } }
        public bool IsForcedOffline { get { return Core.Data.DebugMode.IsForcedOffline; } }

        public bool HasCarrierProfile
        {
            get { return Xm8State.DeviceSettings.HasCarrierProfile; }
            set
            {
                Xm8State.DeviceSettings.HasCarrierProfile = value;
                Save();
            }
        }

        public bool HasCreatedInstance
        {
            get { return Xm8State.DeviceSettings.HasCreatedInstance; }
            set
            {
                Xm8State.DeviceSettings.HasCreatedInstance = value;
                Save();
            }
        }

        public bool HasPerformedInitialSync
        {
            get { return Xm8State.DeviceSettings.HasPerformedInitialSync; }
            set
            {
                Xm8State.DeviceSettings.HasPerformedInitialSync = value;
                Save();
            }
        }

        [NotNull]
        public string InstallId
        {
            get
            {
                // A stored ID is returned as is. When the stored ID is null or empty, a new
                // DESKTOP-prefixed GUID ID is generated and written into the document. No Save is
                // called here, so the ID reaches disk only with the next save of the document.
                // Within the process it stays stable, because later reads find it in the document.
                var result = Xm8State.DeviceSettings.InstallId;
                if (string.IsNullOrEmpty(result))
                {
                    result = string.Format(DEVICE_ID_FORMAT_STRING, Guid.NewGuid());
                    Xm8State.DeviceSettings.InstallId = result;
                }
                return result;
            }
            // The setter discards its value, so the ID only ever comes from the document or from
            // the getter's generation.
            set { }
        }

        public DateTime LastSmartObjectTime
        {
            get { return Xm8State.DeviceSettings.LastSmartObjectTime.DateTime; }
            set
            {
                // The value is wrapped in XWDateTime with SaveFormat.DateTime, and the getter
                // unwraps its DateTime.
                Xm8State.DeviceSettings.LastSmartObjectTime = new XWDateTime(value, SaveFormat.DateTime);
                Save();
            }
        }

        [Obsolete("DO NOT USE - Desktop HAS NOT IMPLEMENTED WIFI SYNC ONLY AT THIS TIME", true)]
        public bool WifiSyncOnly
        {
            get;
            set;
        }

        [Obsolete("DO NOT USE - Desktop HAS NOT IMPLEMENTED VOICE AT THIS TIME", true)]
        public bool VoiceEnabled
        {
            get;
            set;
        }

        public string ResetUrl
        {
            get
            {
                // A null or empty stored value falls back to DefaultResetUrl. Setting null or ""
                // therefore brings back the default on the next read.
                var result = Xm8State.DeviceSettings.ResetUrl;
                if (string.IsNullOrEmpty(result))
                {
                    result = DefaultResetUrl;
                }
                return result;
            }
            set
            {
                Xm8State.DeviceSettings.ResetUrl = value;
                Save();
            }
        }

        public string CreateUrl
        {
            get
            {
                var result = Xm8State.DeviceSettings.CreateUrl;
                if (string.IsNullOrEmpty(result))
                {
                    // Same fallback as ResetUrl, using DefaultCreateUrl.
                    result = DefaultCreateUrl;
                }
                return result;
            }
            set
            {
                Xm8State.DeviceSettings.CreateUrl = value;
                Save();
            }
        }

        /// <summary>
        /// Plain auto-properties like this keep their value only in memory for the life of the
        /// shared object; nothing writes them to the document.
        /// </summary>
        public bool IsInitialInstall { get; set; }

        public string LastVersionRated { get; set; }

        public int ProjectCloseCount { get; set; }

        public bool DemoTableDataCleared
        {
            get { return Xm8State.DeviceSettings.DemoTableCleared; }
            set
            {
                Xm8State.DeviceSettings.DemoTableCleared = value;
                Save();
            }
        }

        public bool LoginRequired
        {
            get { return Xm8State.DeviceSettings.LoginRequired; }
            set
            {
                Xm8State.DeviceSettings.LoginRequired = value;
                Save();
            }
        }

        public bool IsLoggedIn
        {
            get { return Xm8State.DeviceSettings.IsLoggedIn; }
            set
            {
                // Setting true also sets the in-memory SSOLoggedIn. Setting false leaves
                // SSOLoggedIn as it was.
                if (value == true)
                {
                    SSOLoggedIn = true;
                }
                Xm8State.DeviceSettings.IsLoggedIn = value;
                Save();
            }
        }

        public bool UserLoggedOut
        {
            get { return Xm8State.DeviceSettings.UserLoggedOut; }
            set
            {
                Xm8State.DeviceSettings.UserLoggedOut = value;
                Save();
            }
        }

        public bool SSOLoggedIn { get; set; }
        public bool UseGPSPriceList { get; set; }

        public bool GlobalDataSynced
        { 
            // The global and profile sync flags live in InstanceSettings, not in the device
            // document, and are not saved by this class.
            get { return InstanceSettings.GlobalDataSynced; }
            set { InstanceSettings.GlobalDataSynced = value; }
        }

        public bool HasPerformedInitialProfileSync 
        {
            get { return InstanceSettings.ProfileDataSynced; }
            set { InstanceSettings.ProfileDataSynced = value; }
        }

        public DateTime LastConnected
        {
            get { return Xm8State.DeviceSettings.LastConnected.DateTime; }
            // Uses the same XWDateTime wrapping as LastSmartObjectTime and saves on every write,
            // as LastLicenseCheck does.
            set { Xm8State.DeviceSettings.LastConnected = new XWDateTime(value, SaveFormat.DateTime); Save(); }
        }

        public DateTime LastLicenseCheck
        {
            get { return Xm8State.DeviceSettings.LastLicenseCheck.DateTime; }
            set { Xm8State.DeviceSettings.LastLicenseCheck = new XWDateTime(value, SaveFormat.DateTime); Save(); }
        }

        public string AuthToken
        {
            get { return UserDeviceSettings.AuthToken; }
            set { UserDeviceSettings.AuthToken = value; }
        }

        public string SSOToken
        {
            get { return UserDeviceSettings.SSOToken; }
            set { UserDeviceSettings.SSOToken = value; }
        }

        public string SSOIdentityToken
        {
            get { return UserDeviceSettings.IdentityToken; }
            set { UserDeviceSettings.IdentityToken = value; }
        }

        public string SSORefreshToken
        {
            get { return UserDeviceSettings.SSORefreshToken; }
            set { UserDeviceSettings.SSORefreshToken = value; }
        }

        public string StoredSSOUrl
        {
            get { return Xm8State.DeviceSettings.StoredSSOUrl; }
            set
            {
                Xm8State.DeviceSettings.StoredSSOUrl = value;
                Save();
            }
        }

        public string SSOAuthorityUrl
        {
            get
            {
                // BaseUrl checks only for null, but here an empty cached value also starts
                // resolution. The stored SSO URL is used when present. Otherwise an asynchronous
                // fetch runs, and its callback stores and caches the result. The getter returns
                // the field's current value, which stays unset until that callback has run.
                if (string.IsNullOrEmpty(_ssoAuthorityUrl))
                {
                    if (string.IsNullOrEmpty(StoredSSOUrl))
                    {
                        Urls.GetUrlAsync(UrlEnum.SingleSignOn, UrlPrefixEnum.None, Xm8State, sso =>
                        {
                            StoredSSOUrl = sso;
                            _ssoAuthorityUrl = sso;
                        });
                    }
                    else
                    {
                        _ssoAuthorityUrl = StoredSSOUrl;
                    }
                }
                return _ssoAuthorityUrl;
            }
            set
            {
                // Assignment runs right to left: StoredSSOUrl's setter stores and saves first,
                // then the cache takes the same value. Unlike BaseUrl's setter, this does not
                // change the network configuration.
                _ssoAuthorityUrl = StoredSSOUrl = value;
            }
        }

        public Cookie AuthCookie
        {
            get { return UserDeviceSettings.AuthCookie; }
            set { UserDeviceSettings.AuthCookie = value; }
        }

        public String AuthCookieDomain
        {
            get { return UserDeviceSettings.AuthCookieDomain; }
            set { UserDeviceSettings.AuthCookieDomain = value; }
        }

        public String AuthCookieName
        {
            get { return UserDeviceSettings.AuthCookieName; }
            set { UserDeviceSettings.AuthCookieName = value; }
        }

        public String AuthCookieValue
        {
            get { return UserDeviceSettings.AuthCookieValue; }
            set { UserDeviceSettings.AuthCookieValue = value; }
        }

        public string FendanexID
        {
            get { return UserDeviceSettings.FendanexID; }
            set { UserDeviceSettings.FendanexID = value; }
        }

        public string FederatedEmail
        {
            get { return UserDeviceSettings.FederatedEmail; }
            set { UserDeviceSettings.FederatedEmail = value; }
        }

        public int InstanceId
        {
            get { return InstanceSettings.InstanceId; }
            set { InstanceSettings.InstanceId = value; }
        }

        public int LastInstance
        {
            get { return UserDeviceSettings.LastInstance; }
            set { UserDeviceSettings.LastInstance = value; }
        }
        
        public string InstanceName
        {
            get { return InstanceSettings.InstanceName; }
            set { InstanceSettings.InstanceName = value; }
        }

        public int BaseInstanceId
        {
            get { return Xm8State.BaseInstance; }
        }

        public string UserCode
        {
            get { return UserDeviceSettings.UserCode; }
            set
            {
                // The value goes to UserDeviceSettings, but Save here saves the device settings
                // document through Xm8State. Xid behaves the same way.
                UserDeviceSettings.UserCode = value;
                Save();
            }
        }

        public long Xid
        {
            get { return UserDeviceSettings.Xid; }
            set
            {
                UserDeviceSettings.Xid = value;
                Save();
            }
        }

        public bool RequestPriceListByName
        {
            get { return Xm8State.DeviceSettings.RequestPriceListByName; }
            set
            {
                Xm8State.DeviceSettings.RequestPriceListByName = value;
                Save();
            }
        }

        public RegionLangFormat RegionFormat
        {
            get
            {
                // The format is derived on each read from the stored culture string and from
                // whether Xm8State is the global version.
                return RegionLanguage.GetFormat(Xm8State.DeviceSettings.Culture, Xm8State.IsGlobalVersion);
            }
            set
            {
                // When saves are on, wrapping the change in PerformBatchChange merges the many
                // Saves from clearing help-file timestamps into one at the end. When already
                // inside a batch, the direct call avoids a nested PerformBatchChange. A nested
                // call's finally would turn saving back on and save before the outer batch ends.
                if (SaveAfterEveryChange)
                {
                    PerformBatchChange(() => SetRegionFormat(value));
                }
                else
                {
                    SetRegionFormat(value);
                }
            }
        }

        public string CurrentCountryCode
        {
            get { return ""; }
        }

        public int[] RecentlyUsedSymbols { get; set; }
        public bool IsPayPerEstimate { get; set; }
        public bool ShowCatSel { get; set; }
        public bool IsCertificatePinningEnabled { get; set; }
        /// <summary>
        /// Get-only auto-property that nothing in this class assigns, so it keeps its default of
        /// false.
        /// </summary>
        public bool IsHTTPSProxyEnabled { get; }

        public string LogFileDir
        {
            get { return Paths.LogPath; }
        }

        public string DefaultCurrencySymbol
        {
            get { return Xm8State.DeviceSettings.CurrencySymbol; }
            set
            {
                // A null symbol is ignored, which keeps the previous symbol and skips Save. An
                // empty string is stored.
                if (value != null)
                {
                    Xm8State.DeviceSettings.CurrencySymbol = value;
                    Save();
                }
            }
        }

        public string ReportsCultureCode
        {
            get
            {
                // Falls back to CultureCode when no reports culture is stored. CultureCode is ""
                // when Translator is null, so with neither set the result is "".
                string result = Xm8State.DeviceSettings.ReportsCulture;
                if (string.IsNullOrEmpty(result))
                {
                    result = CultureCode;
                }
                return result;
            }
            set
            {
                Xm8State.DeviceSettings.ReportsCulture = value;
                Save();
            }
        }

        public string ConvertedVersion
        {
            get { return Xm8State.DeviceSettings.ConvertedVersion; }
            set
            {
                Xm8State.DeviceSettings.ConvertedVersion = value;
                Save();
            }
        }

        public string ProjectCurrentInUse { get; set; }

        public string CurrentNotificationLevel
        {
            get { return Xm8State.DeviceSettings.NotificationLevel; }
            // Unlike the nearby document-backed setters, this one does not call Save; the value is
            // persisted only with a later save.
            set { Xm8State.DeviceSettings.NotificationLevel = value; }
        }

        public string LastCountryCode { get; set; }

        public int CloudProjectListOrderBy
        {
            get { return Xm8State.DeviceSettings.CloudProjectListOrderBy; }
            set
            {
                Xm8State.DeviceSettings.CloudProjectListOrderBy = value;
                Save();
            }
        }

        public bool CloudProjectListSortOrderIsAscending
        {
            get { return Xm8State.DeviceSettings.CloudProjectSortOrderIsAscending; }
            set
            {
                Xm8State.DeviceSettings.CloudProjectSortOrderIsAscending = value;
                Save();
            }
        }

        public int CloudProjectListDisplayProjectBy
        {
            get { return Xm8State.DeviceSettings.CloudProjectListDisplayProjectBy; }
            set
            {
                Xm8State.DeviceSettings.CloudProjectListDisplayProjectBy = value;
                Save();
            }
        }

        public bool CloudProjectListGroupingIsOn
        {
            get { return Xm8State.DeviceSettings.CloudProjectListGroupingIsOn; }
            set
            {
                Xm8State.DeviceSettings.CloudProjectListGroupingIsOn = value;
                Save();
            }
        }

        public bool LocalProjectListGroupingIsOn
        {
            get { return Xm8State.DeviceSettings.LocalProjectListGroupingIsOn; }
            set
            {
                Xm8State.DeviceSettings.LocalProjectListGroupingIsOn = value;
                Save();
            }
        }

        public int LocalProjectListOrderBy
        {
            get { return Xm8State.DeviceSettings.LocalProjectListOrderBy; }
            set
            {
                Xm8State.DeviceSettings.LocalProjectListOrderBy = value;
                Save();
            }
        }

        public bool LocalProjectListSortOrderIsAscending
        {
            get { return Xm8State.DeviceSettings.LocalProjectListSortOrderIsAscending; }
            set
            {
                Xm8State.DeviceSettings.LocalProjectListSortOrderIsAscending = value;
                Save();
            }
        }

        public int LocalProjectListDisplayProjectBy
        {
            get { return Xm8State.DeviceSettings.LocalProjectListDisplayProjectBy; }
            set
            {
                Xm8State.DeviceSettings.LocalProjectListDisplayProjectBy = value;
                Save();
            }
        }

        public string AppVersion
        {
            get { return ApplicationData.Version; }
        }

        public string AppBuild
        {
            get { return BuildNo.BUILD_REVISION; }
        }

        public Translator Translator { get; protected set; }

        public string CultureCode
        {
            get
            {
                // The constructor creates Translator. This null check covers a null assigned later
                // through the protected setter.
                if (Translator == null)
                {
                    return "";
                }
                return Translator.Culture;
            }
        }

        public string DataDir
        {
            get { return Paths.DataXM8DataPath; }
        }

        public string DatabaseDir
        {
            get { return Path.Combine(DataDir, "databases"); }
        }

        public string PriceListsDir
        {
            // Nested under DatabaseDir, so the path is DataDir/databases/priceLists.
            get { return Path.Combine(DatabaseDir, "priceLists"); }
        }

        public string RefSearchDir
        {
            get { return Path.Combine(DataDir, "refSearch"); }
        }

        public string ReportsDir
        {
            get { return Path.Combine(DataDir, "reports"); }
        }

        public string VoiceNotesDir
        {
            get { return Path.Combine(DataDir, "voicenotes"); }
        }

        public string ExternalFilesDir
        {
            get { return Path.Combine(DataDir, "externals"); }
        }

        public string ThumbnailCacheDir
        {
            get { return Path.Combine(DataDir, "thumbnailCache"); }
        }

        public string QueueFilesDir
        {
            get { return Path.Combine(DataDir, "queue"); }
        }

        public string InboxDir
        {
            // The inbox path comes from Paths using the core tables instance number, not from
            // DataDir.
            get { return Paths.GetInboxPath(CoreTablesInstance, true); }
        }

        public string DeviceName
        {
            get { return System.Environment.MachineName; }
        }

        public string DeviceOSVersion
        {
            get { return System.Environment.OSVersion.ToString(); }
        }

        public int CoreTablesInstance
        {
            get { return Xm8State.CoreTables.Instance; }
        }

        public bool IsInDemoMode
        {
            // Demo mode means that no FendanexID is held. Both null and empty count.
            get { return string.IsNullOrEmpty(FendanexID); }
        }

        public string ContactsJSONFile
        {
            get { return Path.Combine(DataDir, "contacts.json"); }
        }

        public string RecentlyUsedItemsFile
        {
            get { return Path.Combine(DataDir, "RecentlyUsedItems.json"); }
        }

        public string CommonItemsDir { get; set; }
        public string CommonItemsPath { get; set; }
        public bool AddDateTimeStampOnImages { get; set; }
        public bool DontShowAutoDownloadPricelistAgain { get; set; }
        public bool ShouldShowQuantityInsteadOfPrice { get; set; }
        public string LastDatabaseVacuumDate { get; set; }
        public byte[] AttachmentEncryptionKey { get { return null; } }

        public string[] SyncedProfileCodes
        {
            // The getter returns the InstanceSettings profile list as a new array built by
            // ToArray. The setter passes the codes to AddProfilesSynced. A null value throws
            // ArgumentNullException from ToList before anything reaches InstanceSettings.
            get { return InstanceSettings.Instance.ProfileList.ToArray(); }
            set
            {
                Model.InstanceSettings.Instance.AddProfilesSynced(value.ToList());
            }
        }

        public string PushId { get; set; }
        public BaseLoginRequestData.iOSCertOptions PushCertOptions { get { return BaseLoginRequestData.iOSCertOptions.SIGNIN; } }
        public bool IsSandbox { get { return false; } }
        public int CommonItemsDatabaseVersion { get; set; }
        public string LastCreatedProjectProfileCode { get; set; }
        public Ixrerio.Data.ProjDoc.ProjectType LastCreatedProjectType { get; set; }
        public string LastCreatedProjectTypeOfLossCode { get; set; }
        public int? FormsCompatibilityNumberOverride { get; set; }
        public int RedownloadedFormTemplatesCount { get; set; }
        public bool IsCustomBaseUrl { get; set; }
        public bool IsXactContentsInstance { get; set; }
        public DateTime LastSyncedSuperItems { get; set; }
        public string SuperItemsCountryCode { get; set; }
        public string LocalProjectPropertyNameToSortOn { get; set; }

        public string VolatileStorageDir
        {
            get { return Path.Combine(DataDir, "volatile"); }
        }

        public string JsonFormTemplatesDir
        {
            get { return Path.Combine(DataDir, "formTemplates"); }
        }

        public string SuperItemsDir
        {
            get { return Path.Combine(DataDir, "superItems"); }
        }

        public string RecentlyUsedContentsItemsFile
        {
            get { return Path.Combine(DataDir, "RecentlyUsedContentsItems.json"); }
        }

        // New project guid -> the guid of the project it was duplicated from.
        private readonly System.Collections.Generic.Dictionary<string, string> _duplicatedProjectGuids = new System.Collections.Generic.Dictionary<string, string>();

        public string GetGuidBeingUsedToDuplicateProject(string projectGuid)
        {
            string originalGuid;
            // Maps a project's guid back to the guid it was duplicated from. For example, after
            // Set("B", "A"), Get("B") returns "A", while an unmapped "C" comes back unchanged. The
            // null check is needed because Dictionary lookups throw on a null key; with it, null
            // comes back as null.
            return projectGuid != null && _duplicatedProjectGuids.TryGetValue(projectGuid, out originalGuid) ? originalGuid : projectGuid;
        }

        public void SetGuidBeingUsedToDuplicateProject(string duplicatedProjectGuid, string originalProjectGuid)
        {
            // Assigning through the indexer overwrites any existing mapping for the same
            // duplicated guid, and a null duplicated guid throws ArgumentNullException. The map
            // lives only in memory.
            _duplicatedProjectGuids[duplicatedProjectGuid] = originalProjectGuid;
        }
        public string ApplicationIdentifier { get { return "jalterel_mobile_windows"; } }
        public string LastVersionCreated { get; set; }
        public int ProjectCreatedCount { get; set; }
        public bool ShouldAutoDownloadPricelist { get; set; }
        public bool SuppressLikeabilityAlert { get; set; }
        public bool UseVoiceEstimation { get; set; }
        public bool HasDefaultSketchViewPreference { get; set; }
        public bool DefaultChosenSketchViewIsListView { get; set; }
        public bool ShouldForceUpgradeLucene { get; set; }

        /// <summary>
        /// Private, so only Instance creates objects. The translator starts with the culture of
        /// Xm8State's translator. The default reset and create URLs are looked up synchronously,
        /// once, here.
        /// </summary>
        private DeviceSettings(IXm8State xm8State)
            : base(xm8State)
        {
            Translator = new Translator(Xm8State);
            Translator.SetCulture(Xm8State.Translator.Culture);
            DefaultResetUrl = Urls.GetUrl(Xm8State, UrlEnum.PROFILE_SETUP_ADDITIONAL_INSTALL, UrlPrefixEnum.None);
            DefaultCreateUrl = Urls.GetUrl(Xm8State, UrlEnum.PROFILE_SETUP_INITIAL_INSTALL, UrlPrefixEnum.None);
        }

        public void SetBoolValue(string key, bool value)
        {
            Xm8State.DeviceSettings.SetBoolValue(key, value);
            // Saves after each key write unless a batch is running.
            Save();
        }

        public bool GetBoolValue(string key, bool defaultValue)
        {
            bool result = Xm8State.DeviceSettings.GetBoolValue(key, defaultValue);
            return result;
        }

        public long GetHelpFileTimestamp(HelpFileDocs helpType, string culture)
        {
            // The key is the type's stamp name plus the upper-cased culture; for example, "en-US"
            // reads docKey + "EN-US". null is passed as the default, and long.TryParse fails on
            // null or non-numeric text, so a missing or unreadable stamp gives 0. A null culture
            // throws at ToUpper.
            string docKey = HelpFileModel.GetHelpFileStampByType(helpType);
            long result;
            return !long.TryParse(Xm8State.DeviceSettings.GetString(docKey + culture.ToUpper(), null), out result) ? 0 : result;
        }

        public void SetHelpFileTimestamp(HelpFileDocs helpType, string culture, long timestamp)
        {
            string docKey = HelpFileModel.GetHelpFileStampByType(helpType);
            // SetString here takes the key first and the value second, the same order that
            // SetReportDescription uses.
            Xm8State.DeviceSettings.SetString(docKey + culture.ToUpper(), timestamp.ToString());
            // Each call saves unless a batch is running. ClearOtherCultureHelpFileTimeStamps makes
            // three calls per culture, which is why region changes are batched.
            Save();
        }

        public DateTime GetProfileLastUpdated(string profileCode)
        {
            // Returns DateTime.MinValue for any profile code. Nothing is stored per profile, and
            // SetProfileLastUpdated ignores its arguments.
            return DateTime.MinValue;
        }

        public void SetProfileLastUpdated(string profileCode, DateTime updated)
        {
            
        }

        public bool GetProfileIsSyncing(string profileCode)
        {
            // Returns false for every profile code; SetProfileIsSyncing keeps nothing.
            return false;
        }

        public void SetProfileIsSyncing(string profileCode, bool isSyncing)
        {
            
        }

        public string GetReportDescription(string descKey, string defaultValue)
        {
            return Xm8State.DeviceSettings.GetString(descKey, defaultValue);
        }

        public void SetReportDescription(string descKey, string descValue)
        {
            Xm8State.DeviceSettings.SetString(descKey, descValue);
            Save();
        }

        private void ClearOtherCultureHelpFileTimeStamps(string excludingCultureCode)
        {
            // For every culture the product allows in this version except the given one, three
            // help-file timestamps are reset to 0. The comparison is case-sensitive against the
            // upper-cased code, so a key is skipped only if it is spelled in upper case. With four
            // allowed cultures and one of them excluded, this makes nine SetHelpFileTimestamp
            // calls.
            foreach (string culture in Language.GetSpecificCulturesAllowedInProduct(Xm8State.IsGlobalVersion).Keys)
            {
                if (culture != excludingCultureCode.ToUpper())
                {
                    SetHelpFileTimestamp(HelpFileDocs.SHORTCUT_KEYS, culture, 0);
                    SetHelpFileTimestamp(HelpFileDocs.RELEASE_NOTES, culture, 0);
                    SetHelpFileTimestamp(HelpFileDocs.TUTORIAL, culture, 0);
                }
            }
        }

        public IPreferences Create()
        {
            // Returns the shared object rather than a new one, so every caller gets the same
            // preferences.
            return Instance;
        }

        private void SetRegionFormat(RegionLangFormat regionFormat)
        {
            // Stores the culture without calling Save itself. Saving comes from the timestamp
            // writes or from the final Save of the surrounding batch. The new culture's own
            // timestamps are left as they are.
            string regionCulture = RegionLanguage.GetCulture(regionFormat);
            Xm8State.DeviceSettings.Culture = regionCulture;
            ClearOtherCultureHelpFileTimeStamps(regionCulture);
        }
    }
}
