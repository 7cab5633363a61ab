/*
 * Declares objects that can apply a discount passed as a double value.
 */
namespace Ixrerio.Busi.VendorExchange
{
    public interface IDiscountable
    {
        void ApplyDiscount(double discountDecimal);
    }
}
