/*
 * Enumerates two source kinds, Xml and Json, numbered zero and one.
 */
namespace Ixrerio.Data.CustomForms.Json.Enums
{
    public enum CustomFormSourceType
    {
        Xml,
        Json
    }
}
