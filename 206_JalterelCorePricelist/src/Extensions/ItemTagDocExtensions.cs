/*
 * Copies a tag's Name and Value onto another tag document.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ItemTagDocExtensions
    {
		public static void CopyTo(this IItemTagDoc source, IItemTagDoc dest)
		{
			dest.Name = source.Name;
			dest.Value = source.Value;
		}
	}
}
