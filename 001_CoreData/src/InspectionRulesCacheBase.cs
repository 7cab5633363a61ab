/*
 * Keeps inspection rules in a dictionary keyed by rule name and answers typed questions about one
 * rule at a time. Subclasses decide when the dictionary counts as loaded and fill it. Each getter
 * looks up the rule by name and returns a neutral default (false, null, 0 or an empty string) when
 * the dictionary is null or the name is absent. The boolean queries treat the setting argument as
 * a set of flags and return true as soon as one requested flag is also true on the rule. The value
 * getters return a field only when its matching flag is requested.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;

namespace Core.Data
{
	public abstract class InspectionRulesCacheBase : IInspectionRulesCache
	{
		private bool _runRealTimeEnabled;
		/// <summary>
		/// Rule settings keyed by rule name. While this is null, every getter below treats each
		/// lookup as a missing rule and returns its default.
		/// </summary>
		public virtual System.Collections.Generic.Dictionary<string, InspectionRuleCache> InspRulesCache { get; protected set; }

		protected bool RunRealTimeEnabled
		{
			set { _runRealTimeEnabled = value; }
		}

		/// <summary>
		/// Subclasses decide what loaded means for a product, company type, profile and FEMA
		/// choice; the getters only return rule data once a subclass has assigned InspRulesCache.
		/// </summary>
		public abstract bool IsCacheLoaded(BuildProductEnum buildProduct, CompanyTypeEnum companyType, string profileId, bool includeFemaRules);

		public abstract void LoadCache(BuildProductEnum buildProduct, CompanyTypeEnum companyType, string profileId, bool includeFemaRules);

		/// <summary>
		/// Example: settingType = RunOnPrint | RunSilent on a rule with RunOnPrint false and
		/// RunSilent true passes the print check, returns true at the silent check, and never
		/// reaches the later checks. The order of the checks only changes where the method stops,
		/// not its result.
		/// </summary>
		public bool GetBoolValue(string ruleName, InspSettingsEnum settingType)
		{
			InspectionRuleCache rule;
			if (InspRulesCache == null || !InspRulesCache.TryGetValue(ruleName, out rule))
				return false;

			if (settingType.HasFlag(InspSettingsEnum.RunOnMenuClick) && rule.RunOnMenuClick)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.RunOnFemaFinal) && rule.RunOnFemaFinal)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.RunOnFemaPreliminary) && rule.RunOnFemaPreliminary)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.RunOnFemaProofOfLoss) && rule.RunOnFemaProofOfLoss)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.RunOnFemaAdvancePayment) && rule.RunOnFemaAdvancePayment)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.RunOnComplete) && rule.RunOnComplete)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.RunOnPrint) && rule.RunOnPrint)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.RunRealTime) && rule.RunRealTime)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.RunSilent) && rule.RunSilent)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.RunAuto) && rule.RunAuto)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.ShowMsgOnRunAuto) && rule.ShowMsgOnRunAuto)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.HideBypassField) && rule.HideBypassField)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.TreatAsWarning) && rule.TreatAsWarning)
				return true;
			if (settingType.HasFlag(InspSettingsEnum.DoNotSaveViolationInXml) && rule.DoNotSaveViolationInXml)
				return true;
			return settingType.HasFlag(InspSettingsEnum.RunOnAdvancePayment) && rule.RunOnAdvancePayment;
		}

		/// <summary>
		/// Returns the rule's DateTime only when the DateTime flag is in settingType; any other
		/// setting gives null even for a known rule.
		/// </summary>
		public Core.Sys.XWDateTime GetDateTimeValue(string ruleName, InspSettingsEnum settingType)
		{
			InspectionRuleCache rule;
			if (InspRulesCache == null || !InspRulesCache.TryGetValue(ruleName, out rule))
				return null;

			return !settingType.HasFlag(InspSettingsEnum.DateTime) ? null : rule.DateTime;
		}

		/// <summary>
		/// A missing rule, a setting without the Maximum flag and a stored Maximum of 0 all return
		/// 0, so callers cannot tell these apart.
		/// </summary>
		public double GetDoubleValue(string ruleName, InspSettingsEnum settingType)
		{
			InspectionRuleCache rule;
			if (InspRulesCache == null || !InspRulesCache.TryGetValue(ruleName, out rule))
				return 0;

			return !settingType.HasFlag(InspSettingsEnum.Maximum) ? 0 : rule.Maximum;
		}

		public string GetStringValue(string ruleName, InspSettingsEnum settingType)
		{
			InspectionRuleCache rule;
			if (InspRulesCache == null || !InspRulesCache.TryGetValue(ruleName, out rule))
				return System.String.Empty;

			// Matched by exact value, not HasFlag, so a combined setting such as
			// HelpStringOverride | DescStringOverride falls through to the empty string.
			switch (settingType)
			{
				case InspSettingsEnum.HelpStringOverride: return rule.HelpStringOverride;
				case InspSettingsEnum.RuleRelatedString: return rule.RuleRelatedString;
				case InspSettingsEnum.DescStringOverride: return rule.DescStringOverride;
			}

			return System.String.Empty;
		}

		public InspectionRuleCache GetRule(string ruleName)
		{
			InspectionRuleCache rule;
			return InspRulesCache != null && InspRulesCache.TryGetValue(ruleName, out rule) ? rule : null;
		}

		/// <summary>
		/// Checks only the run-trigger flags. RunSilent, RunAuto, ShowMsgOnRunAuto,
		/// HideBypassField, TreatAsWarning and DoNotSaveViolationInXml are ignored here and are
		/// answered by GetBoolValue instead.
		/// </summary>
		public bool GetShouldRun(string ruleName, InspSettingsEnum setting)
		{
			var rule = GetRule(ruleName);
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
	}
}
