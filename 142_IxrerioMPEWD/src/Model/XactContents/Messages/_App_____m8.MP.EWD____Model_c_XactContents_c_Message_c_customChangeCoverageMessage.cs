/*
 * Message holding a single settable coverage row for subscribers.
 */
using Ixrerio.Data;

namespace Ixrerio.MP.EWD.Model.XactContents.Messages
{
    public class ChangeCoverageMessage
    {
        public CoverageDataRow Coverage { get; set; }
    }
}
