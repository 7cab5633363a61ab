namespace Jalterel.Core.Project
{
    /// <summary>
    /// Items flags aka Line Item Detail
    /// </summary>
    [System.FlagsAttribute]
    public enum ItemFlags: int
    {
        MatchOK = 0x0,
        /// <summary>
        /// d isMatchItem in LIN II
        /// </summary>
        Item = 0x1,// is ItemDoc data.
        /// <summary>
        /// d isMatchCatData in LIN II
        /// </summary>
        CatData = 0x2,
        /// <summary>
        /// d isMatchContents in LIN II
        /// </summary>
        Calculation = 0x4,
        /// <summary>
        /// d isMatchCalc in LIN II
        /// </summary>
        Depreciation = 0x8,
        /// <summary>
        /// d isMatchCalc in LIN II
        /// </summary>
        UnitPrice = 0x10,
        /// <summary>
        /// d isMatchItemChecked in LIN II
        /// </summary>
        Attributes = 0x20,
        /// <summary>
        /// isDivPricesChecked in LIN II
        /// </summary>
        DivPrices = 0x40,
        /// <summary>
        /// isLbrBurdChecked in LIN II
        /// </summary>
        LaborBurden = 0x80,
        Assemblies = 0x100,
        Components = 0x200,
        ComponentBSCInfo = 0x400,
        Definitions = 0x800,
        UpgradeInfo = 0x1000,
        /// <summary>
        /// No matching required for grouping
        /// </summary>
        Grouping = 0x2000,
        NoRecurseInPL = 0x4000,
        AttributeDefaults = 0x8000,
        CorrosionMitigationRC = 0x10000,
        MinimalComponentQty = 0x20000,
        /// <summary>
        /// Is included in Input or Output updates.
        /// </summary>
        UsedOutsideEstimate = 0x40000,
        /// <summary>
        /// None is bit 0x80000 and is not the empty set. Use MatchOK (0) for "nothing set".
        /// </summary>
        None = 0x80000,
        Tags = 0x100000,
        /// <summary>
        /// VariationCheck and VariationFill have the same value, 0x3B1. Enum.ToString or a parse
        /// round-trip may therefore yield either name.
        /// </summary>
        VariationCheck = ItemFlags.Item | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components,
        VariationFill = ItemFlags.Item | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components,
        /// <summary>
        /// The base bits here add up to 0x13FF, so LinFill is everything from Item through
        /// Components plus UpgradeInfo (0x1000).
        /// </summary>
        LinFill = ItemFlags.Item | ItemFlags.CatData | ItemFlags.Calculation | ItemFlags.Depreciation | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components |
            ItemFlags.UpgradeInfo,
        ActAppend = ItemFlags.UnitPrice | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components,
        LinDisplay = ItemFlags.Item | ItemFlags.CatData | ItemFlags.Calculation | ItemFlags.Depreciation | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies |
            ItemFlags.Components,
        /// <summary>
        /// 0x1013FD is Tags, UpgradeInfo, Components, Assemblies, LaborBurden, DivPrices,
        /// Attributes, UnitPrice, Depreciation, Calculation and Item. CatData (0x2) is the only low
        /// bit left out.
        /// </summary>
        LinCompare = 0x1013FD,
        /// <summary>
        /// Same as LinDisplay except that CatData (0x2) is dropped.
        /// </summary>
        LinCompareNoComponentModify = ItemFlags.Item | ItemFlags.Calculation | ItemFlags.Depreciation | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies |
            ItemFlags.Components,
        SumFill = ItemFlags.Item | ItemFlags.UnitPrice | ItemFlags.Attributes | ItemFlags.DivPrices | ItemFlags.LaborBurden | ItemFlags.Assemblies | ItemFlags.Components,
        /// <summary>
        /// 0x9FF7 already contains Assemblies (0x100), so PLItem is 0x9FF7. That is Item, CatData
        /// and Calculation, 0x10 through UpgradeInfo, and AttributeDefaults. It leaves out
        /// Depreciation, Grouping and NoRecurseInPL.
        /// </summary>
        PLItem = 0x9FF7 | ItemFlags.Assemblies,
        PLDisplay = ItemFlags.Item | ItemFlags.UnitPrice | ItemFlags.Assemblies | ItemFlags.Components,
        PLDisplayLaborBurden = ItemFlags.PLDisplay | ItemFlags.LaborBurden,
        /// <summary>
        /// 0x2003, the item-level bits only.
        /// </summary>
        ItemMask = ItemFlags.Item | ItemFlags.CatData | ItemFlags.Grouping,
        /// <summary>
        /// 0x202F. It adds Calculation, Depreciation and Attributes to ItemMask, and leaves out
        /// UnitPrice.
        /// </summary>
        DetailMask = ItemFlags.Item | ItemFlags.CatData | ItemFlags.Calculation | ItemFlags.Depreciation | ItemFlags.Attributes | ItemFlags.Grouping
    }
}
