/*
 * Copies a category add-on's code, both add-on values and both use-default flags onto dest.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class CategoryAddonDocExtensions
	{
		public static void CopyTo(this ICategoryAddonDoc source, ICategoryAddonDoc dest)
		{
			dest.CatCode = source.CatCode;
			dest.Addon1 = source.Addon1;
			dest.Addon2 = source.Addon2;
			dest.UseDefault1 = source.UseDefault1;
			dest.UseDefault2 = source.UseDefault2;
		}
	}
}
