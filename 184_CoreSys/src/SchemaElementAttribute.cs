using System;

namespace Core.Sys
{
  /// <summary>
  /// For use with classes that will be used to create Sketch schema elements.
  /// </summary>
  [AttributeUsage (AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
  public sealed class SchemaElementAttribute: Attribute
  { // class


    /// <summary>
    /// For use when a schema element should be generated for a seemingly "orphan" C# class (like more-abstract base classes). This links
    /// it to the element it makes sense it as being contained within. The attribute is only relevant in the base class, like ITalriLiaType.
    /// </summary>
    public string AsContainerInSchemaFor { get; set; }

    /// <summary>
    /// If not null, it means the element is contained in a choice grouping. The value of the purpose attribute indicates the choice.
    /// Used for Database.
    /// </summary>
    [CanBeNull]
    public string Choice {get;set;}

    /// <summary>
    /// Several of these attributes may be placed on one class or struct, because AllowMultiple is
    /// true.
    /// </summary>
    public Recurrance Recurrance { get; set; }
    
    /// <summary>
    /// Indicates whether the element will not appear in schema. Used to replace property-like functions (like GetSketchType and GetProductName
    /// that are really more like properties but have had to be written as functions, which can be attributed with SchemaMethodAttribute.
    /// </summary>
    public bool ExcludeFromSchema { get; set; }

    /// <summary>
    /// Sets a flag indicating an element's schema is recursion-breaking, meaning some additional code is needed to recognize that the schema it's
    /// generating refers to an element up the chain.
    /// </summary>
    public bool RecursiveDefinition { get; set; }


    /// <summary>
    /// Overrides name of class in schema.
    /// </summary>
    public string SchemaNameOverride { get; set; }


	/// <summary>
	/// Unlike the method and simple-type attributes, Documentation here is typed as a string.
	/// </summary>
	public string Documentation { get; set; }

  } // class
}
