// Stand-ins for Telerik's grid (RadGridView and its columns, rows, cells and events) that Core.UI (109),
// Core.UI.WPF (014) and Core.UI.Extended (028; row/cell load events, filter descriptors) name: RadGridView is a plain WPF MultiSelector (DataGrid's own base; DataGrid's Columns,
// Items and SelectionChanged have other types than Telerik's, which the code names), with only the members
// that code and XAML use; GroupViewModel for Sketch.UI.Settings (083).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Data
{
    /// <summary>The grid's items: the items of its ItemsSource, with change notification.</summary>
    public class DataItemCollection : ObservableCollection<object>
    {
        /// <summary>The groups of the items: null, as for an ungrouped view (the stand-in does not group).</summary>
        public ReadOnlyObservableCollection<object> Groups { get { return null; } }

        /// <summary>Begins and commits an edit of an item (070's worksheet marks a row changed): the items are plain objects,
        /// which hold their values themselves, so both only mark whether an edit is open.</summary>
        public void EditItem(object item) { IsEditingItem = true; }
        public void CommitEdit() { IsEditingItem = false; }
        /// <summary>Whether an item's edit is open (149's tick sheet moves its editor with the arrow keys then).</summary>
        public bool IsEditingItem { get; private set; }
    }

    /// <summary>A sort descriptor.</summary>
    public interface ISortDescriptor
    {
        ListSortDirection SortDirection { get; set; }
    }

    /// <summary>Sorts by a member of the row item.</summary>
    public class SortDescriptor : ISortDescriptor
    {
        public string Member { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    /// <summary>The grid's sort descriptors.</summary>
    public class SortDescriptorCollection : ObservableCollection<ISortDescriptor> { }

    /// <summary>A group descriptor.</summary>
    public interface IGroupDescriptor { }

    /// <summary>Groups the grid by a column (the stand-in does not group).</summary>
    public class ColumnGroupDescriptor : IGroupDescriptor
    {
        public Telerik.Windows.Controls.GridViewColumn Column { get; set; }
        public ListSortDirection? SortDirection { get; set; }
    }

    /// <summary>The grid's group descriptors.</summary>
    public class GroupDescriptorCollection : ObservableCollection<IGroupDescriptor>
    {
        /// <summary>Adds the descriptors in order (149's quick entry moves its summary grouping in and out).</summary>
        public void AddRange(IEnumerable<IGroupDescriptor> items) { foreach (var item in items.ToList()) Add(item); }
    }

    /// <summary>An aggregate of a column's rows shown in its footer or group header (070's worksheet totals); the grid
    /// stand-in draws no footers, so nothing evaluates it.</summary>
    public abstract class AggregateFunction
    {
        public string Caption { get; set; }
        public string ResultFormatString { get; set; }
        public string SourceField { get; set; }
    }

    /// <summary>An aggregate computed by a function of the rows.</summary>
    public class AggregateFunction<TElement, TResult> : AggregateFunction
    {
        public Func<IEnumerable<TElement>, TResult> AggregationExpression { get; set; }
    }

    /// <summary>An aggregate that calls an extension method (named by AggregateMethodName on ExtensionMethodsType) with a
    /// selector of SourceField.</summary>
    public abstract class EnumerableSelectorAggregateFunction : AggregateFunction
    {
        protected abstract string AggregateMethodName { get; }
        protected virtual Type ExtensionMethodsType { get { return typeof(System.Linq.Enumerable); } }
    }

    /// <summary>A column's aggregate functions.</summary>
    public class AggregateFunctionCollection : ObservableCollection<AggregateFunction> { }

    /// <summary>Groups by a member of the row item, showing DisplayContent as the group's title (070's payment worksheet).</summary>
    public class GroupDescriptor : IGroupDescriptor
    {
        public string Member { get; set; }
        public object DisplayContent { get; set; }
    }
}

namespace Telerik.Windows.Controls
{
    /// <summary>What a grouping change does.</summary>
    public enum GroupingEventAction { Place, Move, Remove, Sort }

    /// <summary>Args of the grid's Grouping: the change and its descriptor; Cancel keeps the grouping.</summary>
    public class GridViewGroupingEventArgs : CancelEventArgs
    {
        public GroupingEventAction Action { get; set; }
        public IGroupDescriptor GroupDescriptor { get; set; }
    }

    /// <summary>Args of the grid's CellValidating: the cell, its editor and the new value; IsValid says whether it stands.</summary>
    public class GridViewCellValidatingEventArgs : EventArgs
    {
        public Telerik.Windows.Controls.GridView.GridViewCell Cell { get; set; }
        public FrameworkElement EditingElement { get; set; }
        public object NewValue { get; set; }
        public object OldValue { get; set; }
        public bool IsValid { get; set; } = true;
        public string ErrorMessage { get; set; }
    }

    /// <summary>Args of the grid's ColumnWidthChanging.</summary>
    public class ColumnWidthChangingEventArgs : CancelEventArgs
    {
        public GridViewColumn Column { get; set; }
    }

    /// <summary>The sort state of a column.</summary>
    public enum SortingState { None = 0, Ascending = 1, Descending = 2 }

    /// <summary>The unit of a GridViewLength.</summary>
    public enum GridViewLengthUnitType { Auto, Pixel, SizeToCells, SizeToHeader, Star }

    /// <summary>A column width.</summary>
    public struct GridViewLength
    {
        public GridViewLength(double value) : this(value, GridViewLengthUnitType.Pixel) { }
        public GridViewLength(double value, GridViewLengthUnitType type) : this()
        {
            Value = value;
            UnitType = type;
            DesiredValue = DisplayValue = type == GridViewLengthUnitType.Pixel ? value : double.NaN;
        }

        public static GridViewLength Auto { get { return new GridViewLength(1.0, GridViewLengthUnitType.Auto); } }
        public double Value { get; private set; }
        public GridViewLengthUnitType UnitType { get; private set; }
        public double DesiredValue { get; private set; }
        public double DisplayValue { get; private set; }
        public bool IsAuto { get { return UnitType == GridViewLengthUnitType.Auto; } }
        public bool IsStar { get { return UnitType == GridViewLengthUnitType.Star; } }
        public bool IsAbsolute { get { return UnitType == GridViewLengthUnitType.Pixel; } }

        /// <summary>A width in pixels.</summary>
        public static implicit operator GridViewLength(double value) { return new GridViewLength(value); }
    }

    /// <summary>Sorts the grid by a column.</summary>
    public class ColumnSortDescriptor : DependencyObject, ISortDescriptor
    {
        public GridViewColumn Column { get; set; }
        public ListSortDirection SortDirection { get; set; }
    }

    /// <summary>The columns of a grid.</summary>
    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        /// <summary>The column with the given UniqueName, or null.</summary>
        public GridViewColumn this[string uniqueName] { get { return this.FirstOrDefault(c => c.UniqueName == uniqueName); } }
    }

    /// <summary>A grid column: a plain FrameworkContentElement holding the column's settings.</summary>
    public class GridViewColumn : FrameworkContentElement, INotifyPropertyChanged
    {
        /// <summary>The template of the cells' tooltips (149's collaboration grid); held: the stand-in grid shows none.</summary>
        public DataTemplate ToolTipTemplate { get; set; }

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(GridViewColumn));
        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width", typeof(GridViewLength), typeof(GridViewColumn), new PropertyMetadata(GridViewLength.Auto));
        public static readonly DependencyProperty IsVisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(bool), typeof(GridViewColumn), new PropertyMetadata(true));
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(GridViewColumn));
        public static readonly DependencyProperty SortingStateProperty =
            DependencyProperty.Register("SortingState", typeof(SortingState), typeof(GridViewColumn));
        public static readonly DependencyProperty DisplayIndexProperty =
            DependencyProperty.Register("DisplayIndex", typeof(int), typeof(GridViewColumn), new PropertyMetadata(-1));
        public static readonly DependencyProperty CellTemplateProperty =
            DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(GridViewColumn));
        public static readonly DependencyProperty CellEditTemplateProperty =
            DependencyProperty.Register("CellEditTemplate", typeof(DataTemplate), typeof(GridViewColumn));
        public static readonly DependencyProperty GroupHeaderTemplateProperty =
            DependencyProperty.Register("GroupHeaderTemplate", typeof(DataTemplate), typeof(GridViewColumn));

        private GridViewDataControl _dataControl;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual object Header { get { return GetValue(HeaderProperty); } set { SetValue(HeaderProperty, value); } }
        public GridViewLength Width { get { return (GridViewLength)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }
        public bool IsVisible { get { return (bool)GetValue(IsVisibleProperty); } set { SetValue(IsVisibleProperty, value); } }
        public virtual bool IsReadOnly { get { return (bool)GetValue(IsReadOnlyProperty); } set { SetValue(IsReadOnlyProperty, value); } }
        public SortingState SortingState { get { return (SortingState)GetValue(SortingStateProperty); } set { SetValue(SortingStateProperty, value); } }
        public int DisplayIndex { get { return (int)GetValue(DisplayIndexProperty); } set { SetValue(DisplayIndexProperty, value); } }
        public DataTemplate CellTemplate { get { return (DataTemplate)GetValue(CellTemplateProperty); } set { SetValue(CellTemplateProperty, value); } }
        public DataTemplateSelector CellTemplateSelector { get; set; }
        /// <summary>The column's footer and group-header aggregates (070's worksheet totals).</summary>
        public Telerik.Windows.Data.AggregateFunctionCollection AggregateFunctions { get; } = new Telerik.Windows.Data.AggregateFunctionCollection();
        /// <summary>The template of the cell while it is edited (224's item list names it in XAML; the stand-in grid does not edit in place).</summary>
        public DataTemplate CellEditTemplate { get { return (DataTemplate)GetValue(CellEditTemplateProperty); } set { SetValue(CellEditTemplateProperty, value); } }
        /// <summary>The template of the header of a group by this column (224's item list names it in XAML; the stand-in grid does not group).</summary>
        public DataTemplate GroupHeaderTemplate { get { return (DataTemplate)GetValue(GroupHeaderTemplateProperty); } set { SetValue(GroupHeaderTemplateProperty, value); } }
        public double ActualWidth { get; internal set; }
        public double MinWidth { get; set; }
        public double MaxWidth { get; set; } = double.PositiveInfinity;
        public bool IsResizable { get; set; } = true;
        public bool IsGroupable { get; set; } = true;
        public bool IsFilterable { get; set; } = true;
        public bool IsSortable { get; set; } = true;
        public TextAlignment TextAlignment { get; set; }
        public string UniqueName { get; set; }
        public string SortMemberPath { get; set; }
        /// <summary>Whether the filter lists the column's distinct values (149's inventory columns switch it off); the
        /// stand-in shows no filter, so it is kept, not used.</summary>
        public bool ShowDistinctFilters { get; set; } = true;

        public GridViewDataControl DataControl
        {
            get { return _dataControl; }
            internal set { _dataControl = value; OnPropertyChanged(new PropertyChangedEventArgs("DataControl")); }
        }

        public virtual FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            return new ContentPresenter { Content = dataItem, ContentTemplate = CellTemplate };
        }

        /// <summary>The editor of a cell (149's columns override it): the stand-in edits in a plain TextBox.</summary>
        public virtual FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            return new TextBox { DataContext = dataItem };
        }

        /// <summary>The value an editor holds when the edit ends: a TextBox's text, else the editor's content.</summary>
        public virtual object GetNewValueFromEditor(object editor)
        {
            var box = editor as TextBox;
            if (box != null) return box.Text;
            var content = editor as ContentControl;
            return content != null ? content.Content : null;
        }

        public void Refresh() { }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, args);
        }
    }

    /// <summary>A column bound to a member of the row item.</summary>
    public class GridViewBoundColumnBase : GridViewColumn
    {
        private System.Windows.Data.BindingBase _binding;

        public System.Windows.Data.BindingBase DataMemberBinding
        {
            get { return _binding; }
            set
            {
                _binding = value;
                var b = value as System.Windows.Data.Binding;
                if (b != null && b.Path != null && SortMemberPath == null) SortMemberPath = b.Path.Path;
            }
        }

        public string DataFormatString { get; set; }

        /// <summary>A binding that gives, per row, whether the cell is read-only (149's grouping tree); only held.</summary>
        public System.Windows.Data.BindingBase IsReadOnlyBinding { get; set; }

        /// <summary>How the header text aligns (149's grouping tree); only held.</summary>
        public TextAlignment HeaderTextAlignment { get; set; }

        /// <summary>The member DataMemberBinding names (its path; null when it names none).</summary>
        public string GetDataMemberName()
        {
            var b = DataMemberBinding as System.Windows.Data.Binding;
            return b != null && b.Path != null ? b.Path.Path : null;
        }

        /// <summary>The type of the bound member (null when not known).</summary>
        public Type DataType { get; set; }
        public GridViewEditTriggers EditTriggers { get; set; }
        public bool IsCustomSortingEnabled { get; set; }
        public TextTrimming TextTrimming { get; set; }

        /// <summary>The value the column shows for an item: its DataMemberBinding's path read from the item.</summary>
        public object GetValueForItem(object item)
        {
            var b = DataMemberBinding as System.Windows.Data.Binding;
            if (b == null || b.Path == null || string.IsNullOrEmpty(b.Path.Path)) return item;
            object value = item;
            foreach (var name in b.Path.Path.Split('.'))
            {
                if (value == null) return null;
                var property = value.GetType().GetProperty(name);
                if (property == null) return null;
                value = property.GetValue(value, null);
            }
            return value;
        }

        /// <summary>Writes the cell's value into its row item's member that DataMemberBinding names (for 072).</summary>
        public void UpdateSourceWithEditorValue(GridViewCell cell)
        {
            var b = DataMemberBinding as System.Windows.Data.Binding;
            if (b == null || b.Path == null || string.IsNullOrEmpty(b.Path.Path)) return;
            object target = cell.ParentRow != null ? cell.ParentRow.Item : cell.DataContext;
            var names = b.Path.Path.Split('.');
            for (int i = 0; i < names.Length - 1 && target != null; i++)
            {
                var step = target.GetType().GetProperty(names[i]);
                target = step == null ? null : step.GetValue(target, null);
            }
            if (target == null) return;
            var property = target.GetType().GetProperty(names[names.Length - 1]);
            if (property != null && property.CanWrite) property.SetValue(target, cell.Value, null);
        }
    }

    /// <summary>A bound data column.</summary>
    public class GridViewDataColumn : GridViewBoundColumnBase { }

    /// <summary>A bound column edited through a combo box (043's sales-tax exception grid names it in XAML only).</summary>
    public class GridViewComboBoxColumn : GridViewBoundColumnBase { }

    /// <summary>A bound column shown as check boxes.</summary>
    public class GridViewCheckBoxColumn : GridViewBoundColumnBase
    {
        public bool AutoSelectOnEdit { get; set; }
    }

    /// <summary>RadGridView: a GridViewDataControl.</summary>
    public class RadGridView : GridViewDataControl
    {
        public static readonly DependencyProperty ShowGroupPanelProperty =
            DependencyProperty.Register("ShowGroupPanel", typeof(bool), typeof(RadGridView), new PropertyMetadata(true));

        public bool ShowGroupPanel { get { return (bool)GetValue(ShowGroupPanelProperty); } set { SetValue(ShowGroupPanelProperty, value); } }
    }

    /// <summary>Args of SelectionChanged.</summary>
    public class SelectionChangeEventArgs : RadRoutedEventArgs
    {
        public SelectionChangeEventArgs(RoutedEvent routedEvent, IList<object> removedItems, IList<object> addedItems) : base(routedEvent)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; private set; }
        public IList<object> RemovedItems { get; private set; }
    }

    /// <summary>Args of SelectionChanging.</summary>
    public class SelectionChangingEventArgs : CancelEventArgs
    {
        public bool Handled { get; set; }

        public SelectionChangingEventArgs(IList<object> removedItems, IList<object> addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList<object> AddedItems { get; private set; }
        public IList<object> RemovedItems { get; private set; }
    }

    /// <summary>Args of Sorting.</summary>
    public class GridViewSortingEventArgs : CancelEventArgs
    {
        public GridViewSortingEventArgs(GridViewColumn column, SortingState oldSortingState, SortingState newSortingState)
        {
            Column = column;
            OldSortingState = oldSortingState;
            NewSortingState = newSortingState;
        }

        public GridViewColumn Column { get; private set; }
        public SortingState OldSortingState { get; private set; }
        public SortingState NewSortingState { get; set; }
        public GridViewDataControl DataControl { get; set; }
        public bool IsMultipleColumnSorting { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>A row of a Telerik items control, with its IsSelected property (089's selection grids bind it).</summary>
    public class RadRowItem : Control
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RadRowItem), new PropertyMetadata(false));

        public bool IsSelected { get { return (bool)GetValue(IsSelectedProperty); } set { SetValue(IsSelectedProperty, value); } }

        /// <summary>The data item the row shows.</summary>
        public object Item { get { return DataContext; } }
    }

    /// <summary>A cell of the grid by its item and column.</summary>
    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column) { Item = item; Column = column; }
        public object Item { get; private set; }
        public GridViewColumn Column { get; private set; }
    }

    /// <summary>Args of the column events (ColumnReordered).</summary>
    public class GridViewColumnEventArgs : EventArgs
    {
        public GridViewColumnEventArgs(GridViewColumn column) { Column = column; }
        public GridViewColumn Column { get; private set; }
    }

    /// <summary>Args of ColumnWidthChanged.</summary>
    public class ColumnWidthChangedEventArgs : GridViewColumnEventArgs
    {
        public ColumnWidthChangedEventArgs(GridViewColumn column) : base(column) { }
        /// <summary>The width before and after the change (149's inventory grid puts back a relative width).</summary>
        public GridViewLength OriginalWidth { get; set; }
        public GridViewLength NewWidth { get; set; }
    }

    /// <summary>Args of ColumnDisplayIndexChanged.</summary>
    public class ColumnDisplayIndexChangedEventArgs : GridViewColumnEventArgs
    {
        public ColumnDisplayIndexChangedEventArgs(GridViewColumn column) : base(column) { }
    }

    /// <summary>Args of Deleting: the items the Delete key would remove.</summary>
    public class GridViewDeletingEventArgs : CancelEventArgs
    {
        public GridViewDeletingEventArgs(IEnumerable<object> items) { Items = items; }
        public IEnumerable<object> Items { get; private set; }
        /// <summary>Whether a handler dealt with the key (149's grouping tree sets it with Cancel).</summary>
        public bool Handled { get; set; }
    }

    /// <summary>The modifier keys held down.</summary>
    public static class KeyboardModifiers
    {
        public static bool IsControlDown { get { return (Keyboard.Modifiers & ModifierKeys.Control) != 0; } }
        public static bool IsShiftDown { get { return (Keyboard.Modifiers & ModifierKeys.Shift) != 0; } }
        public static ModifierKeys Modifiers { get { return Keyboard.Modifiers; } }
        /// <summary>Whether the shortcut key (Ctrl) is down.</summary>
        public static bool IsShortcutKeyDown { get { return IsControlDown; } }
    }

    /// <summary>Args of PageIndexChanged.</summary>
    public class PageIndexChangedEventArgs : EventArgs
    {
        public PageIndexChangedEventArgs(int oldPageIndex, int newPageIndex) { OldPageIndex = oldPageIndex; NewPageIndex = newPageIndex; }
        public int OldPageIndex { get; private set; }
        public int NewPageIndex { get; private set; }
    }

    /// <summary>A pager: a row of a previous and a next button that move the page index, holding the page size and the
    /// item count.</summary>
    public class RadDataPager : StackPanel
    {
        public RadDataPager()
        {
            Orientation = Orientation.Horizontal;
            var previous = new Button { Content = "<" };
            previous.Click += (s, e) => { if (PageIndex > 0) PageIndex--; };
            var next = new Button { Content = ">" };
            next.Click += (s, e) => { if ((PageIndex + 1) * PageSize < ItemCount) PageIndex++; };
            Children.Add(previous);
            Children.Add(next);
        }

        public static readonly DependencyProperty PageIndexProperty = DependencyProperty.Register("PageIndex", typeof(int), typeof(RadDataPager),
            new PropertyMetadata(0, (d, e) =>
            {
                var pager = (RadDataPager)d;
                var handler = pager.PageIndexChanged;
                if (handler != null) handler(pager, new PageIndexChangedEventArgs((int)e.OldValue, (int)e.NewValue));
            }));

        public event EventHandler<PageIndexChangedEventArgs> PageIndexChanged;

        public int PageIndex { get { return (int)GetValue(PageIndexProperty); } set { SetValue(PageIndexProperty, value); } }
        public int PageSize { get; set; }
        public int ItemCount { get; set; }
    }

    /// <summary>Args of PreparedCellForEdit.</summary>
    public class GridViewPreparingCellForEditEventArgs : EventArgs
    {
        public GridViewColumn Column { get; set; }
        public GridViewRowItem Row { get; set; }
        public FrameworkElement EditingElement { get; set; }
        /// <summary>The input that began the edit (typed text, a click or F2).</summary>
        public RoutedEventArgs EditingEventArgs { get; set; }
        /// <summary>Set by a handler to keep the cell out of edit mode (149's quick entry).</summary>
        public bool Cancel { get; set; }
    }

    /// <summary>The grid's commands that a keyboard command provider hands back (070's worksheet puts a commit before
    /// Tab's begin-edit). Telerik types them ICommand (149's tick sheet executes them with one argument, on the focused
    /// grid); the grid binds BeginEdit, MoveDown, MoveUp and SelectCurrentUnit.</summary>
    public static class RadGridViewCommands
    {
        public static readonly ICommand BeginEdit = new RoutedUICommand("BeginEdit", "BeginEdit", typeof(RadGridViewCommands));
        public static readonly ICommand CommitEdit = new RoutedUICommand("CommitEdit", "CommitEdit", typeof(RadGridViewCommands));
        public static readonly ICommand ActivateRow = new RoutedUICommand("ActivateRow", "ActivateRow", typeof(RadGridViewCommands));
        public static readonly ICommand MoveDown = new RoutedUICommand("MoveDown", "MoveDown", typeof(RadGridViewCommands));
        public static readonly ICommand MoveUp = new RoutedUICommand("MoveUp", "MoveUp", typeof(RadGridViewCommands));
        public static readonly ICommand SelectCurrentUnit = new RoutedUICommand("SelectCurrentUnit", "SelectCurrentUnit", typeof(RadGridViewCommands));
    }

    /// <summary>Args of BeginningEdit: the handler may cancel the edit (for 162).</summary>
    public class GridViewBeginningEditRoutedEventArgs : RadRoutedEventArgs
    {
        public bool? Cancel { get; set; }
        public GridViewCell Cell { get; set; }
        public GridViewRowItem Row { get; set; }
    }

    /// <summary>Args of RowEditEnded (for 162).</summary>
    public class GridViewRowEditEndedEventArgs : EventArgs
    {
        public Telerik.Windows.Controls.GridView.GridViewEditAction EditAction { get; set; }
        public Telerik.Windows.Controls.GridView.GridViewEditOperationType EditOperationType { get; set; }
        public object NewData { get; set; }
        public GridViewRowItem Row { get; set; }
        /// <summary>The edited item, and its property values from before the edit by member name.</summary>
        public object EditedItem { get; set; }
        public IDictionary<string, object> OldValues { get; set; }
    }

    /// <summary>Args of CellEditEnded.</summary>
    public class GridViewCellEditEndedEventArgs : EventArgs
    {
        public GridViewCell Cell { get; set; }
        public FrameworkElement EditingElement { get; set; }
        public object NewData { get; set; }
        public object OldData { get; set; }
        /// <summary>Whether the edit was committed or cancelled (224's item list reads it).</summary>
        public Telerik.Windows.Controls.GridView.GridViewEditAction EditAction { get; set; }
    }

    /// <summary>Args of CurrentCellChanged: the cell left and the cell made current (Telerik declares it in
    /// Telerik.Windows.Controls; 149's grids name it there).</summary>
    public class GridViewCurrentCellChangedEventArgs : RadRoutedEventArgs
    {
        public GridViewCellBase OldCell { get; set; }
        public GridViewCellBase NewCell { get; set; }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>What starts editing a cell (Telerik declares it in Telerik.Windows.Controls.GridView).</summary>
    [Flags]
    public enum GridViewEditTriggers { None = 0, CurrentCellClick = 1, F2 = 2, TextInput = 4,
        // Named by Ixrerio.UI.DataTransfer (089): a click on any cell.
        CellClick = 8 }

    /// <summary>How a cell edit ended (224's item list names it).</summary>
    public enum GridViewEditAction { Commit, Cancel }

    /// <summary>Args of RowActivated (Telerik declares it in Telerik.Windows.Controls.GridView).</summary>
    public class RowEventArgs : RadRoutedEventArgs
    {
        public RowEventArgs(RoutedEvent routedEvent, object source, GridViewRowItem row) : base(routedEvent, source) { Row = row; }
        public GridViewRowItem Row { get; private set; }
    }

    /// <summary>When a grid shows its rows' details (Telerik declares it in Telerik.Windows.Controls.GridView).</summary>
    public enum GridViewRowDetailsVisibilityMode { Collapsed, Visible, VisibleWhenSelected }

    /// <summary>The base of the grid: a plain MultiSelector with Telerik's columns, selection events and sorting.</summary>
    public class GridViewDataControl : MultiSelector
    {
        public static readonly RoutedEvent RowActivatedEvent =
            EventManager.RegisterRoutedEvent("RowActivated", RoutingStrategy.Bubble, typeof(EventHandler<RowEventArgs>), typeof(GridViewDataControl));

        private readonly GridViewColumnCollection _columns = new GridViewColumnCollection();
        private readonly DataItemCollection _items = new DataItemCollection();

        public GridViewDataControl()
        {
            _columns.CollectionChanged += (s, e) =>
            {
                if (e.NewItems != null) foreach (GridViewColumn c in e.NewItems) c.DataControl = this;
            };
            base.SelectionChanged += (s, e) =>
            {
                var handler = SelectionChanged;
                if (handler != null)
                    handler(this, new SelectionChangeEventArgs(null, e.RemovedItems.Cast<object>().ToList(), e.AddedItems.Cast<object>().ToList()));
            };
            DependencyPropertyDescriptor.FromProperty(ItemsSourceProperty, typeof(GridViewDataControl))
                .AddValueChanged(this, (s, e) => OnItemsSourceChanged(null, ItemsSource));
            // The current item moves a row down or up; SelectCurrentUnit selects it.
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.BeginEdit, (s, e) => BeginEdit()));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.MoveDown, (s, e) => MoveCurrent(1)));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.MoveUp, (s, e) => MoveCurrent(-1)));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.SelectCurrentUnit, (s, e) => { if (CurrentItem != null) SelectedItem = CurrentItem; }));
        }

        private void MoveCurrent(int step)
        {
            var index = base.Items.IndexOf(CurrentItem ?? SelectedItem) + step;
            if (index >= 0 && index < base.Items.Count) CurrentItem = base.Items[index];
        }

        /// <summary>Whether column footers show (149's quick entry in summary mode); the stand-in draws no footers.</summary>
        public bool ShowColumnFooters { get; set; }

        /// <summary>Moves the column at one display position to another (149's quick entry).</summary>
        public void ReorderColumns(int sourceIndex, int destinationIndex) { Columns.Move(sourceIndex, destinationIndex); }

        /// <summary>Takes the items out of the selection.</summary>
        public void Unselect(IEnumerable items)
        {
            foreach (var item in items.Cast<object>().ToList()) SelectedItems.Remove(item);
        }

        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;
        public event EventHandler<SelectionChangingEventArgs> SelectionChanging;
        public event EventHandler<GridViewSortingEventArgs> Sorting;
        public event EventHandler<GridViewPreparingCellForEditEventArgs> PreparedCellForEdit;
        /// <summary>Telerik raises it before a cell's editor is made (149's quick entry); the stand-in does not edit in cells, so it is not raised.</summary>
        public event EventHandler<GridViewPreparingCellForEditEventArgs> PreparingCellForEdit;
        public event EventHandler<GridViewCellEditEndedEventArgs> CellEditEnded;
        public event EventHandler<GridViewDeletingEventArgs> Deleting;
        public event EventHandler<GridViewColumnEventArgs> ColumnReordered;
        public event EventHandler<ColumnWidthChangedEventArgs> ColumnWidthChanged;
        public event EventHandler<ColumnDisplayIndexChangedEventArgs> ColumnDisplayIndexChanged;
        /// <summary>Row and cell load events: the stand-in makes no row or cell containers, so they are not raised.</summary>
        public event EventHandler<RowLoadedEventArgs> RowLoaded;
        public event EventHandler<RowUnloadedEventArgs> RowUnloaded;
        public event EventHandler<CellEventArgs> CellLoaded;
        public event EventHandler<CellEventArgs> CellUnloaded;
        /// <summary>Raised when the rows have been taken from a new ItemsSource.</summary>
        public event EventHandler DataLoaded;
        // For 070's payment worksheet; the stand-in does not group, validate cells or resize columns by drag, so they are
        // not raised.
        public event EventHandler<GridViewGroupingEventArgs> Grouping;
        // For 162's valuation pricing schedule; the stand-in has no new-row or row-edit mode, so they are not raised.
        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;
        public event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;
        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;
        public event EventHandler<GroupRowEventArgs> GroupRowIsExpandedChanged;
        public event EventHandler<GridViewCellValidatingEventArgs> CellValidating;
        public event EventHandler<ColumnWidthChangingEventArgs> ColumnWidthChanging;
        public GroupRenderMode GroupRenderMode { get; set; }

        public static readonly DependencyProperty SelectionModeProperty =
            DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(GridViewDataControl), new PropertyMetadata(SelectionMode.Single,
                (d, e) => ((GridViewDataControl)d).CanSelectMultipleItems = (SelectionMode)e.NewValue != SelectionMode.Single));

        public SelectionMode SelectionMode { get { return (SelectionMode)GetValue(SelectionModeProperty); } set { SetValue(SelectionModeProperty, value); } }
        public GridViewEditTriggers EditTriggers { get; set; } = GridViewEditTriggers.CurrentCellClick | GridViewEditTriggers.F2 | GridViewEditTriggers.TextInput;
        public StyleSelector RowStyleSelector { get { return ItemContainerStyleSelector; } set { ItemContainerStyleSelector = value; } }
        public GridViewCellInfo CurrentCellInfo { get; set; }

        public Style RowStyle { get { return ItemContainerStyle; } set { ItemContainerStyle = value; } }

        /// <summary>The style of every other row (149's macro items set it to the row style); held: the stand-in draws rows alike.</summary>
        public Style AlternateRowStyle { get; set; }

        /// <summary>Holds the view's refreshes until the returned object is disposed.</summary>
        public IDisposable DeferRefresh() { return base.Items.DeferRefresh(); }

        /// <summary>Refreshes the rows from ItemsSource.</summary>
        public void Rebind()
        {
            OnItemsSourceChanged(ItemsSource, ItemsSource);
            base.Items.Refresh();
        }

        /// <summary>Sets the item that range selection (Shift) starts from.</summary>
        public void SetSelectionAnchor(object item) { SelectionAnchor = item; }

        public object SelectionAnchor { get; private set; }

        /// <summary>The item range selection starts from (149's grouping tree).</summary>
        public object GetSelectionAnchorItem() { return SelectionAnchor; }

        /// <summary>The row shown for the item, when its container is a row (149's grouping tree).</summary>
        public GridViewRow GetRowForItem(object item) { return ItemContainerGenerator.ContainerFromItem(item) as GridViewRow; }

        /// <summary>Scrolls the item at the index into view.</summary>
        /// <summary>Brings the row into view (the stand-in scrolls by rows only, so the column is not used).</summary>
        public void ScrollIndexIntoView(int index, GridViewColumn column) { ScrollIndexIntoView(index); }

        /// <summary>Telerik's selected items: kept in step with the selector's own SelectedItems.</summary>
        public new ObservableCollection<object> SelectedItems
        {
            get
            {
                if (_selectedItems == null)
                {
                    _selectedItems = new ObservableCollection<object>(base.SelectedItems.Cast<object>());
                    base.SelectionChanged += (s, e) =>
                    {
                        if (_syncingSelection) return;
                        _syncingSelection = true;
                        foreach (var item in e.RemovedItems) _selectedItems.Remove(item);
                        foreach (var item in e.AddedItems) if (!_selectedItems.Contains(item)) _selectedItems.Add(item);
                        _syncingSelection = false;
                    };
                    _selectedItems.CollectionChanged += (s, e) =>
                    {
                        if (_syncingSelection) return;
                        _syncingSelection = true;
                        if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset) base.SelectedItems.Clear();
                        if (e.OldItems != null) foreach (var item in e.OldItems) base.SelectedItems.Remove(item);
                        if (e.NewItems != null) foreach (var item in e.NewItems) base.SelectedItems.Add(item);
                        _syncingSelection = false;
                    };
                }
                return _selectedItems;
            }
        }
        private ObservableCollection<object> _selectedItems;
        private bool _syncingSelection;

        /// <summary>Footer totals and group states (070's worksheet): the stand-in draws no footers and does not group, so
        /// these only keep the setting.</summary>
        public bool ShowGroupFooters { get; set; }
        public void CalculateAggregates() { }
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }

        public void ScrollIndexIntoView(int index)
        {
            if (index < 0 || index >= base.Items.Count) return;
            var container = ItemContainerGenerator.ContainerFromIndex(index) as FrameworkElement;
            if (container != null) container.BringIntoView();
        }

        public event EventHandler<RowEventArgs> RowActivated
        {
            add { AddHandler(RowActivatedEvent, value); }
            remove { RemoveHandler(RowActivatedEvent, value); }
        }

        /// <summary>A double click on a row raises RowActivated, as Telerik's grid does.</summary>
        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            var row = ContainerFromElement((DependencyObject)e.OriginalSource);
            if (row != null) RaiseEvent(new RowEventArgs(RowActivatedEvent, this, row as GridViewRowItem));
        }

        public GridViewColumnCollection Columns { get { return _columns; } }
        public new DataItemCollection Items { get { return _items; } }
        public SortDescriptorCollection SortDescriptors { get; } = new SortDescriptorCollection();
        public GroupDescriptorCollection GroupDescriptors { get; } = new GroupDescriptorCollection();
        public bool AutoGenerateColumns { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool IsReadOnly { get; set; }
        public IKeyboardCommandProvider KeyboardCommandProvider { get; set; }
        public Telerik.Windows.Data.FilterDescriptorCollection FilterDescriptors { get; } = new Telerik.Windows.Data.FilterDescriptorCollection();
        public GridLinesVisibility GridLinesVisibility { get; set; }
        public object CurrentItem { get; set; }
        private GridViewCell _currentCell;
        /// <summary>Setting another cell raises CurrentCellChanged.</summary>
        public GridViewCell CurrentCell
        {
            get { return _currentCell; }
            set
            {
                var old = _currentCell;
                _currentCell = value;
                if (old != value) CurrentCellChanged?.Invoke(this, new GridViewCurrentCellChangedEventArgs { OldCell = old, NewCell = value });
            }
        }
        // For 149's grids.
        public event EventHandler<GridViewCurrentCellChangedEventArgs> CurrentCellChanged;
        /// <summary>Whether rows show their details (149's reprice list); the stand-in shows no row details.</summary>
        public GridViewRowDetailsVisibilityMode RowDetailsVisibilityMode { get; set; }
        /// <summary>Ends a cell edit without keeping it: the stand-in does not edit in cells, so there is none to cancel.</summary>
        public bool CancelEdit() { return false; }
        /// <summary>Telerik raises it after the grid deletes rows; the stand-in deletes none, so it is not raised.</summary>
        public event EventHandler<GridViewDeletedEventArgs> Deleted;
        /// <summary>Before the grid copies to or pastes from the clipboard (149's grouping tree hands both to its presenter);
        /// the stand-in has no clipboard commands, so they are not raised.</summary>
        public event EventHandler<GridViewClipboardEventArgs> Copying;
        public event EventHandler<GridViewClipboardEventArgs> Pasting;
        public double RowHeight { get; set; } = double.NaN;
        public bool AutoExpandGroups { get; set; }
        public Visibility RowIndicatorVisibility { get; set; }
        // Named by Ixrerio.UI.DataTransfer (089): its selection grids switch these off.
        public bool IsFilteringAllowed { get; set; } = true;
        public bool CanUserFreezeColumns { get; set; } = true;
        public bool CanUserResizeColumns { get; set; } = true;
        public bool ShowSearchPanel { get; set; }

        // For 149's grids. The stand-in does not edit in cells: no row is in edit mode, BeginEdit begins no edit and
        // CommitEdit has none to keep.
        private GridViewColumn _currentColumn;
        /// <summary>The current cell's column, else the column set last.</summary>
        public GridViewColumn CurrentColumn
        {
            get { return CurrentCell != null && CurrentCell.Column != null ? CurrentCell.Column : _currentColumn; }
            set { _currentColumn = value; }
        }
        public GridViewRow RowInEditMode { get { return null; } }
        /// <summary>The row member that makes a row read-only (149's check-box columns disable their boxes by it).</summary>
        public System.Windows.Data.Binding IsReadOnlyBinding { get; set; }
        public bool BeginEdit() { return false; }
        public bool CommitEdit() { return true; }
        /// <summary>How the grid copies to and pastes from the clipboard; the stand-in has no clipboard commands, so they
        /// are kept, not used.</summary>
        public GridViewClipboardPasteMode ClipboardPasteMode { get; set; }
        public GridViewClipboardCopyMode ClipboardCopyMode { get; set; }

        /// <summary>Scrolls the item's row into view, then calls back with its row container (null if none is made).</summary>
        public void ScrollIntoViewAsync(object item, Action<FrameworkElement> scrollFinishedCallback = null)
        {
            ScrollIntoView(item);
            if (scrollFinishedCallback != null) scrollFinishedCallback(ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement);
        }

        /// <summary>Scrolls the row at the index into view, then calls back with its row container (null if none is made).</summary>
        public void ScrollIndexIntoViewAsync(int index, Action<FrameworkElement> scrollFinishedCallback = null)
        {
            ScrollIndexIntoView(index);
            if (scrollFinishedCallback != null) scrollFinishedCallback(ItemContainerGenerator.ContainerFromIndex(index) as FrameworkElement);
        }

        /// <summary>Scrolls the item's row into view.</summary>
        public void ScrollIntoView(object item)
        {
            ScrollIndexIntoView(base.Items.IndexOf(item));
        }
        public bool ShowGroupPanel { get; set; } = true;

        public void Select(IEnumerable items)
        {
            foreach (var item in items) SelectedItems.Add(item);
        }

        protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
        {
            _items.Clear();
            var list = newValue as IEnumerable;
            if (list != null) foreach (var item in list) _items.Add(item);
            var handler = DataLoaded;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected virtual void OnSelectionChanging(SelectionChangingEventArgs args)
        {
            var handler = SelectionChanging;
            if (handler != null) handler(this, args);
        }
    }

    /// <summary>Provides the commands that keys run in a grid.</summary>
    public interface IKeyboardCommandProvider
    {
        IEnumerable<ICommand> ProvideCommandsForKey(Key key);
    }

    /// <summary>The grid's default key handling: no commands of its own.</summary>
    public class DefaultKeyboardCommandProvider : IKeyboardCommandProvider
    {
        public DefaultKeyboardCommandProvider(GridViewDataControl dataControl) { }

        public virtual IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            return new List<ICommand>();
        }
    }

    /// <summary>A row or header row of the grid: a plain Control.</summary>
    public class GridViewRowItem : RadRowItem
    {
        /// <summary>The grid whose row this is.</summary>
        public GridViewDataControl GridViewDataControl { get { return ItemsControl.ItemsControlFromItemContainer(this) as GridViewDataControl; } }
        /// <summary>The row's cells (those in its visual tree).</summary>
        public IList<GridViewCellBase> Cells { get { return this.ChildrenOfType<GridViewCellBase>().ToList(); } }
    }

    /// <summary>A data row of the grid.</summary>
    public class GridViewRow : GridViewRowItem
    {
        public bool IsCurrent { get; set; }
        /// <summary>Whether the row's child rows show (149's grouping tree; the stand-in nests none).</summary>
        public bool IsExpanded { get; set; }
        /// <summary>Ends the row's edit without keeping it: the stand-in does not edit in rows, so there is none to cancel.</summary>
        public bool CancelEdit() { return false; }
    }

    /// <summary>The row the grid shows for adding an item (162's pricing schedule tests a cell's ParentRow for it).</summary>
    public class GridViewNewRow : GridViewRowItem
    {
    }

    /// <summary>Whether a row edit ended an edit of an existing item or the insert of a new one (for 162).</summary>
    public enum GridViewEditOperationType { None, Insert, Edit }

    /// <summary>What the grid pastes from the clipboard.</summary>
    [Flags]
    public enum GridViewClipboardPasteMode { None = 0, Enabled = 1 }

    /// <summary>What the grid copies to the clipboard.</summary>
    [Flags]
    public enum GridViewClipboardCopyMode { None = 0, Cells = 1 }

    /// <summary>Args of the grid's Copying and Pasting: Cancel stops the grid's own copy or paste.</summary>
    public class GridViewClipboardEventArgs : CancelEventArgs { }

    /// <summary>Args of AddingNewDataItem: the handler may give the item to add (for 162).</summary>
    public class GridViewAddingNewEventArgs : CancelEventArgs
    {
        public object NewObject { get; set; }
    }

    /// <summary>A cell of the grid: a plain ContentControl.</summary>
    public class GridViewCellBase : ContentControl
    {
        public static readonly RoutedEvent CellDoubleClickEvent =
            EventManager.RegisterRoutedEvent("CellDoubleClick", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(GridViewCellBase));

        /// <summary>Raised on a double click on the cell (149's quick entry and related items).</summary>
        public event EventHandler<RadRoutedEventArgs> CellDoubleClick { add { AddHandler(CellDoubleClickEvent, value); } remove { RemoveHandler(CellDoubleClickEvent, value); } }

        protected override void OnMouseDoubleClick(MouseButtonEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            RaiseEvent(new RadRoutedEventArgs(CellDoubleClickEvent, this));
        }

        public GridViewColumn Column { get; set; }
        public GridViewRowItem ParentRow { get; set; }
    }

    /// <summary>A data cell of the grid.</summary>
    public class GridViewCell : GridViewCellBase
    {
        public bool IsCurrent { get; set; }
        public bool IsInEditMode { get; set; }
        /// <summary>The value the cell shows.</summary>
        public object Value { get { return Content; } set { Content = value; } }
        /// <summary>The cell's column as a bound column (null for another kind).</summary>
        public GridViewBoundColumnBase DataColumn { get { return Column as GridViewBoundColumnBase; } }
        /// <summary>The cell's editor while it is in edit mode (its content), else null.</summary>
        public FrameworkElement GetEditingElement() { return IsInEditMode ? Content as FrameworkElement : null; }
        /// <summary>Ends the cell's edit, keeping it (the stand-in's editors write through their bindings).</summary>
        public bool CommitEdit() { IsInEditMode = false; return true; }
    }

    /// <summary>The header row of the grid.</summary>
    public class GridViewHeaderRow : GridViewRowItem { }

    /// <summary>A cell of a group's footer (070's worksheet menu looks for one under the click).</summary>
    public class GridViewGroupFooterCell : GridViewCellBase { }

    /// <summary>The header row of a group (070's payment worksheet styles it and looks its parts up by Tag): its group,
    /// whether it is expanded and whether it shows the column aggregates.</summary>
    public class GroupHeaderRow : GridViewRowItem
    {
        public IGroup Group { get; set; }
        public bool IsExpanded { get; set; }
        public bool ShowGroupHeaderColumnAggregates { get; set; }
    }

    /// <summary>How the grid lays out its groups.</summary>
    public enum GroupRenderMode { Nested, Flat }

    /// <summary>Args of the grid's GroupRowIsExpandedChanged: the group row.</summary>
    public class GroupRowEventArgs : EventArgs
    {
        public Control Row { get; set; }
    }

    /// <summary>A header cell of the grid.</summary>
    public class GridViewHeaderCell : GridViewCellBase
    {
        public GridViewColumn DataColumn { get { return Column; } }
    }

    /// <summary>The grid's scroll viewer: a plain ScrollViewer.</summary>
    public class GridViewScrollViewer : ScrollViewer { }

    /// <summary>The view model of a group header (Sketch.UI.Settings' converters read it): the value the items
    /// are grouped by.</summary>
    public class GroupViewModel
    {
        public object Header { get; set; }
    }
}
