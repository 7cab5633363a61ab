/*
 * Copies a jurisdictions document and finds jurisdictions by name or by primary flag. CopyTo
 * copies the sales-tax item lists, exception item lists and exception lists before it rebuilds
 * Items. Lookups by name return the first exact match.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
    public static class JurisdictionsDocExtensions
    {
        public static void CopyTo(this IJurisdictionsDoc source, IJurisdictionsDoc dest)
        {
            source.SalesTaxItemLists.CopyTo(dest.SalesTaxItemLists);
            source.ExceptionItemsList.CopyTo(dest.ExceptionItemsList);
            source.ExceptionsList.CopyTo(dest.ExceptionsList);

            dest.Items.Clear();
            foreach (var jurisdition in source.Items)
            {
                var j = dest.CreateItem();
                jurisdition.CopyTo(j);
                dest.Items.Add(j);
            }
        }

		/// <summary>
		/// Returns the first primary jurisdiction's name. If none is primary, it returns the only
		/// jurisdiction's name when exactly one exists. It returns null when there are none or
		/// several.
		/// </summary>
		public static string GetPrimaryOrOnly(this IJurisdictionsDoc doc)
		{
			int count = 0;

			foreach (IJurisdictionDoc t1 in doc.Items)
			{
				count++;
				if (t1.IsPrimary)
				{
					return t1.Name;
				}
			}

			if (count == 1)
			{
				return doc.Items.First().Name;
			}

			return null;
		}

		public static string GetPrimary(this IJurisdictionsDoc doc)
		{
			foreach (IJurisdictionDoc t1 in doc.Items)
			{
				if (t1.IsPrimary)
				{
					return t1.Name;
				}
			}

			return null;
		}

		/// <summary>
		/// Increments the name at least once with IncrementCode and a limit of 40. It repeats while
		/// a jurisdiction with that name already exists.
		/// </summary>
		public static string GetNextAvailJurisdictionName(this IJurisdictionsDoc doc, string name)
		{
			string result = name;
			do
			{
				Jalterel.Core.Calculations.XStrings.IncrementCode(ref result, 40);
			}
			while (doc.Get(result, out _));

			return result;
		}

		public static bool Get(this IJurisdictionsDoc doc, string name, out IJurisdictionDoc result)
		{
			result = doc.Get(name);
			return result != null;
		}

		public static IJurisdictionDoc Get(this IJurisdictionsDoc doc, string name)
		{
			return doc.Items.FirstOrDefault(d => d.Name == name);
		}
	}
}
