/*
 * Marker attribute for methods, allowed once per method and inherited.
 */
using System;

namespace Core.Sys
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class AssertionMethodAttribute : Attribute
    {
    }
}
