/*
 * Unit collection helpers: returning the tags of a named unit, and replacing another collection's
 * units with copies.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Pricelist.Extensions {
	public static class UnitsDocExtensions
    {
		public static List<TagNameAndValue> GetTags(this IUnitsDoc parent, string unit)
        {
            var result=parent.Items.FirstOrDefault(u => u.Name == unit);
            // An unknown unit name, or a unit whose Tags is null, yields a new empty list rather
            // than null.
            return result?.Tags ?? new List<TagNameAndValue>();
        }
		public static void CopyTo(this IUnitsDoc source, IUnitsDoc dest)
		{
			dest.Items.Clear();
			foreach (var sourceItem in source.Items)
			{
				var unitDoc = dest.CreateItem();
				sourceItem.CopyTo(unitDoc);
				dest.Items.Add(unitDoc);
			}
		}
	}
}
