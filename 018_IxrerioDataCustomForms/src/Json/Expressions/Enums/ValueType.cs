/*
 * Tags which field of a Value carries its data; List marks nested Values.
 */
using System;
using System.Collections.Generic;

namespace Ixrerio.Data.CustomForms.Json.Expressions.Enums
{
    public enum ValueType
    {
        String,
        Bool,
        Int,
        Double,
        DateTime,
        Option,
        List,
    }
}
