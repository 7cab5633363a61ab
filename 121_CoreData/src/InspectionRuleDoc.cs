/*
 * Stores one inspection rule as an XML element. Its attributes hold the rule name, id, flags and
 * build product lists, and its children are control documents named "Profile" and, optionally,
 * "Company". Each control document holds one setting container per setting type, and each
 * container holds a default value plus per-profile-code overrides. A read resolves through a
 * chain: the Company control if it includes the company type, otherwise the Profile control
 * filtered by profile code, then the setting's own profile filters, then the profile override or
 * the default. The typed Get/Set wrappers turn values into strings and all go through the shared
 * private GetSingleSetting and SetSingleSetting pair.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Core.Sys;

namespace Core.Data {
    /// <summary>
    /// Children are keyed by name; ProfileControl and GetCompanyControl look up the "Profile" and
    /// "Company" entries through the base container's Get.
    /// </summary>
    public class InspectionRuleDoc : XactDocContainer<InspectionControlDoc> {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSPECTION_RULE");
        internal static readonly XMLTag ATTR_RULE_NAME = XMLTagStrings.GetTag("ruleName");
        internal static readonly XMLTag ATTR_RULE_ID = XMLTagStrings.GetTag("ruleId");
        internal static readonly XMLTag ATTR_IS_CUSTOM_RULE = XMLTagStrings.GetTag("isCustomRule");
        internal static readonly XMLTag ATTR_IS_REQUIRED_FIELD = XMLTagStrings.GetTag("isRequiredField");
        internal static readonly XMLTag ATTR_BUILD_PRODUCT_INCLUSIONS = XMLTagStrings.GetTag("buildProductInclusions");
        internal static readonly XMLTag ATTR_BUILD_PRODUCT_EXCLUSIONS = XMLTagStrings.GetTag("buildProductExclusions");

        public InspectionRuleDoc()
            : base(TAG_NAME) {
        }

        public InspectionRuleDoc([NotNull]InspectionRuleDoc peer)
            : base(peer) {
        }

        /// <summary>
        /// Writes the four rule attributes, then seeds the Profile control with one setting
        /// container for every bit position the loop visits. Flag values are stored as "1" or "0"
        /// and Maximum as an invariant-culture number, so GetBoolSetting and GetDoubleSetting can
        /// parse them back.
        /// </summary>
        public InspectionRuleDoc([NotNull]string ruleName, int ruleId, bool isCustomRule, bool isRequiredField, bool runOnMenuClick, bool runOnComplete, bool runOnPrint, bool runRealTime,
            bool runOnFemaFinal, bool runOnFemaPreliminary, bool runOnFemaProofOfLoss, bool runOnFemaAdvancePayment, double maximum, bool runOnAdvancePayment)
            : base(TAG_NAME) {
            RuleName = ruleName;
            RuleId = ruleId;
            IsCustomRule = isCustomRule;
            IsRequiredField = isRequiredField;

            // The shift is incremented before each value is built, so the loop visits bits 1
            // through 20. At shift 19 the value 0x80000 passes the test, and shift 20 yields
            // 0x100000, which is still processed before the test ends the loop, giving 20
            // containers in all.
            var setting = InspSettingsEnum.None;
            var startShiftNum = 0;
            while ((int)setting < 0x100000) {
                startShiftNum = startShiftNum + 1;
                setting = (InspSettingsEnum)(1 << startShiftNum); //cycle the enum value with bits. bit 0 is reserved

                string strValue;
                switch (setting) {
                    case InspSettingsEnum.RunOnMenuClick:
                        strValue = runOnMenuClick ? "1" : "0";
                        break;
                    case InspSettingsEnum.RunOnComplete:
                        strValue = runOnComplete ? "1" : "0";
                        break;
                    case InspSettingsEnum.RunOnPrint:
                        strValue = runOnPrint ? "1" : "0";
                        break;
                    case InspSettingsEnum.RunRealTime:
                        strValue = runRealTime ? "1" : "0";
                        break;
                    case InspSettingsEnum.RunOnFemaFinal:
                        strValue = runOnFemaFinal ? "1" : "0";
                        break;
                    case InspSettingsEnum.RunOnFemaPreliminary:
                        strValue = runOnFemaPreliminary ? "1" : "0";
                        break;
                    case InspSettingsEnum.RunOnFemaProofOfLoss:
                        strValue = runOnFemaProofOfLoss ? "1" : "0";
                        break;
                    case InspSettingsEnum.RunOnFemaAdvancePayment:
                        strValue = runOnFemaAdvancePayment ? "1" : "0";
                        break;
                    case InspSettingsEnum.RunOnAdvancePayment:
                        strValue = runOnAdvancePayment ? "1" : "0";
                        break;
                    case InspSettingsEnum.Maximum:
                        // Invariant culture keeps the decimal separator fixed, matching the
                        // invariant parse in GetDoubleSetting; 2.5 is stored as "2.5" whatever the
                        // current culture.
                        strValue = maximum.ToString(CultureInfo.InvariantCulture);
                        break;
                    // Bit positions with no matching parameter, including values the enum may not
                    // name, still get a container, with an empty string.
                    default:
                        strValue = "";
                        break;
                }
                // The first access to ProfileControl creates and attaches the Profile child, so
                // every container lands under it.
                var singleSetting = new InspectionSingleSettingContainerDoc(setting, "", strValue);
                ProfileControl.Add(singleSetting);
            }
        }

        /// <summary>
        /// Even a read changes the document: when no child named "Profile" exists, one is created
        /// and added, so callers always receive a non-null control.
        /// </summary>
        public InspectionControlDoc ProfileControl {
            get {
                InspectionControlDoc value;
                if(!Get("Profile", out value)) {
                    value = new InspectionControlDoc("Profile", "");
                    Add(value);
                }
                return value;
            }
        }

        public string RuleName {
            get { return ReadString(ATTR_RULE_NAME); }
            set { Write(ATTR_RULE_NAME, value); }
        }

        public int RuleId {
            get { return ReadInt(ATTR_RULE_ID); }
            set { Write(ATTR_RULE_ID, value); }
        }

        public string BuildProductInclusions {
            get { return ReadString(ATTR_BUILD_PRODUCT_INCLUSIONS); }
            set { Write(ATTR_BUILD_PRODUCT_INCLUSIONS, value); }
        }

        public string BuildProductExclusions {
            get { return ReadString(ATTR_BUILD_PRODUCT_EXCLUSIONS); }
            set { Write(ATTR_BUILD_PRODUCT_EXCLUSIONS, value); }
        }


        public bool IsCustomRule {
            get { return ReadBool(ATTR_IS_CUSTOM_RULE); }
            set { Write(ATTR_IS_CUSTOM_RULE, value); }
        }

        public bool IsRequiredField {
            get { return ReadBool(ATTR_IS_REQUIRED_FIELD); }
            set { Write(ATTR_IS_REQUIRED_FIELD, value); }
        }

        /// <summary>
        /// Unlike ProfileControl, this never creates the child. Null means the rule has no
        /// company-level control, and callers then use the Profile control.
        /// </summary>
        public InspectionControlDoc GetCompanyControl() {
            InspectionControlDoc value;
            if (!Get("Company", out value))
                return null;
            return value;
        }
        #region Set/Get one value
        /// <summary>
        /// Resolves a setting value for a profile code and company type. It returns null when the
        /// setting is missing or any filter on the chosen path rejects the request; every typed
        /// getter and IsSettingEnabled read through here.
        /// </summary>
        private string GetSingleSetting(InspSettingsEnum setting, [NotNull]string profileCode, CompanyTypeEnum companyType) {
            var compCodeType = Util.CompanyTypeToString(companyType);
            var compControlDoc = GetCompanyControl();

            if (compControlDoc != null) {
                // Exclusions and Inclusions are tested with string.Contains, a substring match, so
                // an inclusion list "10,12" also matches a company code "1". The company control
                // is used only when the code is not excluded and a non-empty inclusion list
                // contains it.
                if (!compControlDoc.Exclusions.Contains(compCodeType)) {
                    var strInclude = compControlDoc.Inclusions;

                    if (!string.IsNullOrEmpty(strInclude)) {
                        // Once the company control is chosen its result is final: a missing
                        // setting there yields null without falling back to the Profile control.
                        if (strInclude.Contains(compCodeType))
                            return GetSingleSetting(setting, compControlDoc, profileCode);
                    }
                }
            }
            // On the profile path an excluded profile code disables every setting of this rule. A
            // non-empty inclusion list admits only the codes it contains; an empty one admits all.
            var strExclude = ProfileControl.Exclusions;
            if (strExclude.Contains(profileCode))
                return null;

            var strInclude2 = ProfileControl.Inclusions;

            if (!string.IsNullOrEmpty(strInclude2))
                if (!strInclude2.Contains(profileCode))
                    return null;

            return GetSingleSetting(setting, ProfileControl, profileCode);
        }

        /// <summary>
        /// Looks up the container under the name Util.StringFromSettingType gives and applies that
        /// container's own profile exclusion and inclusion lists. It then returns the profile
        /// code's override if one exists, else the container's DefaultValue. Null means the
        /// container is absent or the profile is filtered out.
        /// </summary>
        private static string GetSingleSetting(InspSettingsEnum setting, [NotNull]InspectionControlDoc controlDoc, [NotNull]string profileCode) {
            InspectionSingleSettingContainerDoc doc;
            if (controlDoc.Get(Util.StringFromSettingType(setting), out doc)) {
                if(doc.Exclusions.Contains(profileCode))
                    return null;

                var strInclude = doc.Inclusions;

                if (!string.IsNullOrEmpty(strInclude))
                    if (!strInclude.Contains(profileCode))
                        return null;

                InspectionKeyValuePairDoc doc1;
                // No override for this profile code means the shared default applies; an override
                // that holds an empty string is returned as it is.
                if (!doc.Get(profileCode, out doc1))
                    return doc.DefaultValue;

                return doc1.Value;
            }
            return null;
        }

        /// <summary>
        /// Picks the company control under the same rules as the reader. Otherwise it writes
        /// straight to the Profile control without checking the Profile control's exclusion or
        /// inclusion lists, so a write can succeed for a profile code that GetSingleSetting turns
        /// away.
        /// </summary>
        private bool SetSingleSetting(InspSettingsEnum setting, [NotNull]string profileCode, CompanyTypeEnum companyType, string value) {
            var compCodeType = Util.CompanyTypeToString(companyType);
            var compControlDoc = GetCompanyControl();

            if (compControlDoc != null) {
                if (!compControlDoc.Exclusions.Contains(compCodeType)) {
                    var strInclude = compControlDoc.Inclusions;

                    if (!string.IsNullOrEmpty(strInclude)) {
                        if (strInclude.Contains(compCodeType))
                            return SetSingleSetting(setting, compControlDoc, profileCode, value);
                    }
                }
            }

            return SetSingleSetting(setting, ProfileControl, profileCode, value);
        }

        /// <summary>
        /// Returns false when the setting container is missing or the container's lists filter out
        /// the profile code, and true otherwise. It never creates a setting container, so only
        /// settings already present, such as those seeded by the constructor, can be written.
        /// </summary>
        private static bool SetSingleSetting(InspSettingsEnum setting, [NotNull]InspectionControlDoc controlDoc, [NotNull]string profileCode, string value) {
            InspectionSingleSettingContainerDoc doc;
            if (controlDoc.Get(Util.StringFromSettingType(setting), out doc)) {
                if (doc.Exclusions.Contains(profileCode))
                    return false;

                var strInclude = doc.Inclusions;

                if (!string.IsNullOrEmpty(strInclude))
                    if (!strInclude.Contains(profileCode))
                        return false;

                // Writing a value equal to the default stores nothing; the profile's override is
                // removed instead, so a later read falls through to DefaultValue. The comparison
                // is ordinal string equality, so "1.0" and "1" count as different.
                if (doc.DefaultValue == value) {
                    doc.Remove(profileCode);
                    return true;
                }

                // Otherwise the existing override is updated in place, or a new key/value child is
                // added for this profile code.
                InspectionKeyValuePairDoc childDoc;
                if (doc.Get(profileCode, out childDoc)) {
                    childDoc.Value = value;
                    return true;
                }

                childDoc = new InspectionKeyValuePairDoc(profileCode, value);
                doc.Add(childDoc);
                return true;
            }
            return false;
        }
        #endregion

        #region Get/Set Bool Setting
        /// <summary>
        /// Null (missing or filtered) and empty both read as false, and only the exact string "1"
        /// reads as true; "true" gives false.
        /// </summary>
        public bool GetBoolSetting(CompanyTypeEnum companyType, string profileCode, InspSettingsEnum inspectionSetting) {
            var strValue = GetSingleSetting(inspectionSetting, profileCode, companyType);
            if (string.IsNullOrEmpty(strValue))
                return false;
            return strValue == "1";
        }

        public bool SetBoolSetting(CompanyTypeEnum companyType, string profileCode, InspSettingsEnum inspectionSetting, bool value) {
            var strValue = value ? "1" : "0";
            return SetSingleSetting(inspectionSetting, profileCode, companyType, strValue);
        }
        #endregion

        #region Get/Set Double value
        /// <summary>
        /// Returns false with dblValue 0 when the setting is missing, filtered, empty or not a
        /// number. Parsing uses the invariant culture to match SetDoubleSetting and the
        /// constructor's Maximum format.
        /// </summary>
        public bool GetDoubleSetting(CompanyTypeEnum companyType, string profileCode, InspSettingsEnum inspectionSetting, out double dblValue) {
            dblValue = 0;
            var strValue = GetSingleSetting(inspectionSetting, profileCode, companyType);
            if (string.IsNullOrEmpty(strValue))
                return false;
            try {
                dblValue = Convert.ToDouble(strValue, CultureInfo.InvariantCulture);
                return true;
            } catch (Exception) {
                return false;
            }
        }

        public bool SetDoubleSetting(CompanyTypeEnum companyType, string profileCode, InspSettingsEnum inspectionSetting, double value) {
            var strValue = value.ToString(CultureInfo.InvariantCulture);
            return SetSingleSetting(inspectionSetting, profileCode, companyType, strValue);
        }
        #endregion

        #region Get/Set String setting
        /// <summary>
        /// Missing, filtered and empty values all come back as "", so use IsSettingEnabled to tell
        /// a disabled setting from an empty one.
        /// </summary>
        public string GetStringSetting(CompanyTypeEnum companyType, string profileCode, InspSettingsEnum inspectionSetting) {
            var strValue = GetSingleSetting(inspectionSetting, profileCode, companyType);
            if (string.IsNullOrEmpty(strValue))
                return "";
            return strValue;
        }

        public bool SetStringSetting(CompanyTypeEnum companyType, string profileCode, InspSettingsEnum inspectionSetting, string value) {
            return SetSingleSetting(inspectionSetting, profileCode, companyType, value);
        }
        #endregion

        #region Get/Set DateTime setting
        /// <summary>
        /// Returns null when the value is missing, filtered or cannot be parsed. Convert.ToDateTime
        /// without a format provider parses with the current culture, so the stored text must be in
        /// a form that culture accepts.
        /// </summary>
        public XWDateTime GetDateTimeSetting(CompanyTypeEnum companyType, string profileCode, InspSettingsEnum inspectionSetting) {
            var strValue = GetSingleSetting(inspectionSetting, profileCode, companyType);
            if (string.IsNullOrEmpty(strValue))
                return null;
            try {
                var dt = Convert.ToDateTime(strValue);
                return new XWDateTime(dt, SaveFormat.DateTime);
            } catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// Stores whatever text XWDateTime.ToString produces; GetDateTimeSetting later parses that
        /// text with Convert.ToDateTime.
        /// </summary>
        public bool SetDateTimeSetting(CompanyTypeEnum companyType, string profileCode, InspSettingsEnum inspectionSetting, XWDateTime dateTime) {
            var strValue = dateTime.ToString();
            return SetSingleSetting(inspectionSetting, profileCode, companyType, strValue);
        }
        #endregion

        /// <summary>
        /// True whenever resolution yields a non-null string, including an empty one, so a setting
        /// whose value is empty still counts as enabled. False when the container is missing or a
        /// filter rejects the profile or company.
        /// </summary>
        public bool IsSettingEnabled(CompanyTypeEnum companyType, [NotNull]string profileCode, InspSettingsEnum inspectionSetting) {
            return GetSingleSetting(inspectionSetting, profileCode, companyType) != null;
        }
    }
}
