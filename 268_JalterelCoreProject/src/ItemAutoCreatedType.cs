namespace Jalterel.Core.Project
{
    public enum ItemAutoCreatedType
    {
        /// <summary>
        /// Values are stored numerically; add new sources at the end with the next number, 16.
        /// </summary>
        User                    = 0,    // DEFAULT - created by user
        MILItemNote             = 1,    // created item resulted from a note attached by by MIL item being replaced by a note attached upgrade
        MILRetiredItemNote      = 2,    // created item resulted from a note attached by by MIL item being replaced by a note attached upgrade
        CustomItemNote          = 3,    // created item resulted from a note attached by by custom item being replaced by a note attached upgrade
        AvailabilityNote        = 4,    // created item resulted from a note attached by an item being replaced by an upgrade that is CANNOT REPLACE (created when switching to other than Resolve Conflicts view)
        ExcelMILItemNote        = 5,    // created item resulted from a note attached by by MIL item being replaced by a note attached upgrade
        /// <summary>
        /// DislinkedItemNote and the values from 12 up carry no comment; their meaning shows only
        /// where they are set.
        /// </summary>
        DislinkedItemNote       = 6,
        OrigDescItemNote        = 7,    // created item resulted from a note attached by an item being replaced by an upgrade that is CANNOT REPLACE (created when item has original description note)
        PriceVerifiedNote       = 8,    // created item resulted from a note attached by an item being replaced by an upgrade that is CANNOT REPLACE (created when item has original description note)
        WebItemSourceNote       = 9,    // created item resulted from a note attached by an item being replaced by an upgrade that is CANNOT REPLACE (created when item has original description note)
        /// <summary>
        /// This is the reverse case: an upgrade is replaced by a MIL item.
        /// </summary>
        AvailabilityUpgradeNote = 10,    // created item resulted from a note attached by an upgrade being REPLACED BY A MIL ITEM
        SollaTroMILItemNote     = 11,    // created item resulted from a note attached by an SollaTro that was updated by a sync
        ContentsScopeItemNote   = 12,
        PaidIfIncurredNote      = 13,
        RoofWasteNote           = 14,
        ComponentDiscountNote   = 15
    }
}
