/*
 * Looks up a phase by ID; if none matches, it returns false and gives back a new item from
 * CreateItem instead of null.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class PhasesDocExtensions
	{
		public static bool Get(this IPhasesDoc self, string id, out IPhaseDoc doc)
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
