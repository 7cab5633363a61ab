/*
 * Pairs the estimate data being accumulated with a copy of its original document, and gives each a
 * LaborMinimumVirtualizor. The copy and both virtualizors are created on first access and then
 * cached. Objects that share one instance therefore build them at most once.
 */
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.Accumulation
{
	public class QrAccumEstData
	{
		private EstDataBase _origEstData;
		private LaborMinimumVirtualizor _currLmVirtualizor = null;
		private LaborMinimumVirtualizor _origLmVirtualizor = null;

		public EstDataBase CurrentEstData { get; private set; }
		public EstDataBase OriginalEstData
		{
			// CopyOriginalDoc runs only when original data is first asked for, such as for removed
			// rooms or items.
			get { return _origEstData ?? (_origEstData = CurrentEstData.CopyOriginalDoc()); }
		}

		public LaborMinimumVirtualizor CurrentVirtualizor
		{
			get { return _currLmVirtualizor ?? (_currLmVirtualizor = new LaborMinimumVirtualizor(CurrentEstData)); }
		}

		public LaborMinimumVirtualizor OriginalVirtualizor
		{
			get { return _origLmVirtualizor ?? (_origLmVirtualizor = new LaborMinimumVirtualizor(OriginalEstData)); }
		}

		public QrAccumEstData(EstDataBase estData)
		{
			CurrentEstData = estData;
		}
	}
}
