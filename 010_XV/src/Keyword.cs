namespace XV
{
    /// <summary>
    /// The occupancy values of the item hierarchy's MO test (the same codes the debug walk accepts
    /// in XVData.WriteAndExtractItems: CD, CD_AB, CD_BWI, AGR; MH is the manufactured-home code of XVData.PLItemsAndZipCode and XVData.Queries).
    /// </summary>
    public static class Keyword
    {
        public const string KEYWORD_MANUFACTURED_HOME = "MH";
        public const string KEYWORD_CONDO_MASTER = "CD";
        public const string KEYWORD_CONDO_MASTER_AB = "CD_AB";
        public const string KEYWORD_CONDO_MASTER_BW = "CD_BWI";
        public const string KEYWORD_AGRICULTURAL = "AGR";
    }
}
