/*
 * Window that hosts the grouping tree control. OnInitialize hands the window presenter's
 * GroupTreeControlPresenter to the embedded control before the base initialization runs. After the
 * content is rendered, the whole tree is expanded again.
 */
namespace Ixrerio.UI.EWD
{
    #region Usings

    using System;
    using System.Diagnostics.CodeAnalysis;

    using Core.Sys;
    using Core.UI;

    using Ixrerio.MP.Global.Presenter;

    #endregion

    /// <remarks>
    /// Interaction logic for GroupingTreeView.xaml
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class GroupingTreeView : GroupingTreeViewWrapper
    {
        public GroupingTreeView()
        {
            this.InitializeComponent();
        }

        protected override void OnContentRendered([CanBeNull]EventArgs e)
        {
            base.OnContentRendered(e);
            // This second expansion runs after rendering, in addition to the control's own
            // expansion on its first Loaded event.
            this._groupTreeControl.ExpandAll();
        }

        protected override void OnInitialize([NotNull]GroupingTreePresenter presenter)
        {
            this._groupTreeControl.Initialize(presenter.GroupTreeControlPresenter);
            base.OnInitialize(presenter);
        }
    }
}
