/*
 * Holds one reference-search header row together with its parent header's key.
 */
namespace Shared.RefSearch
{
	public class RSHeader
	{
		public long ID { get; set; }
		public long ParentHeaderId { get; set; }
		public string Code { get; set; }
		public string Desc { get; set; }
		public string FrenchDesc { get; set; }
	}
}
