/*
 * Binding and product group values, each as a display-value item.
 */
namespace Ixrerio.Busi.Search.AmazonPa5.PaApi
{
	public class Classifications
	{
		public DisplayValueItem<string> Binding { get; set; }
		public DisplayValueItem<string> ProductGroup { get; set; }
	} 
}
