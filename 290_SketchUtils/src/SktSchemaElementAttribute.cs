using System;


namespace Sketch.Utils
{
    /// <summary>
    /// The values are meant to be set in attribute usage and read by reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public sealed class SktSchemaElementAttribute : Attribute
    {
        private string _asContainerInSchemaFor;
        private string _schemaNameOverride;

        public string AsContainerInSchemaFor { get { return _asContainerInSchemaFor; } set { _asContainerInSchemaFor = value; } }

        public string SchemaNameOverride { get { return _schemaNameOverride; } set { _schemaNameOverride = value; } }
    }
}
