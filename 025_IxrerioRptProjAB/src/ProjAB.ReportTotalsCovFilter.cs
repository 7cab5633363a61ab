/*
 * Answers report questions from per-coverage report totals. One method checks whether two or more
 * coverages carry a nonzero RCV and stores the result in the shared _answer field. The other turns
 * a filter's integer answer into an official coverage ID and hands it, with the next filter in the
 * chain, to a two-argument overload.
 */
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Rpt.ProjAB
{
     public partial class ProjAB : AnswerBase, IEstDataAB
     {
		  private ABStatus IncludesMultipleCoverages([NotNull]ReportTotals rt)
          {
	            // Reset first so that the early return for fewer than two coverages leaves the
	            // answer false.
	            _answer = false;

	            CoveragesDoc Coverages = _estData.Adm.CoverageLossInfo.Coverages;

	            int countCoverages = Coverages.Count;

	            if (countCoverages < 2)
		             return ABStatus.OK;
	  
	            CoverageDoc individualCoverage;

	            if (Coverages.GetFirst(true, out individualCoverage))
	           {
		              // Counts coverages with a nonzero RCV so far. For RCVs 0, 120 and 45, the
		              // answer becomes true on the third coverage, because the count is already 1
		              // when the second nonzero one is found.
		              int countUsedCoverages = 0;

		              do
		              {
			                   int currCovID = individualCoverage.ID;

			                 if (!SysMath.IsZero(rt.GetRCVByCov(currCovID)))
			                 {
				                      if (countUsedCoverages > 0)
				                      {
					                          _answer = true;

					                          break; // finish if found at least 2
				                      }

				                       ++ countUsedCoverages;
			                 }
		              }
		              while (Coverages.GetNext(true, ref individualCoverage));
	           }

	           // The status is OK whether or not a second coverage was found; the result is kept
	           // only in _answer.
	           return ABStatus.OK;
          }

	     private ABStatus GetValueFromReportTotalsCov([NotNull]ABPair filter)
     	{
	           // Includes logic for getting data from id and recursing

	           // CALCULATED CASES

	           if (filter.Answer.AllAnswers)
		            return ABStatus.OK;

	           int covId = GetOfficialCoverageID(filter.Answer.GetInt());

	           // A negative ID is treated as a failed lookup and ends the chain with Error.
	           if (covId < 0)
		            return ABStatus.Error;

	           ABPair nextFilter = filter.Next;

	           return GetValueFromReportTotalsCov(nextFilter, covId);
	     }
     }
}
