/*
 * A collection of per-room violation entries stamped with one settable date.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IViolationHistoryDoc : Jalterel.Core.Pricelist.ICollectionDoc<IViolationHistoryRoomDoc>
    {
        DateTime Date { get; set; }
    }
}
