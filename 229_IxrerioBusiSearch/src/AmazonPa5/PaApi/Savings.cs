namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	/// <summary>
	/// The saving of a discounted price (DiscountPrice.Savings); nothing reads its values.
	/// </summary>
	public class Savings
	{
	}
}
