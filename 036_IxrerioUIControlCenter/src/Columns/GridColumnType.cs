/*
 * Identifies each grid column kind. The explicit numeric values keep each member's value fixed
 * whatever the declaration order, and ColumnType stores one of them in saved layouts.
 */
namespace Ixrerio.UI.ControlCenter.Columns
{
    public enum GridColumnType
    {
        ClaimNumber = 0x3e9, // 1001,
        Profile = 0x3ea, // 1002,
        Project = 0x3eb, // 1003,
        Status = 0x3ec, // 1004,
        Hybrid = 0x7d1, // 2001,
        InsuredName = 0x7d2, // 2002,
        Modified = 0x7d3, // 2003,
        Owner = 0x7d4, // 2004,
        ProjectType = 0x7d5, // 2005,
        Total = 0x7d6, // 2006,
        Result = 0xbb9, // 3001,
        Destination = 0xfa1, // 4001
    }
}
