/*
 * Maps between UrlEnum values and the fixed key strings that name each URL setting, in both
 * directions. The static constructor creates two dictionaries and fills them once through Init
 * before any lookup runs, and nothing here changes them afterwards. Lookups never throw on a miss:
 * an unknown enum gives an empty string and an unknown key gives UrlEnum.Unknown.
 */
using System.Collections.Generic;

namespace Core.Data {
	public static class UrlUtils {
		/// <summary>
		/// Key strings must match exactly, spaces and letter case included, because lookups use the
		/// dictionary's default ordinal comparison. Some keys contain spaces and others, such as
		/// OnlineTrainingCenterURL, do not.
		/// </summary>
		private const string INI_VALUE_WEB_SERVICES_URL = "Web Services URL";
		private const string INI_VALUE_XA_SEAMLESS_LOGIN_URL = "XA Seamless Login URL";
		private const string INI_VALUE_XC_WEB_SERVICES_URL = "XC Web Services URL";
		private const string INI_VALUE_XSS_WEB_SERVICES_URL = "XSS Web Services URL";
		private const string INI_VALUE_XID_WEB_SERVICES_URL = "XID Web Services URL";
		private const string INI_VALUE_XID_ACCOUNT_CREATION_URL = "XID Account Creation URL";
		private const string INI_VALUE_XID_ACCOUNT_MANAGEMENT_URL = "XID Management URL";
		private const string INI_VALUE_XID_RECOVERY_URL = "XID Recovery URL";
		private const string INI_VALUE_MULTI_VERSION_URL = "Multi Version URL";
		private const string INI_VALUE_ESERVICE_URL = "EService URL";
		private const string INI_VALUE_ONLINE_TRAINING_CENTER_URL = "OnlineTrainingCenterURL";
		private const string INI_VALUE_RENEW_SUBSCRIPTION_URL = "Renew Subscription URL";
		private const string INI_VALUE_SERVICE_PACKS_URL = "Service Packs URL";
		private const string INI_VALUE_SUBSCRIPTION_URL = "Subscription URL";
		private const string INI_VALUE_XO_GALLERY_URL = "XO Gallery URL";
		private const string INI_VALUE_LORDEVEX_URL = "LordeVexURL";
		private const string INI_VALUE_FENDANEX_URL = "Fendanex URL";
		private const string INI_VALUE_FENDANEX_INSIGHT_URL = "Fendanex Insight URL";
		private const string INI_VALUE_XO_URL = "JalterelOnline URL";
		private const string INI_VALUE_ELOQUA_URL = "Eloqua URL";
		private const string INI_VALUE_CLAIMX_URL = "ClaimXperience URL";
		private const string INI_VALUE_HELPS_URL = "Helps URL";
		private const string INI_VALUE_SF_HELPS_URL = "SF Helps URL";
		private const string INI_VALUE_API_URL = "API URL";

		/// <summary>
		/// Key-to-enum and enum-to-key maps; they stay inverses of each other only while every key
		/// and every enum value is registered once.
		/// </summary>
		private static readonly Dictionary<string, UrlEnum> _keyToEnum;
		private static readonly Dictionary<UrlEnum, string> _enumToKey;

		static UrlUtils() {
			_keyToEnum = new Dictionary<string, UrlEnum>();
			_enumToKey = new Dictionary<UrlEnum, string>();

			// Must follow creation of both dictionaries, because each AddToDictionaries call
			// writes into both.
			Init();
		}

		/// <summary>
		/// All 24 key strings here are distinct, so the key map ends with 24 entries; the order of
		/// calls matters only if a key or enum value repeats.
		/// </summary>
		private static void Init() {
			AddToDictionaries(UrlEnum.MultiVersion, INI_VALUE_MULTI_VERSION_URL);
			AddToDictionaries(UrlEnum.EService, INI_VALUE_ESERVICE_URL);
			AddToDictionaries(UrlEnum.OnlineTrainingCenter, INI_VALUE_ONLINE_TRAINING_CENTER_URL);
			AddToDictionaries(UrlEnum.Renew, INI_VALUE_RENEW_SUBSCRIPTION_URL);
			AddToDictionaries(UrlEnum.ServicePacks, INI_VALUE_SERVICE_PACKS_URL);
			AddToDictionaries(UrlEnum.Subscription, INI_VALUE_SUBSCRIPTION_URL);
			AddToDictionaries(UrlEnum.XactContents, INI_VALUE_XC_WEB_SERVICES_URL);
			AddToDictionaries(UrlEnum.Jalterel_WebServices, INI_VALUE_WEB_SERVICES_URL);
			AddToDictionaries(UrlEnum.XASeamlessLogin, INI_VALUE_XA_SEAMLESS_LOGIN_URL);
			AddToDictionaries(UrlEnum.JalterelOnline, INI_VALUE_XO_URL);
			AddToDictionaries(UrlEnum.JalterelOnline_Gallery, INI_VALUE_XO_GALLERY_URL);
			AddToDictionaries(UrlEnum.LordeVex, INI_VALUE_LORDEVEX_URL);
			AddToDictionaries(UrlEnum.Fendanex, INI_VALUE_FENDANEX_URL);
			AddToDictionaries(UrlEnum.FendanexInsight, INI_VALUE_FENDANEX_INSIGHT_URL);
			AddToDictionaries(UrlEnum.Xid_WebServices, INI_VALUE_XID_WEB_SERVICES_URL);
			AddToDictionaries(UrlEnum.Xid_Account_Creation, INI_VALUE_XID_ACCOUNT_CREATION_URL);
			AddToDictionaries(UrlEnum.Xid_Management, INI_VALUE_XID_ACCOUNT_MANAGEMENT_URL);
			AddToDictionaries(UrlEnum.Xid_Recovery, INI_VALUE_XID_RECOVERY_URL);
			AddToDictionaries(UrlEnum.XactStorageServer, INI_VALUE_XSS_WEB_SERVICES_URL);
			AddToDictionaries(UrlEnum.Eloqua, INI_VALUE_ELOQUA_URL);
			AddToDictionaries(UrlEnum.ClaimXperience, INI_VALUE_CLAIMX_URL);
			AddToDictionaries(UrlEnum.Helps, INI_VALUE_HELPS_URL);
			AddToDictionaries(UrlEnum.SF_Helps, INI_VALUE_SF_HELPS_URL);
			AddToDictionaries(UrlEnum.API, INI_VALUE_API_URL);
		}

		private static void AddToDictionaries(UrlEnum urlType, string key) {
			// Duplicates are skipped rather than added, so the first registration wins in each
			// direction and no exception is raised. For example, a second call with an already
			// used key would still add its enum value to the reverse map if that value was new.
			if (_keyToEnum.ContainsKey(key) == false) {
				_keyToEnum.Add(key, urlType);
			}
			if (_enumToKey.ContainsKey(urlType) == false) {
				_enumToKey.Add(urlType, key);
			}
		}

		public static string UrlEnumToKey(UrlEnum url) {
			string retVal;
			if (_enumToKey.TryGetValue(url, out retVal)) {
				return retVal;
			}

			return "";
		}

		public static UrlEnum KeyToUrlEnum(string key) {
			UrlEnum retVal;
			// TryGetValue throws for a null key, so callers must pass a non-null string; an
			// unmatched string yields Unknown.
			if (_keyToEnum.TryGetValue(key, out retVal)) {
				return retVal;
			}

			return UrlEnum.Unknown;
		}
	}
}
