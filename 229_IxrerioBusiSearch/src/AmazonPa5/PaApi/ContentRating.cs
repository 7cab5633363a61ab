/*
 * Holds the audience rating as a display-value item.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class ContentRating
	{
		public DisplayValueItem<string> AudienceRating { get; set; }
	} 
}
