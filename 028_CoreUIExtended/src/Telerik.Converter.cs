#region usings

using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Core.Sys;
using Core.MP.Model;
using Telerik.Windows.Controls;

#endregion

namespace Core.UI.Extended
{
    /// <summary>
    /// Turns a collection of SetupShellPage into RadTreeViewItem nodes, one tree level per
    /// backslash-separated segment of each page's Header. Any other value type gives an empty
    /// collection. The converter parameter, if it is a Style, is applied to every node.
    /// </summary>
    public class TreeViewConverter : IValueConverter
    {
        public object Convert([CanBeNull] object value, [NotNull] Type targetType, [CanBeNull] object parameter,
                              [NotNull] CultureInfo culture)
        {
            var source = value as ObservableCollection<SetupShellPage>;
            // Iterates over a copy, so the pages are walked from a fixed list.
            List<SetupShellPage> arrayPages = (source == null) ? null : new List<SetupShellPage>(source);
            var items = new ObservableCollection<RadTreeViewItem>();
            var style = parameter as Style;

            if (arrayPages != null)
            {
                foreach (var page in arrayPages)
                {
                    // Empty segments are dropped: "General\\Units\" yields "General" and "Units".
                    // A header made only of backslashes adds no node.
                    string[] treeNodes = page.Header.Split(new[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
                    BuildTree(items, treeNodes, 0, style, page);
                }
            }

            return items;
        }

        /// <summary>
        /// Walks one segment per call. It reuses a sibling whose Header equals the segment exactly
        /// (ordinal, case-sensitive) and creates one otherwise. Pages that share a prefix therefore
        /// share nodes.
        /// </summary>
        private static void BuildTree([NotNull] IList items, [NotNull] string[] treeNodes,
                                      int parentIndex, [CanBeNull] Style treeViewItemStyle, [NotNull] SetupShellPage page)
        {
            if (parentIndex >= treeNodes.Length)
            {
                return;
            }

            string newNodeString = treeNodes[parentIndex++];
            var newNode = items.Cast<RadTreeViewItem>().FirstOrDefault(item => item != null && (string)item.Header == newNodeString);

            if (newNode == null)
            {
                // parentIndex has already been advanced, so this is true only for the last
                // segment. A node is bound to a page only when it is created. If an earlier page
                // made this node as an intermediate, or with the same full path, a later page is
                // not attached.
                newNode = CreateTreeViewItem(newNodeString, treeViewItemStyle, page, parentIndex == treeNodes.Length);
                items.Add(newNode);
            }

            if (newNode.Items != null)
            {
                BuildTree(newNode.Items, treeNodes, parentIndex, treeViewItemStyle, page);
            }
        }

        private static RadTreeViewItem CreateTreeViewItem(string header, [CanBeNull] Style treeViewItemStyle,
                                                          [NotNull] SetupShellPage page, bool isLeaf)
        {
            var newTreeNode = new RadTreeViewItem { Header = header, IsExpanded = true };

            // Selecting a branch selects its first child instead, which repeats down to a leaf.
            newTreeNode.Selected += (o, e) =>
            {
                if (newTreeNode.HasItems)
                {
                    ((RadTreeViewItem)newTreeNode.Items[0]).IsSelected = true;
                }
                if (e != null)
                {
                    // Stops the Selected event from bubbling to the parent item, whose own handler
                    // would otherwise select its first child again.
                    e.Handled = true;
                }
            };

            if (treeViewItemStyle != null)
            {
                newTreeNode.Style = treeViewItemStyle;
            }

            if (isLeaf)
            {
                SetUpDataContextAndBindings(newTreeNode, page);
            }

            return newTreeNode;
        }

        private static void SetUpDataContextAndBindings([NotNull] RadTreeViewItem item, [NotNull] SetupShellPage page)
        {
            item.SetBinding(RadTreeViewItem.DefaultImageSrcProperty, new Binding("DefaultImageSource"));
            item.SetBinding(RadTreeViewItem.SelectedImageSrcProperty, new Binding("SelectedImageSource"));
            item.SetBinding(RadTreeViewItem.ExpandedImageSrcProperty, new Binding("ExpandedImageSource"));
            // The image bindings above resolve against this page.
            item.DataContext = page;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; nothing is converted back.
            return null;
        }


    }
}
