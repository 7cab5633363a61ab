/*
 * Declares the columns a contents import can use, and a per-version contract giving an ordered
 * column array plus range start and end strings.
 */
using System;

namespace Ixrerio.Busi.Windows
{
    public enum ContentsImportColumns
    {
        Number,
        RoomName,
        Brand,
        ModelNumber,
        Description,
        OriginalVendor,
        QuantityLost,
        AgeYears,
        AgeMonths,
        Use,
        RCost,
        TotalCost,
        Note
    }

    public interface IContentsImportVersionData
    {
        ContentsImportColumns[] Columns { get; }
        String RangeStart { get; }
        String RangeEnd { get; }
    }
}
