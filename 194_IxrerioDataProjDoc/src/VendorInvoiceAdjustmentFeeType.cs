/*
 * Fee kinds: BaseAdjFee = 0, PhoneAdjFee = 1, SupplementFee = 2.
 */
namespace Ixrerio.Data.ProjDoc
{
    public enum VendorInvoiceAdjustmentFeeType 
    {
        BaseAdjFee=0,
        PhoneAdjFee,
        SupplementFee
    }
}
