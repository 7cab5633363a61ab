/*
 * Availability data: message, type, and minimum and optional maximum order quantity.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class Availability
	{
		public string Message { get; set; }
		public int MinOrderQuantity { get; set; }
		public string Type { get; set; }
		public int? MaxOrderQuantity { get; set; }
	} 
}
