/*
 * Resolves configured URLs for one region and environment from an environment config document, for
 * the current language. Initialize stores the document, finds the environment entry and empties
 * the per-language cache. On the first request for a language, GetUrlDoc builds a map from UrlEnum
 * to URL entries by walking the environment's comma-separated URL groups, then caches that map.
 * The static constructor fills two tables that translate between the type names used in the config
 * and UrlEnum values. All state is static, so Initialize affects every caller, and it must succeed
 * before any URL lookup can return non-null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Data.EnvironmentConfig;
using Core.Sys;
using Core.Sys.Languages.Res;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Core.Busi
{
    public class EnvironmentConfigReader 
    {
        /// <summary>
        /// Set by Initialize and null until then; while it is null, GetUrlsForLanguage returns
        /// null.
        /// </summary>
        private static EnvironmentConfigDoc _doc;

        public static EnvironmentDoc Environment => _environmentDoc;

        /// <summary>
        /// Null when Initialize has not run, or when it could not find the region or the
        /// environment code.
        /// </summary>
        private static EnvironmentDoc _environmentDoc;

        /// <summary>
        /// Maps a language code to its built URL map. Every Initialize call clears it, so cached
        /// maps never outlive the document they were built from.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<UrlEnum, UrlGroupUrlDoc>> _languageUrls =
            new Dictionary<string, Dictionary<UrlEnum, UrlGroupUrlDoc>>();

        /// <summary>
        /// Filled once by the static constructor and only read after that; lookups use the
        /// dictionary's default case-sensitive string comparison.
        /// </summary>
        private static readonly Dictionary<string, UrlEnum> _keyToEnum = new Dictionary<string, UrlEnum>();
        private static readonly Dictionary<UrlEnum, string> _enumToKey = new Dictionary<UrlEnum, string>();

       
        public static Platform CurrentPlatform = Platform.Standard;

        /// <summary>
        /// Fills _keyToEnum and _enumToKey.
        /// The dictionaries allow us to convert between attribute names, used in the xml config file, and url enum
        /// item definitions.
        /// </summary>
        static EnvironmentConfigReader()
        {
            InitUrlDictionary();
        }

        private static void InitUrlDictionary()
        {
            // Each pair links a UrlEnum to the exact Type string a url entry must carry in the
            // config.
            AddToDictionaries(UrlEnum.LordeVex, "LordeVex");
            AddToDictionaries(UrlEnum.Training, "JalterelOnline");  //This is legacy name but long story
            AddToDictionaries(UrlEnum.FendanexInsight, "FendanexInsight");  
            AddToDictionaries(UrlEnum.XIDWebServices, "XIDWebServices");
            AddToDictionaries(UrlEnum.XIDAccountCreation, "XIDAccountCreation");
            AddToDictionaries(UrlEnum.XIDManagement, "XIDManagement");
            AddToDictionaries(UrlEnum.XIDRecovery, "XIDRecovery");
            AddToDictionaries(UrlEnum.XSSWebServices, "XSSWebServices");
            AddToDictionaries(UrlEnum.XCWebServices, "XCWebServices");
            AddToDictionaries(UrlEnum.ClaimXperience, "ClaimXperience");
            AddToDictionaries(UrlEnum.EService, "EService");
            AddToDictionaries(UrlEnum.OnlineTrainingCenter, "OnlineTrainingCenter");
            AddToDictionaries(UrlEnum.Eloqua, "Eloqua");
            AddToDictionaries(UrlEnum.Fendanex, "Fendanex");
            AddToDictionaries(UrlEnum.Helps, "Helps");
            AddToDictionaries(UrlEnum.SFHelps, "SFHelps");
            AddToDictionaries(UrlEnum.SFXCOHelps, "SFXCOHelps");
            AddToDictionaries(UrlEnum.XASeamlessLogin, "XASeamlessLogin");
            AddToDictionaries(UrlEnum.JalterelWebServices, "JalterelWebServices");
            AddToDictionaries(UrlEnum.Gallery, "Gallery");
            AddToDictionaries(UrlEnum.Subscription, "Subscription");
            AddToDictionaries(UrlEnum.Renew, "Renew");
            AddToDictionaries(UrlEnum.MultiVersion, "MultiVersion");
            AddToDictionaries(UrlEnum.ServicePacks, "ServicePacks");
            AddToDictionaries(UrlEnum.DirectSupplierAbout, "DirectSupplierAbout");
            AddToDictionaries(UrlEnum.DirectSupplierLogin, "DirectSupplierLogin");
            AddToDictionaries(UrlEnum.DirectSupplierSubmit, "DirectSupplierSubmit");
            AddToDictionaries(UrlEnum.NoInstance, "NoInstance");
            AddToDictionaries(UrlEnum.StartTour, "StartTour");
            AddToDictionaries(UrlEnum.ManageInstanceUsers, "ManageInstanceUsers");
            AddToDictionaries(UrlEnum.ManageInstanceUsersXactContents, "ManageInstanceUsersXactContents");
            AddToDictionaries(UrlEnum.JalterelDesktopMarketing, "JalterelDesktopMarketing");
            AddToDictionaries(UrlEnum.Pricing, "Pricing");
            AddToDictionaries(UrlEnum.XNDirectApi, "XNDirectApi");
            AddToDictionaries(UrlEnum.DesktopReleaseNotes, "DesktopReleaseNotes");
            AddToDictionaries(UrlEnum.SignalRHub, "SignalRHub");
            // Here the config name differs from the enum name: entries of type "SignalRHubXCO" map
            // to XCOSignalRHub.
            AddToDictionaries(UrlEnum.XCOSignalRHub, "SignalRHubXCO");
            AddToDictionaries(UrlEnum.PrivacyNotice, "PrivacyNotice");
            AddToDictionaries(UrlEnum.FormBuilderApi, "FormBuilderApi");
            AddToDictionaries(UrlEnum.FormsApi, "FormsApi");
            AddToDictionaries(UrlEnum.SingleSignOn, "SingleSignOn");
            AddToDictionaries(UrlEnum.XactContentsSite, "XactContentsSite");
            AddToDictionaries(UrlEnum.AVScannerApi, "AVScannerApi");
            AddToDictionaries(UrlEnum.OtherGenDownload, "OtherGenDownload");
        }

        private static void AddToDictionaries(UrlEnum urlType, string key)
        {
            // The first mapping wins in each direction. A repeated key or enum keeps its earlier
            // partner instead of throwing.
            if (!_keyToEnum.ContainsKey(key))
                _keyToEnum.Add(key, urlType);
            if (!_enumToKey.ContainsKey(urlType))
                _enumToKey.Add(urlType, key);
        }

        public static UrlEnum KeyToUrlEnum(string key)
        {
            UrlEnum type;
            // Unknown keys map to UrlEnum.None, which GetUrlsForLanguage uses to skip entries of
            // unrecognized type. A null key throws ArgumentNullException from the dictionary.
            return _keyToEnum.TryGetValue(key, out type) ? type : UrlEnum.None;
        }

        private static bool GetEnvironmentDoc(string region, string environment, out EnvironmentDoc doc)
        {
            RegionDoc regionDoc;
            if (!_doc.Get(region, out regionDoc))
            {
                // On failure the out value is null, so Initialize leaves _environmentDoc null.
                doc = null;
                return false;
            }
            doc = new EnvironmentDoc();
            // GetChildWithAttribute fills the fresh EnvironmentDoc from the child whose code
            // attribute equals environment.
            if (!regionDoc.Environments.GetChildWithAttribute(EnvironmentDoc.ATTR_CODE, environment, doc))
            {
                doc = null;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a dictionary of UrlEnum -> url strings for the requested language.
        /// </summary>
        private static Dictionary<UrlEnum, UrlGroupUrlDoc> GetUrlsForLanguage(string language)
        {
            var urls = new Dictionary<UrlEnum, UrlGroupUrlDoc>();
            // Returning null rather than an empty map tells GetUrlCache not to cache the result.
            if (_environmentDoc == null || _doc == null)
            {
                return null;
            }
            // doc is reused across iterations and passed by ref to _doc.Get.
            UrlGroupDoc doc=null;
            // UrlGroups is a comma-separated list; for example "Main, Help" yields "Main" and
            // "Help" after trimming, and each name is looked up in _doc.
            foreach (var urlGroup in _environmentDoc.UrlGroups.Split(',').Select(sValue => sValue.Trim()).ToArray())
            {
                if (_doc.Get(urlGroup, ref doc))
                {
                    var urlGroupLang = new UrlGroupLanguageDoc();
                    // When the group has no entry for the requested language, the English entry is
                    // used instead.
                    if (!doc.Languages.GetChildWithAttribute(UrlGroupLanguageDoc.ATTR_CODE, language,urlGroupLang))
                    {
                        doc.Languages.GetChildWithAttribute(UrlGroupLanguageDoc.ATTR_CODE, LangEnum.EN.ToString(), urlGroupLang);
                    }
                    if (urlGroupLang.Urls.Count > 0)
                    {
                        foreach (var urlGroupUrlDoc in urlGroupLang.Urls)
                        {
                            var urlEnum = KeyToUrlEnum(urlGroupUrlDoc.Type);
                            if (urlEnum != UrlEnum.None)
                            {
                                // Add throws ArgumentException if an earlier group or entry
                                // already supplied the same UrlEnum, and the exception passes up
                                // to GetUrlDoc's caller.
                                urls.Add(urlEnum, urlGroupUrlDoc);
                            }
                        }
                    }
                }
            }
            return urls;
        }

        /// <summary>
        /// Fetches the url info for the current language.
        /// Put a copy in the cache if this is the first time it has been asked for.
        /// </summary>
        private static Dictionary<UrlEnum, UrlGroupUrlDoc> GetUrlCache(string language)
        {
            Dictionary<UrlEnum, UrlGroupUrlDoc> urls;
            // language is used as the dictionary key, so it must not be null.
            if (!_languageUrls.TryGetValue(language, out urls))
            {
                urls = GetUrlsForLanguage(language);
                // A null result is not cached, so every call tries again until Initialize has
                // succeeded.
                if (urls != null)
                {
                    _languageUrls.Add(language, urls);
                }
            }
            return urls;
        }

        /// <summary>
        /// Initialize from doc. 
        /// </summary>
        public static bool Initialize(EnvironmentConfigDoc doc, string region, string environment)
        {
            // The document is stored and the cache cleared before the lookup, so even a failed
            // lookup replaces the old document and drops the old URLs.
            _doc = doc;
            _environmentDoc = null;
            _languageUrls.Clear();
            // The out argument writes straight into _environmentDoc, which is left null on
            // failure.
            if (!GetEnvironmentDoc(region, environment, out _environmentDoc))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Url fetching depends on the current language. For English get the english urls.
        /// </summary>
        public static UrlGroupUrlDoc GetUrlDoc(UrlEnum urlType, UrlPrefixEnum prefix = UrlPrefixEnum.None)
        {
            // The cache is keyed by Cultures.Current, so switching culture builds and caches a
            // separate map for the new language.
            Dictionary<UrlEnum, UrlGroupUrlDoc> urls = GetUrlCache(Cultures.Current);
            if (urls == null)
            {
                return null;
            }
            UrlGroupUrlDoc doc;
            // Null when no group in the environment supplied a url of this type.
            if (!urls.TryGetValue(urlType, out doc))
            {
                return null;
            }
            return doc;
        }



    }
}
