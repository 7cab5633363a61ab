namespace Core.Sys
{
    /// <summary>
    /// The countries the program knows, under the names CountryCode maps to and from their codes.
    /// The numbers are those of Jalterel.Core.Project.CountryType, the same list, so a number
    /// stored by either reads back as the same country. UNKNOWN is 0, what an unset value holds.
    /// </summary>
    public enum CountryType
    {
        UNKNOWN = 0,
        USA = 1,
        CANADA = 2,
        UK = 3,
        IRELAND = 4,
        NETHERLANDS = 5,
        FRANCE = 6,
        BELGIUM = 7,
        GERMANY = 8,
        SPAIN = 9,
        BRAZIL = 10,
        AUSTRALIA = 11,
        NEW_ZEALAND = 12
    }
}
