/*
 * Holds the inspection rule documents together with version and last-modified attributes, and
 * builds a per-context lookup of InspectionRuleCache objects keyed by rule name. LoadRulesCache
 * filters every rule by build product, company type and profile code through AddRuleToCache and
 * IsInList. It must run before GetRule, GetShouldRun and the Get*Value methods return anything but
 * their empty defaults. The cache is rebuilt only when one of the three context strings changes,
 * and RunRealTimeEnabled records whether any cached rule runs in real time. SetSingleValueInCache
 * edits cached entries only, while GetRuleDoc searches the rule documents themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;

namespace Core.Data {
    public class InspectionSettingsDoc : Core.Sys.XactDocContainer<InspectionRuleDoc> {
        internal static readonly Core.Sys.XMLTag TAG_NAME = Core.Sys.XMLTagStrings.GetTag("INSPECTION_SETTINGS");
        internal static readonly Core.Sys.XMLTag ATTR_VERSION = Core.Sys.XMLTagStrings.GetTag("version");
        internal static readonly Core.Sys.XMLTag ATTR_LAST_MODIFIED = Core.Sys.XMLTagStrings.GetTag("lastModified");

        /// <summary>
        /// Null until LoadRulesCache first builds it. Each rebuild replaces it with a new
        /// dictionary, so a reference obtained earlier from InspRulesCache keeps the old entries.
        /// </summary>
        Dictionary<string, InspectionRuleCache> _inspRulesCache;
        /// <summary>
        /// The context of the last build. All three start null, so a first call
        /// LoadRulesCache(null, null, null) matches them and returns without building, leaving the
        /// cache null.
        /// </summary>
        private string _buildProduct;
        private string _companyType;
        private string _profileCode;

        public InspectionSettingsDoc()
            : base(TAG_NAME) {
        }

        public InspectionSettingsDoc([NotNull]InspectionSettingsDoc peer)
            : base(peer) {
        }

        public int Version {
            get { return ReadInt(ATTR_VERSION); }
            set { Write(ATTR_VERSION, value); }
        }

        public Core.Sys.XWDateTime LastModified {
            get { return ReadDateTime(ATTR_LAST_MODIFIED); }
            set { Write(ATTR_LAST_MODIFIED, value); }
        }

        /// <summary>
        /// Set only during LoadRulesCache: cleared, then raised when any cached rule has
        /// RunRealTime. Changes made through SetSingleValueInCache do not recompute it.
        /// </summary>
        public bool RunRealTimeEnabled { get; private set; }

        /// <summary>
        /// Exact, case-sensitive key lookup through the dictionary's default comparer, whereas
        /// SetSingleValueInCache matches names ignoring case. Null comes back both when the cache
        /// is not built and when the rule was filtered out or does not exist.
        /// </summary>
        public InspectionRuleCache GetRule(string ruleName) {
            InspectionRuleCache value;
            if (InspRulesCache != null && InspRulesCache.TryGetValue(ruleName, out value))
                return value;
            return null;
        }

        /// <summary>
        /// The setting argument may combine several flags, and the result is true as soon as any
        /// requested flag is on in the cached rule. For RunOnComplete | RunOnPrint on a rule with
        /// only RunOnPrint set, the first check fails and the third returns true. Only the nine
        /// run-trigger flags are tested here; GetBoolValue covers more.
        /// </summary>
        public bool GetShouldRun(string ruleName, InspSettingsEnum setting) {
            var cacheDoc = GetRule(ruleName);
            if (cacheDoc == null)
                return false;

            if(setting.HasFlag(InspSettingsEnum.RunOnComplete)) {
                if (cacheDoc.RunOnComplete)
                    return true;
            }
            if (setting.HasFlag(InspSettingsEnum.RunOnMenuClick)) {
                if (cacheDoc.RunOnMenuClick)
                    return true;
            }
            if (setting.HasFlag(InspSettingsEnum.RunOnPrint)) {
                if (cacheDoc.RunOnPrint)
                    return true;
            }
            if (setting.HasFlag(InspSettingsEnum.RunRealTime)) {
                if (cacheDoc.RunRealTime)
                    return true;
            }

            if (setting.HasFlag(InspSettingsEnum.RunOnFemaFinal)) {
                if (cacheDoc.RunOnFemaFinal)
                    return true;
            }
            if (setting.HasFlag(InspSettingsEnum.RunOnFemaPreliminary)) {
                if (cacheDoc.RunOnFemaPreliminary)
                    return true;
            }
            if (setting.HasFlag(InspSettingsEnum.RunOnFemaProofOfLoss)) {
                if (cacheDoc.RunOnFemaProofOfLoss)
                    return true;
            }
            if (setting.HasFlag(InspSettingsEnum.RunOnFemaAdvancePayment)) {
                if (cacheDoc.RunOnFemaAdvancePayment)
                    return true;
            }

            if (setting.HasFlag(InspSettingsEnum.RunOnAdvancePayment)) {
                if (cacheDoc.RunOnAdvancePayment)
                    return true;
            }

            return false;
        }

        public void LoadRulesCache(string buildProduct, string companyType, string profileCode) {
            // Repeated calls with the same three values keep the existing cache, including edits
            // made through SetSingleValueInCache. Any change rebuilds from the rule documents and
            // drops those edits.
            if (_buildProduct == buildProduct && _companyType == companyType && _profileCode == profileCode)
                return;

            _buildProduct = buildProduct;
            _companyType = companyType;
            _profileCode = profileCode;

            // Cleared before the rebuild so that a real-time rule from the previous context does
            // not carry over into the new one.
            RunRealTimeEnabled = false;
            _inspRulesCache = new Dictionary<string, InspectionRuleCache>();
            // Included rules are added with Dictionary.Add, so two included rules with the same
            // RuleName make the rebuild throw an ArgumentException.
            foreach (InspectionRuleDoc ruleDoc in this) {
                AddRuleToCache(ruleDoc, buildProduct, companyType, profileCode);
            }
        }

        /// <summary>
        /// Filters in a fixed order: build product exclusions, build product inclusions when
        /// non-empty, then the Company control, and last the Profile control. A rule that passes is
        /// wrapped in an InspectionRuleCache built from whichever control admitted it, together
        /// with the profile code.
        /// </summary>
        private void AddRuleToCache(InspectionRuleDoc ruleDoc, string buildProduct, string companyType, string profileCode) {
            //Build Product part
            if (IsInList(ruleDoc.BuildProductExclusions, buildProduct))
                return;

            if (!string.IsNullOrEmpty(ruleDoc.BuildProductInclusions)) {
                if (!IsInList(ruleDoc.BuildProductInclusions, buildProduct))
                    return;
            }

            // A company type on the exclusion list drops the rule entirely, without trying the
            // Profile control. When the type is on a non-empty inclusion list, the Company control
            // supplies the values and the profile filters below are skipped; any other case falls
            // through to the profile part.
            var companyControl = ruleDoc.GetCompanyControl();
            if (companyControl != null) {
                if (IsInList(companyControl.Exclusions, companyType))
                    return;

                if (!string.IsNullOrEmpty(companyControl.Inclusions)) {
                    if (IsInList(companyControl.Inclusions, companyType)) {
                        var doc = new InspectionRuleCache(ruleDoc, companyControl, profileCode);
                        if (doc.RunRealTime)
                            RunRealTimeEnabled = true;

                        _inspRulesCache.Add(ruleDoc.RuleName, doc);
                        return;
                    }
                }
            }

            //Profile part
            var profileControl = ruleDoc.ProfileControl;
            // Reading ProfileControl creates an empty Profile child on a rule that lacks one, so
            // building the cache can add children to rule documents. An excluded profile code
            // drops the rule, and a non-empty inclusion list must contain the code.
            if (IsInList(profileControl.Exclusions, profileCode))
                return;


            if (!string.IsNullOrEmpty(profileControl.Inclusions)) {
                if (!IsInList(profileControl.Inclusions, profileCode))
                    return;
            }

            {
                // As on the company path, a real-time rule raises RunRealTimeEnabled and the entry
                // is keyed by the rule's exact name.
                var doc = new InspectionRuleCache(ruleDoc, profileControl, profileCode);
                if (doc.RunRealTime)
                    RunRealTimeEnabled = true;

                _inspRulesCache.Add(ruleDoc.RuleName, doc);
            }
        }

        /// <summary>
        /// Splits the list on Util.COMMA, drops empty pieces and compares each piece to the key
        /// with ordinal equality. Key "B" therefore matches only a piece that is exactly "B", not
        /// "B2" or "b", and pieces are not trimmed. A null or empty list contains nothing, which is
        /// why callers handle an empty inclusion list as no restriction before calling this.
        /// </summary>
        internal static bool IsInList(string list, string key) {
            if (string.IsNullOrEmpty(list))
                return false;
            {
                var splittedStrings = list.Split(Util.COMMA, StringSplitOptions.RemoveEmptyEntries);
                return splittedStrings.Any(k => key == k);
            }
        }

        /// <summary>
        /// Uses the same any-flag-wins rule as GetShouldRun, but over all fifteen boolean settings
        /// of the cache entry. It returns false when the cache is not built or the rule is absent.
        /// </summary>
        public bool GetBoolValue(string ruleName, InspSettingsEnum settingType) {
            if (InspRulesCache == null)
                return false;
            InspectionRuleCache value;
            if (!InspRulesCache.TryGetValue(ruleName, out value))
                return false;
            if (settingType.HasFlag(InspSettingsEnum.RunOnMenuClick)) {
                if (value.RunOnMenuClick)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.RunOnFemaFinal)) {
                if (value.RunOnFemaFinal)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.RunOnFemaPreliminary)) {
                if (value.RunOnFemaPreliminary)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.RunOnFemaProofOfLoss)) {
                if (value.RunOnFemaProofOfLoss)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.RunOnFemaAdvancePayment)) {
                if (value.RunOnFemaAdvancePayment)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.RunOnComplete)) {
                if (value.RunOnComplete)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.RunOnPrint)) {
                if (value.RunOnPrint)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.RunRealTime)) {
                if (value.RunRealTime)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.RunSilent)) {
                if (value.RunSilent)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.RunAuto)) {
                if (value.RunAuto)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.ShowMsgOnRunAuto)) {
                if (value.ShowMsgOnRunAuto)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.HideBypassField)) {
                if (value.HideBypassField)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.TreatAsWarning)) {
                if (value.TreatAsWarning)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.DoNotSaveViolationInXml)) {
                if (value.DoNotSaveViolationInXml)
                    return true;
            }
            if (settingType.HasFlag(InspSettingsEnum.RunOnAdvancePayment)) {
                if (value.RunOnAdvancePayment)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Matches the setting type exactly, unlike the HasFlag checks elsewhere. A combined flag
        /// value returns "" even if it includes one of the three string settings.
        /// </summary>
        public string GetStringValue(string ruleName, InspSettingsEnum settingType) {
            if (InspRulesCache == null)
                return "";

            InspectionRuleCache value;
            if (!InspRulesCache.TryGetValue(ruleName, out value))
                return "";

            switch (settingType) {
                case InspSettingsEnum.HelpStringOverride:
                    return value.HelpStringOverride;
                case InspSettingsEnum.RuleRelatedString:
                    return value.RuleRelatedString;
                case InspSettingsEnum.DescStringOverride:
                    return value.DescStringOverride;
            }
            return "";
        }

        /// <summary>
        /// Any setting value that includes the Maximum flag returns the cached Maximum; otherwise
        /// 0, which callers cannot tell apart from a stored maximum of 0.
        /// </summary>
        public double GetDoubleValue(string ruleName, InspSettingsEnum settingType) {
            if (InspRulesCache == null)
                return 0;
            InspectionRuleCache value;
            if (!InspRulesCache.TryGetValue(ruleName, out value))
                return 0;

            if (!settingType.HasFlag(InspSettingsEnum.Maximum))
                return 0;

            return value.Maximum;
        }

        /// <summary>
        /// Mirrors GetDoubleValue for the DateTime flag, returning null instead of 0 when the
        /// cache, the rule or the flag is missing.
        /// </summary>
        public XWDateTime GetDateTimeValue(string ruleName, InspSettingsEnum settingType) {
            if (InspRulesCache == null)
                return null;
            InspectionRuleCache value;
            if (!InspRulesCache.TryGetValue(ruleName, out value))
                return null;

            if (!settingType.HasFlag(InspSettingsEnum.DateTime))
                return null;

            return value.DateTime;
        }

		/// <summary>
		/// Linear, case-insensitive ordinal scan that returns the first matching entry, or null. It
		/// reads _inspRulesCache directly, so the caller must make sure the cache is built, as
		/// SetSingleValueInCache does.
		/// </summary>
		private InspectionRuleCache ContainsKeyNoCaseCompare(string ruleName) {
            return (from pair in _inspRulesCache where String.Compare(pair.Key, ruleName, StringComparison.OrdinalIgnoreCase) == 0 select pair.Value).FirstOrDefault();
        }

        public void SetSingleValueInCache(string ruleName, InspSettingsEnum setting, string value) {
            if (InspRulesCache == null)
                return;
            var cachedObj = ContainsKeyNoCaseCompare(ruleName);
            if (cachedObj == null)
                return;

            if (setting.HasFlag(InspSettingsEnum.RunOnMenuClick)) {
                cachedObj.RunOnMenuClick = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.RunOnFemaFinal)) {
                cachedObj.RunOnFemaFinal = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.RunOnFemaPreliminary)) {
                cachedObj.RunOnFemaPreliminary = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.RunOnFemaProofOfLoss)) {
                cachedObj.RunOnFemaProofOfLoss = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.RunOnFemaAdvancePayment)) {
                cachedObj.RunOnFemaAdvancePayment = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.RunOnComplete)) {
                cachedObj.RunOnComplete = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.RunOnPrint)) {
                cachedObj.RunOnPrint = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.RunRealTime)) {
                cachedObj.RunRealTime = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.RunSilent)) {
                cachedObj.RunSilent = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.RunAuto)) {
                cachedObj.RunAuto = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.ShowMsgOnRunAuto)) {
                cachedObj.ShowMsgOnRunAuto = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.HideBypassField)) {
                cachedObj.HideBypassField = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.TreatAsWarning)) {
                cachedObj.TreatAsWarning = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.DoNotSaveViolationInXml)) {
                cachedObj.DoNotSaveViolationInXml = Util.ToBool(value);
            } else if (setting.HasFlag(InspSettingsEnum.DescStringOverride)) {
                cachedObj.DescStringOverride = value;
            } else if (setting.HasFlag(InspSettingsEnum.HelpStringOverride)) {
                cachedObj.HelpStringOverride = value;
            } else if (setting.HasFlag(InspSettingsEnum.RuleRelatedString)) {
                cachedObj.RuleRelatedString = value;
            } else if (setting.HasFlag(InspSettingsEnum.Maximum)) {
                cachedObj.Maximum = Util.ToDouble(value);
            } else if (setting.HasFlag(InspSettingsEnum.RunOnAdvancePayment)) {
                cachedObj.RunOnAdvancePayment = Util.ToBool(value);
            }
            else if (setting.HasFlag(InspSettingsEnum.DateTime)) {
                cachedObj.DateTime = Util.ToDateTime(value);
            }
		}

        /// <summary>
        /// Exposes the live dictionary itself, so callers see the current entries and can change
        /// them; null until LoadRulesCache builds it.
        /// </summary>
        public Dictionary<string, InspectionRuleCache> InspRulesCache {
            get { return _inspRulesCache; }
        }

        /// <summary>
        /// Searches the rule documents, not the cache, so it works before LoadRulesCache and also
        /// finds rules the filters left out. Name matching is exact and case-sensitive, and the
        /// first match wins if names repeat.
        /// </summary>
        public bool GetRuleDoc(string ruleName, out InspectionRuleDoc ruleDoc) {
            ruleDoc = null;
            foreach (InspectionRuleDoc doc in this) {
                if (doc.RuleName == ruleName) {
                    ruleDoc = doc;
                    return true;
                }
            }
            return false;
        }
    }
}
