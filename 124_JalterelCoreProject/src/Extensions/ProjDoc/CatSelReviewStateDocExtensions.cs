/*
 * Copies review-state data by copying its Columns collection into dest's.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class CatSelReviewStateDocExtensions
	{
		public static void CopyTo(this ICatSelReviewStateDoc source, ICatSelReviewStateDoc dest)
		{
			source.Columns.CopyTo(dest.Columns);
		}
	}
}
