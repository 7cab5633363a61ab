namespace Jalterel.Core.Project
{
    /// <summary>
    /// Value 5 is unused; 2 to 4 are only proposals, while 6 to 8 mark changes that were applied.
    /// </summary>
    public enum ItemAvailabilityType
    {
        //Standard - Item No longer available, upgrade is no longer required.
        Standard = 0,

        //Excluded - Item No longer available, upgrade is unaffordable and no longer required.
        Excluded = 1,

/* 
 *  2, 3, 4 are only used to indicate potential changes not really happened in the doc
 */
        /// <summary>Potential Replacement - MIL Item will be removed, upgrade is required.</summary>
        ItemPotentiallyReplacesAnother = 2,

        /// <summary>Potential item addition (to insertion area estimate...coverage area)</summary>
        ItemPotentiallyAdded = 3,

        /// <summary>Potential item removal (from insertion area estimate...coverage area)</summary>
        ItemPotentiallyRemoved = 4,

        //Replacement - MIL Item no longer available, upgrade is required.
        ItemReplacesAnother = 6,

        //Item has been added to insertion area estimate (coverage area)
        PotentialItemAdded = 7,

        //Item has been removed from insertion area estimate (coverage area)
        PotentialItemRemoved = 8,

        /// <summary>Upgrade - MIL Item available, upgrade is to be used based on the proper settlement rule criteria</summary>
        Upgrade = 9,

        /// <summary>
        /// PWI - Upgrade done to remove orphaned components
        /// </summary>
        UpgradePwiWithAssociations = 10,

        /// <summary>
        /// PWI - Upgrade done to remove retired item that no longer has associations
        /// </summary>
        UpgradePwiNoAssociations = 11
    }

    /// <summary>
    /// NotReplaced is zero, so a default item counts as not replaced.
    /// </summary>
    public enum ItemReplacedByType
    {
        /// <summary>Not MIL Item replaced by anything</summary>
        NotReplaced = 0,

        /// <summary>MIL Item replaced by non-MIL item through Potential Replacement</summary>
        ItemReplacedByAnother = 1,

        /// <summary>MIL Item replaced by non-MIL item (upgrade)</summary>
        UpgradedUseForSettlement = 2,

        /// <summary>MIL Item replaced by non-MIL item (upgrade) but the Upgrade is considered unusable for settlement due to the upgrade being "available for insurers" only</summary>
        UpgradedDoNotUseForSettlement = 3,

        /// <summary>Non-MIL Item at top of insertion area estimate is linked to another non-MIL item in the insertion estimate that is causing the first to be replaced through the Potential Replacement scenario</summary>
        ItemPotentiallyReplacedByAnother = 4,
    };
}
