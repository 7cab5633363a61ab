/*
 * Holds three differences (base, add-ons and sales tax) and reports whether any of them is nonzero
 * under SysMath's double comparison.
 */
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Busi.PaymentTracker
{
    internal class BscDiffs
    {
        public double Base;
        public double Addons;
        public double SalesTax;

        public bool ContainsNonZero()
        {
            return SysMath.CompareDoubles(Base, 0) != 0 ||
                SysMath.CompareDoubles(Addons, 0) != 0 ||
                SysMath.CompareDoubles(SalesTax, 0) != 0;
        }

    }
}
