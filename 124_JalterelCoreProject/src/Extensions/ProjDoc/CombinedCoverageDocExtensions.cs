/*
 * Copies a combined coverage's ID, name and policy limit onto dest.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class CombinedCoverageDocExtensions
	{
		public static void CopyTo(this ICombinedCoverageDoc source, ICombinedCoverageDoc dest)
		{
			dest.ID = source.ID;
			dest.Name = source.Name;
			dest.PolicyLimit = source.PolicyLimit;
		}
	}
}
