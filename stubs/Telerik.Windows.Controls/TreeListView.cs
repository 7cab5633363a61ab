// Stand-in for Telerik's RadTreeListView, which Ixrerio.UI.QualityReviewWizard's (072) comparison and results pages place
// in their XAML by name only: the grid stand-in (a tree list is a grid whose rows nest; the stand-in does not nest them).
// For 149's grouping tree: its row (expanded state, child items), its child table definitions, the event before a
// row expands or collapses, the drop position and the key handling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadTreeListView : Telerik.Windows.Controls.GridView.GridViewDataControl
    {
        /// <summary>Raised before a row expands or collapses; the stand-in does not nest rows, so it is not raised.</summary>
        public event EventHandler<RowCancelEventArgs> RowIsExpandedChanging;

        /// <summary>Where a dragged row would drop against the row under it (set on the row; Inside unless set).</summary>
        public static readonly DependencyProperty DropPositionProperty =
            DependencyProperty.RegisterAttached("DropPosition", typeof(Telerik.Windows.Controls.TreeListView.TreeListViewDropPosition),
                typeof(RadTreeListView), new PropertyMetadata(Telerik.Windows.Controls.TreeListView.TreeListViewDropPosition.Inside));

        /// <summary>Where each level's child rows come from; the stand-in does not nest rows, so they are only held.</summary>
        public System.Collections.ObjectModel.Collection<TreeListViewTableDefinition> ChildTableDefinitions { get; } =
            new System.Collections.ObjectModel.Collection<TreeListViewTableDefinition>();

        /// <summary>Expands every row (149's grouping tree); the stand-in does not nest rows, so there is nothing to expand.</summary>
        public void ExpandAllHierarchyItems() { }
    }

    /// <summary>A level of the tree list: the binding that gives a row's child items.</summary>
    public class TreeListViewTableDefinition
    {
        public System.Windows.Data.BindingBase ItemsSource { get; set; }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>Args of an event about a row that may be cancelled.</summary>
    public class RowCancelEventArgs : RadRoutedEventArgs
    {
        public RowCancelEventArgs(GridViewRowItem row) { Row = row; }
        public GridViewRowItem Row { get; private set; }
        public bool Cancel { get; set; }
    }
}

namespace Telerik.Windows.Controls.TreeListView
{
    /// <summary>Where a dragged row drops against the row under it.</summary>
    public enum TreeListViewDropPosition { Before, Inside, After }

    /// <summary>The tree list's default key handling: the grid's (no commands of its own).</summary>
    public class TreeListViewKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        public TreeListViewKeyboardCommandProvider(GridViewDataControl dataControl) : base(dataControl) { }
    }

    /// <summary>A row of the tree list: its expanded state and its child items (the stand-in nests none).</summary>
    public class TreeListViewRow : GridViewRow
    {
        public IList Items { get; } = new List<object>();
    }
}
