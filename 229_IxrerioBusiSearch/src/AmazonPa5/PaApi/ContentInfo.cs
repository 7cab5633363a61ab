/*
 * Content details: languages, page count, publication date and edition, as display-value items.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class ContentInfo
	{
		public Languages Languages { get; set; }
		public DisplayValueItem<int> PagesCount { get; set; }
		public DisplayValueItem<string> PublicationDate { get; set; }
		public DisplayValueItem<string> Edition { get; set; }
	} 
}
