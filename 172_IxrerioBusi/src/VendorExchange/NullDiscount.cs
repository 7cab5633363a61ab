/*
 * Discount that does nothing, used when an import item has none.
 */
namespace Ixrerio.Busi.VendorExchange
{
    public class NullDiscount : IDiscountable
    {
        public void ApplyDiscount(double discountDecimal)
        {
        }
    }
}
