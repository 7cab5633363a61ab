/*
 * Marker attribute for classes, structs and interfaces, allowed once per type and inherited.
 */
using System;

namespace Core.Sys
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, AllowMultiple = false, Inherited = true)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute
    {
    }
}
