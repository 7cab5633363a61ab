/*
 * Builds the rows of a general loss coverage summary from the estimate's coverage data, turning
 * the amounts into currency text. The constructor creates the observable collection, stores the
 * estimate data and calls UpdateCoverageLines. UpdateCoverageLines clears the collection, adds
 * rows through AddAllCoveragesToCollection and may append a Loss of Use row; every row is created
 * by AddNewCoverageLine. The collection must exist and EstData must be set before
 * UpdateCoverageLines runs, so the constructor's order of steps matters.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ClaimManager.Presenter;
using Ixrerio.Data.Res;
using Ixrerio.Busi;
using System.Collections.ObjectModel;
using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model {
	/// <summary>
	/// Sets the backing fields for an @Estimating loss coverage line
	/// </summary>
	public class GLCoverageLinesModel : IModel {
		public GLCoverageLinesModel(EstData estimateData, GeneralLossDefaultValues generalLossDefaultValues) {
			GLCoverageLineCollection = new ObservableCollection<GLCoverageLineItem>();
			EstData = estimateData;
			UpdateCoverageLines();

			GeneralLossDefaults = generalLossDefaultValues;
		}

		/// <summary>
		/// Walks the coverages in document order. After each coverage, only the first additional
		/// coverage found for its ID gets a row, placed right after its parent. Each row's limit
		/// text comes from EstData, which is given the coverages that share the policy limit.
		/// </summary>
		private void AddAllCoveragesToCollection() {
			var covsDoc = EstData.Adm.CoverageLossInfo.Coverages;
			CoverageDoc cov;
			CoverageDoc compCvg = null;
			if (covsDoc.GetFirst(false, out cov)) {
				do {
					AddNewCoverageLine(cov.Name, cov.LossRecapData.RCL, cov.LossRecapData.BettermentDepr, cov.LossRecapData.ACVLoss, EstData.GetGeneralLossPolicyLimitString(cov,
					                                                                                                                                                             EstData.GetCovsSharingPolicyLimitWith(cov)));
					var mainCvgID = cov.ID;
					if (covsDoc.GetFirstAdditionalCoverage(mainCvgID, out compCvg)) {
						AddNewCoverageLine(compCvg.Name, compCvg.LossRecapData.RCL, compCvg.LossRecapData.BettermentDepr, compCvg.LossRecapData.ACVLoss, EstData.GetGeneralLossPolicyLimitString(compCvg,
						                                                                                                                                                                             EstData.GetCovsSharingPolicyLimitWith(compCvg)));
					}
				}
				while (covsDoc.GetNext(false, ref cov));
			}
		}


		/// <summary>
		/// Uses the current culture's currency format, so 1234.5 becomes text such as $1,234.50.
		/// </summary>
		private void AddNewCoverageLine(string name, double rcv, double deprec, double acv, string limit) {
			var item = new GLCoverageLineItem {Name = name, RcvText = rcv.ToString("C"), DepreciationText = deprec.ToString("C"), AcvText = acv.ToString("C"), LimitText = limit };

			GLCoverageLineCollection.Add(item);
		}

		/// <summary>
		/// Rebuilds the lines: the coverage lines, then one Loss of Use line when that coverage
		/// has a positive limit.
		/// </summary>
		public void UpdateCoverageLines() {
			GLCoverageLineCollection.Clear();
			var covsDoc = EstData.Adm.CoverageLossInfo.Coverages;

			// Main coverages go in before Loss of Use, so Loss of Use is always the last line.
			AddAllCoveragesToCollection();

			if (covsDoc.LossOfUseCovLimit > 0) {
				// The limit shown is capped at the total: a total of 1500 against a limit of 1000
				// shows 1000, and a total of 800 shows 800. The row itself shows the full total as
				// RCV, with zero depreciation and zero ACV.
				var limit = SysMath.CompareDoubles(covsDoc.LossOfUseTotal, covsDoc.LossOfUseCovLimit) < 0 ? covsDoc.LossOfUseTotal : covsDoc.LossOfUseCovLimit;
				AddNewCoverageLine(RS.XC_CM_LOSS_OF_USE, covsDoc.LossOfUseTotal, 0, 0, limit.ToString("C"));
			}
		}

		[CanBeNull]
		public ObservableCollection<GLCoverageLineItem> GLCoverageLineCollection { get; set; }

		public GeneralLossDefaultValues GeneralLossDefaults { get; set; }

		[CanBeNull]
		private EstData EstData{ get; set; }
	}
}
