using System;

namespace Sketch.Utils
{
    #region SktSchemaMethodAttribute
    /// <summary>
    /// AllowMultiple lets one method or constructor carry several schema specs, so readers must
    /// expect more than one instance per member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = true)]
    public sealed class SktSchemaMethodAttribute : Attribute
    {
        public bool ExcludeFromSchema { get; set; }
        public bool Skip { get; set; }                                                          // Skip this method (so the attribute has only one "used" attribute/property).
        /// <summary>
        /// A single SktSchemaProduct value, so only one report kind can be named here per attribute
        /// instance.
        /// </summary>
        public SktSchemaProduct NotUsedIn { get; set; }
        public SktRecurrance Recurrance { get; set; }
        public SktTypeOfData TypeOfData { get; set; }
        public SktSchemaType SchemaType { get; set; }                                           // Is this spec an attribute or element?
        public SktSchemaUsage Use { get; set; }                                                 // Is the use prohibited, optional, or required?
        // use to override a default in a form override, which could be an empty string
        public object Default { get; set; }
        public bool RequiresReview { get; set; }
        public string SchemaNameOverride { get; set; }
        /// <summary>
        /// The facet values are typed object so a null can mean the facet is not set.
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
        public object AllowNeg { get; set; }

    }
    #endregion
}
