/*
 * Carries replacement-cost and actual-cash-value amounts, each in plain and factored form, as
 * settable values.
 */
namespace Jalterel.Core.Project.Accumulation
{
    public class LimitContributions
    {
        public double ReplacementCost { get; set; }
        public double FactoredReplacementCost { get; set; }
        public double ActualCashValue { get; set; }
        public double FactoredActualCashValue { get; set; }
    }
}
