/*
 * Holds the estimate data for the insurance company information view; it is set once at
 * construction.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.ClaimManager.Model {
	public class InsCompanyInfoModel : IModel {
		public InsCompanyInfoModel([NotNull] EstData estData) {
			EstData = estData;
		}

		[NotNull]
		public EstData EstData { get; private set; }
	}
}
