/*
 * Chooses between the two estimate archivers by a flag fixed at construction. True builds
 * PackageEstimateNew and false builds PackageEstimate, and both get the same estimate and price
 * list.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;

namespace Ixrerio.Rpt.DataParse.PackageEstimateImplementation
{
	public class ArchiveEstimateFactory
	{
		private readonly bool _useNew;

		public ArchiveEstimateFactory(bool useNew)
		{
			_useNew = useNew;
		}

		public IArchiveEstimate MakeArchiver(EstData ed, PriceList checkPointPL)
		{
			return _useNew ? (IArchiveEstimate)new PackageEstimateNew(ed, checkPointPL) : new PackageEstimate(ed, checkPointPL);
		}
	}
}
