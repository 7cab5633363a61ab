/*
 * Holds base, add-on and sales-tax differences and reports whether any one of them is nonzero
 * according to SysMath.CompareDoubles.
 */
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.PaymentTracker
{
    internal class BscDiffs
    {
        public double Base;
        public double Addons;
        public double SalesTax;

        public bool ContainsNonZero() =>
            SysMath.CompareDoubles(this.Base, 0.0) != 0 ||
            SysMath.CompareDoubles(this.Addons, 0.0) != 0 ||
            SysMath.CompareDoubles(this.SalesTax, 0.0) != 0;
    }
}
