/*
 * A tag name with optional value, read from and written to a comma-separated list in which each
 * entry is name or name|value.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Jalterel.Core.Pricelist
{
	public class TagNameAndValue
	{
		public string Name { get; set; }
		public string Value { get; set; }

		public TagNameAndValue() {}

		public TagNameAndValue( TagNameAndValue source )
		{
			Name = source.Name;
			Value = source.Value;
		}

		/// <summary>
		/// Empty entries and empty pieces are skipped, and pieces after the second are ignored;
		/// e.g. a|1,,b|,c|2|x gives a=1, b with no value, c=2.
		/// </summary>
		public static List<TagNameAndValue> ListFromString( string raw )
		{
			return
				raw.Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Select(
					s => s.Split( new[] { '|' }, StringSplitOptions.RemoveEmptyEntries ) ).
					Aggregate(new List<TagNameAndValue>(), (items, strings) =>
					        	{
					        		if (strings.Length == 1)
					        			items.Add( new TagNameAndValue {Name = strings[0]} );
					        		else if (strings.Length > 1)
					        			items.Add( new TagNameAndValue { Name = strings[0], Value = strings[1] } );

					        		return items;
					        	});
		}

		/// <summary>
		/// Writes name or name|value per item, omitting empty values, and trims the trailing comma.
		/// </summary>
		public static string ListToString( List<TagNameAndValue> raw )
		{

			string res = raw.Aggregate("", (current, str) => current + (str.Name + (!string.IsNullOrEmpty( str.Value ) ? "|" + str.Value : "")) + ",");

			return res.TrimEnd(new char[] {','});
		}

	}
}
