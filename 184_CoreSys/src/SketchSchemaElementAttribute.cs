using System;

namespace Core.Sys
{
	/// <summary>
	/// For use with classes that will be used to create Sketch schema elements.
	/// </summary>
	[AttributeUsage (AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true)]
	public sealed class SketchSchemaElementAttribute: Attribute
	{ // class

        /// <summary>
        /// Several of these attributes may sit on one constructor or method, because AllowMultiple
        /// is true.
        /// </summary>
        public Recurrance Recurrance { get; set; }

        /// <summary>
        /// Overrides automatically-generated schema type name.
        /// </summary>
        public string SchemaNameOverride { get; set; }

        /// <summary>
        /// Indicates whether the element will appear in the form of an element choice.
        /// </summary>
        public bool IsContainedChoice { get; set; }

        /// <summary>
        /// Indicates whether the element will always appear as a subelement of some set containing element.
        /// </summary>
        public bool IsContained { get; set; }
		
		/// <summary>
        /// If not null, this is the name of the class this schema element refers to.
		/// </summary>
		public string ClassName	{ get; set; }

		/// <summary>
		/// Documentation is typed as object, so any value may be assigned here.
		/// </summary>
		public object Documentation { get; set; }

	} // class
}
