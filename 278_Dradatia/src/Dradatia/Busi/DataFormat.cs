/*
 * Lists two values with no explicit numbers, so Xml is 0 and Json is 1.
 */
namespace Dradatia.Busi
{
    public enum DataFormat
    {
        Xml,

        Json
    }
}
