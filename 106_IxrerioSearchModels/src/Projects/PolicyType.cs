/*
 * Policy kinds; Residential is 0 and therefore the default value.
 */
namespace Ixrerio.Search.Models.Projects
{
    public enum PolicyType
    {
        Residential,
        Commercial,
        Dwelling,
        GeneralProperty,
        RCBAP,
    }
}
