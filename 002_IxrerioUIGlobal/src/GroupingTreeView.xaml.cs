/*
 * Hosts the grouping tree control in a window. OnInitialize gives the control the window
 * presenter's tree presenter before base initialization, and the tree is fully expanded once the
 * content has rendered.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.Global;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Core.MP;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.Global
{
    /// <summary>
    /// Closes the generic WindowBase over this presenter and model, so the partial view class can
    /// derive from a non-generic type.
    /// </summary>
    public class GroupingTreeViewWrapper : WindowBase<GroupingTreePresenter, GroupingTreeModel>
    { }

    /// <summary>
    /// Interaction logic for GroupingTreeView.xaml
    /// </summary>
    public partial class GroupingTreeView : GroupingTreeViewWrapper
    {
        public GroupingTreeView()
        {
            InitializeComponent();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            _groupTreeControl.ExpandAll();
        }

        protected override void OnInitialize(GroupingTreePresenter presenter)
        {
            // The control gets its sub-presenter before the base class runs its own
            // initialization.
            _groupTreeControl.Initialize(presenter.GroupTreeControlPresenter);
            base.OnInitialize(presenter);
        }
    }
}
