/*
 * Says whether a spec is an element or an attribute; Unknown is the default.
 */
namespace Sketch.Utils
{
    public enum SktSchemaType
    {
        Unknown,
        
        Element,
        Attribute
    }
}
