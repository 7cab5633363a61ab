/*
 * Replaces dest's category add-on items with deep copies of source's, in source order.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class CategoryAddonsDocExtensions
	{
		public static void CopyTo(this ICategoryAddonsDoc source, ICategoryAddonsDoc dest)
		{
			dest.Items.Clear();
			foreach (var catDoc in source.Items)
			{
				var destDoc = dest.CreateItem();
				catDoc.CopyTo(destDoc);
				dest.Items.Add(destDoc);
			}
		}
	}
}
