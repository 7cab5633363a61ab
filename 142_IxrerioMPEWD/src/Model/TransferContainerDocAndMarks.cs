/*
 * Extends a transfer container document with its group marks.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.MP.EWD.Model
{
    public class TransferContainerDocAndMarks : TransferContainerDoc
    {
        public GroupMarks Marks { get; set; }
    }
}
