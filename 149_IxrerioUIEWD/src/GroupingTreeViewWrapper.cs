namespace Ixrerio.UI.EWD
{
    using Core.UI;

    using Ixrerio.MP.Global.Model;
    using Ixrerio.MP.Global.Presenter;

    /// <summary>
    /// The grouping tree view wrapper.
    /// </summary>
    public class GroupingTreeViewWrapper : WindowBase<GroupingTreePresenter, GroupingTreeModel>
    {
    }
}
