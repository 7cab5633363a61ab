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
        ItemPotentiallyReplacedByAnother = 4
    }
}
