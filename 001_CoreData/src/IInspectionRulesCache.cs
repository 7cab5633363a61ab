/*
 * Contract for a cache of inspection rules keyed by rule name. Callers check IsCacheLoaded and
 * call LoadCache for a given build product, company type, profile id and FEMA flag. They then read
 * a rule's settings by name and InspSettingsEnum setting through the typed getters.
 */
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Pricelist;

namespace Core.Data
{
    public interface IInspectionRulesCache
    {
        Dictionary<string, InspectionRuleCache> InspRulesCache { get; }
        Boolean IsCacheLoaded(BuildProductEnum buildProduct, CompanyTypeEnum companyType, string profileId, Boolean includeFemaRules);
        void LoadCache(BuildProductEnum buildProduct, CompanyTypeEnum companyType, string profileId, Boolean includeFemaRules);

        Boolean GetBoolValue(string ruleName, InspSettingsEnum settingType);
        Core.Sys.XWDateTime GetDateTimeValue(string ruleName, InspSettingsEnum settingType);
        Double GetDoubleValue(string ruleName, InspSettingsEnum settingType);
        string GetStringValue(string ruleName, InspSettingsEnum settingType);

        InspectionRuleCache GetRule(string ruleName);

        Boolean GetShouldRun(string ruleName, InspSettingsEnum setting);
    }
}
