/*
 * Gives the notice of loss view the claim's notice document, the insured client and the coverage
 * loss information, each taken once at construction. FirstTime stays true until the notice of loss
 * has run.
 */
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.ClaimManager.Model {
	public class NoticeOfLossModel : ClaimManagerModel {
		public NoticeOfLossModel([NotNull] EstData estData)
			: base(estData) {
			FirstTime = !(EstData.ClaimInfo.HasNoticeOfLossRun());
			NoticeDoc = estData.ClaimInfo.NoticeOfLoss;
			InsuredDoc = estData.Client;
			CoverageLossInfoDoc = estData.Adm.CoverageLossInfo;
		}

		[NotNull]
		public NoticeOfLossDoc NoticeDoc { get; set; }

		[NotNull]
		public ClientDoc InsuredDoc { get; set; }

		[NotNull]
		public CovLossInfoDoc CoverageLossInfoDoc { get; set; }

		public override string Template {
			get { return "NOTICE_OF_LOSS"; }
		}
	}
}
