/*
 * Plain data holder for a payment's coinsurance, excess, deductible, salvage, settlement-factor
 * and overpayment amounts; PmtPosition starts at -1.
 */
namespace Jalterel.Core.Project.PaymentTracker
{
    public class PTPaymentAdjustments
    {
        public double CoInsACV;
        public double CoInsRC;
        public double ExcessACV;
        public double ExcessRC;
        public double Deduct;
        public double Salvage;
        public double SettlementFactor;
        public double OverPayment;
        public int PmtPosition = -1;
    }
}
