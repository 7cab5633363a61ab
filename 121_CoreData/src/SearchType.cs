namespace Core.Data
{
    /// <summary>
    /// Every value is negative; -16 is left unused.
    /// </summary>
    public enum SearchType
    {
        PriceListItems              = -1,
        VendorItems_Depricated      = -2,
        NexTag                      = -3,
        Amazon                      = -4,
        Ebay                        = -5,
        Google                      = -6,
        XactContentsItems           = -7,
        ExternalUrlLink             = -8,
        TamItem                     = -9, 
        TamMatCmp                   = -10, 
        TamLabCmp                   = -11,
        TamEquCmp                   = -12,
        XactContents                = -13, //Xact Contents and Selection Code full search
        /// <summary>
        /// Keep -14 reserved so that the value is not reused.
        /// </summary>
        Integrated                  = -14, // no longer used
        TimeAndMaterials            = -15, //Time and Material Items full search
        DidYouMean                  = -17,
        XactContentsCombined        = -18, //Xact Contents searches in combined mode
        RefineResultsBy             = -19, 
        // Named by 229_IxrerioBusiSearch, which no version of the enum held; added at the end, no number moved.
        UrlSearch                   = -20,
        WebImage                    = -21,
        WebWeb                      = -22,
        JewelryReferral             = -23,
        Autosuggest                 = -24,
        AllOnline                   = -25,
        AssemblyItem                = -26,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        RealNexus = -27,
        XForProcedure = -28,
        XactGuidance = -29,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        None = 0,
        // Named by 281 (Shared's item entry searches) for a member this enum holds under another name; added at the end as the same number, no number moved.
        eBay = Ebay,
        // Named by 142 (Ixrerio.MP.EWD, the external item source pane of the contents search), which no version of the enum held; added at the end, no number moved.
        ExternalItemSource = -30,
        // Named by 142 (Ixrerio.MP.EWD: the contents and price list searches), which no version of the enum held; added at the end, no number moved.
        COMBINED = -31,
        ClipNet = -32,
        ComboButton = -33,
        FENDANEX_CONTENTS_SEARCHES = -34,
        FENDANEX_INTEGRATED_SEARCHES = -35,
        GroupButton = -36,
        MIL = -37,
        PLBroken = -38,
        PLContains = -39,
        PLExact = -40,
        PLFulltext = -41,
        PageFullOfRefinementChoices = -42,
        Source = -43,
        TAMGroup = -44,
        TagGroup = -45,
        XactCommerce = -46,
        XactExTag = -47,
        XactNetFulltext = -48,
        XactNetPeek = -49,
        XactNetSimilar = -50,
    };
}
