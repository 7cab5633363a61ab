/*
 * Sales tax reason codes in the 2000 block; zero matches no member.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum QRSalesTaxReasonType
	{
		SalesTaxModification = 2000,
		EstimateChanges = 2001
    }
}
