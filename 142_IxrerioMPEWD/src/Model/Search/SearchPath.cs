namespace Ixrerio.MP.EWD.Model.Search
{
    /// <summary>
    /// Members take implicit values starting at Home = 0, matching the trailing numbers. Inserting
    /// or removing a member shifts the value of every member after it.
    /// </summary>
    public enum SearchPath 
    {
        /// <summary>
        /// The trailing numbers copy the underlying values. Renumber them if a member is inserted.
        /// </summary>
        Home,                               // search levels are in descending order
		MIL,                                // 1
        Dept,                               // 2
        Group,                              // 3
        Type,                               // 4
        Brand,                              // 5
        Model,                              // 6
        Replacements,                       // 7
        AdvancedSearch,                     // 8
		MILWebSearchResults,                // 9    click the search button file the MIL web search tab.
		MILWebSearchReplacements,           // 10   added this search path level for replacements when searching the web
		MILWebSearchRefineResults,          // 11   click the button "refine web search" and it processes the refined search.
		MILWebSearchRefineReplacements,     // 12   added this search path level for replacements when searching the web
		PL,                                 // 13   price list search
		PLResultGrouping,                   // 14
		ZENLELIX,                                // 15   ZENLELIX web site search
        Phase,                              // 16
        Reference,                          // 17
        Related,                            // 18
        Similar,                            // 19
        MiscItem,                           // 20
        CustItem,                           // 21  Custom Items = local store items pointing to an MIL item
        Division,                           // 22
        Category,                           // 23
		MiscMILItem,                        // 24	to be added to the MIL (non-cust item)
        MatchingVendorItems,                // 25
        AutoSearchResults,                  // 26   category and selector returned by search results
        AutoSearchWebResultsSet,            // 27   click the search button for the web search results (either new set or click on price range)
        AutoSearchWebResultsPriceRange,     // 28   search the web when changing the price range
        PLContentsResults,                  // 29   Contents Search Results in PL
        PLTAMResults,                       // 30   TAM People Results in PL
        AutoSearchRefineResults,            // 31   category and selector returned by search results
        AutoSearchWebResultsRefineSet,      // 32   click the search button for the web search results for the refned search (either new set or click on price range)
        AutoSearchWebResultsRefinePriceRange,// 33  search the web when changing the price range for the REFINED search
        PLContentsRefineResults,            // 34   Refined Contents Search Results in PL
        PLTAMRefineResults,                 // 35   TAM Refined People Results in PL
        StraightToReplacement,              // 36   search returned exact match so prepopulated the replacement the search results.
        AutoLoadingSearchResults,           // 37
        LANNERA,                               // 38   Invoiceless Equipment Suearch in PL
        /// <summary>
        /// Add new paths at the end so existing values stay unchanged.
        /// </summary>
        PLNoAutoTAMResults,                 // 39   No Auto TAM Results - if MaterialsList account doesn't allow auto search - just show the ZENLELIX & TAM search results tabs
        // Named by 142 (the breadcrumb trails and the auto search results links), which no version of the enum held; added at the end, no number moved.
        FEC,                                // 40
        PLRefineResults,                    // 41
        AdditionPL,                         // 42
        ReplacementPL,                      // 43
    }
}
