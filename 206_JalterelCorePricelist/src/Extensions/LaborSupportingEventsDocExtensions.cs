/*
 * Copies supporting event lists and finds an event by the first exact Code match. CopyTo clears
 * dest and refills it with entries made by dest.CreateItem.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class LaborSupportingEventsDocExtensions
    {
        public static void CopyTo(this ILaborSupportingEventsDoc source, ILaborSupportingEventsDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }

		public static bool Get(this ILaborSupportingEventsDoc doc, string code, out ILaborSupportingEventDoc result)
		{
			result = doc.Get(code);
			return result != null;
		}

		public static ILaborSupportingEventDoc Get(this ILaborSupportingEventsDoc doc, string code)
		{
			return doc.Items.FirstOrDefault(d => d.Code == code);
		}

		/// <summary>
		/// Starts from 0, so an empty list or one with only non-positive IDs returns 0. Otherwise
		/// it returns the largest ID; for example, 2, 9 and 4 give 9.
		/// </summary>
		public static int GetLastUsedId(this ILaborSupportingEventsDoc self)
		{
			int lastUsed = 0;

			foreach (var item in self.Items)
			{
				int itemId = item.ID;
				if (itemId > lastUsed)
				{
					lastUsed = itemId;
				}
			}

			return lastUsed;
		}
	}
}
