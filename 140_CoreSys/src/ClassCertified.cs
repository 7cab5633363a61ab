/*
 * Attribute that can be applied repeatedly to a class or struct, recording a ClassReview value and
 * a NoMonetaryCalculations flag.
 */
#region Using directives

using System;

#endregion

namespace Core.Sys
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public sealed class ClassCertified : Attribute
    {
        public bool NoMonetaryCalculations { get; set; }
        public ClassReview Review { get; set; }
    }
}
