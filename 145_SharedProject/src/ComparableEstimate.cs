/*
 * Holds an estimate's name and amount. Both are set by the constructor and can be changed later.
 */
namespace Shared.Project
{
    public class ComparableEstimate
    {
        public ComparableEstimate(string estimateName, double estimateAmount)
        {
            EstimateName = estimateName;
            EstimateAmount = estimateAmount;
        }

        public string EstimateName { get; set; }

        public double EstimateAmount { get; set; }
    }
}
