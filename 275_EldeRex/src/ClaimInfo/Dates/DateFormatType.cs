/*
 * Date format kinds, with DateTime first so that it is the default value.
 */
using System;

namespace EldeRex.ClaimInfo.Dates
{
    public enum DateFormatType
    {
        DateTime,
        Date,
        MonthYear,
        Year
    };
}
