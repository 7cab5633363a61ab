using System;

namespace Jalterel.Core.Project
{
    [Flags]
    public enum ItemFlags
    {
        // Variation Check - Used for checking if Item has been changed Only checks flags that must be changed by user
        MatchOK = 0x0000,           // Everything is matched even if different types
        Item = 0x0001,              // Update Item (Compares if in Physical DB The Item String is the same)
        CatData = 0x0002,           // Update Cat_Data , Skips over fields if not set in copy flag
        Calculation = 0x0004,       // Update Calculation
        Depreciation = 0x0008,      // Update Depreciation
        UnitPrice = 0x0010,         // Update Unit price
        Attributes = 0x0020,        // Update Attributes
        DivPrices = 0x0040,         // Update Division prices
        LaborBurden = 0x0080,       // Update Labor Burden value
        Assemblies = 0x0100,        // Update Assemblies (NO LONGER IN DB)
        Components = 0x200,         // Update Components
        ComponentBSCInfo = 0x400,   // BSC MUST be set to remove this variation from PLItems
        Definitions = 0x0800,       // Compares Definitions only if are using two validation PLDbPath or PLDBDomainPath (Unused)
        UpgradeInfo = 0x1000,       // Compares Upgrade List in LPriceItems to tell if the upgrades are different
        Grouping = 0x2000,          // Compares Grouping Table only if are using two versions of PL
        NoRecurseInPL = 0x4000,     // A search for a PL Item Variation will not recurse into assemblies and not return ms_PL_ITEM, Used for finding a replacement for an assembly
        AttributeDefaults = 0x8000, // Compares the default attributes for the items, Used when switching into another pricelist
        CorrosionMitigationRC = 0x10000,    // This flag ensures that the item is changed to not automatically create or delete corrosion mitigaiton lines on calculation.
        MinimalComponentQty = 0x20000,      // This flag ensures that the case where components exist but has quantity of 0 - this happens when changing to American pricelist from Canadian Prov pricelist
        UsedOutsideEstimate = 0x40000,      // Item is not from item code search, but from specific assembly search for website only - ignoring Xcode matching
        /// <summary>
        /// None is a distinct bit, not zero; MatchOK is the zero value.
        /// </summary>
        None = 0x80000,             // None means success.
        Tags = 0x100000,            // tag list changed

        // Applciation Specific Settings, (Not used by this class directly, used by other code)

        // Variation Check is the Set of Variations Used to Determine if there is a different item in the project pricelist and the 
        // physical database - Good for copying.
        VariationCheck = 945,

        // Variation Fill - Used for filling in the project database and the physical database from the validation database
        VariationFill =  945,

        //Lineitem Fill - Used for filling line items
        LinFill =        5119,

        //Lineitem Append - Used for appending line items
        ActAppend =      976,

        //Lineitem Display - Used for displaying line items
        LinDisplay =     1023,

        //Lineitem CompareTwo - compares two items that are being copied over
        LinCompare =     1053693,

        //Lineitem CompareTwoNoComponentModify - compares two items that are being copied over, and builds the mask so that components are not modified
        LinCompareNoComponentModify =   1021,

        //Sumary Fill - Used for filling summary from the physical database
        SumFill =        1009,

        //PLItem Fill - Used for filling PLItem with all the fields
        PLItem =         40951,

        //PLItem Display - Used for displaying PLItem
        PLDisplay =      0x00311,
        /// <summary>
        /// Adds the labor burden bit to PLDisplay: 0x311 | 0x80 = 0x391.
        /// </summary>
        PLDisplayLaborBurden = PLDisplay | LaborBurden,

        //Item Flags for masking only item related DB fields
        ItemMask = (Item | CatData | Grouping),
        //Detail Mask for including Details (ItemMask | Entries (Attributes and Notes))
        DetailMask = (ItemMask | Calculation | Depreciation | Attributes)
    }
}
