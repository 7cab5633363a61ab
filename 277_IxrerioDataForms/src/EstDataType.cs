/*
 * Lists the kinds of value an estimate data field can hold, backed by Int32.
 */
using System;

namespace Ixrerio.Data.Forms
{
    public enum EstDataType : Int32
    {
        String,
        Date,
        DateTime,
        Int,
        Measurement,
        Currency,
        Bool,
        Double
    }
}
