using System;


namespace Sketch.Utils
{
    /// <summary>
    /// Setters only; the values are meant to be set in attribute usage and read by reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public sealed class SktSchemaElementAttribute : Attribute
    {
        private string _asContainerInSchemaFor;
        private string _schemaNameOverride;

        public string AsContainerInSchemaFor { set { _asContainerInSchemaFor = value; } }

        public string SchemaNameOverride { set { _schemaNameOverride = value; } }
    }
}
