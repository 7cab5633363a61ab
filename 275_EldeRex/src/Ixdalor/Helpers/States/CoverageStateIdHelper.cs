/*
 * Builds and recognizes coverage state ids: combined coverages get the prefix "CoverageCombined_",
 * all others "Coverage_", so ID 7 gives "Coverage_7".
 */
using Shared.Project;
using System;

namespace Ixdalor.Helpers.States
{
	public static class CoverageStateIdHelper
	{
		public static string CreateCoverageStateId(BaseCoverageModel baseCoverageModel)
		{
			if (baseCoverageModel is CombinedCoverageModel)
			{
				return $"CoverageCombined_{baseCoverageModel.ID}";
			}

			return $"Coverage_{baseCoverageModel.ID}";
		}
		
		public static bool IsCoverageStateId(string id)
		{
			// Ordinal prefix check; a null id throws.
			return id.StartsWith("Coverage_", StringComparison.Ordinal) || id.StartsWith("CoverageCombined_", StringComparison.Ordinal);
		}
	}
}
