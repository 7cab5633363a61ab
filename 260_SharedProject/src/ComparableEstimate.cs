/*
 * Pairs an estimate's name with its amount as a simple mutable value holder.
 */
namespace Shared.Project
{
	public class ComparableEstimate
	{
		public ComparableEstimate (string estimateName, double estimateAmount)
		{
			EstimateName = estimateName;
			EstimateAmount = estimateAmount;
		}

		public string EstimateName
		{
			get;
			set;
		}

		public double EstimateAmount
		{
			get;
			set;
		}
	}
}
