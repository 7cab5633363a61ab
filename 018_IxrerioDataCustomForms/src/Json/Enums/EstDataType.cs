/*
 * Enumerates eight data kinds, from String at zero to Double at seven.
 */
using System;

namespace Ixrerio.Data.CustomForms.Json.Enums
{
    public enum EstDataType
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
