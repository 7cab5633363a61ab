using System;
using System.Collections.Generic;
using System.IO;
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Maps each UrlEnum to its data.ini key under "System Settings" and resolves addresses from
	/// that file, falling back to built-in defaults chosen by product and culture.
	/// </summary>
	public static class Urls
	{
		#region fields

		private const string INI_VALUE_WEB_SERVICES_URL = "Web Services URL";
		private const string INI_VALUE_XC_WEB_SERVICES_URL = "XC Web Services URL";
		private const string INI_VALUE_XSS_WEB_SERVICES_URL = "XSS Web Services URL";
		private const string INI_VALUE_XID_WEB_SERVICES_URL = "XID Web Services URL";
		private const string INI_VALUE_XID_ACCOUNT_CREATION_URL = "XID Account Creation URL";
		private const string INI_VALUE_XID_ACCOUNT_MANAGEMENT_URL = "XID Management URL";
		private const string INI_VALUE_XID_RECOVERY_URL = "XID Recovery URL";
		private const string INI_VALUE_MULTI_VERSION_URL = "Multi Version URL";
		private const string INI_VALUE_ESERVICE_URL = "EService URL";
		private const string INI_VALUE_ONLINE_TRAINING_CENTER_URL = "Online Training Center URL";
		private const string INI_VALUE_RENEW_SUBSCRIPTION_URL = "Renew Subscription URL";
		private const string INI_VALUE_SERVICE_PACKS_URL = "Service Packs URL";
		private const string INI_VALUE_SUBSCRIPTION_URL = "Subscription URL";
		private const string INI_VALUE_XO_GALLERY_URL = "XO Gallery URL";
		private const string INI_VALUE_LORDEVEX_URL = "LordeVex URL";
		private const string INI_VALUE_FENDANEX_URL = "Fendanex URL";
		private const string INI_VALUE_XO_URL = "JalterelOnline URL";
		// The QA report receiver's address (044 posts there); added for the build in the way of the other keys.
		private const string INI_VALUE_SPIDER_URL = "SPIDER URL";

		/// <summary>
		/// This event is raised when a URL changes
		/// </summary>
		public static event EventHandler<AppUrlChangedEventArgs> AppUrlChanged;

		/// <summary>
		/// Both maps are filled only by Init and never change afterwards, so lookups need no
		/// locking once the static constructor has run.
		/// </summary>
		private static readonly Dictionary<string, UrlEnum> _keyToEnum;
		private static readonly Dictionary<UrlEnum, string> _enumToKey;

		#endregion

		static Urls()
		{
			_keyToEnum = new Dictionary<string, UrlEnum>();
			_enumToKey = new Dictionary<UrlEnum, string>();

			// Init must run after both dictionaries exist, since AddToDictionaries writes into
			// each of them.
			Init();
		}

		private static void Init()
		{
			//generic URLs (if you update here, also UPDATE THE ADMIN TOOL)
			AddToDictionaries(UrlEnum.MultiVersion, INI_VALUE_MULTI_VERSION_URL);
			AddToDictionaries(UrlEnum.EService, INI_VALUE_ESERVICE_URL);
			AddToDictionaries(UrlEnum.OnlineTrainingCenter, INI_VALUE_ONLINE_TRAINING_CENTER_URL);
			AddToDictionaries(UrlEnum.Renew, INI_VALUE_RENEW_SUBSCRIPTION_URL);
			AddToDictionaries(UrlEnum.ServicePacks, INI_VALUE_SERVICE_PACKS_URL);
			AddToDictionaries(UrlEnum.Subscription, INI_VALUE_SUBSCRIPTION_URL);
			AddToDictionaries(UrlEnum.XactContents, INI_VALUE_XC_WEB_SERVICES_URL);
			AddToDictionaries(UrlEnum.Jalterel_WebServices, INI_VALUE_WEB_SERVICES_URL);
			AddToDictionaries(UrlEnum.JalterelOnline, INI_VALUE_XO_URL);
			AddToDictionaries(UrlEnum.JalterelOnline_Gallery, INI_VALUE_XO_GALLERY_URL);
			AddToDictionaries(UrlEnum.LordeVex, INI_VALUE_LORDEVEX_URL);
			AddToDictionaries(UrlEnum.Fendanex, INI_VALUE_FENDANEX_URL);
			AddToDictionaries(UrlEnum.Xid_WebServices, INI_VALUE_XID_WEB_SERVICES_URL);
			AddToDictionaries(UrlEnum.Xid_Account_Creation, INI_VALUE_XID_ACCOUNT_CREATION_URL);
			AddToDictionaries(UrlEnum.Xid_Management, INI_VALUE_XID_ACCOUNT_MANAGEMENT_URL);
			AddToDictionaries(UrlEnum.Xid_Recovery, INI_VALUE_XID_RECOVERY_URL);
			AddToDictionaries(UrlEnum.XactStorageServer, INI_VALUE_XSS_WEB_SERVICES_URL);
			AddToDictionaries(UrlEnum.SPIDER, INI_VALUE_SPIDER_URL);
		}

		/// <summary>
		/// Duplicates are dropped on both sides, so the first registration wins: a key already
		/// bound to an enum keeps that enum, and an enum already bound to a key keeps that key.
		/// </summary>
		private static void AddToDictionaries(UrlEnum urlType, string key)
		{
			//to avoid running into asserts if user data is corrupt
			if (!_keyToEnum.ContainsKey(key))
			{
				_keyToEnum.Add(key, urlType);
			}
			//to solve the reverse direction problem we need to make sure to pick the first default ini key value
			// so that ALL generic URL can be accessed
			if (!_enumToKey.ContainsKey(urlType))
			{
				_enumToKey.Add(urlType, key);
			}
		}

		public static string UrlEnumToKey(UrlEnum url)
		{
			string key;
			if (_enumToKey.TryGetValue(url, out key))
			{
				return key;
			}
			// Enums with no registered key, such as XASeamlessLogin, yield an empty key, which
			// GetIniURL treats as "use the default".
			return ""; // it is a required method
		}

		/// <summary>
		/// Returns UrlEnum.Unknown for any key not registered in Init, including null-free lookups
		/// of misspelled keys; callers use it to decide whether a setting applies.
		/// </summary>
		public static UrlEnum KeyToUrlEnum(string key)
		{
			UrlEnum url;
			if (_keyToEnum.TryGetValue(key, out url))
			{
				return url;
			}
			// we won't assert here because configwr calls this method randomly during startup
			// to test if a url setting should be applied or skipped.
			return UrlEnum.Unknown;
		}

		/// <summary>
		/// Get the helper that helps to extract URL sections, such as site prefix, domain name and so on.
		/// </summary>
		[NotNull]
		private static UrlHelper GetIniURL([NotNull] string iniItem, [NotNull] string defaultValue)
		{
			string value = string.Empty;

			try
			{
				// A missing ini item, an unreadable file, or an absent value all clear the value
				// so the default is used below.
				if (string.IsNullOrEmpty(iniItem) || !GetURLFromINIFile(Path.Combine(Paths.DataCorePath, "data.ini"), iniItem, ref value))
				{
					value = null;
				}
			}
			catch { } // if we fail to look up the url from the ini, just use the default

			// An empty string stored in the ini counts as absent, so a blank entry falls back to
			// the default rather than yielding an empty address.
			if (String.IsNullOrEmpty(value))
			{
				value = defaultValue;
			}

			UrlHelper helper;
			// the ini values should not contain schemes, just site names, but we will know how to handle them just in case
			if (!UrlHelper.TryParse(value, out helper))
			{
				helper = new UrlHelper(UrlScheme.Http, value);
			}
			return helper;
		}

		/// <summary>
		/// Put a URL address into an INI entry. Whem the put operation completes, raise an AppUrlChanged event.
		/// </summary>
		private static bool PutIniURL(string iniItem, string url)
		{
			string msg;
			IniFile ini = new IniFile(Path.Combine(Paths.DataCorePath, "data.ini"));
			if (ini.SetValue("System Settings", iniItem, url, out msg))
			{
				// Copying the delegate first keeps a handler unsubscribing on another thread from
				// turning the field null between the check and the call.
				EventHandler<AppUrlChangedEventArgs> local = AppUrlChanged;
				if (local != null)
				{
					// The event is raised only when the write reports success; the sender is null
					// because the class is static.
					local(null, new AppUrlChangedEventArgs(url));
				}
				return true;
			}
			return false;
		}

		private static bool GetURLFromINIFile(string path, string iniItem, ref string url)
		{
			//Get the value from the system ini file
			string msg;
			IniFile ini = new IniFile(path);
			// Load must succeed before GetValue is tried; url is left untouched on failure, which
			// keeps the caller's empty string.
			if (ini.Load(out msg) && ini.GetValue("System Settings", iniItem, ref url, out msg)) return true;
			return false;
		}
		/// <summary>
		/// Infers current product based on language.
		/// </summary>
		private static BuildProductEnum GuessBuildProduct()
		{
			switch (BuildType.Product)
			{
				case BuildProductEnum.Jalterel:
				case BuildProductEnum.Remodelers:
				case BuildProductEnum.SolveLio:
				case BuildProductEnum.Global:
					return BuildType.Product;
				default:
					string culture = Cultures.Current;
					if (String.Compare(culture, "en-US", StringComparison.InvariantCultureIgnoreCase) == 0 ||
						String.Compare(culture, "fr-CA", StringComparison.InvariantCultureIgnoreCase) == 0 ||
						String.Compare(culture, "es-MX", StringComparison.InvariantCultureIgnoreCase) == 0)
					{
						return BuildProductEnum.Jalterel;
					}
					return BuildProductEnum.Global;
			}
		}

		/// <summary>
		/// Returns default URL. Culture-dependent defaults are taken from the current culture.
		/// </summary>
		public static string GetDefaultURL(UrlEnum urlType, BuildProductEnum product = BuildProductEnum.Unknown)
		{
			// Unknown means "not given by the caller"; only then is the product guessed from the
			// build and culture.
			if (product == BuildProductEnum.Unknown)
			{
				product = GuessBuildProduct();
			}

			switch (urlType)
			{
				case UrlEnum.MultiVersion:
					return (@"www.vendor.example/multi-version");
				case UrlEnum.EService:
					if (product != BuildProductEnum.Global)
					{
						return (@"eservice.vendor.example");
					}
					return (@"eservice.g1.vendor.example");
				case UrlEnum.OnlineTrainingCenter:
					return (@"http://otc.vendor.example/vendorLMS/studentConsole.htm?t=");
				case UrlEnum.Renew:
					if (product != BuildProductEnum.Remodelers)
					{
						return (@"https://www.vendor.example/renew?keycode=");
					}
					return (@"https://www.vendor.example/xr-renew?keycode=");
				case UrlEnum.ServicePacks:
					return (@"www.vendor.example/servicepacks");
				case UrlEnum.Subscription:
					// Built from the current culture at call time, so under "fr-CA" the path
					// segment becomes "fr-ca".
					return (@"www.vendor.example/" + Cultures.Current.ToLower() + @"/subscription.html");
				case UrlEnum.XactContents:
					return (@"https://apps.contents.example");
				case UrlEnum.XactStorageServer:
					if (product != BuildProductEnum.Global)
					{
						return @"https://estimator.example/xss";
					}
					return (@"https://g1.estimator.example/xss");
				case UrlEnum.Jalterel_WebServices:
					return (@"apps.estimator.example");
				case UrlEnum.JalterelOnline:
					if (product != BuildProductEnum.Global)
					{
						return (@"https://estimator.example/xo");
					}
					return (@"https://g1.estimator.example/xo");
				case UrlEnum.JalterelOnline_Gallery:
					if (product != BuildProductEnum.Global)
					{
						return (@"www.estimator-online.example/gallery");
					}
					return (@"www.estimator-uk.example/gallery");
				case UrlEnum.LordeVex:
					if (product != BuildProductEnum.Global)
					{
						return @"www.analysis.example";
					}
					return (@"apps.g1.analysis.example");
				case UrlEnum.Fendanex:
					return (@"www.vendor.example");
				case UrlEnum.Xid_WebServices:
					if (product != BuildProductEnum.Global)
					{
						return @"https://estimator.example";
					}
					return (@"https://g1.estimator.example");

				case UrlEnum.Xid_Account_Creation:
					if (product != BuildProductEnum.Global)
					{
						return (@"https://www.vendor.example/id/CreateAccount");
					}
					return (@"https://www.g1.vendor.example/id/CreateAccount");

				case UrlEnum.Xid_Management:
					if (product != BuildProductEnum.Global)
					{
						return (@"https://www.vendor.example/id");
					}
					return (@"https://www.g1.vendor.example/id");

				case UrlEnum.Xid_Recovery:
					return (@"www.vendor.example/id/ForgotPasswordOrID");

				case UrlEnum.XASeamlessLogin:
					return (@"apps.vendor.example/apps/xnportal/remoteLogin.jsp");

				// Types without a default, including Unknown, return an empty string, which
				// GetIniURL then wraps as an Http helper around an empty value.
				default:
					return (string.Empty);
			}
		}

		/// <summary>
		/// Returns the url helper of a specified generic URL. If the URL does not exist in the ini file, a default URL is returned. If none of this works an empty UrlHelper is returned.
		/// </summary>
		/// <param name="urlType">the type of generic url</param>
		/// <param name="product">the product type</param>
		[NotNull]
		public static UrlHelper GetUrlHelper(UrlEnum urlType, BuildProductEnum product = BuildProductEnum.Unknown)
		{
			return GetIniURL(UrlEnumToKey(urlType), GetDefaultURL(urlType, product));
		}

		/// <summary>
		/// Returns the full url of a specified type, as stored in the data.ini
		/// The URL returned is marked prefixed according to the parameter urlPrefix. If the URL does not exist in the data.ini,
		/// a default entry is returned.
		/// </summary>
		/// <param name="urlType">the type of generic URL</param>
		/// <param name="prefix">the type of generic url prefix</param>
		/// <param name="product">the product type</param>
		public static string GetURL(UrlEnum urlType, UrlPrefixEnum prefix = UrlPrefixEnum.None, BuildProductEnum product = BuildProductEnum.Unknown)
		{
			var url = GetIniURL(UrlEnumToKey(urlType), GetDefaultURL(urlType, product)).ToString();
			switch (prefix)
			{
				case UrlPrefixEnum.HTTP:
					url = "http://" + UrlHelper.StripScheme(url);
					break;
				case UrlPrefixEnum.HTTPS:
					url = "https://" + UrlHelper.StripScheme(url);
					break;
				case UrlPrefixEnum.None:
					break;
			}
			return url;
		}

		public static string GetRenewURL(string keyCode, BuildProductEnum product)
		{
			string ret = GetURL(UrlEnum.Renew, UrlPrefixEnum.None, product);
			// The Renew defaults end in "keycode=", so the key code is appended directly as the
			// query value.
			return ret + keyCode;
		}

		public static bool PutURL(UrlEnum urlType, [NotNull] string address)
		{
			// An enum with no registered key writes under an empty ini item name.
			return PutIniURL(UrlEnumToKey(urlType), address);
		}

		public static bool ValidateURL(string url)
		{
			if (url == null) return false;

			// Any existing scheme is replaced by http so that bare host names and full URLs are
			// judged by the same parser.
			url = "http://" + UrlHelper.StripScheme(url);
			UrlHelper helper;
			return UrlHelper.TryParse(url, out helper);
		}

		/// <summary>
		/// Combines a URL with an additional portion and ensures that there's only one
		/// forward slash between them, e.g. go from bla// and /bla to bla/bla.
		/// </summary>
		public static string Combine(string path, string additional)
		{
			// Either part empty or null returns the other unchanged; e.g. "a//" with "/b" gives
			// "a/b", and only slashes at the join are touched.
			if (String.IsNullOrEmpty(path))
				return additional;
			if (String.IsNullOrEmpty(additional))
				return path;
			var path2 = path.TrimEnd('/');
			return path2 + @"/" + additional.TrimStart('/');
		}

		/// <summary>
		/// URL changed event arguments
		/// </summary>
		public class AppUrlChangedEventArgs : EventArgs
		{
			private readonly string _url;

			/// <summary>
			/// Initializes a new instance of the <see cref="AppUrlChangedEventArgs"/> class.
			/// </summary>
			/// <param name="url">The field path.</param>
			public AppUrlChangedEventArgs(string url)
			{
				_url = url;
			}

			/// <summary>
			/// Gets URL.
			/// </summary>
			public string Url
			{
				get { return _url; }
			}
		}
	}

}
