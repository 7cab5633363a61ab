/*
 * Data type tags for schema values, covering strings, booleans, numbers, dates, enumerations, byte
 * arrays and geometry, with Unknown at 0.
 */
namespace Core.Sys
{
    public enum TypeOfData
    {
        Unknown,
        Element,
        type_string,
        type_xbool,
        type_integer,
        type_XWDateTime,
        type_date,
        type_enumeration,
        type_double,
        type_normalizedString,
        type_byteArray,
        type_unsignedInt,
        type_long,
        type_pointD,
        type_geomD
    }
}
