/*
 * Returns the tags of the first unit whose Code matches ignoring case under invariant culture. It
 * returns a new empty list when no unit matches or its Tags is null.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static class UnitsDocExtensions
	{
		public static List<TagNameAndValue> GetTags(this IUnitsDoc parent, string unit)
		{
			var match = parent.Items.FirstOrDefault(unitDoc => String.Compare(unitDoc.Code, unit, StringComparison.InvariantCultureIgnoreCase) == 0);

			return match?.Tags ?? new List<TagNameAndValue>();
		}
	}
}
