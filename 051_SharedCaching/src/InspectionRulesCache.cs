/*
 * Loads the inspection rules that apply to a profile into a dictionary keyed by rule name, and
 * sets whether real-time rules run. Only profileId and includeFemaRules affect what is loaded.
 */
using System.Linq;
using Core.Data;
using Shared.IoC;
using Ixrerio.Db.Inspection;

namespace Shared.Caching
{
	public class InspectionRulesCache : InspectionRulesCacheBase
	{
		/// <summary>
		/// Both fields start at null and false, so a first call that passes null and false matches
		/// them and loads nothing.
		/// </summary>
		string _profileId;
		bool _includeFemaRules;

		public override void LoadCache(BuildProductEnum buildProduct, CompanyTypeEnum companyType, string profileId, bool includeFemaRules)
		{
			// don't reload for same profile & FEMA status
			if (profileId == _profileId && includeFemaRules == _includeFemaRules)
			{
				return;
			}

			// The keys are stored before loading, so later calls with the same pair return early.
			_profileId = profileId;
			_includeFemaRules = includeFemaRules;
		    var manager = IoCContainer.Instance.Resolve<InspectionRulesDatabaseManager>();
            // A missing Maximum becomes 0; ToDictionary throws if two rules share a name.
            InspRulesCache = manager.GetApplicableRules(_profileId, _includeFemaRules)
                .Select(rule => new InspectionRuleCache(new InspectionRuleDoc(rule.Name, rule.Key, rule.IsCustomRule, rule.IsRequiredField, rule.RunOnMenuClick, rule.RunOnComplete, rule.RunOnPrint, rule.RunAuto, rule.RunOnFemaFinalReportUpload, rule.RunOnFemaPreliminaryReportUpload, rule.RunOnFemaProofOfLossReportUpload, rule.RunOnFemaAdvancePaymentRequest, rule.Maximum ?? 0, rule.RunOnAdvancePayment), null, _profileId))
                .ToDictionary(ruleCache => ruleCache.RuleName);

            base.RunRealTimeEnabled = manager.HasRunAutoRules(_profileId, _includeFemaRules);
		}
	}
}
