/*
 * Copies all four print filter settings, the tag filters, AND mode and sort-by-tag flag included,
 * onto another settings object.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class PrintFilterSettingsExtensions
	{
		public static void CopyTo( this IPrintFilterSettings source,
			IPrintFilterSettings dest )
		{
			dest.FilterSelected = source.FilterSelected;
			dest.TagFilters = source.TagFilters;
			dest.FilterAnd = source.FilterAnd;
			dest.SortByTagName = source.SortByTagName;
		}
	}
}
