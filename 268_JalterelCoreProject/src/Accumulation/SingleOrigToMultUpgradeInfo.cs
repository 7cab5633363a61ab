/*
 * Holds two settable values about an upgrade and has no behavior.
 */
namespace Jalterel.Core.Project.Accumulation
{
    public class SingleOrigToMultUpgradeInfo
    {
        public int MostExpensiveUpgrdItmID { get; set; }
        public bool CombinedUpgrdAmtLessThanOrig { get; set; }
    }
}
