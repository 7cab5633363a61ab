/*
 * Contract for archiving an estimate or a valuation; SwapAerialImages returns an IArchiveEstimate.
 */
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Rpt.DataParse.PackageEstimateImplementation
{
	public interface IArchiveEstimate
	{
		string ArchiveEstimate(bool uploadUpdate, bool initiatedFromPaymentTracker);
		IArchiveEstimate SwapAerialImages(EstData ed);
		string ArchiveValuation(bool showWaitIndicator = false);
	}
}
