/*
 * Category node on a returned item; the request walks its Ancestor chain to map a category.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class BrowseNode
	{
		public string Id { get; set; }
		public bool IsRoot { get; set; }
		public string ContextFreeName { get; set; }
		public string DisplayName { get; set; }
		public AncestorInfo Ancestor { get; set; }
		public int SalesRank { get; set; }
	} 
}
