/*
 * The data kinds a tag value can take, with Text at 0.
 */
namespace Jalterel.Core.Pricelist
{
    public enum TagTypeEnum
    {
        Text,
        Date,
        DateTime,
        Currency,
        Contact,
        Number,
        Resource,
        PickList
    }
}
