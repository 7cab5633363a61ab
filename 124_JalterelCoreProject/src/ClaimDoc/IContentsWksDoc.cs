/*
 * A contents worksheet: a read-only item collection and a report date.
 */
using System;

namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IContentsWksDoc
    {
        IContentsWksItemsDoc Items { get; }
        DateTime ReportDate { get; set; }
    }
}
