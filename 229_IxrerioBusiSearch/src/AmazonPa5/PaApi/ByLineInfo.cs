/*
 * Item brand, manufacturer and contributor list; the request reads Brand.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class ByLineInfo
	{
		public DisplayValueItem<string> Brand { get; set; }
		public DisplayValueItem<string> Manufacturer { get; set; }
		public Contributor[] Contributors { get; set; }
	} 
}
