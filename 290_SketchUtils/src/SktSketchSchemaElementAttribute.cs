/*
 * Marks constructors and methods, possibly several times each, with a recurrence, an optional
 * schema name override, two containment flags and a class name. The recurrence enum it uses is
 * declared with the simple-type attribute.
 */
using System;


namespace Sketch.Utils
{
    /// <summary>
    /// Set in attribute usage on constructors and methods; schema tooling reads them through
    /// reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true)]
    public sealed class SktSketchSchemaElementAttribute : Attribute
    {
        /// <summary>
        /// Left unset in the attribute usage, this stays SktRecurrance.Unknown, the enum's zero
        /// value.
        /// </summary>
        private SktRecurrance _recurrance;
        private string _schemaNameOverride;
		private bool _isContainedChoice;
		private bool _isContained;
        private string _className;
		public SktRecurrance Recurrance { get { return _recurrance; } set { _recurrance = value; } }

        public string SchemaNameOverride { get { return _schemaNameOverride; } set { _schemaNameOverride = value; } }

		public bool IsContainedChoice { get { return _isContainedChoice; } set { _isContainedChoice = value; } }

		public bool IsContained { get { return _isContained; } set { _isContained = value; } }

        public string ClassName { get { return _className; } set { _className = value; } }

    }
}
