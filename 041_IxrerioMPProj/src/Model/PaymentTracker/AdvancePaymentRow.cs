/*
 * Holds one coverage's advance-payment figures; Remaining is computed on each read as PolicyLimit
 * minus Applied, e.g. 5000 − 1200 = 3800.
 */
namespace Ixrerio.MP.Proj.Model.PaymentTracker
{
    public class AdvancePaymentRow
    {
        public decimal AdvancePayment { get; set; }
        public decimal Applied { get; set; }
        public string CoverageType { get; set; }
        public decimal OustandingACV { get; set; }
        public decimal PolicyLimit { get; set; }
        public decimal Remaining { get { return PolicyLimit - Applied; } }
    }
}
