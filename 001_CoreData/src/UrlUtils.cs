/*
 * Maps each UrlEnum value to the fixed setting-name string under which its address is stored, and
 * keeps the reverse map from name to enum. The static constructor creates both dictionaries and
 * then fills them through Init, so they are complete before any member is used. AddToDictionaries
 * keeps the first registration of a key or enum value, and UrlEnumToKey returns an empty string
 * for a value that was never registered.
 */
using System;
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Data
{
    // ================================================================================================================

    public static class UrlUtils
    {
        /// <summary>
        /// Name-to-enum direction, filled alongside _enumToKey; name matching is case-sensitive
        /// because the default string comparer is used.
        /// </summary>
        private static readonly Dictionary<string, UrlEnum> _keyToEnum;
        private static readonly Dictionary<UrlEnum, string> _enumToKey;

        // --------------------------------------------------------------------------------------------------------------

        static UrlUtils()
        {
            // The dictionaries are created before Init runs, since AddToDictionaries writes to
            // them.
            _keyToEnum = new Dictionary<string, UrlEnum>();
            _enumToKey = new Dictionary<UrlEnum, string>();

            // Runs once, before the first access to any UrlUtils member.
            Init();
        }

        // --------------------------------------------------------------------------------------------------------------

        private static void Init()
        {
            // The key strings are fixed setting names; spacing and case must match stored settings
            // exactly, e.g. "LordeVexURL" has no space.
            AddToDictionaries(UrlEnum.MultiVersion, "Multi Version URL");
            AddToDictionaries(UrlEnum.EService, "EService URL");
            AddToDictionaries(UrlEnum.OnlineTrainingCenter, "OnlineTrainingCenterURL");
            AddToDictionaries(UrlEnum.Renew, "Renew Subscription URL");
            AddToDictionaries(UrlEnum.ServicePacks, "Service Packs URL");
            AddToDictionaries(UrlEnum.Subscription, "Subscription URL");
            AddToDictionaries(UrlEnum.XactContents, "XC Web Services URL");
            AddToDictionaries(UrlEnum.Jalterel_WebServices, "Web Services URL");
            AddToDictionaries(UrlEnum.XASeamlessLogin, "XA Seamless Login URL");
            AddToDictionaries(UrlEnum.JalterelOnline, "JalterelOnline URL");
            AddToDictionaries(UrlEnum.JalterelOnline_Gallery, "XO Gallery URL");
            AddToDictionaries(UrlEnum.LordeVex, "LordeVexURL");
            AddToDictionaries(UrlEnum.Fendanex, "Fendanex URL");
            AddToDictionaries(UrlEnum.FendanexInsight, "Fendanex Insight URL");
            AddToDictionaries(UrlEnum.Xid_WebServices, "XID Web Services URL");
            AddToDictionaries(UrlEnum.Xid_Account_Creation, "XID Account Creation URL");
            AddToDictionaries(UrlEnum.Xid_Management, "XID Management URL");
            AddToDictionaries(UrlEnum.Xid_Recovery, "XID Recovery URL");
            AddToDictionaries(UrlEnum.XactStorageServer, "XSS Web Services URL");
            AddToDictionaries(UrlEnum.Eloqua, "Eloqua URL");
            AddToDictionaries(UrlEnum.ClaimXperience, "ClaimXperience URL");
            AddToDictionaries(UrlEnum.Helps, "Helps URL");
            AddToDictionaries(UrlEnum.SF_Helps, "SF Helps URL");
            AddToDictionaries(UrlEnum.API, "API URL");
            AddToDictionaries(UrlEnum.ManageInstanceUsers, "Manage Instance Users URL");
            AddToDictionaries(UrlEnum.JalterelDesktopMarketing, "JalterelDesktop Marketing URL");
            AddToDictionaries(UrlEnum.ManageInstanceUsersXactContents, "Manage Instance Users XactContents URL");
            AddToDictionaries(UrlEnum.XNDirectApi, "XN Direct Call API");
            AddToDictionaries(UrlEnum.SingleSignOn, "Single SignOn Url");
            AddToDictionaries(UrlEnum.DesktopReleaseNotes, "Desktop Release Notes URL");
            AddToDictionaries(UrlEnum.SignalRHub, "SignalRHub URL");
            AddToDictionaries(UrlEnum.SignalRHub_XCO, "SignalRHub XCO URL");
            AddToDictionaries(UrlEnum.PrivacyNotice, "Privacy Notice URL");
            AddToDictionaries(UrlEnum.FormBuilderApi, "FormBuilder API URL");
            AddToDictionaries(UrlEnum.FormsApi, "Forms API URL");
            AddToDictionaries(UrlEnum.XactContentsSite, "XC Site URL");
            // Order only matters for duplicates, where the first call wins.
            AddToDictionaries(UrlEnum.AVScannerApi, "AV Scanner API");

        }

        // --------------------------------------------------------------------------------------------------------------

        private static void AddToDictionaries(UrlEnum urlType, string key)
        { 
            // Each direction is checked on its own, so a repeated key keeps its first enum while a
            // new enum with that key still gets an _enumToKey entry, and vice versa; without these
            // checks Add would throw on a duplicate.
            if (_keyToEnum.ContainsKey(key) == false)
            {
                _keyToEnum.Add(key, urlType);
            }

            if (_enumToKey.ContainsKey(urlType) == false)
            {
                _enumToKey.Add(urlType, key);
            }
        }

        // --------------------------------------------------------------------------------------------------------------

        public static string UrlEnumToKey(UrlEnum url)
        {
            string value;
            // An unregistered value, e.g. a UrlEnum member that Init never adds, yields "" instead
            // of an exception.
            return _enumToKey.TryGetValue(url, out value) ? value : "";
        }

    }
}
