/*
 * Carries what one coverage line of the loss recap needs. The constructor sets the estimate data,
 * its state, the coverage and the project amounts; the state is read from estData there. The
 * constructor does not set the smart list dialog model or the remaining flags, description and
 * amount, so the caller must fill them in.
 */
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Interface.ITables;

using Core.Sys;

namespace Ixrerio.MP.ClaimManager.Model {
	public class LossRecapCoverageLineModel : IModel {
		public LossRecapCoverageLineModel([NotNull] EstData estData, [NotNull] CoverageDoc coverageDoc, [NotNull] ProjAmounts projAmounts) {
			EstData = estData;
			Xm8State = estData.Xm8State;
			CoverageDoc = coverageDoc;
			ProjAmounts = projAmounts;
		}

		[NotNull]
		public IXm8State Xm8State { get; private set; }

		[NotNull]
		public EstData EstData { get; private set; }

		[NotNull]
		public CoverageDoc CoverageDoc { get; set; }

		[NotNull]
		public ProjectSmartListDialogModel ProjectSmartListDialogModel { get; set; }

		[NotNull]
		public ProjAmounts ProjAmounts { get; private set; }

		public bool IsReadOnly { get; set; }
		public string Description { get; set; }
		public double RecoverableDepreciationAmount { get; set; }
		public bool IsLossOfUse { get; set; }
	}
}
