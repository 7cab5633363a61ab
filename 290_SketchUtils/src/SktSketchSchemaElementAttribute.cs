using System;


namespace Sketch.Utils
{
    /// <summary>
    /// Every setting is write-only, so schema tooling reads them through reflection on constructors
    /// and methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method, AllowMultiple = true)]
    public sealed class SktSketchSchemaElementAttribute : Attribute
    {
        private SktRecurrance _recurrance;
        private string _schemaNameOverride;
		private bool _isContainedChoice;
		private bool _isContained;
        private string _className;
		public SktRecurrance Recurrance { set { _recurrance = value; } }

        public string SchemaNameOverride { set { _schemaNameOverride = value; } }

		public bool IsContainedChoice { set { _isContainedChoice = value; } }

		public bool IsContained { set { _isContained = value; } }

        public string ClassName { set { _className = value; } }

    }
}
