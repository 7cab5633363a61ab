/*
 * Item document kinds with explicit values, Unknown zero through Sound five.
 */
namespace Jalterel.Core.Project
{
    public enum ItemDocType
    {
        Unknown = 0,
        SummaryRef = 1,
        PLRef = 2,
        Note = 3,
        Image = 4,
        Sound = 5
    }
}
