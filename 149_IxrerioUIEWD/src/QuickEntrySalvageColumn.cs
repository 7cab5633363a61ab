/*
 * A salvage column that adds nothing beyond the base data column.
 */
using Ixrerio.Busi.EDPL;

namespace Ixrerio.UI.EWD
{
    public class QuickEntrySalvageColumn : QuickEntryDataColumn
    {
    }
}
