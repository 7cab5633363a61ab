/*
 * Copies additional coverages missing from a destination coverages document, along with the
 * coverages they are associated with. Each associated coverage is added first if its name is
 * absent, then the additional coverage is added with its link re-pointed to the destination's ID.
 */
using System.Linq;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjMerge
{
	public class MergeCoverages
	{
		public static void CopyAdditionalCoverages(CoveragesDoc sourceCoverages, CoveragesDoc destinationCoverages)
		{
			// Skips names already present with a nonzero ID; ToArray evaluates this filter once,
			// before anything is added.
			foreach (CoverageDoc additionalCoverage in sourceCoverages.Items.Where(x => x.IsAdditionalCoverage()).Where(coverage => (destinationCoverages.GetByName(coverage.Name)?.ID ?? 0) == 0).ToArray())
				CopyAdditionalCoverage(additionalCoverage, sourceCoverages, destinationCoverages);
		}

		private static void CopyAdditionalCoverage(CoverageDoc additionalCoverage, CoveragesDoc sourceCoverages, CoveragesDoc destinationCoverages)
		{
			var associatedCoverage = FindAssociatedCoverage(additionalCoverage, sourceCoverages);
			// Must run first, because the next call looks up the associated coverage by name in
			// the destination.
			CopyAssociatedCoverage(associatedCoverage, destinationCoverages);
			CopyAdditionalCoverage(associatedCoverage.Name, additionalCoverage, destinationCoverages);
		}

		private static void CopyAdditionalCoverage(string associatedCoverageName, CoverageDoc additionalCoverage, CoveragesDoc destinationCoverages)
		{
			var newAdditionalCoverage = new CoverageDoc(additionalCoverage)
			{
				AssociatedCoverageID = destinationCoverages.GetByName(associatedCoverageName)?.ID ?? 0,
				ID = destinationCoverages.NextAvailableId()
			};

			destinationCoverages.Items.Add(newAdditionalCoverage);
		}

		private static CoverageDoc FindAssociatedCoverage(CoverageDoc additionalCoverage, CoveragesDoc coverages)
		{
			return coverages.GetByID(additionalCoverage.AssociatedCoverageID) as CoverageDoc;
		}

		private static void CopyAssociatedCoverage(CoverageDoc associatedCoverage, CoveragesDoc destinationCoverages)
		{
			// Matching is by name only, so an existing coverage with that name is reused.
			if (destinationCoverages.Items.Any(coverage => coverage.Name == associatedCoverage.Name))
				return;

			var newCoverage = new CoverageDoc(associatedCoverage) { ID = destinationCoverages.NextAvailableId() };
			destinationCoverages.Items.Add(newCoverage);
		}
	}
}
