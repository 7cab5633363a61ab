/*
 * Repeatable class or struct attribute carrying a review value and two settable flags,
 * NoMonetaryCalculations and SilverlightCompliant.
 */
using System;

namespace Core.Sys
{
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
  public sealed class ClassCertified : Attribute
  {
    /* Public properties
     */
    #region properties

    public ClassReview Review
    { get; set; }

    public bool NoMonetaryCalculations
    { get; set; }

    public bool SilverlightCompliant
    { get; set; }

    #endregion
  }
}
