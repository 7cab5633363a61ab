/*
 * Marks methods as pure; uses of it are kept only when JETBRAINS_ANNOTATIONS is defined.
 */
using System;

namespace Core.Sys
{
    [AttributeUsageAttribute(AttributeTargets.Method)]
    [System.Diagnostics.Conditional("JETBRAINS_ANNOTATIONS")]
    public sealed class PureAttribute : Attribute
    {}
}
