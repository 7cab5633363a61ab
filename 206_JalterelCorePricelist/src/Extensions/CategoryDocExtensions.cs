/*
 * Copies a category's fields to another category, tests whether its misc coverage type is
 * Contents, and parses its raw tag string into name and value pairs.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class CategoryDocExtensions
	{
		public static void CopyTo( this ICategoryDoc source, ICategoryDoc dest )
		{
			dest.Id = source.Id;
			dest.Code = source.Code;
			dest.Desc = source.Desc;
			dest.LabDistPercent = source.LabDistPercent;
			dest.MatDistPercent = source.MatDistPercent;
			dest.EquDistPercent = source.EquDistPercent;
			dest.Taxable = source.Taxable;
			dest.OPable = source.OPable;
			dest.ShowPrefix = source.ShowPrefix;
			dest.MiscCovType = source.MiscCovType;
			dest.RawTags = source.RawTags;
		}

		public static bool IsContents( this ICategoryDoc doc )
		{
			return doc.MiscCovType == CovBaseType.Contents;
		}

		/// <summary>
		/// Parses RawTags anew on each call, so changes made to the returned list are not written
		/// back to RawTags.
		/// </summary>
		public static List<TagNameAndValue> GetTags( this ICategoryDoc doc )
		{
			return TagNameAndValue.ListFromString( doc.RawTags );
		}
	}
}
