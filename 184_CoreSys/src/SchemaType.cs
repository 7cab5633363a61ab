/*
 * Whether a schema item is an element or an attribute, with Unknown at 0.
 */
namespace Core.Sys
{
    public enum SchemaType
    {
        Unknown,
        Element,
        Attribute
    }
}
