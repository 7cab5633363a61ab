/*
 * Attribute exposing a Type through the read-only ResourceType property, backed by the private
 * field mResourceType; several may be applied to one target.
 */
using System;
using System.Linq;
using System.Resources;

namespace Sketch.CoreEnumerations
  {
  /// <summary>
  /// UIResource Attribute
  /// </summary>
  [AttributeUsage( AttributeTargets.All, AllowMultiple = true )]
  public sealed class UiResourceAttribute : Attribute
    {

    #region Attributes

    private Type mResourceType;

    public Type ResourceType
      {
      get { return mResourceType; }
      }

    #endregion Attributes

    }
}
