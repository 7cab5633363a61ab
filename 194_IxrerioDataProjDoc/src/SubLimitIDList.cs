/*
 * Holds pairs of coverage ID and sublimit ID. SetFilteredSublimits fills it from the project's
 * coverages, guided by the project's coverage print filter names and a given list of coverage IDs.
 * The ListContains overloads check whether a pair is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class SubLimitIDList : List<int[]>
	{
		public SubLimitIDList()
		{
		}

		public SubLimitIDList([NotNull] IEnumerable<int[]> peer)
			: base(peer)
		{
		}

		/// <summary>
		/// True when the pair {coverageID, sublimitID} is in the list (only the first two elements of each pair count).
		/// </summary>
		public bool ListContains(int coverageID, int sublimitID)
		{
			return Jalterel.Core.Project.Extensions.ProjDoc.ListHelper.ListContains(this, new[] { coverageID, sublimitID });
		}

		public void SetFilteredSublimits([NotNull] ProjectDoc projDoc, [NotNull] CoverageIDList covIDs)
		{
			// Clearing first means the list holds only this filter run's pairs.
			this.Clear();
			CoveragePrintFilters projCovPrintFilters = projDoc.Setting.CoverageTypes.CoveragePrintFilters;

			// Collects the filter names once so that each coverage and sublimit can be checked
			// against them.
			List<string> projCovPrintFilterNames = new List<string>();
			foreach (CoveragePrintFilter projCovPrintFilter in projCovPrintFilters)
			{
				projCovPrintFilterNames.Add(projCovPrintFilter.CovName);
			}

			var coveragesDoc = projDoc.Adm.CoverageLossInfo.Coverages;
			CoverageDoc covDoc;
			bool isNext = coveragesDoc.GetFirst(false, out covDoc);

			while (isNext)
			{
				bool keepSublimits = false;
				// Example: if coverage 5 is in covIDs and its name is a filter name, {5,0} is
				// added and keepSublimits makes every sublimit of 5 follow. Otherwise, only
				// sublimits whose Feature is a filter name are added.
				if (covIDs.Contains(covDoc.ID) && projCovPrintFilterNames.Contains(covDoc.Name))
				{
					// The coverage itself is entered with 0 in the sublimit slot.
					this.Add(new int[] { covDoc.ID, 0 });
					keepSublimits = true;
				}

				SubLimitDoc sublimitDoc;
				bool isNextSublimt = covDoc.SubLimits.GetFirst(out sublimitDoc);

				while (isNextSublimt)
				{
					if (keepSublimits || projCovPrintFilterNames.Contains(sublimitDoc.Feature))
					{
						this.Add(new int[] { covDoc.ID, sublimitDoc.ID });
					}
					isNextSublimt = covDoc.SubLimits.GetNext(ref sublimitDoc);
				}
				isNext = coveragesDoc.GetNext(false, ref covDoc);
			}
		}

		public bool ListContains(int[] pair)
		{
			if (pair == null)
			{
				return false;
			}
			if (this.Count == 0)
			{
				return false;
			}
			foreach (int[] ids in this)
			{
				// Only the first two elements of each array are compared.
				if (ids[0] == pair[0] && ids[1] == pair[1])
				{
					return true;
				}
			}
			return false;
		}
	}
}
