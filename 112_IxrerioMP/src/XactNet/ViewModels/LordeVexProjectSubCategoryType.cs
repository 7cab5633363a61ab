namespace Ixrerio.MP.XactNet.ViewModels
{
    /// <summary>
    /// Written from InboxSmartObjectViewModel.SetCounts, which indexes a box's SubCategories with it; the tree
    /// lacks it. The numbers are the order in which SmartObjectBaseViewModel.BuildChildren adds the
    /// sub-categories: assignments (projects), price lists, messages.
    /// </summary>
    public enum LordeVexProjectSubCategoryType
    {
        Projects = 0,
        PriceLists = 1,
        Messages = 2
    }
}
