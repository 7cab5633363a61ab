/*
 * Holds the loss recap amounts that the view fills in, plus an EstimateDoc built from the estimate
 * data at construction. Save stores nothing itself: it returns whether WasClaimModified reports a
 * change against that construction-time document. ShowErrors is fixed at construction.
 */
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.EstimateData;

using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model {
	public class LossRecapModel : ClaimManagerModel, IInspectionModel {
		#region Constructors

		public LossRecapModel([NotNull] EstData estData, bool showErrors) : base(estData){
			ShowErrors = showErrors;
			_origEstData = new EstimateDoc(estData);
		}

		#endregion

		#region Properties

		public bool ShowErrors { get; private set; }

		public double ReplacementCostLossAmount { get; set; }

		public double RecoverableDepreciationAmount { get; set; }

		public double NonRecoverableDepreciationAmount { get; set; }

		public double ActualCashValueLossAmount { get; set; }

		public double AppliedDeductibleAmount { get; set; }

		public double ActualCashValueClaimAmount { get; set; }

		public double PotentialSupplementalClaimAmount { get; set; }

		public double ReplacementCostValueClaimAmount { get; set; }

		readonly EstimateDoc _origEstData;

		public override string Template {
			get { return "LOSS_RECAP"; }
		}

		public bool Save()
		{
			return WasClaimModified(_origEstData);
		}
		#endregion
	}
}
