/*
 * Delivery flags for fulfilment, free shipping and Prime eligibility.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class DeliveryInfo
	{
		public bool IsAmazonFulfilled { get; set; }
		public bool IsFreeShippingEligible { get; set; }
		public bool IsPrimeEligible { get; set; }
	}
}
