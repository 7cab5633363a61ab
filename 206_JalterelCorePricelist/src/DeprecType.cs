/*
 * Value kinds; a zeroed field reads as Percent, because Unknown is 4.
 */
namespace Jalterel.Core.Pricelist
{
    public enum DeprecType
    {
        Percent = 0,
        Amount = 1,
        Age = 2,
        CustomSchedule = 3,
        Unknown = 4
    }
}
