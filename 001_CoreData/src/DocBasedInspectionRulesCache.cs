/*
 * Builds a dictionary of inspection rules, keyed by rule name, from an InspectionSettingsDoc for
 * one combination of build product, company type and profile code. LoadCache rebuilds only when
 * that combination changes. Each rule is filtered first by build product, then by company control,
 * then by profile control. RunRealTimeEnabled is set when any kept rule runs in real time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data {
    public class DocBasedInspectionRulesCache : InspectionRulesCacheBase {
        private BuildProductEnum _buildProduct;
        private CompanyTypeEnum _companyType;
        private string _profileCode;
        private readonly InspectionSettingsDoc _inspectionSettingsDoc;

        public DocBasedInspectionRulesCache(InspectionSettingsDoc doc) {
            _inspectionSettingsDoc = doc;
        }

        /// <summary>
        /// The includeFemaRules argument plays no part in the comparison, so calls that differ only
        /// in it reuse the same cache.
        /// </summary>
        public override bool IsCacheLoaded(BuildProductEnum buildProduct, CompanyTypeEnum companyType,
            string profileCode, bool includeFemaRules) {
            return (_buildProduct == buildProduct && _companyType == companyType && _profileCode == profileCode);
        }

        public override void LoadCache(BuildProductEnum buildProduct, CompanyTypeEnum companyType, string profileCode,
            bool includeFemaRules) {
            if (IsCacheLoaded(buildProduct, companyType, profileCode, includeFemaRules)) {
                return;
            }
            _buildProduct = buildProduct;
            _companyType = companyType;
            _profileCode = profileCode;
            RunRealTimeEnabled = false;

            // Enum values are matched as their decimal integer text, so inclusion and exclusion
            // lists hold numbers such as 1 or 3 rather than member names.
            var strBuildProduct = ((int)buildProduct).ToString();
            var strCompanyType = ((int)companyType).ToString();
            InspRulesCache = new Dictionary<string, InspectionRuleCache>();
            foreach (InspectionRuleDoc ruleDoc in _inspectionSettingsDoc) {
                AddRuleToCache(ruleDoc, strBuildProduct, strCompanyType, profileCode);
            }
        }

        /// <summary>
        /// At each level an exclusion match rejects the rule, and an empty inclusion list admits
        /// everything. A company inclusion match adds the rule with the company control and skips
        /// the profile checks; otherwise the rule goes on to the profile control.
        /// </summary>
        private void AddRuleToCache(InspectionRuleDoc ruleDoc, string buildProduct, string companyType,
            string profileCode) {
            if (IsInList(ruleDoc.BuildProductExclusions, buildProduct)) {
                return;
            }

            if (!String.IsNullOrEmpty(ruleDoc.BuildProductInclusions) &&
                !IsInList(ruleDoc.BuildProductInclusions, buildProduct)) {
                return;
            }

            var coDoc = ruleDoc.GetCompanyControl();
            if (coDoc != null) {
                if (IsInList(coDoc.Exclusions, companyType)) {
                    return;
                }

                if (!String.IsNullOrEmpty(coDoc.Inclusions) && IsInList(coDoc.Inclusions, companyType)) {
                    var inspRuleCached = new InspectionRuleCache(ruleDoc, coDoc, profileCode);
                    if (inspRuleCached.RunRealTime) {
                        RunRealTimeEnabled = true;
                    }
                    // Dictionary.Add throws if two kept rules share a RuleName.
                    InspRulesCache.Add(ruleDoc.RuleName, inspRuleCached);
                    return;
                }
            }

            var ctrlDoc = ruleDoc.ProfileControl;
            if (IsInList(ctrlDoc.Exclusions, profileCode)) {
                return;
            }

            if (!String.IsNullOrEmpty(ctrlDoc.Inclusions) && !IsInList(ctrlDoc.Inclusions, profileCode)) {
                return;
            }

            var inspRuleCache = new InspectionRuleCache(ruleDoc, ctrlDoc, profileCode);
            if (inspRuleCache.RunRealTime) {
                RunRealTimeEnabled = true;
            }
            InspRulesCache.Add(ruleDoc.RuleName, inspRuleCache);
        }

        /// <summary>
        /// Returns false for a null or empty list. Otherwise it looks for an exact, case-sensitive
        /// match among the split entries, which are not trimmed; a list with entries 1 and 13
        /// matches key 13 but not key 3.
        /// </summary>
        internal static bool IsInList(string list, string key) {
            if (String.IsNullOrEmpty(list)) {
                return false;
            }

            var splitList = list.Split(Util.COMMA,StringSplitOptions.RemoveEmptyEntries);

            return splitList.Any(k => key == k);
        }
    }
}
