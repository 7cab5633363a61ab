/*
 * Holds the item results for one category; each query returns true as soon as any result reports
 * that kind of difference, and false for an empty list.
 */
using System.Collections.Generic;

namespace Ixrerio.Busi.ProjComparison
{
    public class SummaryItemComparisonResults : List<SummaryItemComparisonResult>
    {
        #region Public Methods

        public bool HasDifferences()
        {
            foreach (SummaryItemComparisonResult r in this)
                if (r.HasDifferences()) return true;
            return false;
        }
        
        public bool HasNetChangeDifference()
        {
          foreach (SummaryItemComparisonResult r in this)
            if (r.HasNetChangeDifference()) return true;
          return false;
        }

        #endregion
    }
}
