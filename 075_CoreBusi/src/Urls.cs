/*
 * Resolves the application's web addresses. An environment configuration document is loaded into
 * the shared EnvironmentConfigReader, from a custom file path, from the user's global data, or
 * from a local encrypted Config.dat fallback. URL lookups then read that reader, or use the
 * per-region defaults in GetDefaultURL when no environment is loaded, and a DataIni system setting
 * can override either result. Lookups report through callbacks, and each one first calls
 * LoadEnvironmentConfigReaderAsync, which completes at once when an environment is already
 * present. PutURL writes overrides into DataIni and raises AppUrlChanged when the write succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Core.Data;
using Core.Data.EnvironmentConfig;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using NoRes = Core.Sys.NoRes;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Busi
{
    public static class Urls
    {
        /// <summary>
        /// Fixed address that needs no environment lookup and no region switch.
        /// </summary>
        public const string GERMAN_GERMANY_LEGAL_NOTICE = "http://www.vendor.example/de-de/company/impressum";

        /// <summary>
        /// Only set after the file at that path has loaded and initialized the reader, so it always
        /// names the document currently in use.
        /// </summary>
        private static string _customEnvironmentConfigLocation;
        /// <summary>
        /// Raised by PutIniURL after a successful DataIni write, with a null sender; the argument
        /// carries the stored value, which can be null when an override is cleared.
        /// </summary>
        public static event EventHandler<AppUrlChangedEventArgs> AppUrlChanged;

        /// <summary>
        /// Carries the URL that was just written to DataIni to AppUrlChanged subscribers.
        /// </summary>
        public class AppUrlChangedEventArgs : EventArgs
        {
            private readonly string _url;

            public AppUrlChangedEventArgs(string url)
            {
                _url = url;
            }

            public string Url
            {
                get { return _url; }
            }
        }

        /// <summary>
        /// Optional hook run just before the environment document is fetched from global data; it
        /// is skipped when null.
        /// </summary>
        public static Action SetupPrerequisiteDoc { get; set; }

        /// <summary>
        /// Sets an alternate EnvironmentConfig location.
        /// </summary>
        public static string CustomEnvironmentConfigLocation
        {
            get { return _customEnvironmentConfigLocation; }
            // Re-initializes EnvironmentConfigReader from the given file right away, before the
            // field is updated.
            set
            {
                // Null or empty paths, missing files and the path already in use are ignored, so
                // setting the same path twice never reloads.
                if (string.IsNullOrEmpty(value) || !File.Exists(value) ||
                    _customEnvironmentConfigLocation == value)
                    return;

                EnvironmentConfigDoc doc = new EnvironmentConfigDoc();
                // If loading or initializing fails, the previous location and reader state are
                // kept.
                if (doc.Load(value, false))
                {
                    if (InitializeEnvironmentConfigReader(doc))
                        _customEnvironmentConfigLocation = value;
                }
            }
        }

        /// <summary>
        /// Brings EnvironmentConfigReader into a loaded state and reports true or false through
        /// onComplete; forceRefresh reloads from global data even when an environment is present.
        /// </summary>
        public static void LoadEnvironmentConfigReaderAsync(ICoreState coreState, Action<bool> onComplete, bool forceRefresh = false)
        {
            // Without a forced refresh, an existing environment is reused and no data is fetched.
            if (!forceRefresh && EnvironmentConfigReader.Environment != null)
            {
                //It's already loaded!
                SysAction.RunAction(onComplete, true);
                return;
            }

            // A core state is needed to reach the global data tables, so without one the load
            // reports failure.
            if (coreState == null)
            {
                SysAction.RunAction(onComplete, false);
                return;
            }

            // A custom file location, once applied, takes the place of the global data copy unless
            // a refresh is forced.
            if (forceRefresh || string.IsNullOrEmpty(CustomEnvironmentConfigLocation))
            {
                SetupPrerequisiteDoc?.Invoke();
                // The bytes come back through the callback and are parsed in
                // LoadEnvironmentConfigReaderFromBytesAsync, which also calls onComplete.
                coreState.CoreTables.GlobalData.GetAsync(GlobalDataType.EnvironmentConfig, (bytes) => LoadEnvironmentConfigReaderFromBytesAsync(bytes, onComplete));    //Get the user-space xml file and try to load it
            }
        }

        /// <summary>
        /// Parses the environment document bytes and initializes the reader; when global data has
        /// no copy, it falls back to the encrypted Config.dat file.
        /// </summary>
        private static void LoadEnvironmentConfigReaderFromBytesAsync(byte[] bytes, Action<bool> onComplete)
        {
            EnvironmentConfigDoc environmentDoc = new EnvironmentConfigDoc();

            //For mobile, do not load any document at startup. They will be loaded later from the backup config file.
            bool useDefaultUrlDoc = BuildType.Product == BuildProductEnum.Pocket && BuildType.Online == BuildOnlineEnum.NotOnline;
            // The file fallback only runs when global data returned nothing and the build is not
            // an offline Pocket build; offline Pocket with no bytes falls through to a false
            // result.
            if (bytes == null && !useDefaultUrlDoc)
            {
                try
                {
                    // The file is looked up in a CORE folder under the base path read from the
                    // registry.
                    string filePath = Path.Combine(Registry.GetValue("Software", ""), "CORE", "Config.dat");
                    bytes = File.ReadAllBytes(filePath);

                    //Honestly, the decrypt function can do this, but we need the non-byte-array version for PC
                    string xml = EnvironmentConfigDoc.Decrypt(bytes);
                    // Re-encoding the decrypted XML as UTF-8 gives the same byte-array form that
                    // global data supplies, so both sources share the Load call below.
                    bytes = System.Text.Encoding.UTF8.GetBytes(xml);
                }
                catch
                {
                    // On a read or decrypt failure this reports false and stops here.
                    SysAction.RunAction(onComplete, false);
                    return;
                }

            }

            // Success needs all three steps in order: bytes present, document parsed, reader
            // initialized for the current region and environment.
            if (bytes != null)
            {
                if (environmentDoc.Load(bytes, null))
                {
                    if (InitializeEnvironmentConfigReader(environmentDoc))
                    {
                        SysAction.RunAction(onComplete, true);
                        return;
                    }
                }
            }

            // Reached on null bytes, a parse failure or an initialization failure.
            SysAction.RunAction(onComplete, false);
        }

        /// <summary>
        /// Selects the settings for the running application from the document, keyed by the current
        /// region key and environment name; the result is whatever
        /// EnvironmentConfigReader.Initialize returns.
        /// </summary>
        private static bool InitializeEnvironmentConfigReader(EnvironmentConfigDoc doc)
        {
            string appRegion = ApplicationRegion.ApplicationRegionToKey(ApplicationRegion.GetApplicationRegion());
            string appEnvironment = ApplicationEnvironment.ApplicationEnvironmentToString(ApplicationEnvironment.GetApplicationEnvironment());
            return EnvironmentConfigReader.Initialize(doc, appRegion, appEnvironment);
        }

        /// <summary>
        /// Null gives null; text that UrlHelper cannot parse is wrapped as an Http helper holding
        /// the raw string unchanged.
        /// </summary>
        public static UrlHelper UrlToHelper(string url)
        {
            if (url == null)
                return null;

            UrlHelper urlHelper;
            if (!UrlHelper.TryParse(url, out urlHelper))
            {    //Probably a relative url
                urlHelper = new UrlHelper(UrlScheme.Http, url);
            }
            return urlHelper;
        }

        /// <summary>
        /// Puts the specified url directly in the DataIni
        /// </summary>
        private static bool PutIniURL(string iniItem, string url)
        {
            // The event fires only when DataIni reports the write succeeded; the handler is copied
            // first so it is not read twice.
            if (DataIni.SetSystemSettingString(iniItem, url))
            {
                var handler = AppUrlChanged;
                if (handler != null)
                    handler(null, new AppUrlChangedEventArgs(url));

                return true;
            }
            return false;
        }

        private static string FixPrefix(string url, UrlPrefixEnum prefix)
        {
            if (!string.IsNullOrEmpty(url))
            {
                switch (prefix)
                {
                    case UrlPrefixEnum.HTTP:
                        // force http
                        return "http://" + UrlHelper.StripScheme(url);
                    case UrlPrefixEnum.HTTPS:
                        // force https
                        return "https://" + UrlHelper.StripScheme(url);
                    default:
                        //leave the url untouched
                        break;
                }
            }
            return url;
        }

        /// <summary>
        /// Used when no product is known: the Jalterel, Remodelers, SolveLio and Global builds keep
        /// their own product, and any other build is mapped from the current culture.
        /// </summary>
        private static BuildProductEnum GuessBuildProduct()
        {
            BuildProductEnum buildProduct = BuildType.Product;
            if (buildProduct == BuildProductEnum.Jalterel ||
                buildProduct == BuildProductEnum.Remodelers ||
                buildProduct == BuildProductEnum.SolveLio ||
                buildProduct == BuildProductEnum.Global)
                return BuildType.Product;

            string culture = Cultures.Current;
            // The culture comparison ignores case, so "EN-us" also selects Jalterel; every other
            // culture gives Global.
            if (string.Compare(culture, "en-US", StringComparison.InvariantCultureIgnoreCase) == 0 ||
                string.Compare(culture, "fr-CA", StringComparison.InvariantCultureIgnoreCase) == 0 ||
                string.Compare(culture, "es-MX", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                return BuildProductEnum.Jalterel;
            }

            return BuildProductEnum.Global;
        }

        /// <summary>
        /// Built-in addresses used only when no environment document is loaded. Unknown product is
        /// resolved through GuessBuildProduct, but the product only changes the Renew address; many
        /// cases instead depend on the application region, and unlisted URL types give an empty
        /// string.
        /// </summary>
        public static string GetDefaultURL(UrlEnum urlType, BuildProductEnum product = BuildProductEnum.Unknown)
        {
            if (product == BuildProductEnum.Unknown)
                product = GuessBuildProduct();

            switch (urlType)
            {
                case UrlEnum.MultiVersion:
                    return "http://www.vendor.example/multi-version";
                case UrlEnum.EService:
                    {    //Services Portal Create URL
                        // Regions US_G1 and US_G2 have their own hosts; every other region uses
                        // the default branch.
                        switch (ApplicationRegion.GetApplicationRegion())
                        {
                            case ApplicationRegionEnum.US_G1:
                                return "https://eservice.g1.vendor.example?t=";
                            case ApplicationRegionEnum.US_G2:
                                return "https://eservice.g2.vendor.example?t=";
                            default:
                                return "https://eservice.vendor.example/apps/esc/SeamlessLogin?t=";
                        }
                    }
                case UrlEnum.OnlineTrainingCenter:
                    {
                        return "https://otc.vendor.example/vendorlms/console/#/login?t=";
                    }
                // Both renew addresses end with "keycode=", so GetRenewURLAsync can append the key
                // code straight to the result.
                case UrlEnum.Renew:
                    string baseUrl = product == BuildProductEnum.Remodelers ? "https://www.vendor.example/xr-renew?keycode=" : "https://www.vendor.example/renew?SFCID=70130000000YHB6&keycode=";
                    return baseUrl;
                case UrlEnum.ServicePacks:
                    return "http://www.vendor.example/servicepacks";
                case UrlEnum.Subscription:
                    // The culture is lowercased into the path, so "en-US" gives a
                    // ".../en-us/subscription.html" address.
                    return $"http://www.vendor.example/{Cultures.Current.ToLower()}/subscription.html";
                case UrlEnum.XactContents:
                    return "https://apps.contents.example";
                case UrlEnum.XactContentsSite:
                    return "https://contents.example/contents";
                case UrlEnum.XactStorageServer:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://g1.estimator.example/xss";
                        case ApplicationRegionEnum.US_G2:
                            return "https://g2.estimator.example/xss";
                        default:
                            return "https://estimator.example/xss";
                    }
                case UrlEnum.ManageInstanceUsersXactContents:
                    return "https://contents.example/xwadmin/users";
                case UrlEnum.ManageInstanceUsers:
                    return "https://estimator.example/xwadmin/users";
                case UrlEnum.Jalterel_WebServices:
                    return "https://apps.estimator.example";
                case UrlEnum.JalterelOnline:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://g1.estimator.example/xo";
                        case ApplicationRegionEnum.US_G2:
                            return "https://g2.estimator.example/xo";
                        default:
                            return "https://estimator.example/xo";
                    }
                case UrlEnum.JalterelDesktopMarketing:
                    return "https://www.vendor.example/solutions/claims-estimating/estimator/28/desktop/";
                case UrlEnum.JalterelOnline_Gallery:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://g1.estimator.example/gallery";
                        case ApplicationRegionEnum.US_G2:
                            return "https://g2.estimator.example/gallery";
                        default:
                            return "https://www.estimatoronline.example/gallery";
                    }
                case UrlEnum.LordeVex:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://apps.g1.analysis.example";
                        case ApplicationRegionEnum.US_G2:
                            return "https://apps.g2.analysis.example";
                        default:
                            return "https://www.analysis.example";
                    }
                case UrlEnum.Fendanex:
                    return "https://www.vendor.example";
                case UrlEnum.FendanexInsight:
                    return "https://insight.example";
                case UrlEnum.Xid_WebServices:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://g1.estimator.example";
                        case ApplicationRegionEnum.US_G2:
                            return "https://g2.estimator.example";
                        default:
                            return "https://estimator.example";
                    }
                case UrlEnum.Xid_Account_Creation:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://www.g1.vendor.example/id/CreateAccount";
                        case ApplicationRegionEnum.US_G2:
                            return "https://www.g2.vendor.example/id/CreateAccount";
                        default:
                            return "https://www.vendor.example/id/CreateAccount";
                    }
                case UrlEnum.Xid_Management:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://www.g1.vendor.example/id";
                        case ApplicationRegionEnum.US_G2:
                            return "https://www.g2.vendor.example/id";
                        default:
                            return "https://www.vendor.example/id";
                    }
                case UrlEnum.Xid_Recovery:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://www.g1.vendor.example/id/ForgotPasswordOrID";
                        case ApplicationRegionEnum.US_G2:
                            return "https://www.g2.vendor.example/id/ForgotPasswordOrID";
                        default:
                            return "https://www.vendor.example/id/ForgotPasswordOrID";
                    }
                case UrlEnum.XASeamlessLogin:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://apps.g1.analysis.example/apps/xnportal/remoteLogin.jsp";
                        case ApplicationRegionEnum.US_G2:
                            return "https://apps.g2.analysis.example/apps/xnportal/remoteLogin.jsp";
                        default:
                            return "https://apps.vendor.example/apps/xnportal/remoteLogin.jsp";
                    }
                // Only US_G1 gets a separate address; US_G2 shares the default with all other
                // regions.
                case UrlEnum.Eloqua:
                    var region = ApplicationRegion.GetApplicationRegion();
                    if (region == ApplicationRegionEnum.US_G1)
                    {
                        return "http://my.vendor.example";
                    }
                    return "http://s1120.t.en25.com/e/f2";
                case UrlEnum.WeLogIt:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://claims-uk.example";
                        case ApplicationRegionEnum.US_G2:
                            return "https://claims-au.example";
                        default:
                            return "https://claims.example";
                    }
                case UrlEnum.Helps:
                    return "http://s3-us-west-2.amazonaws.com/vendor.estimator.userguides/helps.xml";
                case UrlEnum.SolveLioTraining:
                    return "http://intranet.customer.example/afclaims/appstrain/estimator/training.htm";
                case UrlEnum.SolveLioFireClaims:
                    return "http://intranet.customer.example/afclaims/appstrain/fire2.htm";
                case UrlEnum.DirectSupplierSubmit:
                    return "https://www.vendor.example/ds/v1/submitProject";
                case UrlEnum.DirectSupplierLogin:
                    return "https://www.vendor.example/directsupplier/login";
                case UrlEnum.DirectSupplierAbout:
                    return "http://www.vendor.example/resources/pricing-data-services/direct-supplier";
                case UrlEnum.API:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "https://g1.estimator.example/api";
                        case ApplicationRegionEnum.US_G2:
                            return "https://g2.estimator.example/api";
                        default:
                            return "https://estimator.example/api";
                    }
                case UrlEnum.API_XCO:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        // Both US_G1 and US_G2 get an empty string, and an empty URL stays empty
                        // after FixPrefix.
                        case ApplicationRegionEnum.US_G1:
                        case ApplicationRegionEnum.US_G2:
                            return "";
                        default:
                            return "https://estimator.example/xcoapi";
                    }
                case UrlEnum.LoginSetupHelp:
                    return "http://desktophelp.vendor.example/index.htm#t=helps%2FLog_in_and_Setup.htm";
                case UrlEnum.NextVersionVideo:
                    return "https://media.vendor.example/media/The+next+version+of+the+desktop+app/0_a1h4rteh";
                case UrlEnum.FendanexAuthServices:
                    switch (ApplicationRegion.GetApplicationRegion())
                    {
                        case ApplicationRegionEnum.US_G1:
                            return "http://xnapi-prod.g1.vendor.example/";
                        // US_G2 has no address here and returns empty.
                        case ApplicationRegionEnum.US_G2:
                            return string.Empty;
                        default:
                            return "http://csw1pcomm-vip.vendor.example/";
                    }
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Adapts GetUrlAsync for callers that want a parsed helper; a null URL reaches onComplete
        /// as a null helper through UrlToHelper.
        /// </summary>
        [NoRes.NotNull]
        public static void GetUrlHelperAsync(UrlEnum urlType, UrlPrefixEnum prefix, ICoreState coreState, Action<UrlHelper> onComplete)
        {
            GetUrlAsync(urlType, prefix, coreState, url => SysAction.RunAction(onComplete, UrlToHelper(url)));
        }

        /// <summary>
        /// Resolves a URL plus its extra data in three steps: the environment document, or the
        /// built-in default when none is loaded; then any DataIni override; then the forced scheme.
        /// </summary>
        public static void GetUrlWithDataAsync(UrlEnum urlType, UrlPrefixEnum prefix, ICoreState coreState, Action<UrlWithData> onComplete)
        {
            // The load result flag is not used; the callback checks
            // EnvironmentConfigReader.Environment directly, so a failed load leads to the default
            // address.
            LoadEnvironmentConfigReaderAsync(coreState, result =>
            {
                string url = null;
                string data = null;

                if (EnvironmentConfigReader.Environment != null)
                {
                    // API and API_XCO come from fields on the environment itself, so their Data
                    // stays null.
                    if (urlType == UrlEnum.API)
                    {
                        url = EnvironmentConfigReader.Environment.ApiUrl;
                    }
                    else if(urlType == UrlEnum.API_XCO)
                    {
                        url = EnvironmentConfigReader.Environment.ApiUrlXco;
                    }
                    else
                    {
                        UrlGroupUrlDoc urlGroupUrl = EnvironmentConfigReader.GetUrlDoc(urlType, prefix);
                        // A type with no entry in the document leaves url null, and onComplete
                        // then receives null.
                        if (urlGroupUrl != null)
                        {
                            url = urlGroupUrl.URL;
                            data = urlGroupUrl.Data;
                        }
                    }
                }
                else
                {
                    // Without a core state the product stays Unknown and GetDefaultURL guesses it.
                    url = GetDefaultURL(urlType, coreState?.InstanceProduct ?? BuildProductEnum.Unknown);
                }

                string iniKey = UrlUtils.UrlEnumToKey(urlType);
                if (!string.IsNullOrEmpty(iniKey))
                {
                    // A non-empty DataIni value replaces whatever the environment or the default
                    // gave, including a null url.
                    string iniUrl = DataIni.GetSystemSettingString(iniKey, null); //This URL is legacy and likely never used. Save the keystrokes and grab it.
                    if (!string.IsNullOrEmpty(iniUrl))
                        url = iniUrl;
                }

                url = FixPrefix(url, prefix);

                // A null url gives a null result rather than a UrlWithData with an empty address.
                SysAction.RunAction(onComplete, url == null ? null : new UrlWithData(url, data));
            });
        }

        /// <summary>
        /// Same lookup as GetUrlWithDataAsync, but passes on only the address string, or null.
        /// </summary>
        public static void GetUrlAsync(UrlEnum urlType, UrlPrefixEnum prefix, ICoreState coreState, Action<string> onComplete)
        {
            GetUrlWithDataAsync(urlType, prefix, coreState, urlWithData => SysAction.RunAction(onComplete, urlWithData == null ? null : urlWithData.Url));
        }

        /// <summary>
        /// Appends the key code to the renew address with no prefix change; if the lookup gives
        /// null, string concatenation yields just the key code.
        /// </summary>
        public static void GetRenewURLAsync(string keyCode, ICoreState coreState, Action<string> onComplete)
        {
            GetUrlAsync(Data.UrlEnum.Renew, Data.UrlPrefixEnum.None, coreState, (result) =>
            {
                SysAction.RunAction(onComplete, result + keyCode);
            });
        }

        /// <summary>
        /// Stores an override for the URL type; an address equal to the environment's own address,
        /// ignoring case, clears the stored override so the environment value is used again.
        /// </summary>
        public static bool PutURL(UrlEnum urlType, [NoRes.NotNull] string address)
        {
            //Add compare with default url environment so we won't treat default url as overriden url
            if (EnvironmentConfigReader.Environment != null)
            {
                UrlGroupUrlDoc urlDoc = EnvironmentConfigReader.GetUrlDoc(urlType, UrlPrefixEnum.None);
                if (urlDoc != null && String.Compare(address, urlDoc.URL, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Writing null removes the override, and AppUrlChanged is still raised, with a
                    // null Url.
                    return Urls.PutIniURL(UrlUtils.UrlEnumToKey(urlType), null);
                }
            }

            return Urls.PutIniURL(UrlUtils.UrlEnumToKey(urlType), address);
        }

        /// <summary>
        /// Joins with exactly one slash: "a/" and "/b" give "a/b"; if either side is null or empty,
        /// the other side is returned unchanged.
        /// </summary>
        public static string Combine(string path, string additional)
        {
            if (string.IsNullOrEmpty(path))
                return additional;

            if (string.IsNullOrEmpty(additional))
                return path;

            return path.TrimEnd('/') + @"/" + additional.TrimStart('/');
        }

        /// <summary>
        /// Asks the platform to open the address with its registered handler; the out value from
        /// the launch is discarded.
        /// </summary>
        public static void OpenUrl(string url)
        {
            string ignored;
            App.LaunchAppForFile(url, out ignored);
        }

        /// <summary>
        /// Returns the address only if the callback chain ran before GetUrlAsync returned;
        /// otherwise url is still null when it is returned.
        /// </summary>
        public static string GetUrl(ICoreState coreState, UrlEnum urlEnum, UrlPrefixEnum urlPrefixEnum = UrlPrefixEnum.None)
        {
            string url = null; GetUrlAsync(urlEnum, urlPrefixEnum, coreState, resultUrl => { url = resultUrl; });
            return url;
        }

        /// <summary>
        /// The language is read from the reader even when loading failed, since the load result is
        /// ignored.
        /// </summary>
        public static void GetDefaultRegionLanguageAsync(ICoreState coreState, Action<string> onComplete)
        {
            LoadEnvironmentConfigReaderAsync(coreState, result =>
            {
                SysAction.RunAction(onComplete, EnvironmentConfigReader.GetDefaultEnvironmentLanguage());
            });
        }

        /// <summary>
        /// Like GetDefaultRegionLanguageAsync, this ignores the load result and reports the
        /// reader's current language list.
        /// </summary>
        public static void GetRegionLanguagesAsync(ICoreState coreState, Action<List<string>> onComplete)
        {
            LoadEnvironmentConfigReaderAsync(coreState, result =>
            {
                SysAction.RunAction(onComplete, EnvironmentConfigReader.GetCurrentEnvironmentLanguages());
            });
        }
    }

    /// <summary>
    /// Result of GetUrlWithDataAsync: the resolved address and the optional Data text from the
    /// environment document's URL entry.
    /// </summary>
    public class UrlWithData
    {
        public string Url;
        public string Data;

        public UrlWithData(string url, string data)
        {
            this.Url = url;
            this.Data = data;
        }
    }
}
