using System;
using System.Net;
using Core.Sys;
using Ixrerio.Data.NetworkingModels;
using Jalterel.Core.Project;

namespace Shared.Interfaces
{
  /// <summary>
  /// Persisted app settings, login state, storage paths and per-profile sync bookkeeping.
  /// </summary>
  public interface IPreferences
  {
    #region Base Methods
    /// <summary>
    /// Typed accessors for keys that have no dedicated property; the default is returned when the
    /// key is absent.
    /// </summary>
    void SetBoolValue(string key, bool value);
    bool GetBoolValue(string key, bool defaultValue);
    #endregion Base Methods

    #region BaseProperties
    int CloudPrintAuthType { get; set; }
    string CloudPrintEmail { get; set; }
    string BaseUrl { get; set; }
    bool IsCustomBaseUrl { get; set; }
    string SSOAuthorityUrl { get; set; }
    /// <summary>
    /// Override values take the place of the region and environment that would otherwise be chosen.
    /// </summary>
    int RegionOverride { get; set; }
    int EnvironmentOverride { get; set; }
    string EnvironmentConfigXmlOverride { get; set; }
    bool HasCarrierProfile { get; set; }
    string InstallId { get; set; }
    DateTime LastSmartObjectTime { get; set; }
    bool WifiSyncOnly { get; set; }
    bool VoiceEnabled { get; set; }
    bool IsInitialInstall { get; set; }
    string LastVersionCreated { get; set; }
    string LastVersionRated { get; set; }
    /// <summary>
    /// Counters kept alongside LastVersionRated and SuppressLikeabilityAlert to decide when to
    /// prompt for a rating.
    /// </summary>
    int ProjectCloseCount { get; set; }
    int ProjectCreatedCount { get; set; }
    bool SuppressLikeabilityAlert { get; set; }
    /// <summary>
    /// Android Mobile = 0, iOS Mobile = 1, Windows Mobile = 2, Other Mobile = 3, Windows Tablet = 4, Windows Desktop = 5, Other Tablet = 7
    /// </summary>
    Jalterel.Core.Project.Platform Platform { get; }
    /// <summary>
    /// Use this in a UI context to set a toggle switch. The underlying boolean within the app preferences
    /// is inverted, because isOnline, by default, is true.
    /// </summary>
    bool IsForcedOffline { get; }
    bool IsCertificatePinningEnabled { get; set; }
    bool IsHTTPSProxyEnabled { get; }
    bool LoginRequired { get; set; }
    bool IsLoggedIn { get; set; }
    bool UserLoggedOut { get; set; }
    bool UseGPSPriceList { get; set; }
    bool ShowCatSel { get; set; }
    bool GlobalDataSynced { get; set; }
    // this is used to prevent any job from intrumenting perform an initial sync after the first successful sync operation has succeeded.
    bool HasPerformedInitialProfileSync { get; set; }
    DateTime LastConnected { get; set; }
    DateTime LastLicenseCheck { get; set; }
    DateTime LastSyncedSuperItems { get; set; }
    string SuperItemsCountryCode { get; set; }
    string AuthToken { get; set; }
    // Used by SSO as the identifier token.  Value to be stored to send with WebService RESTful GET and POST calls as an HTTP header.
    string SSOToken { get; set; }
    // Used by SSO as the identifier token.  Value to be stored to send with WebService RESTful GET and POST calls as an HTTP header.
    string SSORefreshToken { get; set; }
    // Used by SSO as the identifier token.  Value to be stored to send with WebService RESTful GET and POST calls as an HTTP header.
    string SSOIdentityToken { get; set; }
    /// <summary>
    /// Authentication Cookie (from logging in through the webservice)
    /// </summary>
    Cookie AuthCookie { get; set; }
    /// <summary>
    /// Domain, name and value are kept as separate strings next to AuthCookie, so that the cookie
    /// can be stored and rebuilt from plain values.
    /// </summary>
    string AuthCookieDomain { get; set; }
    string AuthCookieName { get; set; }
    string AuthCookieValue { get; set; }
    string FendanexID { get; set; }
    string FederatedEmail { get; set; }
    /// <summary>
    /// This instance is the driver for which data is visible and syncing to the cloud
    /// <para>-1 = No Cloud Account</para>
    /// <para>0 = Jalterel Service Center (XSC)</para>
    /// <para>Any other positive values are instances within Xactnet</para>
    /// <para>Defaults to 0, which is the XSC instance</para>
    /// </summary>
    int InstanceId { get; set; }
    string InstanceName { get; set; }
    bool IsXactContentsInstance { get; set; }
    /// <summary>
    /// This has only a getter, so it is worked out rather than stored.
    /// </summary>
    int BaseInstanceId { get; }
    string UserCode { get; set; }
    long Xid { get; set; }
    // used to escape the situation where the server will sometimes ignore requests for a list of price lists by country and return a list of price list objects with entries
    // that have a value of -1 for the timestamp property.
    bool RequestPriceListByName { get; set; }
    // used to hold the five most Special Symbols that the user inserts into an estimating line items note fields multi-line and single-line input controls.
    int[] RecentlyUsedSymbols { get; set; }
    // stores the per-estimate purchase status. Utilized in PowerXM in conjunction with In-App purchases and estimate type.
    bool IsPayPerEstimate { get; set; }
    string DefaultCurrencySymbol { get; }
    string ReportsCultureCode { get; set; }
    #endregion BaseProperties

    #region CoreProperties
    string ConvertedVersion { get; set; }
    string ProjectCurrentInUse { get; set; }
    /// <summary>
    /// Help file timestamps are kept for each pair of help type and culture.
    /// </summary>
    long GetHelpFileTimestamp(HelpFileDocs helpType, string culture);
    void SetHelpFileTimestamp(HelpFileDocs helpType, string culture, long timestamp);

    //Last country used in GPS project creation 
    string LastCountryCode { get; set; }

    /// <summary>
    /// Sync time and the in-progress flag are tracked for each profile code.
    /// </summary>
    DateTime GetProfileLastUpdated(string profileCode);
    void SetProfileLastUpdated(string profileCode, DateTime updated);
    bool GetProfileIsSyncing(string profileCode);
    void SetProfileIsSyncing(string profileCode, bool isSyncing);
    string GetReportDescription(string descKey, string defaultValue);
    void SetReportDescription(string descKey, string descValue);
    /// <summary>
    /// The cloud list is sorted by an int code, while the local list is sorted by a property name,
    /// so the two sort settings are not interchangeable.
    /// </summary>
    int CloudProjectListOrderBy { get; set; }
    bool CloudProjectListSortOrderIsAscending { get; set; }
    int CloudProjectListDisplayProjectBy { get; set; }
    bool CloudProjectListGroupingIsOn { get; set; }
    string LocalProjectPropertyNameToSortOn { get; set; }
    bool LocalProjectListSortOrderIsAscending { get; set; }
    int LocalProjectListDisplayProjectBy { get; set; }
    bool LocalProjectListGroupingIsOn { get; set; }
    bool UseVoiceEstimation { get; set; }
    bool ShouldForceUpgradeLucene { get; set; }
    bool ShouldAutoDownloadPricelist { get; set; }
    bool DontShowAutoDownloadPricelistAgain { get; set; }
    bool ShouldShowQuantityInsteadOfPrice { get; set; }
    #endregion CoreProperties

    #region AppProperties
    // product version from manifest
    string AppVersion { get; }
    // build number of app - custom
    string AppBuild { get; }
    // combination of the RegionLanguage Language and RegionLanguage RegionFormat: "en-US", "en-GB"
    string CultureCode { get; }
    // Gets the current region language format used by the app's entire UI instance.
    RegionLanguage.RegionLangFormat RegionFormat { get; }
    /// <summary>
    /// Gets the last country code found in the value stored with the key "LastCountryActive".
    /// <para>If a country code is not found in preferences, then it returns "US"</para>
    /// <para>By calling this method, you are responsible for knowing if the requested wcountry code is for a country for which an active project profile can be found.</para>
    /// </summary>
    string CurrentCountryCode { get; }
    /// <summary>
    /// Storage locations are read-only here and are worked out by the implementation.
    /// </summary>
    string DataDir { get; }
    string VolatileStorageDir { get; }
    string DatabaseDir { get; }
    string RefSearchDir { get; }
    string PriceListsDir { get; }
    string ReportsDir { get; }
    string VoiceNotesDir { get; }
    string ExternalFilesDir { get; }
    string QueueFilesDir { get; }
    string InboxDir { get; }
    string JsonFormTemplatesDir { get; }
    string SuperItemsDir { get; }
    string DeviceName { get; }
    string DeviceOSVersion { get; }
    int CoreTablesInstance { get; }
    string SyncDataFilesDir { get; }
    string ContactsJSONFile { get; }
    string RecentlyUsedItemsFile { get; }
    string RecentlyUsedContentsItemsFile { get; }
    bool AddDateTimeStampOnImages { get; set; }
    string LogFileDir { get; }
    // indicates the most recent moment in time in which the user's Ixrerio database was vacuumed.
    string LastDatabaseVacuumDate { get; set; }
    /// <summary>
    /// Key used to encrypt attachments; it is read-only.
    /// </summary>
    byte[] AttachmentEncryptionKey { get; }
    /// <summary>
    /// <para>Profiles that have been synced down</para>
    /// <para>Example: Everyone, XW-Platform, AU-CA, US-AL, US-AR, etc.</para>
    /// </summary>
    string[] SyncedProfileCodes { get; set; }
    bool HasDefaultSketchViewPreference { get; set; }
    bool DefaultChosenSketchViewIsListView { get; set; }
    string PushId { get; set; }
    BaseLoginRequestData.iOSCertOptions PushCertOptions { get; }
    bool IsSandbox { get; }
    /// <summary>
    /// Used to save off the last project profile code used when creating a project. This is used
    /// to help the UI default to the last used profile code when creating a project
    /// </summary>
    string LastCreatedProjectProfileCode { get; set; }
    ProjectType LastCreatedProjectType { get; set; }
    string LastCreatedProjectTypeOfLossCode { get; set; }
    string ApplicationIdentifier { get; }
    int? FormsCompatibilityNumberOverride { get; set; }
    /// <summary>
    /// Used to track projects that have been duplicated using the pattern of newprojectguidhere=oldprojectguidhere
    /// <para>IF the guid has not pattern in the preferences, then the passed in guid is returned</para>
    /// </summary>
    /// <param name="projectGuid"></param>
    /// <returns></returns>
    string GetGuidBeingUsedToDuplicateProject(string projectGuid);
    /// <summary>
    /// Used to track projects that have been duplicated
    /// </summary>
    /// <param name="duplicatedProjectGuid">The guid of the new project</param>
    /// <param name="originalProjectGuid">The guid of the original project</param>
    void SetGuidBeingUsedToDuplicateProject(string duplicatedProjectGuid, string originalProjectGuid);

    /// <summary>
    /// How many times form templates have been re-downloaded due to corruption. This has comes into play when the zip library malfunctions and files become corrupt, no longer valid formstemplate json files.
    /// </summary>
    int RedownloadedFormTemplatesCount { get; set; }
    #endregion AppProperties
  }
}
