/*
 * Exposes a claim's ICC adjuster report document to its view. FirstTime stays true until the
 * preliminary report has been run. IsGaltavex is worked out once from the state, at construction.
 */
using Core.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;

using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model {
	public class IccAdjusterReportModel : ClaimManagerModel {
		public IccAdjusterReportModel([NotNull] EstData estData)
			: base(estData) {
			FirstTime = !estData.ClaimInfo.HasPreliminaryRptRun();
			IsGaltavex = CoreStateBase.IsGaltavexCompanyType(estData.Xm8State);
		}

		public bool IsGaltavex { get; set; }

		[NotNull]
		public ICCAdjusterReportDoc IccReportDoc {
			get { return EstData.ClaimInfo.ICCAdjusterReport; }
		}

		public override string Template {
			get { return "ICC_ADJ_REPORT"; }
		}
	}
}
