/*
 * Holds one typed constant for the expression model: Type says which single field carries the
 * data, and each Create method sets Type together with that field. Equals first requires the same
 * Type, then compares only the field that Type selects, recursing into nested Values for lists.
 * GetHashCode mixes the fields as traced below.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Ixrerio.Data.CustomForms.Json.Expressions.Enums;
using ValueType = Ixrerio.Data.CustomForms.Json.Expressions.Enums.ValueType;

namespace Ixrerio.Data.CustomForms.Json.Expressions
{
    public class Value
    {
        public Value()
        {
        }

        /// <summary>
        /// Type decides which field Equals compares; the other fields are ignored by Equals but
        /// still feed GetHashCode.
        /// </summary>
        public ValueType Type { get; set; }

        public string StringValue { get; set; }

        public int? IntValue { get; set; }

        public bool? BoolValue { get; set; }

        public double? DoubleValue { get; set; }

        public DateTime? DateTimeValue { get; set; }

        public ResponseOption Option { get; set; }

        public List<Value> Values { get; set; }

        public static Value CreateStringValue(string value)
        {
            return new Value
            {
                Type = ValueType.String,
                StringValue = value,
            };
        }

        public static Value CreateIntValue(int? value)
        {
            return new Value
            {
                Type = ValueType.Int,
                IntValue = value,
            };
        }

        public static Value CreateBoolValue(bool? value)
        {
            return new Value
            {
                Type = ValueType.Bool,
                BoolValue = value,
            };
        }

        public static Value CreateDoubleValue(double? value)
        {
            return new Value
            {
                Type = ValueType.Double,
                DoubleValue = value,
            };
        }

        public static Value CreateDateTimeValue(DateTime? value)
        {
            return new Value
            {
                Type = ValueType.DateTime,
                DateTimeValue = value,
            };
        }

        public static Value CreateOptionValue(ResponseOption value)
        {
            return new Value
            {
                Type = ValueType.Option,
                Option = value,
            };
        }

        /// <summary>
        /// ToList copies the input, so later changes to the caller's list do not reach this Value;
        /// a null input stays null.
        /// </summary>
        public static Value CreateListValue(IList<Value> values)
        {
            return new Value
            {
                Type = ValueType.List,
                Values = values != null ? values.ToList() : null,
            };
        }

        public override bool Equals(object obj)
        {
            var value = obj as Value;
            // Values of different Type are never equal, even when they hold the same number, e.g.
            // Int 1 and Double 1.0.
            if (value == null || value.Type != Type)
            {
                return false;
            }

            switch (Type)
            {
                case ValueType.Bool:
                    // Lifted != on nullables treats two nulls as equal and null against a value as
                    // different; Int uses the same rule below.
                    if (value.BoolValue != this.BoolValue)
                    {
                        return false;
                    }
                    return value.BoolValue.HasValue == this.BoolValue.HasValue;
                case ValueType.DateTime:
                    // Two missing dates count as equal, and a missing date never equals a set one.
                    if (value.DateTimeValue.HasValue != this.DateTimeValue.HasValue)
                    {
                        return false;
                    }
                    else if (!value.DateTimeValue.HasValue)
                    {
                        return true;
                    }

                    return value.DateTimeValue.Value == this.DateTimeValue.Value;
                case ValueType.Double:
                    // Two nulls give true and one null gives false. Two set numbers are equal when
                    // SysMath.CompareDoubles returns zero.
                    bool valueHasNoValue = !value.DoubleValue.HasValue && !this.DoubleValue.HasValue;
                    bool valueHasValue = value.DoubleValue.HasValue && this.DoubleValue.HasValue;

                    if (!valueHasNoValue)
                    {
                        if (valueHasValue)
                        {
                            return SysMath.CompareDoubles(value.DoubleValue.Value, this.DoubleValue.Value) == 0;
                        }

                        return false;
                    }

                    return true;
                case ValueType.Int:
                    if (value.IntValue != this.IntValue)
                    {
                        return false;
                    }
                    return value.IntValue.HasValue == this.IntValue.HasValue;
                case ValueType.List:
                    // Two null lists are equal. Otherwise the lengths must match, and elements are
                    // compared in order with object.Equals, which treats two null elements as
                    // equal; [Int 1, Int 2] and [Int 2, Int 1] are unequal.
                    if (value.Values == null && this.Values == null)
                    {
                        return true;
                    }
                    else if (value.Values == null || this.Values == null)
                    {
                        return false;
                    }
                    else if (value.Values.Count != this.Values.Count)
                    {
                        return false;
                    }
                    if (value.Values.Where((otherV, i) => !Equals(otherV, this.Values[i])).Any())
                    {
                        return false;
                    }
                    return true;
                case ValueType.Option:
                    return value.Option == this.Option;
                case ValueType.String:
                    // String == is ordinal and case-sensitive, and two null strings are equal.
                    return value.StringValue == this.StringValue;
                default:
                    throw new NotImplementedException("Type not handled");
            }
        }

        public override int GetHashCode()
        {
            // ?? binds more loosely than ^, so when Option is set the result is the XOR of Type,
            // the four nullable scalar hashes and Option's hash. When Option is null, the result
            // is the StringValue hash, then the list hash, then 0. The list hash folds each
            // element as h*31+hash, counting a null element as 0, and wraps on overflow: hashes 2
            // and 3 give (0*31+2)*31+3 = 65.
            int? hash = this.Type.GetHashCode()
                ^ this.BoolValue.GetHashCode()
                ^ this.DateTimeValue.GetHashCode()
                ^ this.DoubleValue.GetHashCode()
                ^ this.IntValue.GetHashCode()
                ^ this.Option?.GetHashCode()
                ?? 0 ^ this.StringValue?.GetHashCode()
                ?? 0 ^ this.Values?.Aggregate(0, (h, v) => unchecked(h * 31 + (v?.GetHashCode() ?? 0)));
            return hash ?? 0;
        }
    }
}
