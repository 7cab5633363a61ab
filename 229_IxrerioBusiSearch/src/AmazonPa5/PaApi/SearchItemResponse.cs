using Ixrerio.Busi.Search.AmazonPa5.Model;

namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	/// <summary>
	/// Reply of a searchitems call: the items found, with the members AmazonPa5Request reads (the
	/// resources that AmazonPa5Helper.BuildJsonPayload asks for).
	/// </summary>
	public class SearchItemResponse : AmazonResponse
	{
		public SearchResult SearchResult { get; set; }
	}

	public class SearchResult
	{
		public Item[] Items { get; set; }
	}

	public class Item
	{
		public string DetailPageURL { get; set; }
		public BrowseNodeInfo BrowseNodeInfo { get; set; }
		public Images Images { get; set; }
		public ItemInfo ItemInfo { get; set; }
		public Offers Offers { get; set; }
	}

	public class ItemInfo
	{
		public ByLineInfo ByLineInfo { get; set; }
		public ManufactureInfo ManufactureInfo { get; set; }
		public DisplayValueItem<string> Title { get; set; }
	}

	public class ManufactureInfo
	{
		public DisplayValueItem<string> Model { get; set; }
	}

	public class Images
	{
		public ImageType Primary { get; set; }
	}

	/// <summary>
	/// One image in its sizes; each size is present only when asked for and held.
	/// </summary>
	public class ImageType
	{
		public ImageSize Small { get; set; }
		public ImageSize Medium { get; set; }
		public ImageSize Large { get; set; }
	}

	public class ImageSize
	{
		public string URL { get; set; }
	}

	public class Offers
	{
		public Summary[] Summaries { get; set; }
	}

	/// <summary>
	/// An offer summary: the condition and the lowest and highest prices of the offers in it (a price
	/// has the shape of DiscountPrice: Amount, Currency, DisplayAmount).
	/// </summary>
	public class Summary
	{
		public Condition Condition { get; set; }
		public DiscountPrice LowestPrice { get; set; }
		public DiscountPrice HighestPrice { get; set; }
	}
}
