/*
 * Attribute for a parameter that stores the AssertionConditionType given at construction and
 * exposes it read-only through ConditionType; it may appear once per parameter and is inherited.
 */
using System;

namespace Core.Sys
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class AssertionConditionAttribute : Attribute
    {
        private readonly AssertionConditionType myConditionType;

        public AssertionConditionAttribute(AssertionConditionType conditionType)
        {
            myConditionType = conditionType;
        }

        public AssertionConditionType ConditionType { get { return myConditionType; } }
    }
}
