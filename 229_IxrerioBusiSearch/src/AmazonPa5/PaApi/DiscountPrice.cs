/*
 * Price with amount, currency code, display text, optional per-unit price and savings.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class DiscountPrice
	{
		public double Amount { get; set; }
		public string Currency { get; set; }
		public string DisplayAmount { get; set; }
		public double? PricePerUnit { get; set; }
		public Savings Savings { get; set; }
	} 
}
