namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Plain *ol' Data class for holding upgrade information relating to
    /// original-to-multiple-upgrade situations. This class does no additional processing.
    /// </summary>
    public class SingleOrigToMultUpgradeInfo
    {
        /// <summary>
        /// The ID of the item that is the singular most expensive item within its group.
        /// </summary>
        public int MostExpensiveUpgrdItmID { get; set; }

        /// <summary>
        /// True if the total calculated amount of multiple upgrade items is less than the total calculated amount of
        /// the original item that is being upgraded by all of these items.
        /// </summary>
        public bool CombinedUpgrdAmtLessThanOrig { get; set; }
    }
}
