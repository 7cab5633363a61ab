/*
 * Exposes the claim's preliminary damage assessment document, read on every access. FirstTime
 * stays true until the preliminary report has run.
 */
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.ClaimManager.Model {
	public class PreliminaryDamageAssessmentModel : ClaimManagerModel {
		[NotNull]
		public PrelimDmgAssessmentDoc AssessmentDoc {
			get { return EstData.ClaimInfo.PrelimDmgAssessment; }
		}

		public PreliminaryDamageAssessmentModel([NotNull] EstData estData) : base(estData) {
			FirstTime = !(EstData.ClaimInfo.HasPreliminaryRptRun());
		}

		public override string Template {
			get { return "PRELIMINARY_DAMAGE_ASSESSMENT"; }
		}
	}
}
