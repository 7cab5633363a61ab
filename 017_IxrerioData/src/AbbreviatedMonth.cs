/*
 * Enumerates the twelve months with values 1 through 12, the same numbering as DateTime.Month, and
 * tags each member with a resource key through EnumResourceName so its display text can be looked
 * up per member.
 */
namespace Ixrerio.Data
{
    public enum AbbreviatedMonth
    {
        [EnumResourceName(ResourceName = "MONTH_ABBREV_JANUARY")]
        Jan = 1,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_FEBRUARY")]
        Feb = 2,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_MARCH")]
        Mar = 3,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_APRIL")]
        Apr = 4,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_MAY")]
        May = 5,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_JUNE")]
        Jun = 6,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_JULY")]
        Jul = 7,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_AUGUST")]
        Aug = 8,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_SEPTEMBER")]
        Sep = 9,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_OCTOBER")]
        Oct = 10,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_NOVEMBER")]
        Nov = 11,
        [EnumResourceName(ResourceName = "MONTH_ABBREV_DECEMBER")]
        Dec = 12
    }
}
