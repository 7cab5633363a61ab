/*
 * Contract for finding an attachment's host item ID and for narrowing which items get searched.
 */
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Busi.EstimateData.LineItems
{
    public interface IAttachmentIdentifier
    {
        Result<int> IdentifyHost(IItemDoc attachment);

        IEnumerable<IItemDoc> LimitSearch(IEnumerable<IItemDoc> theItems);
    }
}
