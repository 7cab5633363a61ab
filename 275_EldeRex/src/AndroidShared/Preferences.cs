using System;
using System.IO;
using System.Globalization;
using System.Net;
using NetCookie = System.Net.Cookie; //Since there is another cookie named Cookie.
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.OS;
using Java.Lang;
using Java.Lang.Reflect;
using Android.Content;
using Android.Net;
using Android.Telephony;
using Sketch.Utils;
using Android.Views;
using System.Text;
using Core.Sys;
using Shared.Models;
using Shared.Util;
using Java.Util;
using Core.Data;
using Newtonsoft.Json;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Android.Locations;
using EldeRex.AndroidShared.Utilities.ProjectClosed;
using Shared.IoC;
using Ixrerio.Busi.EstimateData;
using Shared.Cryptography;
using System.IO.Abstractions;
using Shared.Logging;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Shared.SyncQueue.Estimate.QueueTasks;

namespace EldeRex.AndroidShared
{
	/// <summary>
	/// Process-wide store for app settings, backed by one Android SharedPreferences file named
	/// "xm8prefs". Every setter writes with Commit(), so the value is on disk before the setter
	/// returns and a read right after sees it. Getters return their fallback until a key is first
	/// written.
	/// </summary>
	public class Preferences : Shared.Interfaces.IPreferences
	{

		static object padlock = new object ();
		static Preferences _instance;

		/// <summary>
		/// Double-checked lock: the outer null test skips the lock once the instance exists. The
		/// inner test stops two threads that both saw null from building two instances.
		/// </summary>
		public static Preferences Instance {
			get {
				if (_instance == null) {
					lock (padlock) {
						if (_instance == null) {
							_instance = new Preferences ();
						}
					}
				}

				return _instance;
			}
		}

        #region constants
        private const string Xm8Prefs = "xm8prefs";
        private const string BaseUrlKey = "baseurl";
        private const string SSOAuthorityUrlKey = "SSOAuthorityUrl";
        private const string IsCustomBaseUrlKey = "IsCustomBaseUrl";
        private const string RegionOverrideKey = "RegionOverride";
        private const string EnvironmentOverrideKey = "EnvironmentOverride";
        private const string EnvironmentConfigXmlOverrideKey = "EnvironmentConfigXmlOverride";
        private const string HasCarrierProfileKey = "hasCarrierProfile";
        private const string InstallIdKey = "installId";
        private const string LoginRequiredKey = "loginRequired";
        private const string IsLoggedInKey = "isLoggedIn";
        private const string UserLoggedOutKey = "userLoggedOutKey";
        private const string UseGPSPriceListKey = "useGPSPriceListKey";
        private const string GlobalDataSyncedKey = "GlobalDataSyncedKey";
        private const string LastConnectedKey = "lastConnectedTime";
        private const string LastLicenseCheckKey = "lastLicenseCheckTime";
        private const string LastSyncedSuperItemsKey = "lastSyncedSuperItemsTime";
        private const string SuperItemsCountryCodeKey = "ItemsCountryCode";
        private const string ProfileLastUpdatedKey = "profileLastUpdatedKey";
        private const string ProfileIsSyncingKey = "profileIsSyncingKey";
        private const string LocalProjectDuplicatedKey = "localProjectDuplicatedKey";
        private const string FendanexIDKey = "fendanexID";
        private const string FederatedEmailKey = "FederatedEmail";
        private const string InstanceKey = "instance";
        private const string UserCodeKey = "usercode";
        private const string CloudPrintAuthTypeKey = "CloudPrintAuthType";
        private const string CloudPrintEmailKey = "CloudPrintEmail";
        private const string CloudPrintPrinterKey = "CloudPrintPrinter";
        private const string RequestPLByNameKey = "RequestPLByName";
        private const string RegionLanguageKey = "RegionLanguage";
        private const string LastSmartObjectTimeKey = "lastSmartObjectTime";

        private const string UserUnlockCodeKey = "UserUnlockCodeKey";
        private const string WifiSyncOnlyKey = "WifiSyncOnly";
        private const string FirstRunKey = "FirstRun";
        private const string IsPayPerEstimateKey = "IsPayPerEstimate";
        private const string RefreshOnLaunchKey = "RefreshDataOnAppLaunch";
        private const string DeviceNameKey = "DeviceName";
        private const string DefaultCurrencySymbolKey = "DefaultCurrencySymbol";
        private const string ReportsCultureCodeKey = "ReportsCultureCode";
        private const string HasChosenProfilesKey = "hasChosenProfiles";
        private const string HelpFileTimestampKey = "HelpFileTimeStamp";

        private const string AuthTokenKey = "AuthToken";
        private const string AuthCookieDomainKey = "AuthCookieDomain";
        private const string AuthCookieNameKey = "AuthCookieName";
        private const string AuthCookieValueKey = "AuthCookieValue";

        private const string SSOTokenKey = "SSOToken";
        private const string SSORefreshTokenKey = "SSORefreshToken";
        private const string SSOIdentityTokenKey = "SSOIdentityToken";

        private const string CoreTablesInstanceKey = "CoreTablesInstance";
        private const string DefaultCountryKey = "DefaultCountry";
        private const string CurrentMapType = "CurrentMapType";
        private const string ConvertedVersionKey = "ConvertedVersion";
        private const string StartUpHelpFileNameKey = "StartUpHelpFileName";
        private const string AvgDBConnTimeMilliSecsKey = "AvgDBConnTimeMilliSecs";
        private const string AverageMemberVarsTimeKey = "AverageMemberVarsTime";
        private const string VoiceEnabledKey = "VoiceEnabledKey";
        private const string SketchCamHeightKey = "SketchCamHeight";
        private const string CloudProjectListOrderByKey = "CloudProjectListOrderBy";
        private const string CloudProjectListSortOrderIsAscendingKey = "CloudProjectListSortOrderKeyIsAscending";
        private const string CloudProjectListDisplayProjectByKey = "CloudProjectListDisplayProjectBy";
        private const string CloudProjectListGroupingIsOnKey = "CloudProjectListGroupingIsOn";
        private const string LocalProjectPropertyNameToSortOnKey = "LocalProjectPropertyNameToSortOn";
        private const string LocalProjectListSortOrderIsAscendingKey = "LocalProjectListSortOrderKeyIsAscending";
        private const string LocalProjectListDisplayProjectByKey = "LocalProjectListDisplayProjectBy";
        private const string LocalProjectListGroupingIsOnKey = "LocalProjectListGroupingIsOn";
        private const string FavoriteSymbolsKey = "FavoriteSymbols";
        private const string SketchCamVideoShownKey = "SketchCamVideoPlayed";
        private const string SketchCamUnsupportedMsgShownKey = "SketchCamUnsupportedMsgShown";
        private const string DefaultSketchViewSelectedKey = "DefaultSketchViewSelectedKey";
        private const string IsListViewDefaultKey = "IsListViewDefaultKey";
        private const string LastViewedTipsVersionCodeKey = "LastViewedTipsVersionCodeKey";
        private const string LastVersionCreatedKey = "LastVersionCreated";
        private const string LastVersionRatedKey = "LastVersionRated";
        private const string ProjectCloseCountKey = "ProjectCloseCount";
        private const string ProjectCreatedCountKey = "ProjectCreatedCount";
        private const string ShouldShowPayPerEstimateAccountConfirmMessageKey = "ShouldShowPayPerEstimateAccountConfirmMessage";
        private const string InstanceNameKey = "InstanceName";
        private const string UseVoiceEstimationKey = "UseVoiceEstimation";
        private const string CertificatePinningEnabledKey = "CertificatePinningEnabled";
        private const string DefaultDistoKey = "DefaultDisto";
        private const string ShowCatSelKey = "ShowCatSelKey";
        private const string AddDateTimeStampOnImagesKey = "AddDateTimeStampOnImages";
        private const string SuppressLikeabilityAlertKey = "SuppressLikeabilityAlert";
        private const string LastDatabaseVacuumDateKey = "LastDatabaseVacuumDate";
        private const string LastCountryCodeKey = "LastCountryCode";
        private const string CurrentCountryCodeKey = "CurrentCountryCode";
        private const string ApplicationRegionKey = "ApplicationRegion";
        private const string PushIdKey = "PushId";
        private const string ShouldShowQuantityInsteadOfPriceKey = "ShouldShowQuantityInsteadOfPrice";
        private const string InitialInstallKey = "InitialInstall";
        private const string SyncedProfileCodesKey = "SyncedProfileCodes";
        private const string NotificationsWhileClosedKey = "NotificationsWhileClosed";
        private const string ProjectTypeFilterAllUncheckedKey = "ProjectTypeFilterAllUnchecked";
        private const string XidKey = "Xid";
        private const string HasDefaultSketchViewPreferenceKey = "HasDefaultSketchViewPreference";
        private const string DefaultChosenSketchViewIsListViewKey = "DefaultChosenSketchViewIsListView";
        private const string ShouldForceLuceneIndicesKey = "ShouldForceUpgradeLucene";
        private const string ShouldShowAppRatingsDialogKey = "ShouldShowAppRatingsDialogKey";
        private const string CommonItemsDataBaseVersionKey = "CommonitemsDatabaseVersion";
        private const string LastCreatedProjectProfileCodeKey = "LastCreatedProjectProfileCode";
        private const string LastCreatedProjectTypeKey = "LastCreatedProjectType";
        private const string LastCreatedProjectTypeOfLossCodeKey = "LastCreatedProjectTypeOfLossCode";
        private const string FormsCompatibilityNumberOverrideKey = "FormsCompatibilityNumberOverride";
        private const string HttpsProxyPropertyName = "https.proxyHost";
        private const string ProjectsToDeleteKey = "ProjectsToDelete";
        private const string IsXactContentsInstanceKey = "IsXactContentsInstanceKey";
        private const string RedownloadedFormTemplatesCountKey = "RedownloadedFormTemplatesCountKey";

        #endregion

        private Preferences ()
		{
			// All keys below live in this single file. The key strings are the stored format, so
			// renaming one orphans the value already saved under it.
			Prefs = Application.Context.GetSharedPreferences (Xm8Prefs, FileCreationMode.Append);
		}

		ISharedPreferences Prefs {
			get;
			set;
		}

		public bool IsSandbox
		{
			get
			{
				return false;
			}
		}

		public bool VoiceEnabled
		{
			get
			{
				return Prefs.GetBoolean(VoiceEnabledKey, true);
			}

			set
			{
				Prefs.Edit().PutBoolean(VoiceEnabledKey, value).Commit();
			}
		}

		public bool IsBeta
		{
			get
			{
				return true;
			}
		}

		public string ExternalStorageDir
		{
			get
			{
				// Passing null asks for the app's own external files root rather than a typed
				// subfolder. Both this path and PublicDownloadDir are derived from it.
				return new ContextWrapper(Application.Context).GetExternalFilesDir(null).AbsolutePath;
			}
		}

		public string PublicDownloadDir
		{
			get
			{
				return System.IO.Path.Combine(ExternalStorageDir, Android.OS.Environment.DirectoryDownloads);
			}
		}

		public string UserUnlockCode
		{
			get
			{
				return Prefs.GetString(UserUnlockCodeKey, "");
			}
			set
			{
				Prefs.Edit().PutString(UserUnlockCodeKey, value).Commit();
			}
		}


		public bool SketchCamUnsupportedMsgShown
		{
			get
			{
				return Prefs.GetBoolean(SketchCamUnsupportedMsgShownKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(SketchCamUnsupportedMsgShownKey, value).Commit();
			}
		}

		public bool SketchCamVideoShown
		{
			get
			{
				return Prefs.GetBoolean(SketchCamVideoShownKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(SketchCamVideoShownKey, value).Commit();
			}
		}

		public bool FirstRun
		{
			get
			{
				return Prefs.GetBoolean(FirstRunKey, true);
			}
			set
			{
				Prefs.Edit().PutBoolean(FirstRunKey, value).Commit();
			}
		}

		public bool DataRefreshOnAppLaunch
		{
			get
			{
				return Prefs.GetBoolean(RefreshOnLaunchKey, true);
			}
			set
			{
				Prefs.Edit().PutBoolean(RefreshOnLaunchKey, value).Commit();
			}
		}

		#region Authentication Token and Cookie

		public string AuthToken
		{
			get
			{
				// A null stored value is returned as null without decrypting. Only values written
				// through the setter are in encrypted form.
				string value = Prefs.GetString(AuthTokenKey, null);
				if (value == null)
				{
					return null;
				}
				return Shared.Util.Encryption.Decrypt(value);
			}
			set
			{
				// The token is encrypted before it is stored, so the raw preference holds only
				// ciphertext. Writing directly to AuthTokenKey would bypass this and break the
				// getter's Decrypt.
				string enValue = Shared.Util.Encryption.Encrypt(value);
				Prefs.Edit().PutString(AuthTokenKey, enValue).Commit();
			}
		}

		public NetCookie AuthCookie
		{
			get
			{
				// A cookie is built only when both name and value are non-empty, otherwise the
				// result is null. The domain may be null or empty and still produce a cookie.
				NetCookie cookie = null;

				string domain = AuthCookieDomain;
				string name = AuthCookieName;
				string value = AuthCookieValue;

				if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(value))
				{
					cookie = new NetCookie { Domain = domain, Name = name, Value = value };
				}

				return cookie;
			}
			set
			{
				// The value must not be null, because its members are read without a check. Each
				// part goes through its own encrypting setter, so three separate commits happen
				// and are not atomic.
				AuthCookieDomain = value.Domain;
				AuthCookieName = value.Name;
				AuthCookieValue = value.Value;
			}
		}

		public string AuthCookieDomain
		{
			get
			{
				// This getter and the two after it follow the same rule as AuthToken: null passes
				// through, and anything else is decrypted.
				string value = Prefs.GetString(AuthCookieDomainKey, null);
				if (value == null)
				{
					return null;
				}
				return Shared.Util.Encryption.Decrypt(value);
			}
			set
			{
				string enValue = Shared.Util.Encryption.Encrypt(value);
				Prefs.Edit().PutString(AuthCookieDomainKey, enValue).Commit();
			}
		}

		public string AuthCookieName
		{
			get
			{
				string value = Prefs.GetString(AuthCookieNameKey, null);
				if (value == null)
				{
					return null;
				}
				return Shared.Util.Encryption.Decrypt(value);
			}
			set
			{
				string enValue = Shared.Util.Encryption.Encrypt(value);
				Prefs.Edit().PutString(AuthCookieNameKey, enValue).Commit();
			}
		}

		public string AuthCookieValue
		{
			get
			{
				string value = Prefs.GetString(AuthCookieValueKey, null);
				if (value == null)
				{
					return null;
				}
				return Shared.Util.Encryption.Decrypt(value);
			}
			set
			{
				string enValue = Shared.Util.Encryption.Encrypt(value);
				Prefs.Edit().PutString(AuthCookieValueKey, enValue).Commit();
			}
		}

		public string SSOToken
		{
			get
			{
				// Unlike AuthToken and the cookie parts, the three SSO values are stored and
				// returned as plain strings with no encryption.
				return Prefs.GetString(SSOTokenKey, null);
			}

			set
			{
				Prefs.Edit().PutString(SSOTokenKey, value).Commit();
			}
		}

		public string SSORefreshToken
		{
			get
			{
				return Prefs.GetString(SSORefreshTokenKey, null);
			}

			set
			{
				Prefs.Edit().PutString(SSORefreshTokenKey, value).Commit();
			}
		}

		public string SSOIdentityToken
		{
			get
			{
				return Prefs.GetString(SSOIdentityTokenKey, null);
			}

			set
			{
				Prefs.Edit().PutString(SSOIdentityTokenKey, value).Commit();
			}
		}

		#endregion

		#region LayoutDetection

		public bool SmallScreen => XactApplication.Instance.Resources.GetBoolean(Resource.Boolean.isSmallScreen);

		public bool ListViewTablet => XactApplication.Instance.Resources.GetBoolean(Resource.Boolean.listViewTablet);

		#endregion

		#region MapCache
		public int MapType
		{
			get
			{
				// Falls back to the Google Maps normal map type when nothing has been chosen.
				return Prefs.GetInt(CurrentMapType, Android.Gms.Maps.GoogleMap.MapTypeNormal);
			}
			set
			{
				Prefs.Edit().PutInt(CurrentMapType, value).Commit();
			}
		}

		#endregion MapCache

		#region Help File Wrapper Methods
		public long GetHelpFileTimestamp(Ixrerio.Data.NetworkingModels.HelpFileDocs helpType, string culture)
		{
			// The preference key is the help type's stamp followed by the culture, e.g. stamp +
			// "en-US". Each help document therefore keeps a separate timestamp per culture, and
			// the default is 0.
			string stamp = HelpFileModel.GetHelpFileStampByType(helpType);
			return (Prefs.GetLong(stamp + culture, 0));
		}

		public void SetHelpFileTimestamp(Ixrerio.Data.NetworkingModels.HelpFileDocs helpType, string culture, long timestamp)
		{
			string stamp = HelpFileModel.GetHelpFileStampByType(helpType);
			Prefs.Edit().PutLong(stamp + culture, timestamp).Commit();
		}

		#endregion

		#region Start Up Help File
		/// <summary>
		/// Generic accessors that take a caller-supplied key. Any key string used here shares the
		/// same file as the named keys above.
		/// </summary>
		public void SetBoolValue(string key, bool value)
		{
			Prefs.Edit().PutBoolean(key, value).Commit();
		}

		public bool GetBoolValue(string key, bool defaultValue)
		{
			return Prefs.GetBoolean(key, defaultValue);
		}
		#endregion

		/// <summary>
		/// The description key comes from the caller and is used verbatim as the preference key.
		/// </summary>
		public string GetReportDescription(string descKey, string defaultValue)
		{
			return Prefs.GetString(descKey, defaultValue);
		}

		public void SetReportDescription(string descKey, string descValue)
		{
			Prefs.Edit().PutString(descKey, descValue).Commit();
		}

		public bool IsCertificatePinningEnabled
		{
			get
			{
				return Prefs.GetBoolean(CertificatePinningEnabledKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(CertificatePinningEnabledKey, value).Commit();
			}
		}

		public bool IsHTTPSProxyEnabled
		{
			// Reading this property has a side effect. When the JVM has an https.proxyHost system
			// property set, certificate pinning is switched off and stored as off, so traffic
			// through the proxy is not rejected by pinning.
			get
			{
				//MA-2024: Provide exception for Proxy server to avoid Cert pinning exceptions.
				bool httpsProxyEnabled = true;
				// Get current HTTPS proxy setting
				string currentHttpsProxySetting = Java.Lang.JavaSystem.GetProperty(HttpsProxyPropertyName);

				// An empty or missing proxy host counts as no proxy. In that case the pinning
				// setting is left as it is.
				if (string.IsNullOrEmpty(currentHttpsProxySetting))
				{
					httpsProxyEnabled = false;
				}
				else
				{
					IsCertificatePinningEnabled = false;
				}
				return httpsProxyEnabled;
			}
		}

		public int CloudPrintAuthType
		{
			get
			{
				return Prefs.GetInt(CloudPrintAuthTypeKey, 0);
			}
			set
			{
				Prefs.Edit().PutInt(CloudPrintAuthTypeKey, value).Commit();
			}
		}

		public string CloudPrintEmail
		{
			get
			{
				return Prefs.GetString(CloudPrintEmailKey, "");
			}
			set
			{
				Prefs.Edit().PutString(CloudPrintEmailKey, value).Commit();
			}
		}

		public string CloudPrintPrinter
		{
			get
			{
				return Prefs.GetString(CloudPrintPrinterKey, "");
			}
			set
			{
				Prefs.Edit().PutString(CloudPrintPrinterKey, value).Commit();
			}
		}

		/// <summary>
		/// sets and gets the base url to use.
		/// </summary>
		public string BaseUrl
		{
			get
			{
				// The stored URL, or the default one when none is stored, is passed through the
				// migration helper on every read. The returned value can therefore differ from
				// what the setter wrote.
				return MobileLoginUtil.GetMigratedBaseUrl(Prefs.GetString(BaseUrlKey, MobileLoginUtil.DefaultBaseUrl));
			}
			set
			{
				// Order matters: the value is persisted first, then pushed into the live network
				// configuration, then S3 is re-initialised. After the setter returns, every client
				// uses the new URL.
				Prefs.Edit().PutString(BaseUrlKey, value).Commit();
				IoCContainer.Instance.Resolve<INetworkFactory>().Configuration.BaseUrl = value;
				NetworkFactoryInitializer.InitializeS3(new CryptoFileSystem());
#if false // 262's FormActionServiceCaller is out (its FormActionService is held by no part); InitializationService registers none.
				var formActionServiceCaller = IoCContainer.Instance.Resolve<FormActionServiceCaller>();
				string formsActionServiceBaseUrl = MobileLoginUtil.GetFormsActionServiceBaseUrl(value);
				formActionServiceCaller.SetBaseUrl(formsActionServiceBaseUrl);
#endif
			}
		}

		public void ClearBaseUrl()
		{
			// Removing the key makes the getter fall back to the default URL again. Only the
			// stored value changes, and the live network configuration keeps whatever was set
			// last.
			Prefs.Edit().Remove(BaseUrlKey).Commit();
		}

		public string SSOAuthorityUrl
		{
			get
			{
				return Prefs.GetString(SSOAuthorityUrlKey, MobileLoginUtil.DefaultAuthorityUrl);
			}
			set
			{
				Prefs.Edit().PutString(SSOAuthorityUrlKey, value).Commit();
			}
		}

		public bool IsCustomBaseUrl
		{
			get => Prefs.GetBoolean(IsCustomBaseUrlKey, false);
			set => Prefs.Edit().PutBoolean(IsCustomBaseUrlKey, value).Commit();
		}

		/// <summary>
		/// -1 (Unknown of ApplicationRegionEnum and ApplicationEnvironmentEnum) when no override is stored.
		/// </summary>
		public int RegionOverride
		{
			get => Prefs.GetInt(RegionOverrideKey, -1);
			set => Prefs.Edit().PutInt(RegionOverrideKey, value).Commit();
		}

		public int EnvironmentOverride
		{
			get => Prefs.GetInt(EnvironmentOverrideKey, -1);
			set => Prefs.Edit().PutInt(EnvironmentOverrideKey, value).Commit();
		}

		public string EnvironmentConfigXmlOverride
		{
			get => Prefs.GetString(EnvironmentConfigXmlOverrideKey, null);
			set => Prefs.Edit().PutString(EnvironmentConfigXmlOverrideKey, value).Commit();
		}

		public double SketchCamHeight
		{
			get
			{
				// Stored as a float, so the double passed to the setter loses precision. The
				// default is 4.5.
				return Prefs.GetFloat(SketchCamHeightKey, 4.5f);
			}
			set
			{
				Prefs.Edit().PutFloat(SketchCamHeightKey, (float)value).Commit();
			}
		}

		public bool HasCarrierProfile
		{
			get
			{
				return Prefs.GetBoolean(HasCarrierProfileKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(HasCarrierProfileKey, value).Commit();
			}
		}

		public string InstallId
		{
			get
			{
				return Prefs.GetString(InstallIdKey, null);
			}
			set
			{
				Prefs.Edit().PutString(InstallIdKey, value).Commit();
			}
		}

		public DateTime LastSmartObjectTime
		{
			get
			{
				// The value is kept as a Windows file time in UTC, the format produced by
				// ToFileTimeUtc. This getter and the setter must stay in that format.
				long smartObjectTime = Prefs.GetLong(LastSmartObjectTimeKey, -1);
				return smartObjectTime < 0 ? DateTime.MinValue : DateTime.FromFileTimeUtc(smartObjectTime);
			}
			set
			{
				Prefs.Edit().PutLong(LastSmartObjectTimeKey, value.ToFileTimeUtc()).Commit();
			}
		}

		public bool LoginRequired
		{
			get
			{
				return Prefs.GetBoolean(LoginRequiredKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(LoginRequiredKey, value).Commit();
			}
		}

		public bool IsLoggedIn
		{
			get
			{
				return Prefs.GetBoolean(IsLoggedInKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(IsLoggedInKey, value).Commit();
			}
		}

		public bool UserLoggedOut
		{
			get
			{
				return Prefs.GetBoolean(UserLoggedOutKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(UserLoggedOutKey, value).Commit();
			}
		}

		public bool UseGPSPriceList
		{
			get
			{
				return Prefs.GetBoolean(UseGPSPriceListKey, true);
			}
			set
			{
				Prefs.Edit().PutBoolean(UseGPSPriceListKey, value).Commit();
			}
		}

		public bool GlobalDataSynced
		{
			get
			{
				return Prefs.GetBoolean(GlobalDataSyncedKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(GlobalDataSyncedKey, value).Commit();
			}
		}

		public bool HasPerformedInitialProfileSync
		{
			get
			{
				return Prefs.GetBoolean(HasChosenProfilesKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(HasChosenProfilesKey, value).Commit();
			}
		}

		public DateTime LastConnected
		{
			get
			{
				// A missing value reads as file time 0, which converts to the file-time epoch
				// rather than to DateTime.MinValue.
				return DateTime.FromFileTimeUtc(Prefs.GetLong(LastConnectedKey, 0));
			}
			set
			{
				Prefs.Edit().PutLong(LastConnectedKey, value.ToFileTimeUtc()).Commit();
			}
		}

		public DateTime LastLicenseCheck
		{
			get
			{
				long lastCheck = Prefs.GetLong(LastLicenseCheckKey, 0);
				// 0 is treated as "never checked" and mapped to DateTime.MinValue, so callers can
				// compare against MinValue instead of against the file-time epoch.
				if (lastCheck != 0)
				{
					return DateTime.FromFileTimeUtc(lastCheck);
				}
				else
				{
					return DateTime.MinValue;
				}
			}
			set
			{
				Prefs.Edit().PutLong(LastLicenseCheckKey, value.ToFileTimeUtc()).Commit();
			}
		}

		public DateTime LastSyncedSuperItems
		{
			get
			{
				var syncTime = Prefs.GetLong(LastSyncedSuperItemsKey, 0);
				// Same "never" mapping as LastLicenseCheck: 0 becomes DateTime.MinValue.
				if (syncTime != 0)
				{
					return DateTime.FromFileTimeUtc(syncTime);
				}
				else
				{
					return DateTime.MinValue;
				}
			}
			set
			{
				Prefs.Edit().PutLong(LastSyncedSuperItemsKey, value.ToFileTimeUtc()).Commit();
			}
		}

		public string SuperItemsCountryCode
		{
			get
			{
				return Prefs.GetString(SuperItemsCountryCodeKey, null);
			}
			set
			{
				Prefs.Edit().PutString(SuperItemsCountryCodeKey, value).Commit();
			}
		}

		public long GetHelpFileTimestamp(string culture)
		{
			// The key is ProfileLastUpdatedKey followed by the culture. It shares a prefix with
			// the per-profile timestamps below, which append a profile code instead.
			return Prefs.GetLong(Preferences.ProfileLastUpdatedKey + culture, 0);
		}

		public void SetHelpFileTimestamp(string culture, Int64 timestamp)
		{
			Prefs.Edit().PutLong(Preferences.ProfileLastUpdatedKey + culture, timestamp).Commit();
		}


		// CustomLordeVex makes it seems as though we might not need a seperate "time last updated" 
		// for each profile, but this method has been included in case it's needed later
		public DateTime GetProfileLastUpdated(string profileCode)
		{
			// The key is ProfileLastUpdatedKey followed by the profile code. A profile that was
			// never synced reads as file time 0, the file-time epoch.
			var timestamp = Prefs.GetLong(Preferences.ProfileLastUpdatedKey + profileCode, 0);
			return DateTime.FromFileTimeUtc(timestamp);
		}

		public bool GetProfileIsSyncing(string profileCode)
		{
			// Each profile gets its own flag key, ProfileIsSyncingKey followed by the code. The
			// default is false.
			return Prefs.GetBoolean(Preferences.ProfileIsSyncingKey + profileCode, false);
		}

		public void SetProfileIsSyncing(string profileCode, bool isSyncing)
		{
			Prefs.Edit().PutBoolean(Preferences.ProfileIsSyncingKey + profileCode, isSyncing).Commit();
		}

		public void SetProfileLastUpdated(string profileCode, DateTime updated)
		{
			var updateTimestamp = updated.ToFileTimeUtc();
			Prefs.Edit().PutLong(Preferences.ProfileLastUpdatedKey + profileCode, updateTimestamp).Commit();
		}

		/// <summary>
		/// Returns null when the project is not being duplicated.
		/// </summary>
		public string GetGuidBeingUsedToDuplicateProject(string projectGuid)
		{
			var projectsBeingDuplicated = GetProjectsBeingDuplicated();
			return projectsBeingDuplicated.TryGetValue(projectGuid, out var name) ? name : null;
		}

		/// <summary>
		/// Passing a non-null original adds an entry. Passing null removes the entry for
		/// duplicatedProjectGuid. Dictionary.Add throws if that key is already present, so an entry
		/// must be cleared before it is set again.
		/// </summary>
		public void SetGuidBeingUsedToDuplicateProject(string duplicatedProjectGuid, string originalProjectGuid)
		{
			var projectsBeingDulicated = GetProjectsBeingDuplicated();
			if (originalProjectGuid != null)
			{
				projectsBeingDulicated.Add(duplicatedProjectGuid, originalProjectGuid);
			}
			else
			{
				projectsBeingDulicated.Remove(duplicatedProjectGuid);
			}

			// The whole map is re-serialised as JSON and written back on every change. This is a
			// read-modify-write with no lock around it.
			Prefs.Edit().PutString(LocalProjectDuplicatedKey, JsonConvert.SerializeObject(projectsBeingDulicated)).Commit();
		}

		private Dictionary<string, string> GetProjectsBeingDuplicated()
		{
			string projectsBeingDuplicatedValue = Prefs.GetString(LocalProjectDuplicatedKey, null);
			// An absent or empty value gives a new empty map, so callers can always add to the
			// result.
			if (!string.IsNullOrEmpty(projectsBeingDuplicatedValue))
			{
				return JsonConvert.DeserializeObject<Dictionary<string, string>>(projectsBeingDuplicatedValue);
			}
			else
			{
				return new Dictionary<string, string>();
			}
		}

		public bool IsPayPerEstimate
		{
			get
			{
				return Prefs.GetBoolean(IsPayPerEstimateKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(IsPayPerEstimateKey, value).Commit();
			}
		}

		public bool WifiSyncOnly
		{
			get
			{
				return Prefs.GetBoolean(WifiSyncOnlyKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(WifiSyncOnlyKey, value).Commit();
			}
		}

		public string FendanexID
		{
			get
			{
				return Prefs.GetString(FendanexIDKey, null);
			}
			set
			{
				Prefs.Edit().PutString(FendanexIDKey, value).Commit();
			}
		}

		public string FederatedEmail
		{
			get
			{
				return Prefs.GetString(FederatedEmailKey, null);
			}
			set
			{
				Prefs.Edit().PutString(FederatedEmailKey, value).Commit();
			}
		}

		public int InstanceId
		{
			get
			{
				return Prefs.GetInt(InstanceKey, -1);
			}
			set
			{
				Prefs.Edit().PutInt(InstanceKey, value).Commit();
			}
		}

		public string UserCode
		{
			get
			{
				return Prefs.GetString(UserCodeKey, null);
			}
			set
			{
				Prefs.Edit().PutString(UserCodeKey, value).Commit();
			}
		}

		public bool RequestPriceListByName
		{
			get
			{
				return Prefs.GetBoolean(RequestPLByNameKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(RequestPLByNameKey, value).Commit();
			}
		}

		public bool ShowPayPerEstimateAccountConfirmMessage
		{
			get
			{
				return Prefs.GetBoolean(ShouldShowPayPerEstimateAccountConfirmMessageKey, true);
			}
			set
			{
				Prefs.Edit().PutBoolean(ShouldShowPayPerEstimateAccountConfirmMessageKey, value).Commit();
			}
		}

		public string CultureCode
		{
			get
			{
				// Returns the raw stored culture, or an empty string before a region has been
				// chosen. It is also the fallback for ReportsCultureCode.
				return Prefs.GetString(RegionLanguageKey, string.Empty);
			}
		}

		public RegionLanguage.RegionLangFormat RegionFormat
		{
			get
			{
				// The format is derived from the stored culture string together with the
				// global-region flag, so the same string can map differently depending on
				// RegionUtil.IsGlobal.
				return RegionLanguage.GetFormat(Prefs.GetString(RegionLanguageKey, string.Empty), RegionUtil.IsGlobal);
			}
			set
			{
				// Order: the process culture is set first, then the value is persisted, then the
				// culture header sent on network requests is updated, and finally voice is
				// toggled.
				string cultureCode = RegionLanguage.GetCulture(value);
				Cultures.Current = cultureCode;
				Prefs.Edit().PutString(RegionLanguageKey, cultureCode).Commit();
				var networkFactory = IoCContainer.Instance.Resolve<INetworkFactory>();
				if (networkFactory != null)
				{
					// CommonHeaders is read, changed and assigned back. This assignment is what
					// makes the change take effect, because the property might return a copy.
					CommonHeaders ch = networkFactory.Configuration.CommonHeaders;
					ch.CultureCode = cultureCode;
					networkFactory.Configuration.CommonHeaders = ch;
				}

				// Setting the region overwrites any earlier VoiceEnabled choice: voice is on only
				// for cultures starting with "en", e.g. "en-US" and "en-GB", and off for "fr-CA".
				VoiceEnabled = cultureCode.StartsWith("en", StringComparison.OrdinalIgnoreCase);
			}
		}

		public string ReportsCultureCode
		{
			get
			{
				// Until a reports culture is set, this follows the app's current culture through
				// CultureCode.
				return Prefs.GetString(ReportsCultureCodeKey, CultureCode);
			}
			set
			{
				Prefs.Edit().PutString(ReportsCultureCodeKey, value).Commit();
			}
		}

		public int CoreTablesInstance
		{
			get
			{
				// 0 for the non-global region and -800 for global. BaseInstanceId and InboxDir
				// both depend on this value.
				return (!RegionUtil.IsGlobal) ? 0 : -800;
			}
		}

		public string SyncDataFilesDir => Path.Combine(DataDir, "syncData");

		/// <summary>
		/// Internal app storage. All folders below except ExternalStorageDir and PublicDownloadDir
		/// sit under this root.
		/// </summary>
		public string DataDir => new ContextWrapper(Application.Context).FilesDir.Path;

		public string PriceListsDir => Path.Combine(DataDir, "PriceLists");

		public string DatabaseDir => Path.Combine(DataDir, "databases");

		/// <summary>
		/// Files that may be lost (note audio fetched for playing and the like): the app's cache folder.
		/// </summary>
		public string VolatileStorageDir => new ContextWrapper(Application.Context).CacheDir.Path;

		public string SuperItemsDir => Path.Combine(DatabaseDir, "superitems");

		public string RefSearchDir
		{
			get
			{
				// The folder name is chosen only by the region flag, e.g.
				// DataDir/refsearch/en-USrefSearch when not global.
				string culture = (!RegionUtil.IsGlobal) ? "en-USrefSearch" : "en-GBrefSearch";
				return Path.Combine(DataDir, "refsearch", culture);
			}
		}

		public string ReportsDir => Path.Combine(DataDir, "reports");

		public string PriceListCodeDir => Path.Combine(DataDir, "pricelistcode");

		public string QueueFilesDir => Path.Combine(DataDir, "queue");

		public string ExternalFilesDir => Path.Combine(DataDir, "externals");

		public string VoiceNotesDir => Path.Combine(DataDir, "voicenotes");

		public string HelpDir => Path.Combine(DataDir, "help");

		public string InboxDir
		{
			get
			{
				return Paths.GetInboxPath(CoreTablesInstance, true);
			}
		}

		#region meta data

		public string DeviceName
		{
			get
			{
				// The name is computed once and cached. Later changes to the Build values are not
				// picked up until the key is cleared.
				string deviceName = Prefs.GetString(DeviceNameKey, "");
				if (string.IsNullOrEmpty(deviceName))
				{
					string manufacturer = global::Android.OS.Build.Manufacturer;
					string model = global::Android.OS.Build.Model;
					deviceName = manufacturer + " " + model;
					string brand = global::Android.OS.Build.Brand;
					// The brand is appended only when it differs from the manufacturer, e.g.
					// "samsung SM-G991B" stays as it is, while a differing brand gives "Maker
					// Model (Brand)".
					if (!string.IsNullOrEmpty(brand) && brand != manufacturer)
					{
						deviceName += " (" + brand + ")";
					}
					Prefs.Edit().PutString(DeviceNameKey, deviceName).Commit();
				}

				return deviceName;
			}
		}

		public string GetDeviceId()
		{
			string result = InstallId;
			// A whitespace-only or missing install id is replaced by a new GUID, which is
			// persisted so later calls return the same id.
			if (string.IsNullOrWhiteSpace(result))
			{
				result = Guid.NewGuid().ToString();
				InstallId = result;
			}
			return result;
		}

		public string DefaultCurrencySymbol {
			get {
				// Falls back to the current UI culture's currency symbol while nothing is stored,
				// so the result can change with the device locale.
				return Prefs.GetString (Preferences.DefaultCurrencySymbolKey, System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.CurrencySymbol);
			}
			set {
				Prefs.Edit().PutString(Preferences.DefaultCurrencySymbolKey, value).Commit();
			}
		}

		public string DefaultCountry
		{
			get
			{
				return Prefs.GetString(Preferences.DefaultCountryKey, null);
			}
			set
			{
				Prefs.Edit().PutString(Preferences.DefaultCountryKey, value).Commit();
			}
		}

		public string BetaUnlockCode
		{
			get
			{
				return "xsbeta";
			}
		}

		public string AppVersion
		{
			get
			{
				string fullVersion = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;
				// The name is cut before the third dot to drop the build number, e.g.
				// "10.4.2.1234" gives "10.4.2". The name needs at least three dots for this.
				int index1 = fullVersion.IndexOf('.');
				int index2 = fullVersion.IndexOf('.', index1 + 1);
				int index3 = fullVersion.IndexOf('.', index2 + 1);
				return fullVersion.Substring(0, index3);
				// make sure we omit the BUILD number. we need to be able to match app version to output files for reporting
			}
		}

		/// <summary>
		/// The build number AppVersion leaves out: what follows the third dot of the version name.
		/// </summary>
		public string AppBuild
		{
			get
			{
				string fullVersion = Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;
				int index3 = fullVersion.IndexOf('.', fullVersion.IndexOf('.', fullVersion.IndexOf('.') + 1) + 1);
				return index3 < 0 ? string.Empty : fullVersion.Substring(index3 + 1);
			}
		}

		public int LastViewedTipsVersionCode
		{
			get
			{
				return Prefs.GetInt(Preferences.LastViewedTipsVersionCodeKey, -1);
			}
			set
			{
				Prefs.Edit().PutInt(Preferences.LastViewedTipsVersionCodeKey, value).Commit();
			}
		}

		public string LastVersionCreated
		{
			get
			{
				return Prefs.GetString(Preferences.LastVersionCreatedKey, null);
			}
			set
			{
				Prefs.Edit().PutString(Preferences.LastVersionCreatedKey, value).Commit();
			}
		}

		public string LastVersionRated
		{
			get
			{
				return Prefs.GetString(Preferences.LastVersionRatedKey, null);
			}
			set
			{
				Prefs.Edit().PutString(Preferences.LastVersionRatedKey, value).Commit();
			}
		}

		public int ProjectCreatedCount
		{
			get
			{
				return Prefs.GetInt(Preferences.ProjectCreatedCountKey, 0);
			}
			set
			{
				Prefs.Edit().PutInt(Preferences.ProjectCreatedCountKey, value).Commit();
			}
		}

		public int ProjectCloseCount
		{
			get
			{
				return Prefs.GetInt(Preferences.ProjectCloseCountKey, 0);
			}
			set
			{
				Prefs.Edit().PutInt(Preferences.ProjectCloseCountKey, value).Commit();
			}
		}

		public bool SuppressLikeabilityAlert
		{
			get
			{
				return Prefs.GetBoolean(Preferences.SuppressLikeabilityAlertKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(Preferences.SuppressLikeabilityAlertKey, value).Commit();
			}
		}

		public string DeviceOSVersion
		{
			get
			{
				return global::Android.OS.Build.VERSION.Release;
			}
		}

		public string HelpFileName
		{
			get
			{
				return System.IO.Path.GetFileName("Help.pdf");
			}
		}

		public string StartUpHelpFileName
		{
			get
			{
				return System.IO.Path.GetFileName("LoginHelp.pdf");
			}
		}

		public string LoginHelpFileName
		{
			get
			{
				return System.IO.Path.GetFileName("LoginHelp.pdf");
			}
		}

		public string OwnershipFileName
		{
			get
			{
				return System.IO.Path.GetFileName("OwnershipHelp.pdf");
			}
		}

		public string ConvertedVersion
		{
			get
			{
				return Prefs.GetString(Preferences.ConvertedVersionKey, null);
			}
			set
			{
				Prefs.Edit().PutString(Preferences.ConvertedVersionKey, value).Commit();
			}
		}

		public float AverageDatabaseConnectTime
		{
			get
			{
				return Prefs.GetFloat(Preferences.AvgDBConnTimeMilliSecsKey, 0f);
			}
			set
			{
				Prefs.Edit().PutFloat(Preferences.AvgDBConnTimeMilliSecsKey, value).Commit();
			}
		}

		public float AverageMemberVarsTime
		{
			get
			{
				return Prefs.GetFloat(Preferences.AverageMemberVarsTimeKey, 0.0f);
			}
			set
			{
				Prefs.Edit().PutFloat(Preferences.AverageMemberVarsTimeKey, value).Commit();
			}
		}

		public int CloudProjectListOrderBy
		{
			get
			{
				return Prefs.GetInt(CloudProjectListOrderByKey, 0);
			}

			set
			{
				Prefs.Edit().PutInt(CloudProjectListOrderByKey, value).Commit();
			}
		}

		public bool CloudProjectListSortOrderIsAscending
		{
			get
			{
				return Prefs.GetBoolean(CloudProjectListSortOrderIsAscendingKey, true);
			}

			set
			{
				Prefs.Edit().PutBoolean(CloudProjectListSortOrderIsAscendingKey, value).Commit();
			}
		}

		public int CloudProjectListDisplayProjectBy
		{
			get
			{
				return Prefs.GetInt(CloudProjectListDisplayProjectByKey, 0);
			}

			set
			{
				Prefs.Edit().PutInt(CloudProjectListDisplayProjectByKey, value).Commit();
			}
		}

		public bool CloudProjectListGroupingIsOn
		{
			get
			{
				return Prefs.GetBoolean(CloudProjectListGroupingIsOnKey, false);
			}

			set
			{
				Prefs.Edit().PutBoolean(CloudProjectListGroupingIsOnKey, value).Commit();
			}
		}

		public string LocalProjectPropertyNameToSortOn
		{
			get
			{
				return Prefs.GetString(LocalProjectPropertyNameToSortOnKey, null);
			}

			set
			{
				Prefs.Edit().PutString(LocalProjectPropertyNameToSortOnKey, value).Commit();
			}
		}

		public bool LocalProjectListSortOrderIsAscending
		{
			get
			{
				return Prefs.GetBoolean(LocalProjectListSortOrderIsAscendingKey, true);
			}

			set
			{
				Prefs.Edit().PutBoolean(LocalProjectListSortOrderIsAscendingKey, value).Commit();
			}
		}

		public int LocalProjectListDisplayProjectBy
		{
			get
			{
				return Prefs.GetInt(LocalProjectListDisplayProjectByKey, 0);
			}

			set
			{
				Prefs.Edit().PutInt(LocalProjectListDisplayProjectByKey, value).Commit();
			}
		}

		public bool LocalProjectListGroupingIsOn
		{
			get
			{
				return Prefs.GetBoolean(LocalProjectListGroupingIsOnKey, false);
			}

			set
			{
				Prefs.Edit().PutBoolean(LocalProjectListGroupingIsOnKey, value).Commit();
			}
		}

		/// <summary>
		/// These flags are held in memory only and reset when the process restarts.
		/// </summary>
		public string ProjectCurrentInUse { get; set; }
		public string CurrentNotificationLevel { get; set; }

		public bool ShowCatSel
		{
			get
			{
				return Prefs.GetBoolean (Preferences.ShowCatSelKey, true);
			}
			set
			{
				Prefs.Edit().PutBoolean(Preferences.ShowCatSelKey, value).Commit();
			}
		}

		public int[] RecentlyUsedSymbols
		{
			get
			{
				// The symbols are stored as a JSON int array. When nothing is stored, the empty
				// string deserialises to null rather than to an empty array.
				return JsonConvert.DeserializeObject<int[]>(Prefs.GetString (Preferences.FavoriteSymbolsKey, string.Empty));
			}
			set
			{
				Prefs.Edit().PutString(Preferences.FavoriteSymbolsKey, JsonConvert.SerializeObject(value)).Commit();
			}
		}

		public string ContactsJSONFile => System.IO.Path.Combine(DataDir, "contacts.txt");

		public string RecentlyUsedItemsFile => System.IO.Path.Combine(DataDir, "RecentlyUsedItems.json");

		public string RecentlyUsedContentsItemsFile => System.IO.Path.Combine(DataDir, "RecentlyUsedContentsItems.json");

		public string InstanceName
		{
			get
			{
				return Prefs.GetString(InstanceNameKey, null);
			}
			set
			{
				Prefs.Edit().PutString(InstanceNameKey, value).Commit();
			}
		}

		public bool UseVoiceEstimation
		{
			get
			{
				return Prefs.GetBoolean(UseVoiceEstimationKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(UseVoiceEstimationKey, value).Commit();
			}
		}
		public bool AddDateTimeStampOnImages
		{
			get
			{
				return Prefs.GetBoolean(AddDateTimeStampOnImagesKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(AddDateTimeStampOnImagesKey, value).Commit();
			}
		}
		public string DefaultDisto
		{
			get
			{
				return Prefs.GetString(DefaultDistoKey, null);
			}
			set
			{
				Prefs.Edit().PutString(DefaultDistoKey, value).Commit();
			}
		}

		public string LogFileDir => System.IO.Path.Combine(DataDir, "logs");

		/// <summary>
		/// A pricelist must be opened in order for a subsequent refsearch to succeed. 
		/// When someone arrives at the search screen without having opened a PL and an MRU exists for Refsearch,
		/// the assumption is that PL downloads should be automagically initiated.  This flag indicates whether that is the case.
		/// </summary>
		public bool ShouldAutoDownloadPricelist { get; set; }

		/// <summary>
		/// Held in memory only, like IsForcedOffline below.
		/// </summary>
		public bool DontShowAutoDownloadPricelistAgain { get; set; }

		public bool IsForcedOffline { get; set; }

		// Multi region support during transition
		public int BaseInstanceId
		{
			get
			{
				return CoreTablesInstance;
			}
		}

		public string LastDatabaseVacuumDate
		{
			get
			{
				return Prefs.GetString(Preferences.LastDatabaseVacuumDateKey, null);
			}
			set
			{
				Prefs.Edit().PutString(Preferences.LastDatabaseVacuumDateKey, value).Commit();
			}
		}

		public Jalterel.Core.Project.Platform Platform { get { return Jalterel.Core.Project.Platform.MobileAndroid; } }

		public int ApplicationRegion
		{
			get
			{
				return Prefs.GetInt(ApplicationRegionKey, -1);
			}

			set
			{
				Prefs.Edit().PutInt(Preferences.ApplicationRegionKey, value).Commit();
			}
		}

		public string PushId
		{
			get
			{
				return Prefs.GetString(PushIdKey, string.Empty);
			}

			set
			{
				Prefs.Edit().PutString(Preferences.PushIdKey, value).Commit();
			}
		}

		public bool ShouldShowQuantityInsteadOfPrice
		{
			get
			{
				return Prefs.GetBoolean(ShouldShowQuantityInsteadOfPriceKey, false);
			}

			set
			{
				Prefs.Edit().PutBoolean(Preferences.ShouldShowQuantityInsteadOfPriceKey, value).Commit();
			}
		}

		public bool ProjectTypeFilterAllUnchecked
		{
			get
			{
				return Prefs.GetBoolean(ProjectTypeFilterAllUncheckedKey, false);
			}

			set
			{
				Prefs.Edit().PutBoolean(Preferences.ProjectTypeFilterAllUncheckedKey, value).Commit();
			}
		}
		public Int64 Xid
		{
			get
			{
				return Prefs.GetLong(Preferences.XidKey, 0);
			}

			set
			{
				Prefs.Edit().PutLong(Preferences.XidKey, value).Commit();
			}
		}

		public string LastCountryCode
		{
			get
			{
				return Prefs.GetString(Preferences.LastCountryCodeKey, null);
			}
			set
			{
				Prefs.Edit().PutString(Preferences.LastCountryCodeKey, value).Commit();
			}
		}

		public string CurrentCountryCode
		{
			get
			{
				return Java.Util.Locale.Default.Country;
			}
		}

		public bool IsInitialInstall
		{
			get
			{
				return Prefs.GetBoolean(InitialInstallKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(InitialInstallKey, value).Commit();
			}
		}

		public byte[] AttachmentEncryptionKey
		{
			get
			{
				return null;
			}
		}

		public string[] SyncedProfileCodes
		{
			get
			{
				// A missing set gives an empty array instead of null.
				return Prefs.GetStringSet(SyncedProfileCodesKey, null)?.ToArray() ?? new string[0];
			}
			set
			{
				Prefs.Edit().PutStringSet(Preferences.SyncedProfileCodesKey, value).Commit();
			}
		}

		public System.Collections.Generic.ICollection<string> NotificationsWhileClosed
		{
			get
			{
				// Unlike SyncedProfileCodes, this returns null when nothing is stored.
				return Prefs.GetStringSet(NotificationsWhileClosedKey, null);
			}
			set
			{
				Prefs.Edit().PutStringSet(Preferences.NotificationsWhileClosedKey, value).Commit();
			}
		}
		public bool HasDefaultSketchViewPreference
		{
			get
			{
				return Prefs.GetBoolean(Preferences.DefaultSketchViewSelectedKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(Preferences.DefaultSketchViewSelectedKey, value).Commit();
			}
		}

		public bool DefaultChosenSketchViewIsListView
		{
			get
			{
				return Prefs.GetBoolean(Preferences.IsListViewDefaultKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(Preferences.IsListViewDefaultKey, value).Commit();
			}
		}

		public Ixrerio.Data.NetworkingModels.BaseLoginRequestData.iOSCertOptions PushCertOptions
		{
			get
			{
				return Ixrerio.Data.NetworkingModels.BaseLoginRequestData.iOSCertOptions.Prod;
			}
		}

		public bool ShouldForceUpgradeLucene
		{
			get
			{
				return Prefs.GetBoolean(ShouldForceLuceneIndicesKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(ShouldForceLuceneIndicesKey, value).Commit();
			}
		}

		public bool ShouldShowAppRatingsDialog
		{
			get
			{
				return Prefs.GetBoolean(ShouldShowAppRatingsDialogKey, true);
			}
			set
			{
				Prefs.Edit().PutBoolean(ShouldShowAppRatingsDialogKey, value).Commit();
			}
		}

		public string LastCreatedProjectProfileCode
		{
			get
			{
				return Prefs.GetString(Preferences.LastCreatedProjectProfileCodeKey, null);
			}
			set
			{
				Prefs.Edit().PutString(Preferences.LastCreatedProjectProfileCodeKey, value).Commit();
			}
		}

		public Ixrerio.Data.ProjDoc.ProjectType LastCreatedProjectType
		{
			get
			{
				// -1 means "no project created yet". Callers must expect a value that may not be a
				// defined ProjectType member.
				return (Ixrerio.Data.ProjDoc.ProjectType)Prefs.GetInt(Preferences.LastCreatedProjectTypeKey, -1);
			}
			set
			{
				Prefs.Edit().PutInt(Preferences.LastCreatedProjectTypeKey, (int)value).Commit();
			}
		}

		public string LastCreatedProjectTypeOfLossCode
		{
			get
			{
				return Prefs.GetString(Preferences.LastCreatedProjectTypeOfLossCodeKey, null);
			}
			set
			{
				Prefs.Edit().PutString(Preferences.LastCreatedProjectTypeOfLossCodeKey, value).Commit();
			}
		}

		public int? FormsCompatibilityNumberOverride
		{
			get
			{
				// Contains distinguishes "no override" from a stored number. Because of that,
				// int.MinValue is never returned as a real value.
				return !Prefs.Contains(FormsCompatibilityNumberOverrideKey)
					? (int?) null
					: Prefs.GetInt(FormsCompatibilityNumberOverrideKey, int.MinValue);
			}
			set
			{
				// Null removes the key, so the getter reports null again. It does not store a
				// placeholder value.
				if (value.HasValue)
					Prefs.Edit().PutInt(FormsCompatibilityNumberOverrideKey, value.Value).Commit();
				else
					Prefs.Edit().Remove(Preferences.FormsCompatibilityNumberOverrideKey).Commit();
			}
		}

		public string ApplicationIdentifier => Platform.ToString();

		public string JsonFormTemplatesDir => System.IO.Path.Combine(DatabaseDir, "jsonformtemplates");

		public void AddProjectThatWasClosedExternally(EstimateKeyPlus estKey, ProjectClosedReason reason)
		{
			// Read-modify-write: the map is loaded, changed and saved back in full each time. An
			// existing entry for the key is overwritten.
			var closedExternally = ProjectsThatWereClosedExternally;
			closedExternally[estKey] = reason;
			ProjectsThatWereClosedExternally = closedExternally;
		}

		public void RemoveProjectThatWasClosedExternally(EstimateKeyPlus estKey)
		{
			var closedExternally = ProjectsThatWereClosedExternally;
			closedExternally.Remove(estKey);
			ProjectsThatWereClosedExternally = closedExternally;
		}

		public Dictionary<EstimateKeyPlus, ProjectClosedReason> ProjectsThatWereClosedExternally
		{
			get
			{
				string value = Prefs.GetString(ProjectsToDeleteKey, null);

				// Keys are stored as serialised estimate-key strings and converted back to
				// EstimateKeyPlus when read. A missing value gives an empty map.
				if (value != null)
				{
					return JsonConvert.DeserializeObject<Dictionary<string, ProjectClosedReason>>(value).ToDictionary(kvp => kvp.Key.DeserializeEstKeyPlus(), kvp => kvp.Value);
				}
				else
				{
					return new Dictionary<EstimateKeyPlus, ProjectClosedReason>();
				}
			}
			set
			{
				// Each key is cast to EstimatePrimaryKey to serialise it. The getter parses it
				// back with DeserializeEstKeyPlus, so the two must stay matching formats.
				string stringValue = JsonConvert.SerializeObject(value.ToDictionary(kvp => ((EstimatePrimaryKey)kvp.Key).SerializeEstKey(), kvp => kvp.Value));
				Prefs.Edit().PutString(ProjectsToDeleteKey, stringValue).Commit();
			}
		}

		public bool IsXactContentsInstance
		{
			get
			{
				return Prefs.GetBoolean(IsXactContentsInstanceKey, false);
			}
			set
			{
				Prefs.Edit().PutBoolean(Preferences.IsXactContentsInstanceKey, value).Commit();
			}
		}

		public int RedownloadedFormTemplatesCount
		{
			get
			{
				return Prefs.GetInt(RedownloadedFormTemplatesCountKey, 0);
			}

			set
			{
				Prefs.Edit().PutInt(RedownloadedFormTemplatesCountKey, value).Commit();
			}
		}

		#endregion
	}
}
