namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Values are explicit and contiguous from 0 to 13. User = 0 marks items not created
    /// automatically. Append new kinds at the end with the next number.
    /// </summary>
    public enum ItemAutoCreatedType
    {
        User = 0,
        MILItemNote = 1,
        MILRetiredItemNote = 2,
        CustomItemNote = 3,
        AvailabilityNote = 4,
        ExcelMILItemNote = 5,
        DislinkedItemNote = 6,
        OrigDescItemNote = 7,
        PriceVerifiedNote = 8,
        WebItemSourceNote = 9,

        /// <summary>
        /// Continues the numbering directly from WebItemSourceNote = 9.
        /// </summary>
        AvailabilityUpgradeNote = 10,
        SollaTroMILItemNote = 11,

        //New Items that are created due to Contents Scope
        ContentsScopeItemNote = 12,
        PaidIfIncurredNote = 13,

        // Named by 077 (Ixrerio.Busi.EDPL), which no version of the enum held; added at the end after
        // Jalterel.Core.Project's RoofWasteNote = 14, no number moved.
        VendorCreated = 15,
        FendaNexhouseCreated = 16,
        GeneralProductNote = 17,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        CWQ = 18,
        CovUp = 19,
        CovUpPWI = 20,
        FromItemMainSelect = 21,
        FromUpgradeFlagging = 22,
        KeystrokeLaborMinimum = 23,
        NonJalterelData = 24,
        SketchAlgorithm = 25,
        SketchGenerated = 26,
        SystemAutoCreated = 27,
        WallSelectFixedRecord = 28,
        WallSelectRoom = 29,
        WallSelectWall = 30,
        Wallset = 31,
        // Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
        WasteAdded = 32,
        AutoCodeUpgrade = 33,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        EstimateEffectsLabnor = 34,
        LumpSum = 35,
        // Named by 233 (Ixrerio.Rpt.DataReports), which no version of the enum held; added at the end, no number moved.
        AddonNote = 36,
        PadItem = 37,
        REASON_CODE = 38,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        AttachedNote = 39,
        Comment = 40,
        Heading = 41,
        InventoryItemSource = 42,
        ItemDefinitionNote = 43,
        ListItem = 44,
        MILReplacementNote = 45,
        None = 46,
        Notation = 47,
        NoteForUpgradeItem = 48,
        PriceLock = 49,
        VerifyPrice = 50,
        XPredictSource = 51,
    }
}
