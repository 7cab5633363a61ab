/*
 * Attribute, repeatable on constructors, methods and properties, holding a review value and a
 * TranslateInBusi flag; the empty constructor leaves both at defaults.
 */
using System;

namespace Core.Sys
{
  [AttributeUsage(
    AttributeTargets.Constructor |
    AttributeTargets.Method |
    AttributeTargets.Property, AllowMultiple = true)]
  public sealed class MethodCertified : Attribute
  {
    /* Constructor / destructor
     */
    #region constructor / destructors

    public MethodCertified()
    {
    }

    #endregion

    /* Public  properties
     */
    #region properties

    public MethodReview Review
    { get; set; }

    public bool TranslateInBusi
    { get; set; }

    #endregion
  }
}
