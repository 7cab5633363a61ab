/*
 * A contributor's name, role and locale from a reply.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class Contributor
	{
		public string Locale { get; set; }
		public string Name { get; set; }
		public string Role { get; set; }
	} 
}
