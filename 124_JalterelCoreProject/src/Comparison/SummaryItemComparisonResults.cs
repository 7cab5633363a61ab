/*
 * A list of comparison rows whose two checks stop at the first row reporting a field difference or
 * a nonzero net change. An empty list reports neither.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.Comparison
{
    public class SummaryItemComparisonResults : List<SummaryItemComparisonResult>
    {
        public bool HasDifferences()
        {
            foreach (var sumResult in this)
            {
                if (sumResult.HasDifferences())
                    return true;
            }
            return false;
        }

        public bool HasNetChangeDifference()
        {
            foreach (var sumResult in this)
            {
                if (sumResult.HasNetChangeDifference())
                    return true;
            }
            return false;
        }
    }
}
