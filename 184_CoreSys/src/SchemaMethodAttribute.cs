using System;

namespace Core.Sys
{
  /// <summary>
  /// For use with classes that will be used to create Sketch schema elements.
  /// </summary>
  [AttributeUsage (AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true)]
  public sealed class SchemaMethodAttribute: Attribute
  { // class


    /// <summary>
    /// Indicates whether the element will not appear in schema.
    /// </summary>
    public bool ExcludeFromSchema { get; set; }

    /// <summary>
    /// Indicates whether the element wll be ignored at client side.
    /// </summary>
    public bool Skip { get; set; }

    /// <summary>
    /// Indicates the element is not used in a certain product and will appear in schema.
    /// </summary>
    public SchemaProduct NotUsedIn { get; set; }


    /// <summary>
    /// This attribute may be applied more than once to the same constructor or method.
    /// </summary>
    public Recurrance Recurrance { get; set; }


    /// <summary>
    /// For conceptual element, whether single, repeated, etc..
    /// </summary>
    public TypeOfData TypeOfData { get; set; } 


    /// <summary>
    /// What kind of element this is. Default is xsi:string.
    /// </summary>
    public SchemaType SchemaType { get; set; } 


    /// <summary>
    /// For conceptual element, whether optional, required, etc.
    /// </summary>
    public SchemaUsage Use { get; set; } 

    /// <summary>
    /// If there is a default value that's not Null, and not an empty string.
    /// </summary>
    public object Default { get; set; }


    /// <summary>
    /// Indicates if the element should be reviewed since it is SchemaConvenience, generated or has a default.
    /// </summary>
    public bool RequiresReview { get;set; }


    /// <summary>
    /// Overrides automatically-generated schema element name.
    /// </summary>
    public string SchemaNameOverride { get; set; }


	/// <summary>
	/// The facet properties below are typed as object, so an unset facet stays null and differs
	/// from a zero value.
	/// </summary>
	public object FractionDigits { get; set; }

	public object Length { get; set; }

	public object MaxLength { get; set; }

	public object MinLength { get; set; }

	public object MaxInclusive { get; set; }

	public object MinInclusive { get; set; }

	public object Pattern { get; set; }

	public object Documentation { get; set; }

	public object TotalDigits { get; set; }


	/// <summary>
	/// AllowNeg is object, so an unset value stays null rather than defaulting to false.
	/// </summary>
	public object AllowNeg { get; set; }

  } // class
}
