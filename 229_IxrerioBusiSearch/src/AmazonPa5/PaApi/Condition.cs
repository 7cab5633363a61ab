/*
 * Offer condition, whose Value the request compares case-insensitively with new; holds one nested
 * sub-condition.
 */
using Newtonsoft.Json;

namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class Condition
	{
		public string Value { get; set; }
		public Condition2 SubCondition { get; set; }
	}

	public class Condition2
	{
		public string Value { get; set; }
		
	}
}
