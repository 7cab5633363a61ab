/*
 * Copies labor component lists and finds a component by the first exact Code match. CopyTo clears
 * dest and refills it with entries made by dest.CreateItem.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class LaborComponentsDocExtensions
    {
        public static void CopyTo(this ILaborComponentsDoc source, ILaborComponentsDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }

		public static bool Get(this ILaborComponentsDoc doc, string code, out ILaborComponentDoc result)
		{
			result = doc.Get(code);
			return result != null;
		}

		public static ILaborComponentDoc Get(this ILaborComponentsDoc doc, string code)
		{
			return doc.Items.FirstOrDefault(d => d.Code == code);
		}

		/// <summary>
		/// Starts from 0, so an empty list or a list with only zero or negative IDs returns 0. IDs
		/// 3, 7 and 5 give 7.
		/// </summary>
		public static int GetLastUsedId(this ILaborComponentsDoc self)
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
