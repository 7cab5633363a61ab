/*
 * Builds the per-rule inspection cache from an InspectionSettingsDoc, keeping only the rules that
 * apply to one build product, company type and profile code. LoadCache rebuilds the dictionary
 * only when one of those three values differs from the last load, and IsCacheLoaded compares the
 * same three. Each rule first passes the build-product filter. It is then either taken under its
 * company control, when that control includes the company type, or else judged by its profile
 * control. RunRealTimeEnabled ends up true when any kept rule runs in real time.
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
    public class DocBasedInspectionRulesCache : InspectionRulesCacheBase
    {   
        /// <summary>
        /// Key of the last load, compared by both IsCacheLoaded and LoadCache.
        /// </summary>
        private BuildProductEnum _buildProduct;
        private CompanyTypeEnum _companyType;
        private string _profileCode;
        private readonly InspectionSettingsDoc _inspectionSettingsDoc;

        public DocBasedInspectionRulesCache(InspectionSettingsDoc doc)
        {
            _inspectionSettingsDoc = doc;
        }

        /// <summary>
        /// includeFemaRules is not part of the cache key, so a change in that argument alone does
        /// not reload the cache.
        /// </summary>
        public override bool IsCacheLoaded(BuildProductEnum buildProduct, CompanyTypeEnum companyType,
            string profileCode, bool includeFemaRules)
        {
            return (_buildProduct == buildProduct && _companyType == companyType && _profileCode == profileCode);
        }

        public override void LoadCache(
            BuildProductEnum buildProduct,
            CompanyTypeEnum companyType,
            string profileCode,
            bool includeFemaRules)
        {
            // Same test as IsCacheLoaded; when all three match, the existing dictionary and
            // RunRealTimeEnabled are left as they are.
            if ((!(_buildProduct == buildProduct) 
                || !(_companyType == companyType)) 
                || !(_profileCode == profileCode))
            {
                _buildProduct = buildProduct;
                _companyType = companyType;
                _profileCode = profileCode;
                // Reset before the rules are added so a flag from an earlier load does not carry
                // over; AddRuleToCache only ever sets it to true.
                RunRealTimeEnabled = false;
                // Enum values are matched as their integer text, so a build product whose value is
                // 3 matches the entry "3" in a rule's inclusion or exclusion list.
                string buildProductString = ((int)buildProduct).ToString();
                string companyTypeString = ((int)companyType).ToString();
                // A new dictionary replaces the old one rather than clearing it, so a dictionary
                // handed out earlier keeps the previous contents.
                this.InspRulesCache =
                    new Dictionary<string, InspectionRuleCache>();
                foreach (InspectionRuleDoc inspRule in this._inspectionSettingsDoc)
                    this.AddRuleToCache(inspRule, buildProductString, companyTypeString, profileCode);
            }
        }

        private void AddRuleToCache(
            InspectionRuleDoc ruleDoc,
            string buildProduct,
            string companyType,
            string profileCode)
        {
            // Exclusion wins over inclusion; an empty inclusion list admits every build product.
            if (IsInList(ruleDoc.BuildProductExclusions, buildProduct))
                return;
            if (!string.IsNullOrEmpty(ruleDoc.BuildProductInclusions)
                && !IsInList(ruleDoc.BuildProductInclusions, buildProduct))
            {
                return;
            }

            // When a company control exists, excluding the company type drops the rule. Including
            // it caches the rule with the company control, and the profile lists are never
            // checked. Any other case falls through to the profile control.
            InspectionControlDoc controlDoc = ruleDoc.GetCompanyControl();
            if (controlDoc != null)
            {
                if (IsInList(controlDoc.Exclusions, companyType))
                    return;
                if (!string.IsNullOrEmpty(controlDoc.Inclusions) 
                    && IsInList(controlDoc.Inclusions, companyType))
                {
                    InspectionRuleCache inspRuleCache = new InspectionRuleCache(ruleDoc, controlDoc, profileCode);
                    if (inspRuleCache.RunRealTime)
                        RunRealTimeEnabled = true;
                    // Dictionary.Add throws ArgumentException if two kept rules share a RuleName.
                    this.InspRulesCache.Add(ruleDoc.RuleName, inspRuleCache);
                    return;
                }
            }

            // Reached when there is no company control, or when its inclusions do not name the
            // company type; the profile lists then decide as the build-product lists did.
            InspectionControlDoc profileControl = ruleDoc.ProfileControl;
            if (IsInList(profileControl.Exclusions, profileCode))
                return;
            if (!string.IsNullOrEmpty(profileControl.Inclusions) 
                && !IsInList(profileControl.Inclusions, profileCode))
            {
                return;
            }

            InspectionRuleCache inspectionRuleCache = new InspectionRuleCache(ruleDoc, profileControl, profileCode);
            if (inspectionRuleCache.RunRealTime)
                RunRealTimeEnabled = true;
            this.InspRulesCache.Add(ruleDoc.RuleName, inspectionRuleCache);
        }

        /// <summary>
        /// Splits on Util.COMMA, drops empty entries, and compares each entry to the key exactly,
        /// with case sensitivity and no trimming, so a padded entry does not match. A null or empty
        /// list contains nothing.
        /// </summary>
        internal static bool IsInList(string list, string key)
        {
            if (string.IsNullOrEmpty(list))
                return false;
            return list.Split(Util.COMMA, StringSplitOptions.RemoveEmptyEntries).Any(k => key == k);
        }

        /// <summary>
        /// Looks the rule up in the settings document itself instead of rebuilding one from cached
        /// values as the base class does.
        /// </summary>
        public override bool GetRuleDoc(string ruleName, out InspectionRuleDoc ruleDoc)
        {
            return this._inspectionSettingsDoc.GetRuleDoc(ruleName, out ruleDoc);
        }
    }
}
