/*
 * Stores amounts and percentages for one coverage within a summary row. Four values are internal
 * fields set directly; the two with-add-ons values can only be written through internal setters.
 */
namespace Jalterel.Core.Project.Accumulation
{
    public class TradeSummaryCoverageInfo
    {
        private double _rcvWithAddOnsOnTaxTaxNoPwi;
        private double _rcvWithAddOnsOnTaxTaxNoPwiPercent;

        internal double _rcv;
        internal double _rcvMinusPwi;
        internal double _percent;
        internal double _minusPwiPercent;

        internal double RcvWithAddonsOnTaxTaxNoPwi
        {
            set
            {
                _rcvWithAddOnsOnTaxTaxNoPwi = value;
            }
        }

        internal double RcvWithAddonsOnTaxTaxNoPwiPercent
        {
            set
            {
                _rcvWithAddOnsOnTaxTaxNoPwiPercent = value;
            }
        }
    }
}
