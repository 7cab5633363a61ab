using System;

namespace Core.Sys
{
  /// <summary>
  /// For use with enums that will be used as schema enumerated values.
  /// </summary>
  [AttributeUsage (AttributeTargets.Enum)]
  public sealed class SchemaEnumAttribute: Attribute
  { // attribute

    /// <summary>
    /// Overrides name of class in schema.
    /// </summary>
    public string EnumName { get; set; }

    /// <summary>
    /// Indicates whether the enum will not appear in schema.
    /// </summary>
	public bool ExcludeFromSchema { get; set; }
  } // attribute
}
