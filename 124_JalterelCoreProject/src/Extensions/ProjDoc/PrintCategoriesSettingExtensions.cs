/*
 * Copies the category selection mode and the selected categories from one print setting object to
 * another.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class PrintCategoriesSettingExtensions
	{
		public static void CopyTo( this IPrintCategoriesSetting source,
			IPrintCategoriesSetting dest )
		{
			dest.CategorySelect = source.CategorySelect;
			dest.SelectedCategories = source.SelectedCategories;
		}
	}
}
