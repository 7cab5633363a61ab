/*
 * Looks up a palette item by ID; if none matches, it returns false and gives back a new item from
 * CreateItem instead of null.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class PaletteItemsDocExtensions
	{
		public static bool Get(this IPaletteItemsDoc self, string id, out IPaletteItemDoc doc)
		{
			doc = self.Items.FirstOrDefault(t => t.ID == id);
			if (doc == null)
			{
				doc = self.CreateItem();
				return false;
			}
			return true;
		}
	}
}
