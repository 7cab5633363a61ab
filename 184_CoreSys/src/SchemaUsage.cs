/*
 * Schema usage: prohibited, optional or required, with Unknown as the zero default.
 */
namespace Core.Sys
{
    public enum SchemaUsage
    {
        Unknown,
        prohibited,
        optional,
        required,
    }
}
