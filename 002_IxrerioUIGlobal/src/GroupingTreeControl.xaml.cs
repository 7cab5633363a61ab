/*
 * Wraps a Telerik tree view driven by a GroupingTreeControlPresenter. Initialize makes the
 * presenter the DataContext and tells it the view is ready. Each Selected or Unselected event then
 * pushes the tree's whole current selection to the presenter. A preview handler blocks selecting
 * items whose ItemEnabled is false, and CleanUpControl detaches these handlers.
 */
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Ixrerio.MP.Global;
using Core.MP;
using Core.Sys;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.Global
{
    public partial class GroupingTreeControl : ControlBase, IViewControl<GroupingTreeControlPresenter, GroupingTreeControlModel>
    {
        private GroupingTreeControlPresenter _presenter;
       
        public GroupingTreeControl()
        {
            InitializeComponent();
        }

        #region IViewControl<GroupingTreeControlPresenter,GroupingTreeControlModel> Members

        public void Initialize(GroupingTreeControlPresenter presenter)
        {
            _presenter = presenter;
            this.DataContext = _presenter;
            _presenter.Initialized();
        }

        #endregion

        public override void CleanUpControl()
        {
            _treeView.PreviewSelectionChanged -= TreeView_SelectionChanged;
            _treeView.Selected -= TreeView_SelectedEvent;
            _treeView.Unselected -= TreeView_UnSelectedEvent;
            base.CleanUpControl();
        }

        #region Events

        private void TreeView_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first means the tree is expanded only on the first Loaded event.
            _treeView.Loaded -= TreeView_Loaded;
            this.ExpandAll();
        }

        public void ExpandAll()
        {
            _treeView.ExpandAll();
        }

        private void TreeView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                // Only the first added item is checked. Marking the event handled stops a disabled
                // item from being selected.
                if (!(e.AddedItems[0] as GroupingTreeItem).ItemEnabled)
                {
                    e.Handled = true;
                }
            }
        }

        private void TreeView_SelectedEvent(object sender, RadRoutedEventArgs e)
        {
            // The whole selection collection is assigned, not just the item that changed.
            _presenter.SelectedGroupItems = _treeView.SelectedItems;
        }

        private void TreeView_UnSelectedEvent(object sender, RadRoutedEventArgs e)
        {
            _presenter.SelectedGroupItems = _treeView.SelectedItems;
        }


        #endregion
    }

}
