/*
 * Parent browse node, whose own Ancestor link chains upward toward the root.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class AncestorInfo
	{
		public string Id { get; set; }
		public string ContextFreeName { get; set; }
		public string DisplayName { get; set; }
		public AncestorInfo Ancestor { get; set; }
	} 
}
