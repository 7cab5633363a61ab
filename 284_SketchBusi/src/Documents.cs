/*
 * Empty class marked by its attribute as the schema container for Sketch.Busi.Document, with
 * schema name SKETCHDOCUMENTS.
 */
using Sketch.Utils;

namespace Sketch.Busi
{
    [SktSchemaElement(AsContainerInSchemaFor = "Sketch.Busi.Document", SchemaNameOverride = "SKETCHDOCUMENTS")]
    public class Documents
    {
    }

}
