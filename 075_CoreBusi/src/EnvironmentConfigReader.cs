/*
 * Holds one process-wide environment configuration document and answers lookups against it through
 * static members. Initialize stores the document, finds the region and environment node, and
 * clears the per-language URL cache. Every other lookup reads that node and returns null, false or
 * an empty result until Initialize has succeeded. URL entries are keyed by UrlEnum through a
 * two-way string map built once in the static constructor. They are then gathered per culture from
 * the environment's URL groups and cached by culture code, while help settings, single sign-on
 * clients and language lists are read again on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Data.EnvironmentConfig;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;

namespace Core.Busi
{
    /// <summary>
    /// All state is static, so one environment is active per process, and each new Initialize call
    /// replaces it for every caller.
    /// </summary>
    public class EnvironmentConfigReader
    {
        #region Constants

        /// <summary>
        /// Language code used as the fallback when a URL group or help setting has no node for the
        /// current culture. The config is searched for this code literally.
        /// </summary>
        private const string DefaultLanguage = "default";

        #endregion

        #region Members

        /// <summary>
        /// Set by Initialize even when the environment lookup fails, so ConfigDoc and Regions still
        /// return it after a failed Initialize.
        /// </summary>
        private static EnvironmentConfigDoc _doc                                              = null;
        /// <summary>
        /// Null until Initialize finds a matching region and environment; most lookups test it
        /// first and return early.
        /// </summary>
        private static EnvironmentDoc      _environmentDoc                                    = null;
        /// <summary>
        /// Per-culture cache of resolved URLs, filled lazily by GetUrlCache and emptied by
        /// Initialize so entries from a previous environment are not served.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<UrlEnum, UrlGroupUrlDoc>> _languageUrls = new Dictionary<string, Dictionary<UrlEnum, UrlGroupUrlDoc>>();
        /// <summary>
        /// Maps the key strings found in each URL entry's Type attribute to UrlEnum; filled by
        /// InitUrlDictionary.
        /// </summary>
        private static readonly Dictionary<string, UrlEnum>    _keyToEnum                     = new Dictionary<string, UrlEnum>();
        /// <summary>
        /// Reverse map read by UrlEnumToKey; the first key registered for a UrlEnum wins.
        /// </summary>
        private static readonly Dictionary<UrlEnum, string>    _enumToKey                     = new Dictionary<UrlEnum, string>();
        /// <summary>
        /// Chooses which client id TryGetClientId reads; while it stays Unknown, single sign-on
        /// client lookups always fail.
        /// </summary>
        public static  Platform                                CurrentPlatform                = Platform.Unknown;

        #endregion

        #region Consts

        /// <summary>
        /// Each value must equal the Type attribute text used in the config; a constant's name need
        /// not match its text or the UrlEnum member it is paired with.
        /// </summary>
        private const string UrlTypeLordeVex                      = "LordeVex";
        private const string UrlTypeJalterelOnline                   = "JalterelOnline";
        private const string UrlTypeFendanexInsight                   = "FendanexInsight";
        private const string UrlTypeXIDWebServices                    = "XIDWebServices";
        private const string UrlTypeXIDAccountCreation                = "XIDAccountCreation";
        private const string UrlTypeXIDManagement                     = "XIDManagement";
        private const string UrlTypeXIDRecovery                       = "XIDRecovery";
        private const string UrlTypeXSSWebServices                    = "XSSWebServices";
        private const string UrlTypeXCWebServices                     = "XCWebServices";
        private const string UrlTypeClaimXperience                    = "ClaimXperience";
        private const string UrlTypeEService                          = "EService";
        private const string UrlTypeOnlineTrainingCenter              = "OnlineTrainingCenter";
        private const string UrlTypeEloqua                            = "Eloqua";
        private const string UrlTypeFendanex                          = "Fendanex";
        private const string UrlTypeHelps                             = "Helps";
        private const string UrlTypeSFHelps                           = "SFHelps";
        private const string UrlTypeSFXCOHelps                        = "SFXCOHelps";
        private const string UrlTypeXASeamlessLogin                   = "XASeamlessLogin";
        private const string UrlTypeXOWebServices                     = "JalterelWebServices";
        private const string UrlTypeGallery                           = "Gallery";
        private const string UrlTypeSubscription                      = "Subscription";
        private const string UrlTypeRenew                             = "Renew";
        private const string UrlTypeMultiVersion                      = "MultiVersion";
        private const string UrlTypeServicePacks                      = "ServicePacks";
        private const string UrlTypeDirectSupplierAbout               = "DirectSupplierAbout";
        private const string UrlTypeDirectSupplierLogin               = "DirectSupplierLogin";
        private const string UrlTypeDirectSupplierSubmit              = "DirectSupplierSubmit";
        private const string UrlTypeNoInstance                        = "NoInstance";
        private const string UrlTypeStartTour                         = "StartTour";
        private const string UrlTypeManageInstanceUsers               = "ManageInstanceUsers";
        private const string UrlTypeManageInstanceUsersXactContents   = "ManageInstanceUsersXactContents";
        private const string UrlTypeJalterelDesktopMarketing         = "JalterelDesktopMarketing";
        private const string UrlTypePriceListEditor                   = "Pricing";
        private const string UrlTypeXNDirectApi                       = "XNDirectApi";
        private const string UrlTypeDesktopReleaseNotes               = "DesktopReleaseNotes";
        private const string UrLTypeSignalRHub                        = "SignalRHub";
        private const string UrLTypeSignalRHubXCO                     = "SignalRHubXCO";
        private const string UrLTypePrivacyNotice                     = "PrivacyNotice";
        private const string UrLTypeFormBuilderApi                    = "FormBuilderApi";
        private const string UrlTypeSingleSignOn                      = "SingleSignOn";
        private const string UrlTypeXactContentsSite                  = "XactContentsSite";
        private const string UrlAVScannerApi                          = "AVScannerApi";
        #endregion

        #region Static Methods

        /// <summary>
        /// Runs once before the first static member access, so the key maps are ready before
        /// Initialize or KeyToUrlEnum is called.
        /// </summary>
        static EnvironmentConfigReader()
        {
            InitUrlDictionary();
        }

        public static EnvironmentConfigDoc ConfigDoc
        {
            get { return _doc; }
        }

        public static EnvironmentDoc Environment
        {
            get { return _environmentDoc; }
        }

        /// <summary>
        /// Reads straight from the stored document, so it needs Initialize to have been called with
        /// a document first.
        /// </summary>
        public static RegionsDoc Regions
        {
            get { return _doc.Regions; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Registers each UrlEnum with its config key in both directions. A URL type missing from
        /// this list maps to Unknown and is dropped when URLs are gathered, so each new URL type
        /// needs an entry here.
        /// </summary>
        private static void InitUrlDictionary()
        {
            AddToDictionaries(UrlEnum.LordeVex, UrlTypeLordeVex);
            AddToDictionaries(UrlEnum.JalterelOnline, UrlTypeJalterelOnline);
            AddToDictionaries(UrlEnum.FendanexInsight, UrlTypeFendanexInsight);
            AddToDictionaries(UrlEnum.Xid_WebServices, UrlTypeXIDWebServices);
            AddToDictionaries(UrlEnum.Xid_Account_Creation, UrlTypeXIDAccountCreation);
            AddToDictionaries(UrlEnum.Xid_Management, UrlTypeXIDManagement);
            AddToDictionaries(UrlEnum.Xid_Recovery, UrlTypeXIDRecovery);
            AddToDictionaries(UrlEnum.XactStorageServer, UrlTypeXSSWebServices);
            AddToDictionaries(UrlEnum.XactContents, UrlTypeXCWebServices);
            AddToDictionaries(UrlEnum.ClaimXperience, UrlTypeClaimXperience);
            AddToDictionaries(UrlEnum.EService, UrlTypeEService);
            AddToDictionaries(UrlEnum.OnlineTrainingCenter, UrlTypeOnlineTrainingCenter);
            AddToDictionaries(UrlEnum.Eloqua, UrlTypeEloqua);
            AddToDictionaries(UrlEnum.Fendanex, UrlTypeFendanex);

            AddToDictionaries(UrlEnum.Helps, UrlTypeHelps);
            AddToDictionaries(UrlEnum.SF_Helps, UrlTypeSFHelps);
            AddToDictionaries(UrlEnum.SF_XCO_Helps, UrlTypeSFXCOHelps);
            AddToDictionaries(UrlEnum.XASeamlessLogin, UrlTypeXASeamlessLogin);
            AddToDictionaries(UrlEnum.Jalterel_WebServices, UrlTypeXOWebServices);
            AddToDictionaries(UrlEnum.JalterelOnline_Gallery, UrlTypeGallery);
            AddToDictionaries(UrlEnum.Subscription, UrlTypeSubscription);
            AddToDictionaries(UrlEnum.Renew, UrlTypeRenew);
            AddToDictionaries(UrlEnum.MultiVersion, UrlTypeMultiVersion);
            AddToDictionaries(UrlEnum.ServicePacks, UrlTypeServicePacks);
            AddToDictionaries(UrlEnum.DirectSupplierAbout, UrlTypeDirectSupplierAbout);
            AddToDictionaries(UrlEnum.DirectSupplierLogin, UrlTypeDirectSupplierLogin);
            AddToDictionaries(UrlEnum.DirectSupplierSubmit, UrlTypeDirectSupplierSubmit);
            AddToDictionaries(UrlEnum.NoInstance, UrlTypeNoInstance);
            AddToDictionaries(UrlEnum.StartTour, UrlTypeStartTour);
            AddToDictionaries(UrlEnum.ManageInstanceUsers, UrlTypeManageInstanceUsers);
            AddToDictionaries(UrlEnum.ManageInstanceUsersXactContents, UrlTypeManageInstanceUsersXactContents);
            AddToDictionaries(UrlEnum.JalterelDesktopMarketing, UrlTypeJalterelDesktopMarketing);
            AddToDictionaries(UrlEnum.Pricing, UrlTypePriceListEditor);
            AddToDictionaries(UrlEnum.XNDirectApi, UrlTypeXNDirectApi);
            AddToDictionaries(UrlEnum.DesktopReleaseNotes, UrlTypeDesktopReleaseNotes);
            AddToDictionaries(UrlEnum.SignalRHub, UrLTypeSignalRHub);
            AddToDictionaries(UrlEnum.SignalRHub_XCO, UrLTypeSignalRHubXCO);
            AddToDictionaries(UrlEnum.PrivacyNotice, UrLTypePrivacyNotice);
            AddToDictionaries(UrlEnum.FormBuilderApi, UrLTypeFormBuilderApi);
            AddToDictionaries(UrlEnum.SingleSignOn, UrlTypeSingleSignOn);
            AddToDictionaries(UrlEnum.XactContentsSite, UrlTypeXactContentsSite);
            AddToDictionaries(UrlEnum.AVScannerApi, UrlAVScannerApi);
        }

        /// <summary>
        /// Skips a key or enum that is already present instead of throwing, so the first pairing
        /// wins. A repeated key keeps its original UrlEnum, while a new enum passed with it still
        /// gets its reverse entry.
        /// </summary>
        private static void AddToDictionaries(UrlEnum urlType, string key)
        {
            if (!_keyToEnum.ContainsKey(key))
            {
                _keyToEnum.Add(key, urlType);
            }

            if (!_enumToKey.ContainsKey(urlType))
            {
                _enumToKey.Add(urlType, key);
            }
        }

        /// <summary>
        /// Returns an empty string for a UrlEnum that was never registered.
        /// </summary>
        private static string UrlEnumToKey(UrlEnum url)
        {
            string outKey;
            if (_enumToKey.TryGetValue(url, out outKey))
            {
                return outKey;
            }
            
            return "";
        }

        /// <summary>
        /// Unknown keys map to UrlEnum.Unknown, which callers treat as "skip this URL".
        /// </summary>
        public static UrlEnum KeyToUrlEnum(string key)
        {
            UrlEnum urlEnum;
            // The lookup is case-sensitive because the dictionary uses the default string
            // comparer, so "helps" would not match "Helps".
            if (_keyToEnum.TryGetValue(key, out urlEnum))
            {
                return urlEnum;
            }

            return UrlEnum.Unknown;
        }

        /// <summary>
        /// Finds the language child whose code attribute matches, then prefers its company-type
        /// child. It returns the language node itself when no company-type child matches, and null
        /// only when the language is absent; for example, an "fr" node lacking a "3" child yields
        /// the "fr" node for company type 3.
        /// </summary>
        private static HelpSettingLanguageDoc GetLanguageGroup(HelpSettingDoc topDoc, string language, string companyType)
        {
            // GetChildWithAttribute reads the matched node into this instance, so a fresh one is
            // created on each call.
            HelpSettingLanguageDoc langGroupDoc = new HelpSettingLanguageDoc();

            if (topDoc.Languages.GetChildWithAttribute(HelpSettingLanguageDoc.ATTR_CODE, language, langGroupDoc))
            {
                HelpSettingLanguageDoc helpGroup = GetCompanyTypeGroup(langGroupDoc, companyType);

                if (helpGroup != null)
                {
                    return helpGroup;
                }

                return langGroupDoc;
            }

            return null;
        }

        /// <summary>
        /// Returns the child under CompanyTypes whose code attribute equals the company type
        /// string, or null.
        /// </summary>
        private static HelpSettingLanguageDoc GetCompanyTypeGroup(HelpSettingLanguageDoc topDoc, string companyType)
        {
            HelpSettingLanguageDoc helpGroupDoc = new HelpSettingLanguageDoc();

            if (topDoc.CompanyTypes.GetChildWithAttribute(HelpSettingLanguageDoc.ATTR_CODE, companyType, helpGroupDoc))
            {
                return helpGroupDoc;
            }

            return null;
        }

        /// <summary>
        /// Two-level lookup: the region by key from the document, then the environment by code
        /// attribute among that region's environments. The out value is null on either miss, which
        /// leaves Initialize with no environment selected.
        /// </summary>
        private static bool GetEnvironmentDoc(string region, string environment, out EnvironmentDoc doc)
        {
            RegionDoc regionDoc;
            if (!_doc.Get(region, out regionDoc))
            {
                doc = null;
                return false;
            }

            doc = new EnvironmentDoc();
            if (!regionDoc.Environments.GetChildWithAttribute(EnvironmentDoc.ATTR_CODE, environment, doc))
            {
                doc = null;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the URL map for one culture by walking the environment's comma-separated URL
        /// group names in order.
        /// </summary>
        private static Dictionary<UrlEnum, UrlGroupUrlDoc> GetUrlsForLanguage(string language)
        {
            Dictionary<UrlEnum, UrlGroupUrlDoc> urlsForLanguage = new Dictionary<UrlEnum, UrlGroupUrlDoc>();

            // Returns null rather than an empty map, so GetUrlCache does not store a result built
            // before initialization.
            if (_environmentDoc == null || _doc == null)
            {
                return null;
            }

            // Names are trimmed, so "Core, Help" yields "Core" and "Help"; a name with no matching
            // group is skipped.
            string[] urlGroups = _environmentDoc.UrlGroups.Split(',').Select(sValue => sValue.Trim()).ToArray();

            UrlGroupDoc doc = null;
            foreach (string key in urlGroups)
            {
                if (_doc.Get((key), out doc))
                {
                    UrlGroupLanguageDoc applicableGroup = new UrlGroupLanguageDoc();

                    // Falls back to the "default" language node when the group has no node for
                    // this culture.
                    if (!doc.Languages.GetChildWithAttribute(UrlGroupLanguageDoc.ATTR_CODE, language, applicableGroup))
                    {
                        doc.Languages.GetChildWithAttribute(UrlGroupLanguageDoc.ATTR_CODE, DefaultLanguage, applicableGroup);
                    }

                    if (applicableGroup.Urls.Count > 0)
                    {
                        foreach (UrlGroupUrlDoc url in applicableGroup.Urls)
                        {
                            // Entries whose Type is not registered in the key map are ignored.
                            UrlEnum urlEnum = KeyToUrlEnum(url.Type);
                            if (urlEnum != UrlEnum.Unknown)
                            {
                                // Dictionary.Add throws on a repeated key, so a URL type may
                                // appear only once across all of the environment's groups for the
                                // resolved language.
                                urlsForLanguage.Add(urlEnum, url);
                            }
                        }
                    }
                }
            }

            return urlsForLanguage;
        }

        /// <summary>
        /// Returns the cached map for the culture, building and storing it on first use. A null
        /// build is returned but not stored, so the next call tries again.
        /// </summary>
        private static Dictionary<UrlEnum, UrlGroupUrlDoc> GetUrlCache(string language)
        {
            Dictionary<UrlEnum, UrlGroupUrlDoc> urlCache;
            if (!_languageUrls.TryGetValue(language, out urlCache))
            {
                urlCache = GetUrlsForLanguage(language);
                if (urlCache != null)
                {
                    _languageUrls.Add(language, urlCache);
                }
            }

            return urlCache;
        }

        /// <summary>
        /// Must be called before any lookup. It replaces the document and drops cached URLs before
        /// the lookup, so a failed call leaves no environment selected rather than the previous
        /// one; it returns false when the region or environment is not found.
        /// </summary>
        public static bool Initialize(EnvironmentConfigDoc doc, string region, string environment)
        {
            _doc = doc;
            _environmentDoc = null;
            _languageUrls.Clear();

            if (!GetEnvironmentDoc(region, environment, out _environmentDoc))
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Resolves the help settings node named by the environment, trying the current culture
        /// first and then "default", each time preferring the child for the given company type.
        /// Returns null when uninitialized, when the named settings are missing, or when neither
        /// language node exists.
        /// </summary>
        public static HelpSettingLanguageDoc GetHelpSettingDoc(int companyType)
        {
            HelpSettingDoc doc;

            if (_environmentDoc == null)
            {
                return null;
            }

            if (!_doc.Get(_environmentDoc.HelpSettings, out doc))
            {
                return null;
            }

            // The company type is matched as its decimal string, e.g. 2 against code "2".
            HelpSettingLanguageDoc langGroup = GetLanguageGroup(doc, Sys.Cultures.Current, companyType.ToString());

            if (langGroup == null)
            {
                langGroup = GetLanguageGroup(doc, DefaultLanguage, companyType.ToString());
            }

            return langGroup;
        }

        /// <summary>
        /// Follows a chain: the environment's SSO settings, then the client id for CurrentPlatform,
        /// then the first SSO client in the document with that exact id. Returns false and a null
        /// doc if any step finds nothing.
        /// </summary>
        public static bool TryGetSingleSignOnClient(out SSOClientDoc doc)
        {
            string clientId;
            doc = null;

            SingleSignOnSettingDoc settings;
            if(TryGetSingleSignOnSettings(out settings) 
                && TryGetClientId(settings, out clientId))
            {
                doc = _doc.SSOClientsDoc.FirstOrDefault(item => item.ClientId == clientId);
            }

            return doc != null;
        }

        /// <summary>
        /// A null or empty id counts as missing, so a platform with no configured id fails the
        /// lookup.
        /// </summary>
        private static bool TryGetClientId(SingleSignOnSettingDoc settings, out string clientId)
        {
            switch (CurrentPlatform)
            {
                case Platform.MobileIOS:
                    clientId = settings.IOSClientId;
                    break;
                case Platform.MobileAndroid:
                    clientId = settings.AndroidClientId;
                    break;
                case Platform.Desktop:
                    clientId = settings.DesktopClientId;
                    break;
                default:
                    clientId = "";
                    break;
            }

            return !string.IsNullOrEmpty(clientId);
        }

        /// <summary>
        /// Looks up the settings node named by the environment; returns false before a successful
        /// Initialize.
        /// </summary>
        public static bool TryGetSingleSignOnSettings(out SingleSignOnSettingDoc doc)
        {
            doc = null;

            if (_environmentDoc == null)
            {
                return false;
            }

            return _doc.Get(_environmentDoc.SingleSignOnSettings ,out doc);
        }

        /// <summary>
        /// Looks up the entry in the cache for Cultures.Current, so a change of culture builds a
        /// separate map on first use. Returns null when uninitialized or when no group supplied the
        /// type.
        /// </summary>
        public static UrlGroupUrlDoc GetUrlDoc(UrlEnum urlType, UrlPrefixEnum prefix = UrlPrefixEnum.None)
        {
            Dictionary<UrlEnum,UrlGroupUrlDoc> urlCache = GetUrlCache(Cultures.Current);
            if (urlCache == null)
            {
                return null;
            }

            UrlGroupUrlDoc urlDoc;
            if (!urlCache.TryGetValue(urlType, out urlDoc))
            {
                return null;
            }
            
            return urlDoc;
        }

        /// <summary>
        /// Returns the Default value of the environment's language group, or null when
        /// uninitialized or when the group is missing.
        /// </summary>
        public static string GetDefaultEnvironmentLanguage()
        {
            if (_environmentDoc == null || _doc == null)
            {
                return null;
            }

            LanguageGroupDoc langGroup;
            if (!_doc.Get(_environmentDoc.LanguageGroup, out langGroup))
            {
                return null;
            }

            return langGroup.Default;            
        }

        /// <summary>
        /// Returns null only when uninitialized; a missing language group gives an empty list.
        /// Codes keep the order of the group's entries.
        /// </summary>
        public static List<string> GetCurrentEnvironmentLanguages()
        {
            if (_environmentDoc == null || _doc == null)
            {
                return null;
            }

            List<string> returnList = new List<string>();

            LanguageGroupDoc langGroup;

            if (_doc.Get(_environmentDoc.LanguageGroup, out langGroup))
            {
                foreach (LanguageGroupLanguageDoc langDoc in langGroup.Languages)
                {
                    returnList.Add(langDoc.Code);
                }
            }

            return returnList;            
        }

        #endregion
    }
}
