/*
 * Reads and writes overhead, profit and the cumulative flag directly on the wrapped PrmDoc, and
 * asks the estimate operations whether the overhead and profit option should be shown.
 */
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;
using Xm8Operations;

namespace Shared.Project
{
	public class OverheadAndProfitModel
	{
		public const double OverheadMaxValue = 100.0;
		public const double ProfitMaxValue = 100.0;
		Ixrerio.Data.ProjDoc.PrmDoc _prm;
		IXm8EstimateOperations _estimateOperations;
		public OverheadAndProfitModel(Ixrerio.Data.ProjDoc.PrmDoc prm, IXm8EstimateOperations estimateOperations)
		{
			_prm = prm;
			_estimateOperations = estimateOperations;
		}

		public bool CumulativeOandP
		{
			get { return _prm.CumulativeOP; }
			set { _prm.CumulativeOP = value; }
		}

		public double Overhead
		{
			get { return _prm.Overhead; }
			set
			{
				// Out-of-range input such as -5 or 150 is dropped without notice, so the stored
				// value stays as it was; 0 and 100 are both accepted.
				if (value >= 0 && value <= OverheadMaxValue)
				{
					_prm.Overhead = value;
				}
			}
		}

		public double Profit
		{
			get { return _prm.Profit; }
			set
			{
				if (value >= 0 && value <= ProfitMaxValue)
				{
					_prm.Profit = value;
				}
			}
		}

		public bool OverheadAndProfitVisible
		{
			get
			{
				return _estimateOperations.IsAvailable(AvailableEnum.OverheadAndProfit);
			}
		}
	}
}
