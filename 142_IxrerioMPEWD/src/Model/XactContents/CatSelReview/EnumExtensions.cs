/*
 * Maps filter operator and filter condition enum values to localized display strings from the
 * resource class. Both methods are ordinary static methods, not extension methods, so callers
 * write EnumExtensions.ToTranslatedString(value), and the argument's enum type picks the overload.
 */
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Model.XactContents.CatSelReview
{
    public static class EnumExtensions
    {
        /// <summary>
        /// And maps to the AND text and Or to the OR text. Any other value, such as an integer cast
        /// outside the enum, also yields the OR text.
        /// </summary>
        public static string ToTranslatedString(FilterConditionBooleanOperator conditionOperator)
        {
            switch (conditionOperator)
            {
                case FilterConditionBooleanOperator.And:
                    {
                        return RS.EWD2_FILTER_CONTROL_AND;
                    }
                case FilterConditionBooleanOperator.Or:
                    {
                        return RS.EWD2_FILTER_CONTROL_OR;
                    }
                default:
                    {
                        return RS.EWD2_FILTER_CONTROL_OR;
                    }
            }
        }

        /// <summary>
        /// Each listed condition maps one to one onto its own resource string.
        /// </summary>
        public static string ToTranslatedString(FilteringCondition condition)
        {
            switch (condition)
            {
                case FilteringCondition.IsEqualTo:
                    {
                        return RS.EWD2_FILTER_CONTROL_IS_EQUAL;
                    }
                case FilteringCondition.IsNotEqualTo:
                    {
                        return RS.EWD2_FILTER_CONTROL_IS_NOT_EQUAL;
                    }
                case FilteringCondition.BeginsWith:
                    {
                        return RS.EWD2_FILTER_CONTROL_BEGINS_WITH;
                    }
                case FilteringCondition.EndsWith:
                    {
                        return RS.EWD2_FILTER_CONTROL_ENDS_WITH;
                    }
                case FilteringCondition.Contains:
                    {
                        return RS.EWD2_FILTER_CONTROL_CONTAINS;
                    }
                case FilteringCondition.DoesNotContain:
                    {
                        return RS.EWD2_FILTER_CONTROL_DOES_NOT_CONTAIN;
                    }
                // The contained-in conditions use the CONTAINED_IN strings, which are separate
                // from the Contains strings above.
                case FilteringCondition.IsContainedIn:
                    {
                        return RS.EWD2_FILTER_CONTROL_CONTAINED_IN;
                    }
                case FilteringCondition.IsNotContainedIn:
                    {
                        return RS.EWD2_FILTER_CONTROL_NOT_CONTAINED_IN;
                    }
                // Empty and null are separate conditions, each with its own text.
                case FilteringCondition.IsEmpty:
                    {
                        return RS.EWD2_FILTER_CONTROL_IS_EMPTY;
                    }
                case FilteringCondition.IsNotEmpty:
                    {
                        return RS.EWD2_FILTER_CONTROL_NOT_EMPTY;
                    }
                // The ordering conditions come in strict and inclusive pairs, and each has its own
                // string.
                case FilteringCondition.IsLessThan:
                    {
                        return RS.EWD2_FILTER_CONTROL_LESS_THAN;
                    }
                case FilteringCondition.IsLessThanOrEqualTo:
                    {
                        return RS.EWD2_FILTER_CONTROL_LESS_THAN_OR_EQUAL;
                    }
                case FilteringCondition.IsGreaterThan:
                    {
                        return RS.EWD2_FILTER_CONTROL_GREATER_THAN;
                    }
                case FilteringCondition.IsGreaterThanOrEqualTo:
                    {
                        return RS.EWD2_FILTER_CONTROL_GREATER_THAN_OR_EQUAL;
                    }
                case FilteringCondition.IsNull:
                    {
                        return RS.EWD2_FILTER_CONTROL_IS_NULL;
                    }
                case FilteringCondition.IsNotNull:
                    {
                        return RS.EWD2_FILTER_CONTROL_NOT_NULL;
                    }
                // A value without a case here shows the same text as IsNotNull.
                default:
                    {
                        return RS.EWD2_FILTER_CONTROL_NOT_NULL;
                    }
            }
        }
    }
}
