/*
 * Looks up jurisdictions by exact name and picks a default one.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System.Linq;

	public static class JurisdictionsDocExtensions
	{
		/// <summary>
		/// Returns the first primary jurisdiction's name. With none marked primary, it returns a
		/// name only when there is exactly one item, so an empty list or two non-primary items give
		/// null.
		/// </summary>
		public static string GetPrimaryOrOnly(this IJurisdictionsDoc doc)
		{
			int count = 0;
			foreach (var d in doc.Items)
			{
				count++;
				if (d.IsPrimary)
				{
					return d.Name;
				}
			}
			if (count == 1)
			{
				return doc.Items.First().Name;
			}
			return null;
		}

		public static bool Get(this IJurisdictionsDoc doc, string name, out IJurisdictionDoc result)
		{
			result = Get(doc, name);
			return result != null;
		}

		public static IJurisdictionDoc Get(this IJurisdictionsDoc doc, string name)
		{
			return doc.Items.FirstOrDefault(d => (d.Name == name));
		}
	}
}
