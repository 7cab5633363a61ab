/*
 * Copies a comparable estimate's name and amount onto dest.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class ComparableEstimateDocExtensions
	{
		public static void CopyTo(this IComparableEstimateDoc source, IComparableEstimateDoc dest)
		{
			dest.Name = source.Name;
			dest.Amount = source.Amount;
		}
	}
}
