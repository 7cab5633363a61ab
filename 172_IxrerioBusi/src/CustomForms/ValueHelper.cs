/*
 * Picks a common type for two Values and tests whether a Value is the Other option, both built on
 * CanCastTo.
 */
using Ixrerio.Data.CustomForms.Json.Expressions;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;

namespace Ixrerio.Busi.CustomForms
{
    using System;
    using ValueType = Ixrerio.Data.CustomForms.Json.Expressions.Enums.ValueType;

    internal static class ValueHelper
    {
        /// <summary>
        /// Picks whichever side the other can cast to, checking the left side first: Int with
        /// Double gives Double, Int with String gives String, and List with Int throws.
        /// </summary>
        internal static ValueType ElevateTypePair(ValueType left, ValueType right)
        {
            if (left == right)
                return left;

            if (right.CanCastTo(left))
                return left;

            if (left.CanCastTo(right))
                return right;

            throw new Exception($"ElevateTypePair Incompatible types: Left: {left}; Right: {right}.");
        }

        internal static bool IsOther(Value value)
        {
            if (!value.Type.CanCastTo(ValueType.Option))
                return false;

            var castValue = value.CastTo(ValueType.Option);
            return castValue.Option?.IsOther ?? false;
        }
    }
}
