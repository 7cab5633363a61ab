/*
 * Enums for transfer outcome, restore choice and price-list request kind; XfrStatus repeats the
 * service contract's XfrStatus names and numbers.
 */
using Core.Busi;

namespace Ixrerio.Busi.DataTransfer
{
    public enum XfrStatus { Unknown = 0, Fail = 1, Success = 2, Abort = 3, Skip = 4 }

    public enum XfrRestoreOpt { Skip = 0, OverWrite = 1, Rename = 2, Ask = 3, Merge = 4, Cancel = 5 }

    public enum XfrPLRequestType
    {
        FendanexCurrent,
        FendanexOld,
        FendanexByName,
        ProfileByName,
    }
}
