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
        PaidIfIncurredNote = 13
    }
}
