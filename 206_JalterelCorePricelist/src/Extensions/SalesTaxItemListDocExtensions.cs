/*
 * Copies a sales tax item list's name and contents onto another item list.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	public static class SalesTaxItemListDocExtensions
	{
		public static void CopyTo(this ISalesTaxItemListDoc source, ISalesTaxItemListDoc dest)
		{
			dest.Name = source.Name;
			dest.Contents = source.Contents;
		}
	}
}
