namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	/// <summary>
	/// A value of an item's information as the reply gives it for display.
	/// </summary>
	public class DisplayValueItem<T>
	{
		public T DisplayValue { get; set; }
	}
}
