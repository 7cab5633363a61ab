/*
 * Holds the fields of the estimated loss item dialog. A null item, as when adding, leaves the
 * description null and both amounts at zero. DialogResult starts false until the dialog sets it.
 */
using Core.Sys;
using Ixrerio.MP.ClaimManager.Presenter;

namespace Ixrerio.MP.ClaimManager.Model {
	public class NarrativeReportAddEditEstLossModel : IModel {
		public NarrativeReportAddEditEstLossModel(EstimateLossItem estimateLossItem) {
			if (estimateLossItem != null) {
				ItemDesc = estimateLossItem.ItemDesc;
				InsuranceValue = estimateLossItem.Insurance;
				EstimatedLoss = estimateLossItem.EstimatedLoss;
			}
			DialogResult = false;
		}

		public string ItemDesc { get; set; }

		public double InsuranceValue { get; set; }

		public double EstimatedLoss { get; set; }

		public bool DialogResult { get; set; }
	}
}
