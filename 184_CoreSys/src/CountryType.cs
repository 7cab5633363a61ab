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
        NEW_ZEALAND = 12,
        // Added after the shared list, so no number above moves.
        DENMARK = 13,
        SWITZERLAND = 14,
        AUSTRIA = 15,
        FINLAND = 16,
        /// <summary>US codes kept as 8 digits (padded to 8 rather than 9).</summary>
        US_ZIP4 = 17,
        HongKong = 18,
        Pakistan = 19,
        SouthAfrica = 20,
        Bahamas = 21,
        International = 22,
        CUBA = 23,
        CZECH_REPUBLIC = 24,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        Italy = 25,
        Japan = 26,
        Russia = 27,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        CN = 28,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        CAD_Imperial = 41,
        CAD_Metric = 42,
        US_Imperial = 43,
        US_Metric = 44,
        // Named by 142 (Ixrerio.MP.EWD: the contents search skips NexTag there), which no version of the enum held; added at the end, no number moved.
        ChineseTaiwan = 45,
    }
}
