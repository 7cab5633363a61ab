using System;
using Shared.Data;
using Jalterel.Core.Project;
using Ixrerio.Data.NetworkingModels;
using Jalterel.Core.Collections;
using System.Net;

namespace Shared.Interfaces
{
    public interface IPreferences
    {
        #region fields/properties
        void SetBoolValue(string key, bool value);

        bool GetBoolValue(string key, bool defaultValue);

        /// <summary>
        /// Stored as an int rather than an enum, so any value read back has to be checked against
        /// the known auth types by the caller.
        /// </summary>
        int CloudPrintAuthType { get; set; }

        string CloudPrintEmail { get; set; }

        /// <summary>
        /// The base URL that points to a specific Project Connect region.
        /// </summary>
        string BaseUrl { get; set; }
        string SSOAuthorityUrl { get; set; }
        /// <summary>
        /// An override is kept apart from the region found by sign-in so a chosen region can be
        /// cleared without losing the normal one.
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

        int ProjectCloseCount { get; set; }

        int ProjectCreatedCount { get; set; }

        bool SuppressLikeabilityAlert { get; set; }

        Platform Platform { get; }

        /// <summary>
        /// Read-only here; forced-offline state is decided by the implementation, not set through
        /// this contract.
        /// </summary>
        bool IsForcedOffline { get; }

        bool IsCertificatePinningEnabled { get; set; }

        bool IsHTTPSProxyEnabled { get; }

        bool LoginRequired { get; set; }

        bool IsLoggedIn { get; set; }

        /// <summary>
        /// As a signifier for Sync Now behaviors, this will tell us if the user is logged in but intentionally logged out.
        /// If true, we will display 'Log in' as the nav title option
        /// </summary>
        bool UserLoggedOut { get; set; }

        /// <summary>
        /// Used to gather carrier profile data from GPS in US
        /// </summary>
        bool UseGPSPriceList { get; set; }

        bool ShowCatSel { get; set; }

        bool GlobalDataSynced { get; set; }

        bool HasPerformedInitialProfileSync { get; set; }

        /// <summary>
        /// value stored here will persist between closing and restarting the app.
        /// This will be used to calculate the "Last Refreshed" label on the project list
        /// screen, with logic that relies on this in combination with IsForcedOffline
        /// </summary>
        DateTime LastConnected { get; set; }

        /// <summary>
        /// Paired with Constants.LICENSE_CHECK_DURATION_HOURS to decide when the next license check
        /// is due.
        /// </summary>
        DateTime LastLicenseCheck { get; set; }

        DateTime LastSyncedSuperItems { get; set; }

        /// <summary>
        /// This is the auth token last updated in the server.  I believe the server sends back a
        /// different auth token on its discretion, you can't predicit it.  Look at other methods
        /// at this class to see how the token is being updated with status code 401. 
        /// </summary>
        string AuthToken { get; set; }

        /// <summary>
        /// The SSO access, refresh and identity tokens are stored separately from AuthToken, so
        /// clearing one sign-in path leaves the other untouched.
        /// </summary>
        string SSOToken { get; set; }
        string SSORefreshToken { get; set; }
        string SSOIdentityToken { get; set; }
        /// <summary>
        /// The cookie is also kept as separate domain, name and value strings, which can be saved
        /// as plain text where a Cookie object cannot.
        /// </summary>
        Cookie AuthCookie { get; set; }
        string AuthCookieDomain { get; set; }
        string AuthCookieName { get; set; }
        string AuthCookieValue { get; set; }

        /// <summary>
        /// FendanexID is used to automatically sign in the user the next time
        /// they use their FendanexID to sign in to the application.  This is cached in
        /// the json Preferences file.
        /// </summary>
        string FendanexID { get; set; }

        /// <summary>
        /// Email from federated identity - this is where clients store user info.
        /// </summary>
        string FederatedEmail { get; set; }

        /// <summary>
        /// Instance ID is used when making calls to the server application.  Essentially
        /// this is the api we are connecting too.  0 used to be demo, now 0 is the base instance.  Will make zero the syncing instance until we can tell what instance the server
        /// thinks we are on without knowing our login.
        /// </summary>
        int InstanceId { get; set; }

        /// <summary>
        /// name of the ID that we used to log in. Usually a number, which is the xwid.
        /// </summary>
        string InstanceName { get; set; }

        /// <summary>
        /// Represents the "real" or "default" Project Connect instance ID.
        /// The app will always return to this instance if a user has launched
        /// a "demo" or "test" version of Project Connect from events such as:
        ///
        /// * the login screen
        /// * switching between carrier profiles
        /// </summary>
        int BaseInstanceId { get; }

        /// <summary>
        /// Atlas Support code (env code) for localization
        /// </summary>
        string UserCode { get; set; }

        /// <summary>
        /// The "user zone" used to store the user's local time zone for the Atlas calls
        /// </summary>
        long Xid { get; set; }

        /// <summary>
        /// When true, price lists are asked for by name instead of by postal code lookup.
        /// </summary>
        bool RequestPriceListByName { get; set; }

        /// <summary>
        /// A list of items that the user recently modified. Goes from most recent to least recent.
        /// </summary>
        int[] RecentlyUsedSymbols { get; set; }

        bool IsPayPerEstimate { get; set; }

        string DefaultCurrencySymbol { get; }

        // This is an extension to the culture name, andd represents
        // which reports code the application chose.
        // This value should be set once, because once you have chosen an ASL profile, you should stick
        // with the ASL version of the langauge up until the application is migrated.
        // (I.e. because en-GB and en-US are actually the same, we want to lock reports.en-US, as even
        // though the codes are the same, the users might wish to see the conservation charts as ACV.
        string ReportsCultureCode { get; set; }

        string ConvertedVersion { get; set; }

        /// <summary>
        /// use this to verify ProjectCurrentInUse in the grid once project is loaded and displayed
        /// in the grid.  ProjectInfoPopupViewController.  This is tested prior to any remote backup
        /// and must agree.  Within the Batch Process Screen  The client controller tests for the
        /// same name. 
        /// This value will be cleared when a project is loaded successfully into working grid.
        /// </summary>
        string ProjectCurrentInUse { get; set; }

        /// <summary>
        /// Help file timestamps are kept per document type and per culture, so a newer PDF in one
        /// language does not mark the others as current.
        /// </summary>
        long GetHelpFileTimestamp(HelpFileDocs helpType, string culture);

        void SetHelpFileTimestamp(HelpFileDocs helpType, string culture, long timestamp);
        #endregion
        #region methods

	    /// <summary>
	    /// Jalterel's region can be auto-determined by the device locale, but the user
	    /// may need to choose a specific region and language combination their company
	    /// is using.
	    /// </summary>
	    string LastCountryCode { get; set; }

	    /// <summary>
	    /// Keyed by profile code; each carrier profile has its own last-update time and syncing
	    /// flag.
	    /// </summary>
	    DateTime GetProfileLastUpdated(string profileCode);
	    void SetProfileLastUpdated(string profileCode, DateTime updated);

	    /// <summary>
	    /// A syncing flag left true after a failed or interrupted sync will still read as syncing
	    /// until something clears it.
	    /// </summary>
	    bool GetProfileIsSyncing(string profileCode);
	    void SetProfileIsSyncing(string profileCode, bool isSyncing);

        string GetReportDescription(string descKey, string defaultValue);
        void SetReportDescription(string descKey, string descValue);

        #endregion

        // +Cloud and Local Projects List Sort/Filter

        int CloudProjectListOrderBy { get; set; }
        /// <summary>
        /// Cloud and local project lists keep separate sort and filter settings so switching lists
        /// keeps each one's view.
        /// </summary>
        bool CloudProjectListSortOrderIsAscending { get; set; }
        int CloudProjectListDisplayProjectBy { get; set; }
        bool CloudProjectListGroupingIsOn { get; set; }

        int LocalProjectListOrderBy { get; set; }
        bool LocalProjectListSortOrderIsAscending { get; set; }
        int LocalProjectListDisplayProjectBy { get; set; }
        bool LocalProjectListGroupingIsOn { get; set; }

        // -Cloud and Local Projects List Sort/Filter

	    bool UseVoiceEstimation { get; set; }

        /// <summary>
        /// This is used when the LuceneInstallHandler executes, so that it re-creates Lucene indexes.
        /// </summary>
	    bool ShouldForceUpgradeLucene { get; set; }

        /// <summary>
        /// If user contacts the GARDERA profile for the first time we should download the pricelist in background automatically
        /// </summary>
	    bool ShouldAutoDownloadPricelist { get; set; }
  

        /// <summary>
        /// The auto-download pricelist has been toggled off.
        /// </summary>
        bool DontShowAutoDownloadPricelistAgain { get; set; }

        bool ShouldShowQuantityInsteadOfPrice { get; set; }

		// These values come from the Info.plist on iOS
		string AppVersion { get; }
		string AppBuild { get; }
        string CultureCode { get; }
        Core.Sys.RegionLanguage.RegionLangFormat RegionFormat { get; }

        // The country code that owns this installation.  If the user logs into a different country the base install will
        // change to that country. The damage app only supports one country base at a time. See ATLRegion for available codes.
        string CurrentCountryCode { get; }
    
        string DataDir { get; }
        string VolatileStorageDir { get; }
        string DatabaseDir { get; }
        string RefSearchDir { get; }
        string PriceListsDir { get; }
        string ReportsDir { get; }
		string VoiceNotesDir { get; }
        string ExternalFilesDir { get; }
        string ThumbnailCacheDir { get; }
        string QueueFilesDir { get; }
        string InboxDir { get; }
	    string SuperItemsDir { get; }

	    string DeviceName { get; }
	    string DeviceOSVersion { get; }
		/// <summary>
		/// The instance id of the core fendanex 
		/// tables, you will need to add 100 if using test environment.
		/// </summary>
		int CoreTablesInstance { get; }

        string SyncDataFilesDir { get; }

        string ContactsJSONFile { get; }

        string RecentlyUsedItemsFile { get; }

        // The two options for adding Datetime / Longitude / Latitude on the attached pics, in the camera app and in the damage app on samsung devices
        bool AddDateTimeStampOnImages { get; set; }
        String LogFileDir { get; }

	    string LastDatabaseVacuumDate { get; set; }

        /// <summary>
        /// Key used for attachments stored on the device; changing it would leave earlier
        /// attachments unreadable.
        /// </summary>
        byte[] AttachmentEncryptionKey { get; }

        /// <summary>
        /// Raw store for synced profile codes; IProfileHelper reads and writes sync state on top of
        /// this.
        /// </summary>
        string[] SyncedProfileCodes { get; set; }

        bool HasDefaultSketchViewPreference { get; set; }
        /// <summary>
        /// Only meaningful when HasDefaultSketchViewPreference is true.
        /// </summary>
        bool DefaultChosenSketchViewIsListView { get; set; }

        string PushId { get; set; }
        BaseLoginRequestData.iOSCertOptions PushCertOptions { get; }

        // this value is used to determine whether the build is was for internal distribution or sent to
        // app store.  The nativeapp build scripts handles setting this value before it is complied.
        bool IsSandbox { get; }

	    string LastCreatedProjectProfileCode { get; set; }

        ProjectType LastCreatedProjectType { get; set; }

        string LastCreatedProjectTypeOfLossCode { get; set; }

        // The unique identifier used across ValbenixMobile and Damage3 to denote which app origionated a valbenix account
        string ApplicationIdentifier { get; }
    }
}
