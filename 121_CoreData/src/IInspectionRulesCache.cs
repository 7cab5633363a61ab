/*
 * Declares a cache of inspection rules keyed by rule name, loaded per build product, company type,
 * profile and FEMA-rule flag. Callers can pass the same four arguments to IsCacheLoaded before
 * calling LoadCache. They then read a rule's settings through typed getters, or override a single
 * value in the cache.
 */
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data
{
	public interface IInspectionRulesCache
	{
		Dictionary<string, InspectionRuleCache> InspRulesCache { get; }
		bool RunRealTimeEnabled { get; }

		void LoadCache(BuildProductEnum buildProduct, CompanyTypeEnum companyType, string profileId, bool includeFemaRules);
		bool IsCacheLoaded(BuildProductEnum buildProduct, CompanyTypeEnum companyType, string profileId, bool includeFemaRules);

		bool GetBoolValue(string ruleName, InspSettingsEnum settingType);
		XWDateTime GetDateTimeValue(string ruleName, InspSettingsEnum settingType);
		double GetDoubleValue(string ruleName, InspSettingsEnum settingType);
		string GetStringValue(string ruleName, InspSettingsEnum settingType);
		InspectionRuleCache GetRule(string ruleName);
		bool GetRuleDoc(string ruleName, out InspectionRuleDoc ruleDoc);
		bool GetShouldRun(string ruleName, InspSettingsEnum setting);
		void SetSingleValueInCache(string ruleName, InspSettingsEnum setting, string value);
	}
}
