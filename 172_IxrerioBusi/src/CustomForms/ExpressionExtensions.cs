/*
 * Inspects and converts expression Values by their ValueType tag. CanCastTo holds the conversion
 * rules, and CastTo checks them before handing off to one private converter per target type.
 * CastTo throws rather than return null, so the As* readers built on it either return a non-null
 * primitive or throw. IsNull, IsListOfOnly, IsSelectedOption and the type and operator predicates
 * let callers test a Value or operator before converting or combining it.
 */
using Ixrerio.Data.CustomForms.Json.Expressions;

namespace Ixrerio.Busi.CustomForms
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixrerio.Data.CustomForms.Json.Expressions.Enums;
    using ValueType = Ixrerio.Data.CustomForms.Json.Expressions.Enums.ValueType;

    public static class ExpressionExtensions
    {
        /// <summary>
        /// Looks only at the field that matches Type, so a Value tagged Int that holds a
        /// StringValue still counts as null. A Type outside the seven listed cases throws instead
        /// of returning false.
        /// </summary>
        public static bool IsNull(this Value value)
        {
            switch (value.Type)
            {
                case ValueType.Bool:
                    return value.BoolValue == null;
                case ValueType.DateTime:
                    return value.DateTimeValue == null;
                case ValueType.Double:
                    return value.DoubleValue == null;
                case ValueType.Int:
                    return value.IntValue == null;
                case ValueType.List:
                    return value.Values == null;
                case ValueType.Option:
                    return value.Option == null;
                case ValueType.String:
                    return value.StringValue == null;
            }

            throw new Exception("Value type not handled.");
        }

        /// <summary>
        /// An empty list counts as holding only the requested type, since Any finds no mismatch: a
        /// List with an empty Values and type Int returns true. A non-list, or a list whose Values
        /// is null, returns false.
        /// </summary>
        public static bool IsListOfOnly(this Value value, ValueType type)
        {
            if (value.Type != ValueType.List || value.Values == null)
                return false;

            var hasValueOfOtherType = value.Values.Any(v => v.Type != type);

            return hasValueOfOtherType == false;
        }

        /// <summary>
        /// The rules run one way only: Int widens to Double but not back, an Option can become a
        /// Double or a String, and every non-list type can become a String. Any other pair is
        /// refused, including any other type to Option; for example Double to Int returns false.
        /// </summary>
        public static bool CanCastTo(this ValueType thisType, ValueType targetType)
        {
            if (thisType == targetType)
                return true;

            if (thisType == ValueType.Int && targetType == ValueType.Double)
                return true;

            if (thisType == ValueType.Option && (targetType == ValueType.Double || targetType == ValueType.String))
                return true;

            if (thisType != ValueType.List && targetType == ValueType.String)
                return true;

            return false;
        }

        /// <summary>
        /// The CanCastTo guard runs first, so the switch only sees allowed pairs; a converter that
        /// still yields null, or a target the switch does not list, leaves castResult null and ends
        /// in the second exception. Identity casts for Bool, DateTime, Int, List and Option return
        /// the same instance, while Double and String casts build a new Value.
        /// </summary>
        public static Value CastTo(this Value value, ValueType type)
        {
            if (!CanCastTo(value.Type, type))
            {
                throw new Exception($"CastTo {type} called on an incompatible type: {value.Type}.");
            }

            Value castResult = null;

            switch (type)
            {
                case ValueType.Bool:
                    castResult = value.CastToBool();
                    break;
                case ValueType.DateTime:
                    castResult = value.CastToDateTime();
                    break;
                case ValueType.Double:
                    castResult = value.CastToDouble();
                    break;
                case ValueType.Int:
                    castResult = value.CastToInt();
                    break;
                case ValueType.List:
                    castResult = value.CastToList();
                    break;
                case ValueType.Option:
                    castResult = value.CastToOption();
                    break;
                case ValueType.String:
                    castResult = value.CastToString();
                    break;
            }

            if (castResult == null)
            {
                throw new Exception($"CastTo {type} called on: {value.Type} and cast returned a null object.");
            }

            return castResult;
        }

        private static Value CastToBool(this Value value)
        {
            switch (value.Type)
            {
                case ValueType.Bool:
                    return value;
                default:
                    return null;
            }
        }

        private static Value CastToDateTime(this Value value)
        {
            switch (value.Type)
            {
                case ValueType.DateTime:
                    return value;
                default:
                    return null;
            }
        }

        private static Value CastToDouble(this Value value)
        {
            // The result is created before the switch, so each accepted source only fills
            // DoubleValue. A null payload stays null: an Int Value whose IntValue is null gives a
            // Double Value whose DoubleValue is null, which CastTo accepts.
            var result = new Value { Type = ValueType.Double };

            switch (value.Type)
            {
                case ValueType.Double:
                    result.DoubleValue = value.DoubleValue;
                    return result;
                case ValueType.Int:
                    result.DoubleValue = value.IntValue;
                    return result;
                case ValueType.Option:
                    // An Option converts through its numeric Value; with no Option set, the result
                    // carries a null DoubleValue rather than failing.
                    result.DoubleValue = value.Option?.Value;
                    return result;
                default:
                    return null;
            }
        }

        private static Value CastToInt(this Value value)
        {
            switch (value.Type)
            {
                case ValueType.Int:
                    return value;
                default:
                    return null;
            }
        }

        private static Value CastToList(this Value value)
        {
            switch (value.Type)
            {
                case ValueType.List:
                    return value;
                default:
                    return null;
            }
        }

        private static Value CastToOption(this Value value)
        {
            switch (value.Type)
            {
                case ValueType.Option:
                    return value;
                default:
                    return null;
            }
        }

        private static Value CastToString(this Value value)
        {
            var result = new Value { Type = ValueType.String };

            switch (value.Type)
            {
                case ValueType.Bool:
                    // Each nullable source is formatted only when it has a value, through its
                    // default ToString and so with the current culture for dates and numbers; a
                    // missing value gives a null StringValue, not an empty string.
                    result.StringValue = value.BoolValue.HasValue ? value.BoolValue.ToString() : null;
                    return result;
                case ValueType.DateTime:
                    result.StringValue = value.DateTimeValue.HasValue ? value.DateTimeValue.ToString() : null; 
                    return result;
                case ValueType.Double:
                    result.StringValue = value.DoubleValue.HasValue ? value.DoubleValue.ToString() : null;
                    return result;
                case ValueType.Int:
                    result.StringValue = value.IntValue.HasValue ? value.IntValue.ToString() : null;
                    return result;
                case ValueType.String:
                    result.StringValue = value.StringValue;
                    return result;
                case ValueType.Option:
                    // An Option converts to its NameForLogic rather than the numeric Value that
                    // CastToDouble uses; no Option set gives null.
                    result.StringValue = value.Option?.NameForLogic;
                    return result;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Throws in two cases: a type that CanCastTo refuses, or a Bool Value whose BoolValue is
        /// null.
        /// </summary>
        public static bool AsBool(this Value value)
        {
            value = value.CastTo(ValueType.Bool);

            if (value.BoolValue == null)
            {
                throw new Exception($"AsBool called with a null BoolValue returned.");
            }

            return value.BoolValue.Value;
        }

        public static int AsInt(this Value value)
        {
            value = value.CastTo(ValueType.Int);

            if (value.IntValue == null)
            {
                throw new Exception($"AsInt called with a null IntValue returned.");
            }

            return value.IntValue.Value;
        }

        /// <summary>
        /// Accepts Double, Int and Option sources through CastToDouble; for example an Int Value of
        /// 2 returns 2.0. A null payload throws instead of returning 0.
        /// </summary>
        public static double AsDouble(this Value value)
        {
            value = value.CastTo(ValueType.Double);

            if (value.DoubleValue == null)
            {
                throw new Exception($"AsDouble called with a null DoubleValue returned.");
            }

            return value.DoubleValue.Value;
        }

        public static DateTime AsDateTime(this Value value)
        {
            value = value.CastTo(ValueType.DateTime);

            if (value.DateTimeValue == null)
            {
                throw new Exception($"AsDateTime called with a null DateTimeValue returned.");
            }

            return value.DateTimeValue.Value;
        }

        /// <summary>
        /// Returns a fresh Value that carries only the source's Type and leaves the input
        /// untouched.
        /// </summary>
        public static Value AsNull(this Value value)
        {
            return new Value { Type = value.Type };
        }

        public static bool IsNumeric(this ValueType type)
        {
            return type == ValueType.Double || type == ValueType.Int;
        }

        /// <summary>
        /// Equals, the ordering operators and Starts_With count as comparisons. Any BinaryOperator
        /// listed in neither group throws, so a new operator must be added here.
        /// </summary>
        public static bool IsComparisonOperator(this BinaryOperator op)
        {
            switch(op)
            {
                case BinaryOperator.Equals:
                case BinaryOperator.GreaterThan:
                case BinaryOperator.GreaterThanOrEquals:
                case BinaryOperator.LessThan:
                case BinaryOperator.LessThanOrEquals:
                case BinaryOperator.Starts_With:
                    return true;
                case BinaryOperator.Add:
                case BinaryOperator.And:
                case BinaryOperator.Divide:
                case BinaryOperator.Multiply:
                case BinaryOperator.Or:
                case BinaryOperator.Subtract:
                case BinaryOperator.Mod:
                    return false;
                default:
                    throw new Exception("IsComparisonOperator: Non-supported BinaryOperator operator, please add.");
            }
        }

        /// <summary>
        /// Because CanCastTo only lets Option cast to Option, this is true only for an Option-typed
        /// Value whose Option is set; the &amp;&amp; keeps CastTo from throwing on other types.
        /// </summary>
        public static bool IsSelectedOption(this Value value)
        {
            return value.Type.CanCastTo(ValueType.Option) && !CastTo(value, ValueType.Option).IsNull();
        }
    }
}
