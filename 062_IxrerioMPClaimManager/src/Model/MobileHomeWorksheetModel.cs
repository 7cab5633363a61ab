/*
 * Exposes the mobile home worksheet and preliminary report documents to the worksheet view. Both
 * are read from the claim on every access. FirstTime stays true until a worksheet exists.
 */
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.ClaimManager.Model {
	public class MobileHomeWorksheetModel : ClaimManagerModel {
		public MobileHomeWorksheetModel([NotNull] EstData estData) : base(estData) {
			FirstTime = !(EstData.ClaimInfo.HasMobileHomeWorksheet());
		}

		[NotNull]
		public PreliminaryRptDoc PrelimReportDoc {
			get { return EstData.ClaimInfo.PreliminaryRpt; }
		}

		[NotNull]
		public MobileHomeWorksheetDoc MobileHomeWorksheetDoc {
			get { return EstData.ClaimInfo.MobileHomeWorksheet; }
		}

		public override string Template {
			get { return "MOBILE_HOME_WORKSHEET"; }
		}
	}
}
