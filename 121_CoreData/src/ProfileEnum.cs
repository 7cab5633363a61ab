namespace Core.Data
{
    /// <summary>
    /// The IDs of the special profiles (the version profiles of 27.x and 28.x, their historical
    /// versions, the maintenance profile and the pre-XAN suites) that Core.Interface.ITables'
    /// ProfileMethods names. Their real IDs (rows of the licensing server's Profiles table) are not
    /// in the tree: each member takes an ID that no profile has, so a lookup of one of them finds
    /// no profile and an ID check against them answers false.
    /// </summary>
    public enum ProfileEnum
    {
        _270 = -270,
        _270_ORE = -2700,
        _270_HISTORICAL = -2701,
        _271_HISTORICAL = -2711,
        _272_HISTORICAL = -2721,
        _273_HISTORICAL = -2731,
        _274_HISTORICAL = -2741,
        _275_HISTORICAL = -2751,
        _276_HISTORICAL = -2761,
        _277_HISTORICAL = -2771,
        _280 = -280,
        _280_ORE = -2800,
        _280_HISTORICAL = -2801,
        MaintProfile = -1,
        XAN = -3,
        XAN_ORE = -4,
    }
}
