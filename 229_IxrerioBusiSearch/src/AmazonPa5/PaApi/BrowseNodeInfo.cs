/*
 * Holds the browse nodes returned for one item.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class BrowseNodeInfo
	{
		public BrowseNode[] BrowseNodes { get; set; }
	} 
}
