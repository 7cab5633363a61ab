/*
 * Helpers for the price list fee collection: copying it into another collection, choosing a new
 * ID, and finding or removing a fee by ID.
 */
using System.Linq;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class PLFeesDocExtensions
	{
		public static void CopyTo(this IPLFeesDoc source, IPLFeesDoc dest)
		{
			dest.Items.Clear();
			foreach (var sourceItem in source.Items)
			{
				var plFeeDoc = dest.CreateItem();
				sourceItem.CopyTo(plFeeDoc);
				dest.Items.Add(plFeeDoc);
			}
		}

		public static int NextAvailableId(this IPLFeesDoc source)
		{
			// An empty collection yields 1; otherwise the result is the largest ID plus one, so
			// IDs 2 and 5 give 6.
			var next = 1;
			if (source.Items.Any())
			{
				next = source.Items.Max(x => x.ID) + 1;
			}
			return next;
		}

		public static IPLFeeDoc GetByID(this IPLFeesDoc source, int feeID)
		{
			return source.Items.FirstOrDefault(x => x.ID == feeID);
		}

		public static void Remove(this IPLFeesDoc source, int feeID)
		{
			// Only the first fee with a matching ID is looked up and removed.
			var existing = source.GetByID(feeID);
			source.Items.Remove(existing);
		}
	}
}
