/*
 * Defines an enum naming two data formats, Xml and Json.
 */
namespace Xss.Busi
{
    public enum DataFormat
    {
        Xml,
        Json
    }
}
