/*
 * Shared base for inspection-rule caches: a subclass fills InspRulesCache, keyed by rule name, in
 * LoadCache and sets RunRealTimeEnabled, and the methods here read or change individual rule
 * settings. Every reader returns a neutral value (false, null, 0.0 or an empty string) when the
 * cache is still null or the rule is absent, so calls made before loading do not throw. Readers
 * look names up through the dictionary's own comparer, while SetSingleValueInCache matches names
 * ignoring case. Most methods test InspSettingsEnum with HasFlag, so callers may combine several
 * settings in one argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;

namespace Core.Data
{
    public abstract class InspectionRulesCacheBase : IInspectionRulesCache
    {   
        /// <summary>
        /// Implementations fill InspRulesCache and RunRealTimeEnabled for the given build product,
        /// company type and profile.
        /// </summary>
        public abstract void LoadCache(
            BuildProductEnum buildProduct,
            CompanyTypeEnum companyType,
            string profileId,
            bool includeFemaRules);

        /// <summary>
        /// A cache that does not keep what it was loaded for reports false, so callers load it.
        /// </summary>
        public virtual bool IsCacheLoaded(BuildProductEnum buildProduct, CompanyTypeEnum companyType, string profileId, bool includeFemaRules)
        {
            return false;
        }

        /// <summary>
        /// Null until a subclass loads it; each reader below checks for that.
        /// </summary>
        public virtual Dictionary<string, InspectionRuleCache> InspRulesCache { get; protected set; }

        public bool RunRealTimeEnabled { get; protected set; }

        /// <summary>
        /// Returns true when any setting named in settingType is true for the rule, so RunOnPrint
        /// combined with RunOnComplete gives true if the rule has only RunOnPrint set. Because the
        /// checks are joined by OR, their order does not change the result.
        /// </summary>
        public bool GetBoolValue(string ruleName, InspSettingsEnum settingType)
        {
            InspectionRuleCache inspRuleCache;
            // TryGetValue uses the dictionary's comparer; the dictionary built in
            // DocBasedInspectionRulesCache uses the default, case-sensitive one.
            if (InspRulesCache == null || !this.InspRulesCache.TryGetValue(ruleName, out inspRuleCache)) 
                return false;
            if (settingType.HasFlag(InspSettingsEnum.RunOnMenuClick) && inspRuleCache.RunOnMenuClick) 
                return true;
            if (settingType.HasFlag(InspSettingsEnum.RunOnFemaFinal) && inspRuleCache.RunOnFemaFinal) 
                return true;
            if (settingType.HasFlag(InspSettingsEnum.RunOnFemaPreliminary) && inspRuleCache.RunOnFemaPreliminary) 
                return true;
            if (settingType.HasFlag(InspSettingsEnum.RunOnFemaProofOfLoss) && inspRuleCache.RunOnFemaProofOfLoss) 
                return true;
            if (settingType.HasFlag(InspSettingsEnum.RunOnFemaAdvancePayment) && inspRuleCache.RunOnFemaAdvancePayment)
                return true;
            if (settingType.HasFlag(InspSettingsEnum.RunOnComplete) && inspRuleCache.RunOnComplete) 
                return true;
            if (settingType.HasFlag(InspSettingsEnum.RunOnPrint) && inspRuleCache.RunOnPrint) 
                return true;
            if (settingType.HasFlag(InspSettingsEnum.RunRealTime) && inspRuleCache.RunRealTime) 
                return true;
            if (settingType.HasFlag(InspSettingsEnum.RunSilent) && inspRuleCache.RunSilent) 
                return true;
            if (settingType.HasFlag(InspSettingsEnum.RunAuto) && inspRuleCache.RunAuto)
                return true;
            if (settingType.HasFlag(InspSettingsEnum.ShowMsgOnRunAuto) && inspRuleCache.ShowMsgOnRunAuto)
                return true;
            if (settingType.HasFlag(InspSettingsEnum.HideBypassField) && inspRuleCache.HideBypassField) 
                return true;
            if (settingType.HasFlag(InspSettingsEnum.TreatAsWarning) && inspRuleCache.TreatAsWarning) 
                return true;
            if (settingType.HasFlag(InspSettingsEnum.DoNotSaveViolationInXml) && inspRuleCache.DoNotSaveViolationInXml) 
                return true;
            return settingType.HasFlag(InspSettingsEnum.RunOnAdvancePayment) && inspRuleCache.RunOnAdvancePayment;
        }

        /// <summary>
        /// Only the DateTime setting yields a value; any other request returns null even for a
        /// known rule.
        /// </summary>
        public XWDateTime GetDateTimeValue(string ruleName, InspSettingsEnum settingType)
        {
            InspectionRuleCache inspRuleCache;
            if (InspRulesCache == null || !this.InspRulesCache.TryGetValue(ruleName, out inspRuleCache)) 
                return null;
            if (settingType.HasFlag(InspSettingsEnum.DateTime)) 
                return inspRuleCache.DateTime;
            return null;
        }

        /// <summary>
        /// A missing rule and a request without Maximum both give 0.0, so a caller cannot tell them
        /// apart from a stored maximum of zero.
        /// </summary>
        public double GetDoubleValue(string ruleName, InspSettingsEnum settingType)
        {
            InspectionRuleCache inspRuleCache;
            if (InspRulesCache == null || !this.InspRulesCache.TryGetValue(ruleName, out inspRuleCache)) 
                return 0.0;
            if (settingType.HasFlag(InspSettingsEnum.Maximum)) 
                return inspRuleCache.Maximum;
            return 0.0;
        }

        /// <summary>
        /// Matched by exact equality, not HasFlag, so a combined value such as HelpStringOverride
        /// with DescStringOverride matches no case and yields an empty string.
        /// </summary>
        public string GetStringValue(string ruleName, InspSettingsEnum settingType)
        {
            InspectionRuleCache inspRuleCache;
            if (InspRulesCache == null || !this.InspRulesCache.TryGetValue(ruleName, out inspRuleCache)) 
                return string.Empty;
            switch (settingType)
            {
                case InspSettingsEnum.HelpStringOverride:
                    return inspRuleCache.HelpStringOverride;
                case InspSettingsEnum.RuleRelatedString:
                    return inspRuleCache.RuleRelatedString;
            }
            return settingType == InspSettingsEnum.DescStringOverride 
                ? inspRuleCache.DescStringOverride 
                : string.Empty;
        }

        /// <summary>
        /// Returns the cached object itself, so changes made to it by a caller change the cache.
        /// </summary>
        public InspectionRuleCache GetRule(string ruleName)
        {
            InspectionRuleCache inspRuleCache;
            if (InspRulesCache != null && this.InspRulesCache.TryGetValue(ruleName, out inspRuleCache)) 
                return inspRuleCache;
            return null;
        }

        /// <summary>
        /// Builds a fresh InspectionRuleDoc from the cached values. Settings not passed to its
        /// constructor, such as RunSilent, the string overrides or DateTime, are not carried into
        /// it.
        /// </summary>
        public virtual bool GetRuleDoc(string ruleName, out InspectionRuleDoc ruleDoc)
        {
            InspectionRuleCache inspRuleCache;
            if (InspRulesCache == null || !this.InspRulesCache.TryGetValue(ruleName, out inspRuleCache))
            {
                ruleDoc = null;
                return false;
            }

            ruleDoc = new InspectionRuleDoc(
                inspRuleCache.RuleName, 
                inspRuleCache.RuleId, 
                inspRuleCache.IsCustomRule, 
                inspRuleCache.IsRequiredField, 
                inspRuleCache.RunOnMenuClick,
                inspRuleCache.RunOnComplete, 
                inspRuleCache.RunOnPrint, 
                inspRuleCache.RunRealTime, 
                inspRuleCache.RunOnFemaFinal, 
                inspRuleCache.RunOnFemaPreliminary, 
                inspRuleCache.RunOnFemaProofOfLoss, 
                inspRuleCache.RunOnFemaAdvancePayment,
                inspRuleCache.Maximum, 
                inspRuleCache.RunOnAdvancePayment);

            return true;
        }

        /// <summary>
        /// Like GetBoolValue, but it considers only the trigger settings and ignores RunSilent,
        /// RunAuto, ShowMsgOnRunAuto, HideBypassField, TreatAsWarning and DoNotSaveViolationInXml.
        /// </summary>
        public bool GetShouldRun(string ruleName, InspSettingsEnum setting)
        {
            InspectionRuleCache rule = GetRule(ruleName);
            if (rule == null)
                return false;
            if (setting.HasFlag(InspSettingsEnum.RunOnComplete) && rule.RunOnComplete)
                return true;
            if (setting.HasFlag(InspSettingsEnum.RunOnMenuClick) && rule.RunOnMenuClick)
                return true;
            if (setting.HasFlag(InspSettingsEnum.RunOnPrint) && rule.RunOnPrint)
                return true;
            if (setting.HasFlag(InspSettingsEnum.RunRealTime) && rule.RunRealTime)
                return true;
            if (setting.HasFlag(InspSettingsEnum.RunOnFemaFinal) && rule.RunOnFemaFinal)
                return true;
            if (setting.HasFlag(InspSettingsEnum.RunOnFemaPreliminary) && rule.RunOnFemaPreliminary)
                return true;
            if (setting.HasFlag(InspSettingsEnum.RunOnFemaProofOfLoss) && rule.RunOnFemaProofOfLoss)
                return true;
            if (setting.HasFlag(InspSettingsEnum.RunOnFemaAdvancePayment) && rule.RunOnFemaAdvancePayment)
                return true;
            return setting.HasFlag(InspSettingsEnum.RunOnAdvancePayment) && rule.RunOnAdvancePayment;
        }

        public void SetSingleValueInCache(string ruleName, InspSettingsEnum setting, string value)
        {
            // Needed before the lookup, which enumerates the dictionary.
            if (InspRulesCache == null)
                return;
            InspectionRuleCache inspRuleCache = ContainsKeyNoCaseCompare(ruleName);
            if (inspRuleCache == null)
                return;
            if (setting.HasFlag(InspSettingsEnum.RunOnMenuClick))
            {
                inspRuleCache.RunOnMenuClick = Util.ToBool(value);
                return;
            }
            if (setting.HasFlag(InspSettingsEnum.RunOnFemaFinal))
                inspRuleCache.RunOnFemaFinal = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.RunOnFemaPreliminary))
                inspRuleCache.RunOnFemaPreliminary = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.RunOnFemaProofOfLoss))
                inspRuleCache.RunOnFemaProofOfLoss = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.RunOnFemaAdvancePayment))
                inspRuleCache.RunOnFemaAdvancePayment = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.RunOnComplete))
                inspRuleCache.RunOnComplete = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.RunOnPrint))
                inspRuleCache.RunOnPrint = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.RunRealTime))
                inspRuleCache.RunRealTime = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.RunSilent))
                inspRuleCache.RunSilent = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.RunAuto))
                inspRuleCache.RunAuto = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.ShowMsgOnRunAuto))
                inspRuleCache.ShowMsgOnRunAuto = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.HideBypassField))
                inspRuleCache.HideBypassField = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.TreatAsWarning))
                inspRuleCache.TreatAsWarning = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.DoNotSaveViolationInXml))
                inspRuleCache.DoNotSaveViolationInXml = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.DescStringOverride))
                inspRuleCache.DescStringOverride = value;
            else if (setting.HasFlag(InspSettingsEnum.HelpStringOverride))
                inspRuleCache.HelpStringOverride = value;
            else if (setting.HasFlag(InspSettingsEnum.RuleRelatedString))
                inspRuleCache.RuleRelatedString = value;
            else if (setting.HasFlag(InspSettingsEnum.Maximum))
                inspRuleCache.Maximum = Util.ToDouble(value);
            else if (setting.HasFlag(InspSettingsEnum.RunOnAdvancePayment))
                inspRuleCache.RunOnAdvancePayment = Util.ToBool(value);
            else if (setting.HasFlag(InspSettingsEnum.DateTime)) 
                inspRuleCache.DateTime = Util.ToDateTime(value);
        }

        /// <summary>
        /// Scans every entry, so the cost grows with the number of rules. If several keys differ
        /// only by case, the one enumerated first is returned.
        /// </summary>
        private InspectionRuleCache ContainsKeyNoCaseCompare(string ruleName)
        {
            return InspRulesCache.Where(pair =>
                    string.Compare(pair.Key, ruleName, StringComparison.OrdinalIgnoreCase) == 0)
                    .Select(pair => pair.Value)
                    .FirstOrDefault();
        }
    }
}
