/*
 * Counts items marked for replacement and adds their activity breakdowns into one running
 * breakdown. Unmarked items change nothing, so three items with two marked give a LineItemCount of
 * 2.
 */
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    public class GroupingReplacedItemSummary
    {
        private int _count;
        private readonly ActivityBreakdown _actBd = new ActivityBreakdown();

        public int LineItemCount
        {
            get
            {
                return _count;
            }
        }

        public void Add(ITransferItemDoc item, ActivityBreakdown actBD)
        {
            if (item.MarkedForReplacement)
            {
                _actBd.Add(actBD);
                ++_count;
            }
        }
    }
}
