/*
 * Finds a minimum by numeric ID or by the key from GetKey and returns the first match or null. The
 * bool overloads also report whether a match was found.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System.Linq;

	public static class PlMinimumsDocExtensions
	{
		public static bool Get(this IPlMinimumsDoc doc, int id, out IPlMinimumDoc result)
		{
			result = Get(doc, id);
			return result != null;
		}

		public static IPlMinimumDoc Get(this IPlMinimumsDoc doc, int id)
		{
			return doc.Items.FirstOrDefault(d => (d.ID == id));
		}

		public static bool Get(this IPlMinimumsDoc doc, string key, out IPlMinimumDoc result)
		{
			result = Get(doc, key);
			return result != null;
		}

		public static IPlMinimumDoc Get(this IPlMinimumsDoc doc, string key)
		{
			// Each item's key is rebuilt on every comparison, so the key passed in must use the
			// same three-character padding.
			return doc.Items.FirstOrDefault(d => (d.GetKey() == key));
		}
	}
}
