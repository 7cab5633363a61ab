/*
 * Holds a flat list of coverage IDs. SetAllCoverages fills it from a project document by walking
 * the project's coverages in order and adding each coverage's ID, followed directly by the IDs of
 * that coverage's additional coverages.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class CoverageIDList : List<int>
	{
		public CoverageIDList()
		{
		}

		public CoverageIDList([NotNull] IEnumerable<int> peer)
			: base(peer)
		{
		}

		public void SetAllCoverages([NotNull] ProjectDoc projDoc)
		{
			// Clearing first means the list holds only the walk's result, so a second call
			// replaces the IDs instead of adding them again.
			this.Clear();

			var coveragesDoc = projDoc.Adm.CoverageLossInfo.Coverages;
			CoverageDoc covDoc;
			bool isNext = coveragesDoc.GetFirst(false, out covDoc);

			while (isNext)
			{
				int covID = covDoc.ID;

				this.Add(covID);

				CoverageDoc addFirst;
				bool isNextAdd = coveragesDoc.GetFirstAdditionalCoverage(covID, out addFirst);

				while (isNextAdd)
				{
					this.Add(addFirst.ID);
					isNextAdd = coveragesDoc.GetNextAdditionalCoverage(covID, ref addFirst);
				}
				isNext = coveragesDoc.GetNext(false, ref covDoc);
			}
		}
	}
}
