/*
 * Code-behind for a Telerik tree of grouping items, plus a converter that colours items by their
 * enabled state. Initialize sets the presenter as DataContext and calls its Initialized. The tree
 * expands all nodes on its first Loaded event, blocks selection of disabled items, and hands its
 * SelectedItems to the presenter whenever an item is selected or unselected.
 */
namespace Ixrerio.UI.EWD
{
    #region Usings

    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;

    using Core.Sys;
    using Core.UI;

    using Telerik.Windows;
    using Telerik.Windows.Controls;

    using Ixrerio.MP.Global;

    using Binding = System.Windows.Data.Binding;

    #endregion

    /// <remarks>
    /// Interaction logic for GroupingTreeControl.xaml
    /// </remarks>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling"), SuppressMessage("Microsoft.Architecture", "CA1063:ImplementIDisposableCorrectly")]
    public partial class GroupingTreeControl : ControlBase, IViewControl<GroupingTreeControlPresenter, GroupingTreeControlModel>
    {
        private GroupingTreeControlPresenter _presenter;

        public GroupingTreeControl()
        {
            this.InitializeComponent();
        }

        public void Initialize(GroupingTreeControlPresenter presenter)
        {
            this._presenter = presenter;
            DataContext = _presenter; 
            this._presenter.Initialized();
        }

        #region Event Handlers

        /// <summary>
        /// The tree view_ loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        private void TreeView_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself, so the expansion happens only on the first Loaded and
            // not when the tree is loaded again later.
            this._treeView.Loaded -= this.TreeView_Loaded;
            ExpandAll();
        }

        public void ExpandAll()
        {
            this._treeView.ExpandAll();
        }

        private void TreeView_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Only the first added item is checked, and it is cast to GroupingTreeItem; marking
            // the event handled stops a disabled item from being taken into the selection.
            if(e.AddedItems.Count > 0 && ((GroupingTreeItem)e.AddedItems[0]).ItemEnabled == false)
                // You cannot select disabled items (as for the Ctrl-A shortcut)
                e.Handled = true;
        }

        private void TreeView_SelectedEvent(object sender, RadRoutedEventArgs e)
        {
            // Passing the tree's current SelectedItems after every select and unselect keeps the
            // presenter in step with multi-selection.
            this._presenter.SelectedGroupItems = _treeView.SelectedItems;
        }

        private void TreeView_UnSelectedEvent(object sender, RadRoutedEventArgs e)
        {
            this._presenter.SelectedGroupItems = _treeView.SelectedItems;
        }
        #endregion
    }

    public class EnabledToColorConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var colour = System.Windows.Media.Colors.Black;
            // Only a boxed false gives a non-black colour: false with a Color parameter of red
            // gives red, false with no Color parameter gives gray, and true, null or non-bool
            // values give black.
            if (value is bool && (bool)value == false)
            {
                colour = ((parameter is System.Windows.Media.Color) ? (System.Windows.Media.Color)parameter : System.Windows.Media.Colors.Gray);
            }

            return new System.Windows.Media.SolidColorBrush(colour);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The conversion is one-way; ConvertBack always returns null.
            return null;
        }
    }
}
