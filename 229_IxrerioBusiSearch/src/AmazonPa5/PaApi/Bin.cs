/*
 * A bin entry in a reply, holding an id and display name.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class Bin
	{
		public string Id { get; set; }
		public string DisplayName { get; set; }
	} 
}
