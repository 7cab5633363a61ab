namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// NotReplaced = 0 is the default state.
    /// </summary>
    public enum ItemReplacedByType
    {
        NotReplaced = 0,
        ItemReplacedByAnother = 1,
        UpgradedUseForSettlement = 2,
        UpgradedDoNotUseForSettlement = 3,
        ItemPotentiallyReplacedByAnother = 4,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        IncreasedQtyReplaced = 5,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        DETACH = 6,
        REPLACECHILD = 7,
    }
}
