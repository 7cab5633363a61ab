/*
 * Tells XML form source data apart from JSON form source data.
 */
namespace Ixrerio.Data.Forms
{
    public enum FormSourceType
    {
        Xml,
        Json
    }
}
