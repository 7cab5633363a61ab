// Stand-ins for the Telerik members Core.UI.Extended (028) names beyond those of Core.UI and Core.UI.WPF: the
// data filter descriptors (Telerik.Windows.Data), which do the real work of building the LINQ filter
// expression a row is tested with (a member compared with a value by the operator, text compared with or
// without case; composites joined by And/Or); the grid's row and cell event arguments and grid-lines
// setting; and the toolbar, dock panel and tree view of its XAML, each the nearest plain WPF control.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using Expression = System.Linq.Expressions.Expression;

namespace Telerik.Windows.Data
{
    public enum FilterOperator
    {
        IsLessThan,
        IsLessThanOrEqualTo,
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThanOrEqualTo,
        IsGreaterThan,
        StartsWith,
        EndsWith,
        Contains,
        DoesNotContain,
        IsContainedIn,
        IsNotContainedIn,
        IsNull,
        IsNotNull,
        IsEmpty,
        IsNotEmpty
    }

    public enum FilterCompositionLogicalOperator { And, Or }

    public interface IFilterDescriptor : INotifyPropertyChanged
    {
        /// <summary>The test of a row: a bool expression over the row item given.</summary>
        Expression CreateFilterExpression(Expression instance);
    }

    public class FilterDescriptorCollection : ObservableCollection<IFilterDescriptor> { }

    public abstract class FilterDescriptorBase : IFilterDescriptor
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public Expression CreateFilterExpression(Expression instance)
        {
            var parameter = instance as ParameterExpression;
            if (parameter != null)
                return CreateFilterExpression(parameter);
            parameter = Expression.Parameter(instance.Type, "item");
            return Expression.Invoke(Expression.Lambda(CreateFilterExpression(parameter), parameter), instance);
        }

        protected virtual Expression CreateFilterExpression(ParameterExpression parameterExpression)
        {
            return Expression.Constant(true);
        }

        /// <summary>Whether the item passes the filter.</summary>
        public bool SatisfiesFilter(object item)
        {
            ParameterExpression parameter = Expression.Parameter(typeof(object), "item");
            return Expression.Lambda<Func<object, bool>>(CreateFilterExpression(parameter), parameter).Compile()(item);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>A test of one member of the row item (read by name, on the item's own type).</summary>
    public class FilterDescriptor : FilterDescriptorBase
    {
        public FilterDescriptor() { IsCaseSensitive = true; }

        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue) : this()
        {
            Member = member;
            Operator = filterOperator;
            Value = filterValue;
        }

        /// <summary>The same, saying whether text compares case-sensitively (149's labor minimums).</summary>
        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue, bool isCaseSensitive)
            : this(member, filterOperator, filterValue)
        {
            IsCaseSensitive = isCaseSensitive;
        }

        public string Member { get; set; }
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }
        public Type MemberType { get; set; }
        public bool IsCaseSensitive { get; set; }

        /// <summary>
        /// The filter is one call to the Test delegate, held as a constant, so a LINQ provider that
        /// translates expression trees cannot turn it into a query of its own; Telerik's descriptor
        /// builds member-access and comparison nodes instead.
        /// </summary>
        protected override Expression CreateFilterExpression(ParameterExpression parameterExpression)
        {
            Func<object, bool> test = Test;
            return Expression.Invoke(Expression.Constant(test), Expression.Convert(parameterExpression, typeof(object)));
        }

        bool Test(object item)
        {
            object value = ReadMember(item);
            switch (Operator)
            {
                case FilterOperator.IsNull: return value == null;
                case FilterOperator.IsNotNull: return value != null;
                case FilterOperator.IsEmpty: return value == null || Convert.ToString(value).Length == 0;
                case FilterOperator.IsNotEmpty: return value != null && Convert.ToString(value).Length > 0;
            }
            if (value == null)
                return Operator == FilterOperator.IsNotEqualTo ? Value != null : (Operator == FilterOperator.IsEqualTo && Value == null);
            if (value is string || Operator >= FilterOperator.StartsWith)
            {
                string text = Convert.ToString(value);
                string wanted = Convert.ToString(Value) ?? string.Empty;
                StringComparison comparison = IsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                switch (Operator)
                {
                    case FilterOperator.StartsWith: return text.StartsWith(wanted, comparison);
                    case FilterOperator.EndsWith: return text.EndsWith(wanted, comparison);
                    case FilterOperator.Contains: return text.IndexOf(wanted, comparison) >= 0;
                    case FilterOperator.DoesNotContain: return text.IndexOf(wanted, comparison) < 0;
                    case FilterOperator.IsContainedIn: return wanted.IndexOf(text, comparison) >= 0;
                    case FilterOperator.IsNotContainedIn: return wanted.IndexOf(text, comparison) < 0;
                }
                return Compare(string.Compare(text, wanted, comparison));
            }
            object other = Value;
            if (other != null && other.GetType() != value.GetType())
            {
                try { other = Convert.ChangeType(other, value.GetType(), System.Globalization.CultureInfo.CurrentCulture); }
                catch (Exception) { return Operator == FilterOperator.IsNotEqualTo; }
            }
            var comparable = value as IComparable;
            if (comparable == null)
                return Compare(Equals(value, other) ? 0 : 1);
            return Compare(comparable.CompareTo(other));
        }

        bool Compare(int order)
        {
            switch (Operator)
            {
                case FilterOperator.IsLessThan: return order < 0;
                case FilterOperator.IsLessThanOrEqualTo: return order <= 0;
                case FilterOperator.IsEqualTo: return order == 0;
                case FilterOperator.IsNotEqualTo: return order != 0;
                case FilterOperator.IsGreaterThanOrEqualTo: return order >= 0;
                case FilterOperator.IsGreaterThan: return order > 0;
            }
            return false;
        }

        object ReadMember(object item)
        {
            if (item == null || string.IsNullOrEmpty(Member))
                return item;
            object value = item;
            foreach (string name in Member.Split('.'))
            {
                if (value == null)
                    return null;
                var property = value.GetType().GetProperty(name);
                if (property == null)
                    return null;
                value = property.GetValue(value, null);
            }
            return value;
        }
    }

    public class CompositeFilterDescriptor : FilterDescriptorBase
    {
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();

        /// <summary>No descriptors lets every row pass.</summary>
        protected override Expression CreateFilterExpression(ParameterExpression parameterExpression)
        {
            Expression result = null;
            foreach (IFilterDescriptor descriptor in FilterDescriptors)
            {
                Expression one = descriptor.CreateFilterExpression(parameterExpression);
                result = result == null ? one
                    : LogicalOperator == FilterCompositionLogicalOperator.And ? Expression.AndAlso(result, one) : Expression.OrElse(result, one);
            }
            return result ?? Expression.Constant(true);
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class RowLoadedEventArgs : EventArgs
    {
        public GridViewRowItem Row { get; set; }
        public object DataElement { get; set; }
    }

    public class RowUnloadedEventArgs : EventArgs
    {
        public GridViewRowItem Row { get; set; }
    }

    public class CellEventArgs : EventArgs
    {
        public GridViewCellBase Cell { get; set; }
    }

    public enum GridLinesVisibility { None, Horizontal, Vertical, Both }
}

namespace Telerik.Windows.Controls
{
    public class RadToolBar : ToolBar { }

    public class RadToolBarSeparator : Separator { }

    /// <summary>A DockPanel; Dock is DockPanel's attached property.</summary>
    public class RadDockPanel : DockPanel
    {
        public static new void SetDock(UIElement element, Dock dock) { DockPanel.SetDock(element, dock); }
        public static new Dock GetDock(UIElement element) { return DockPanel.GetDock(element); }
    }

    /// <summary>The item container a tree has made ready.</summary>
    public class RadTreeViewItemPreparedEventArgs : EventArgs
    {
        public RadTreeViewItemPreparedEventArgs(RadTreeViewItem preparedItem) { PreparedItem = preparedItem; }
        public RadTreeViewItem PreparedItem { get; private set; }
    }

    /// <summary>A TreeView that reports selection as a Selector does and finds items by their header path.</summary>
    public class RadTreeView : System.Windows.Controls.TreeView
    {
        /// <summary>Settable, as Telerik's: setting an item (or its container) selects it (042's preference and flooring trees);
        /// bindable both ways, the tree's own selection written back (149's reference search binds its topic).</summary>
        public static readonly new DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object),
            typeof(RadTreeView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((RadTreeView)d).Select(e.NewValue)));

        public new object SelectedItem
        {
            get { return base.SelectedItem; }
            set
            {
                SetValue(SelectedItemProperty, value);
                Select(value);
            }
        }

        private void Select(object value)
        {
            var container = value as TreeViewItem ?? ItemContainerGenerator.ContainerFromItem(value) as TreeViewItem;
            if (container != null) container.IsSelected = true;
        }

        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(RadTreeView));

        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        public string PathSeparator { get; set; } = "\\";

        /// <summary>Raised with the item as Source when a load-on-demand item is first expanded (149's symbol tree).</summary>
        public event EventHandler<RadRoutedEventArgs> LoadOnDemand;
        internal void RaiseLoadOnDemand(RadTreeViewItem item)
        {
            var handler = LoadOnDemand;
            if (handler != null) handler(this, new RadRoutedEventArgs(null, item));
        }

        /// <summary>Telerik raises them before an item collapses or expands (149's search trees); the stand-in does not raise them.</summary>
        public event EventHandler<RadRoutedEventArgs> PreviewCollapsed;
        public event EventHandler<RadRoutedEventArgs> PreviewExpanded;

        /// <summary>Whether items drag within the tree (100's folder tree turns it off and drags through DragDropManager).</summary>
        public bool IsDragDropEnabled { get; set; }

        /// <summary>Raised as each item's container (a RadTreeViewItem, at any depth) is made ready (100's folder tree
        /// hooks its drop handlers on it).</summary>
        public event EventHandler<RadTreeViewItemPreparedEventArgs> ItemPrepared;
        internal void RaiseItemPrepared(RadTreeViewItem item)
        {
            var handler = ItemPrepared;
            if (handler != null) handler(this, new RadTreeViewItemPreparedEventArgs(item));
        }

        protected override DependencyObject GetContainerForItemOverride() { return new RadTreeViewItem(); }
        protected override bool IsItemItsOwnContainerOverride(object item) { return item is RadTreeViewItem; }
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var container = element as RadTreeViewItem;
            if (container != null) RaiseItemPrepared(container);
        }

        /// <summary>The scroll viewer in the tree's template (100's folder tree scrolls it while dragging), or null.</summary>
        public ScrollViewer ScrollViewer { get { return FindScrollViewer(this); } }

        private static ScrollViewer FindScrollViewer(DependencyObject parent)
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                var found = child as ScrollViewer ?? FindScrollViewer(child);
                if (found != null) return found;
            }
            return null;
        }

        // For Ixrerio.UI.Global's (002) grouping tree and check-box trees: the option elements (check boxes) setting, the
        // selected items, PreviewSelectionChanged (handled cancels the selection), Selected/Unselected and ExpandAll.
        public bool IsOptionElementsEnabled { get; set; }

        /// <summary>
        /// Selecting through the tree leaves at most one item here, since each selection replaces
        /// the last. Telerik's tree keeps several items under its multiple and extended selection
        /// modes, which this stub does not have.
        /// </summary>
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();

        public static readonly RoutedEvent PreviewSelectionChangedEvent =
            EventManager.RegisterRoutedEvent("PreviewSelectionChanged", RoutingStrategy.Tunnel, typeof(SelectionChangedEventHandler), typeof(RadTreeView));

        public event SelectionChangedEventHandler PreviewSelectionChanged
        {
            add { AddHandler(PreviewSelectionChangedEvent, value); }
            remove { RemoveHandler(PreviewSelectionChangedEvent, value); }
        }

        public static readonly RoutedEvent SelectedEvent =
            EventManager.RegisterRoutedEvent("Selected", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTreeView));

        public event RadRoutedEventHandler Selected
        {
            add { AddHandler(SelectedEvent, value); }
            remove { RemoveHandler(SelectedEvent, value); }
        }

        public static readonly RoutedEvent UnselectedEvent =
            EventManager.RegisterRoutedEvent("Unselected", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTreeView));

        public event RadRoutedEventHandler Unselected
        {
            add { AddHandler(UnselectedEvent, value); }
            remove { RemoveHandler(UnselectedEvent, value); }
        }

        public RadTreeView()
        {
            AddHandler(TreeViewItem.SelectedEvent, new RoutedEventHandler(OnItemSelected));
            AddHandler(TreeViewItem.UnselectedEvent, new RoutedEventHandler(OnItemUnselected));
        }

        private void OnItemSelected(object sender, RoutedEventArgs e)
        {
            var container = e.OriginalSource as TreeViewItem;
            if (container == null)
                return;
            object item = ItemContainerGenerator.ItemFromContainer(container);
            if (item == DependencyProperty.UnsetValue)
                item = container.DataContext ?? container;
            // WPF has already selected the container when this handler runs. A handled preview
            // therefore selects and then unselects it, and SelectionChanged fires for both steps.
            // Telerik's tree raises the preview before it selects anything.
            var preview = new SelectionChangedEventArgs(PreviewSelectionChangedEvent, SelectedItems.ToArray(), new[] { item });
            RaiseEvent(preview);
            if (preview.Handled)
            {
                container.IsSelected = false;
                return;
            }
            SelectedItems.Clear();
            SelectedItems.Add(item);
            RaiseEvent(new RadRoutedEventArgs(SelectedEvent, this));
        }

        private void OnItemUnselected(object sender, RoutedEventArgs e)
        {
            if (SelectedItem == null)
                SelectedItems.Clear();
            RaiseEvent(new RadRoutedEventArgs(UnselectedEvent, this));
        }

        /// <summary>Expands every item of the tree.</summary>
        public void ExpandAll()
        {
            foreach (object item in Items)
            {
                var container = item as TreeViewItem ?? ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                container?.ExpandSubtree();
            }
        }

        // A double click on one of the tree's items (for 165's and 149's page navigators), raised from WPF's MouseDoubleClick.
        public static readonly RoutedEvent ItemDoubleClickEvent =
            EventManager.RegisterRoutedEvent("ItemDoubleClick", RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTreeView));

        public event RadRoutedEventHandler ItemDoubleClick
        {
            add { AddHandler(ItemDoubleClickEvent, value); }
            remove { RemoveHandler(ItemDoubleClickEvent, value); }
        }

        protected override void OnMouseDoubleClick(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (SelectedItem != null)
                RaiseEvent(new RadRoutedEventArgs(ItemDoubleClickEvent, this));
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            SetCurrentValue(SelectedItemProperty, e.NewValue);
            RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent,
                e.OldValue == null ? new object[0] : new[] { e.OldValue },
                e.NewValue == null ? new object[0] : new[] { e.NewValue }));
        }

        /// <summary>The item reached by following the headers of the path from the top, or null.</summary>
        public RadTreeViewItem GetItemByPath(string path, string separator)
        {
            ItemsControl parent = this;
            RadTreeViewItem found = null;
            foreach (string part in (path ?? string.Empty).Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries))
            {
                found = parent.Items.OfType<RadTreeViewItem>().FirstOrDefault(i => string.Equals(Convert.ToString(i.Header), part));
                if (found == null)
                    return null;
                parent = found;
            }
            return found;
        }
    }
}
