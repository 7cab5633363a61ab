/*
 * Resolves an inspection rule's settings for one profile into a flat object. InspectionRuleDoc
 * exposes the rule's identity attributes and its named controls. The InspectionRuleCache
 * constructor copies that identity and then walks the setting containers of one given control,
 * filtering each one by its exclusion and inclusion lists. Each setting is applied at most once
 * and the first value wins; a bool array indexed by the setting's bit position tracks which
 * settings are already set.
 */
namespace Core.Data
{
    using System;
    using Core.Sys;
    using Core.Sys.ScaledXML;
    using Core.Sys.XactDocs;

    using NotNullAttribute = Core.Sys.NoRes.NotNullAttribute;

    public class InspectionRuleCache
    {
        public int RuleId { get; set; }

        private bool _isCustomRule;
        public bool IsCustomRule
        {
            set { _isCustomRule = value; }
        }

        private bool _isRequiredField;
        public bool IsRequiredField
        {
            set { _isRequiredField = value; }
        }

        private string _ruleName;
        public string RuleName
        {
            set { _ruleName = value; }
        }

        public bool RunOnMenuClick { get; set; }
        public bool RunOnFemaFinal { get; set; }
        public bool RunOnFemaPreliminary { get; set; }
        public bool RunOnFemaProofOfLoss { get; set; }
        public bool RunOnFemaAdvancePayment { get; set; }
        public bool RunOnAdvancePayment { get; set; }
        public bool RunOnComplete { get; set; }
        public bool RunOnPrint { get; set; }
        public bool RunRealTime { get; set; }
        public bool RunSilent { get; set; }
        public double Maximum { get; set; }
        public string RuleRelatedString { get; set; }
        public bool RunAuto { get; set; }
        public bool ShowMsgOnRunAuto { get; set; }
        public string HelpStringOverride { get; set; }
        public string DescStringOverride { get; set; }
        public bool TreatAsWarning { get; set; }
        public bool DoNotSaveViolationInXml { get; set; }
        public bool HideBypassField { get; set; }
        public XWDateTime DateTime { get; set; }

        public InspectionRuleCache() { }

        /// <summary>
        /// Only the control passed in is applied. A null control leaves every setting at its
        /// default value.
        /// </summary>
        public InspectionRuleCache(InspectionRuleDoc ruleDoc, InspectionControlDoc inspectionControl, string profile)
        {
            RuleName = ruleDoc.RuleName;
            RuleId = ruleDoc.RuleId;
            IsCustomRule = ruleDoc.IsCustomRule;
            IsRequiredField = ruleDoc.IsRequiredField;
            SetSettings(inspectionControl, profile);
        }

        /// <summary>
        /// For each container that is not excluded for the profile, and that is in its inclusion
        /// list when it has one, any pair keyed by the profile is applied first and the container's
        /// default value second. Because SetValue keeps the first write, a profile value beats the
        /// default, and an earlier container beats a later one for the same setting.
        /// </summary>
        private void SetSettings(InspectionControlDoc controlDoc, string profile)
        {
            if (controlDoc == null)
            {
                return;
            }

            // Reserves one slot per enum member, including None. GetIndexFromInspSetting maps each
            // flag value to its slot.
            bool[] statusList = new bool[Enum.GetValues(typeof(InspSettingsEnum)).Length];

            foreach (InspectionSingleSettingContainerDoc controlItem in controlDoc)
            {
                //if we are in the exclusions ignore it, if we are not in the profile inclusions then skip it also
                if (DocBasedInspectionRulesCache.IsInList(controlItem.Exclusions, profile))
                {
                    continue;
                }

                if (!string.IsNullOrEmpty(controlItem.Inclusions) && !DocBasedInspectionRulesCache.IsInList(controlItem.Inclusions, profile))
                {
                    continue;
                }

                foreach (InspectionKeyValuePairDoc pair in controlItem)
                {
                    // The == comparison is ordinal and case-sensitive. If several pairs share the
                    // profile key, only the first one takes effect.
                    if (pair.Key == profile)
                    {
                        SetValue(statusList, controlItem.Name, pair.Value);
                    }
                }
                // Applied after the profile pairs, so the default only fills a setting that no
                // pair has set.
                SetValue(statusList, controlItem.Name, controlItem.DefaultValue);
            }
        }

        /// <summary>
        /// Ignores None and any setting whose slot falls outside the array.
        /// </summary>
        private void SetValue(bool[] statusList, InspSettingsEnum settingType, string value)
        {
            if (settingType == InspSettingsEnum.None)
            {
                return;
            }

            int index = GetIndexFromInspSetting(settingType);
            if (index < 0 || index >= statusList.Length)
            {
                return;
            }

            //If this has been set already from a different control we do not want to overwrite it.
            if (statusList[index])
            {
                return;
            }

            // The slot is marked before conversion, so a value that parses to false or zero still
            // counts as set and blocks later values.
            statusList[index] = true;
            switch (settingType)
            {
                case InspSettingsEnum.RunOnMenuClick:
                    RunOnMenuClick = Util.ToBool(value);
                    break;
                case InspSettingsEnum.RunOnFemaFinal:
                    RunOnFemaFinal = Util.ToBool(value);
                    break;
                case InspSettingsEnum.RunOnFemaPreliminary:
                    RunOnFemaPreliminary = Util.ToBool(value);
                    break;
                case InspSettingsEnum.RunOnFemaProofOfLoss:
                    RunOnFemaProofOfLoss = Util.ToBool(value);
                    break;
                case InspSettingsEnum.RunOnFemaAdvancePayment:
                    RunOnFemaAdvancePayment = Util.ToBool(value);
                    break;
                case InspSettingsEnum.RunOnComplete:
                    RunOnComplete = Util.ToBool(value);
                    break;
                case InspSettingsEnum.RunOnPrint:
                    RunOnPrint = Util.ToBool(value);
                    break;
                case InspSettingsEnum.RunRealTime:
                    RunRealTime = Util.ToBool(value);
                    break;
                case InspSettingsEnum.RunSilent:
                    RunSilent = Util.ToBool(value);
                    break;
                case InspSettingsEnum.Maximum:
                    Maximum = Util.ToDouble(value);
                    break;
                case InspSettingsEnum.RuleRelatedString:
                    RuleRelatedString = value;
                    break;
                case InspSettingsEnum.RunAuto:
                    RunAuto = Util.ToBool(value);
                    break;
                case InspSettingsEnum.ShowMsgOnRunAuto:
                    ShowMsgOnRunAuto = Util.ToBool(value);
                    break;
                case InspSettingsEnum.HelpStringOverride:
                    HelpStringOverride = value;
                    break;
                case InspSettingsEnum.DescStringOverride:
                    DescStringOverride = value;
                    break;
                case InspSettingsEnum.HideBypassField:
                    HideBypassField = Util.ToBool(value);
                    break;
                case InspSettingsEnum.DateTime:
                    DateTime = Util.ToDateTime(value);
                    break;
                case InspSettingsEnum.TreatAsWarning:
                    TreatAsWarning = Util.ToBool(value);
                    break;
                case InspSettingsEnum.DoNotSaveViolationInXml:
                    DoNotSaveViolationInXml = Util.ToBool(value);
                    break;
                case InspSettingsEnum.RunOnAdvancePayment:
                    RunOnAdvancePayment = Util.ToBool(value);
                    break;
            }
        }

        /// <summary>
        /// Treats settingType as a single-bit flag and returns its bit position: 1 gives 0, 8 gives
        /// 3, and 1024 gives 10. A combined value such as 12 has log2 of about 3.58, which floors
        /// to 3, the slot of its higher bit.
        /// </summary>
        private static int GetIndexFromInspSetting(InspSettingsEnum settingType)
        {
            return (int) Math.Floor(Math.Log((int)settingType, 2));
        }
    }

    /// <summary>
    /// Declares the INSPECTION_RULE element. Its attributes give the rule's name, id, two flags and
    /// the build-product lists, and its children are controls keyed by name.
    /// </summary>
    public class InspectionRuleDoc : XactDocContainer<InspectionControlDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSPECTION_RULE");
        internal static readonly XMLTag ATTR_RULE_NAME = XMLTagStrings.GetTag("ruleName");
        internal static readonly XMLTag ATTR_RULE_ID = XMLTagStrings.GetTag("ruleId");
        internal static readonly XMLTag ATTR_IS_CUSTOM_RULE = XMLTagStrings.GetTag("isCustomRule");
        internal static readonly XMLTag ATTR_IS_REQUIRED_FIELD = XMLTagStrings.GetTag("isRequiredField");
        internal static readonly XMLTag ATTR_BUILD_PRODUCT_INCLUSIONS = XMLTagStrings.GetTag("buildProductInclusions");
        internal static readonly XMLTag ATTR_BUILD_PRODUCT_EXCLUSIONS = XMLTagStrings.GetTag("buildProductExclusions");

        public InspectionRuleDoc():base(TAG_NAME) { }

        /// <summary>
        /// Finds the child control keyed "Profile". When there is none, it creates an empty one
        /// with no exclusions and adds it, so reading this property can change the document.
        /// </summary>
        public InspectionControlDoc ProfileControl
        {
            get
            {
                InspectionControlDoc control;
                if (!Get("Profile", out control))
                {
                    control = new InspectionControlDoc("Profile", "");
                    Add(control);
                }
                return control;
            }
        }

        public string RuleName
        {
            get { return ReadString(ATTR_RULE_NAME); }
        }

        public int RuleId { get { return ReadInt(ATTR_RULE_ID); } }

        public string BuildProductInclusions
        {
            get { return  ReadString(ATTR_BUILD_PRODUCT_INCLUSIONS); }
        }

        public string BuildProductExclusions
        {
            get { return ReadString(ATTR_BUILD_PRODUCT_EXCLUSIONS); }
        }

        public bool IsCustomRule
        {
            get { return ReadBool(ATTR_IS_CUSTOM_RULE); }
        }

        public bool IsRequiredField
        {
            get { return ReadBool(ATTR_IS_REQUIRED_FIELD); }
        }

        /// <summary>
        /// Unlike ProfileControl, a missing "Company" control yields null and nothing is added.
        /// </summary>
        public InspectionControlDoc GetCompanyControl()
        {
            InspectionControlDoc control;
            if (!Get("Company", out control))
            {
                return null;
            }
            return control;
        }
    }
}
