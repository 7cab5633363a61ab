/*
 * Settings object for a tag filter: target tag name and type, a comparison kind, two criteria
 * strings and a negate flag.
 */
namespace Jalterel.Core.Pricelist
{
	public class TagFilter
	{
		public string TargetName { get; set; }
		public TagTypeEnum TargetType { get; set; }
		public bool Negate { get; set; }
		public ComparisonEnum FilterType { get; set; }
		public string Criteria1 { get; set; }
		public string Criteria2 { get; set; }

		public TagFilter()
		{
		}

	}
}
