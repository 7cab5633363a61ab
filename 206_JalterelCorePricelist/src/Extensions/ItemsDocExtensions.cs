/*
 * Copies, finds and adds entries in an items collection that keeps items and headers in separate
 * lists. CopyTo rebuilds Items first, then Headers, using entries created by dest. Headers are
 * found by the first exact Name match.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class ItemsDocExtensions
    {
        public static void CopyTo(this IItemsDoc source, IItemsDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }

            dest.Headers.Clear();
            foreach (var header in source.Headers)
            {
                var newHeader = dest.CreateHeaderItem();
                header.CopyTo(newHeader);
                dest.Headers.Add(newHeader);
            }
        }

		public static bool Get(this IItemsDoc doc, string name, out IHeaderDoc result)
		{
			result = doc.GetHeader(name);
			return result != null;
		}

		public static IHeaderDoc GetHeader(this IItemsDoc doc, string name)
		{
			return doc.Headers.FirstOrDefault(d => d.Name == name);
		}

		/// <summary>
		/// The type is tested with the header check first, so an object that is both kinds goes to
		/// Headers. An object that is neither is silently ignored.
		/// </summary>
		public static void Add(this IItemsDoc doc, IItemDocBase newDoc)
		{
			if (newDoc is IHeaderDoc)
			{
				doc.Headers.Add((IHeaderDoc)newDoc);
			}
			else if (newDoc is IItemDoc)
			{
				doc.Items.Add((IItemDoc)newDoc);
			}
		}
	}
}
