/*
 * Holds the pipe character that separates fields within a tag filter string.
 */
namespace Jalterel.Core.Pricelist
{
    public static class TagFilterConstants
    {
        public const char FILTER_FIELD_SEPARATOR = '|';
    }
}
