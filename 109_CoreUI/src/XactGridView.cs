/*
 * Extends the Telerik grid to do four jobs. It keeps its selection in step with a bound collection
 * and reports header sorting through bindable properties. It saves and restores column layout, and
 * it routes the Delete key, the Enter key and double clicks to commands. Drag and drop runs
 * through bound commands: drag start asks SetPayload for data, drag over and drop ask
 * IfDropIsPossible through a callback, and a successful drop ends in DropComplete. The
 * _midChanging flag guards both directions of selection sync against echoing, and the static
 * DragCue and IsDraggingHeaderCell are shared by every instance.
 */
using Core.Data;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.Drawing;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.DragDrop;
using Core.Data.Res;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Collections.ObjectModel;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;

namespace Core.UI
{
    /// <summary>
    /// Pairs a guard with an action, so a key can be mapped to a command that runs only when the
    /// guard allows it.
    /// </summary>
    public struct CheckAndExecute
    {
        private Func<bool> _canExecute;
        private Action _execute;

        public CheckAndExecute(Func<bool> canExecute, Action execute)
        {
            _canExecute = canExecute;
            _execute = execute;
        }

        /// <summary>
        /// Returns true exactly when the guard passed and the action was run, and false when the
        /// guard said no.
        /// </summary>
        public bool Execute()
        {
            if (SysFunc.RunFunc(_canExecute, false))
            {
                SysAction.RunAction(_execute);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// The grid's own sorting, selection, layout and drag behaviour is routed through the
    /// dependency properties and handlers below.
    /// </summary>
    public class XactGridView : RadGridView
    {
        /// <summary>
        /// Written by OnSorting when a header is clicked. They hold the sort member path and
        /// direction, or an empty string when sorting is cleared.
        /// </summary>
        public static readonly DependencyProperty SortColumnProperty =
            DependencyProperty.Register("SortColumn", typeof(string), typeof(XactGridView), new PropertyMetadata(null));
        public static readonly DependencyProperty SortDecendingProperty =
            DependencyProperty.Register("SortDecending", typeof(bool), typeof(XactGridView), new PropertyMetadata(false));
        /// <summary>
        /// Works as a one-shot trigger. Setting it to true restores the default layout, and the
        /// callback then sets it back to false.
        /// </summary>
        public static readonly DependencyProperty LayoutNeedsResettingProperty =
            DependencyProperty.Register("LayoutNeedsResetting", typeof(bool), typeof(XactGridView), new PropertyMetadata(false, LayoutNeedsResettingCallback));
        public static readonly DependencyProperty RadContextMenuProperty =
            DependencyProperty.Register("RadContextMenu", typeof(RadContextMenu), typeof(XactGridView), new PropertyMetadata(null, OnContextMenuChanged));
        public static readonly DependencyProperty DeleteItemCommandProperty =
            DependencyProperty.Register("DeleteItemCommand", typeof(ICommand), typeof(XactGridView), new PropertyMetadata(null));
        public static readonly DependencyProperty ItemChosenCommandProperty =
            DependencyProperty.Register("ItemChosenCommand", typeof(ICommand), typeof(XactGridView), new PropertyMetadata(null));
        /// <summary>
        /// The bound selection collection, kept in step with SelectedItems in both directions by
        /// OnSelectionChanging and OnSelectionCollectionChanged.
        /// </summary>
        public static readonly DependencyProperty SelectionProperty =
            DependencyProperty.Register("Selection", typeof(ICollection<ISmartListRow>), typeof(XactGridView), new PropertyMetadata(null, PropertyChangedCallback));
        /// <summary>
        /// Payload holds the data offered by a drag started here. DataFiles holds the DataObject of
        /// a drag coming from outside, or a List&lt;string&gt; of file paths to drag out.
        /// </summary>
        public static readonly DependencyProperty PayloadProperty = DependencyProperty.Register("DragAndDropPayload", typeof(object), typeof(XactGridView), new PropertyMetadata(null));
        public static readonly DependencyProperty DataFilesProperty = DependencyProperty.Register("DragAndDropDataFiles", typeof(object), typeof(XactGridView), new PropertyMetadata(null));
        public static readonly DependencyProperty DragActionContentProperty = DependencyProperty.Register("DragActionContent", typeof(string), typeof(XactGridView), new PropertyMetadata(null));
        public static readonly DependencyProperty IsDroppingPossibleProperty = DependencyProperty.Register("IsDroppingPossible", typeof(bool), typeof(XactGridView), new PropertyMetadata(false));        
        /// <summary>
        /// These commands are invoked by the drag handlers, each with the event-args object or
        /// parameter shown at its call site.
        /// </summary>
        public static readonly DependencyProperty SetPayloadProperty = DependencyProperty.Register("SetPayload", typeof(ICommand), typeof(XactGridView), new PropertyMetadata(null));
        public static readonly DependencyProperty DoDropFilesProperty = DependencyProperty.Register("DoDropFiles", typeof(ICommand), typeof(XactGridView), new PropertyMetadata(null));
        public static readonly DependencyProperty IfDropIsPossibleProperty = DependencyProperty.Register("IfDropIsPossible", typeof(ICommand), typeof(XactGridView), new PropertyMetadata(null));
        public static readonly DependencyProperty DraggingOverBlankAreaProperty = DependencyProperty.Register("DraggingOverBlankArea", typeof(ICommand), typeof(XactGridView), new PropertyMetadata(null));
        public static readonly DependencyProperty DraggingOverRowProperty = DependencyProperty.Register("DraggingOverRow", typeof(ICommand), typeof(XactGridView), new PropertyMetadata(null));

        /// <summary>
        /// Resource key searched for by FindDragCueTemplate.
        /// </summary>
        private readonly string DRAG_CUE_TEMPLATE_NAME;
        /// <summary>
        /// Captured at the first Loaded and restored by ResetLayout; stays null until the grid has
        /// loaded.
        /// </summary>
        private ColumnsDoc defaultLayout = null;
        /// <summary>
        /// Set around every selection change the code makes itself, so the change is not copied
        /// back the other way and does not recurse.
        /// </summary>
        private bool _midChanging;

        /// <summary>
        /// Raised by DropComplete after each drop that IfDropIsPossible allowed.
        /// </summary>
        public event EventHandler DoDrop;

        public XactGridView()
        {
            DRAG_CUE_TEMPLATE_NAME = "DragCueTemplate";

            Loaded += XactGridView_Loaded;
            Sorting += OnSorting;
            // Both keys check for a null command and for CanExecute(null) before executing with a
            // null parameter.
            var keyboardCommandMap = new Dictionary<Key, CheckAndExecute>
            {
                { Key.Delete, new CheckAndExecute(()=>DeleteItemCommand != null && DeleteItemCommand.CanExecute(null),  ()=>DeleteItemCommand.Execute(null)) },
                { Key.Enter, new CheckAndExecute(()=>ItemChosenCommand != null && ItemChosenCommand.CanExecute(null), ()=>ItemChosenCommand.Execute(null)) },
            };

            this.KeyboardCommandProvider = new XactGridKeyboardCommandProvider(this, keyboardCommandMap);

            InitDragAndDrop();

            // Passing true as the last argument means the handler also runs when a child element
            // has already marked the click handled, so double clicks on rows still reach it.
            this.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(XactGridView_MouseLeftButtonDown), true);
        }

        /// <summary>
        /// A new items source gets the bound Selection applied to it. The flag stops
        /// OnSelectionChanging from writing that change back into Selection.
        /// </summary>
        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);

            if (this.Selection != null)
            {
                _midChanging = true;
                this.Select(this.Selection);
                _midChanging = false;
            }
        }

        /// <summary>
        /// Needs a second click and a selected item, so a double click on empty space does not fire
        /// the command.
        /// </summary>
        private void XactGridView_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Raise the command when double clicked.
            if(e.ClickCount == 2 && this.SelectedItem != null && ItemChosenCommand != null && ItemChosenCommand.CanExecute(null))
                ItemChosenCommand.Execute(null);
        }

        /// <summary>
        /// Example: a column with SortMemberPath "Name" moving to Descending sets SortColumn to
        /// "Name" and SortDecending to true; moving to None gives an empty string and false. The
        /// event is then marked handled.
        /// </summary>
        private void OnSorting(object sender, GridViewSortingEventArgs gridViewSortingEventArgs)
        {
            SortColumn = gridViewSortingEventArgs.NewSortingState == SortingState.None ? string.Empty : gridViewSortingEventArgs.Column.SortMemberPath;
            SortDecending = gridViewSortingEventArgs.NewSortingState == SortingState.Descending;
            gridViewSortingEventArgs.Handled = true;
        }

        /// <summary>
        /// Detaches only the Loaded and Sorting handlers attached in the constructor.
        /// </summary>
        protected void CleanUp()
        {
            Loaded -= XactGridView_Loaded;
            Sorting -= OnSorting;
        }

        /// <summary>
        /// Loaded can fire again after re-parenting. The null check keeps the layout from the first
        /// load as the default.
        /// </summary>
        private void XactGridView_Loaded(object sender, RoutedEventArgs e)
        {
            if (defaultLayout == null)
            {
                defaultLayout = GetLayout();
            }
        }

        public string SortColumn
        {
            get { return (string) GetValue(SortColumnProperty); }
            set { SetValue(SortColumnProperty, value); }
        }

        public bool SortDecending
        {
            get { return (bool) GetValue(SortDecendingProperty); }
            set { SetValue(SortDecendingProperty, value); }
        }

        /// <summary>
        /// Acts only on a false-to-true change. Resetting the property to false re-enters this
        /// callback with NewValue false, which fails the test, so there is no loop and the next
        /// true triggers again.
        /// </summary>
        private static void LayoutNeedsResettingCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var grid = dependencyObject as XactGridView;
            if (grid != null && (bool) dependencyPropertyChangedEventArgs.NewValue && !(bool) dependencyPropertyChangedEventArgs.OldValue)
            {
                grid.ResetLayout();
                grid.LayoutNeedsResetting = false;
            }
        }

        /// <summary>
        /// Does nothing until Loaded has captured a default layout.
        /// </summary>
        protected virtual void ResetLayout()
        {
            if (defaultLayout != null)
            {
                LoadLayout(defaultLayout);
            }
        }

        public bool LayoutNeedsResetting
        {
            get { return (bool) GetValue(LayoutNeedsResettingProperty); }
            set { SetValue(LayoutNeedsResettingProperty, value); }
        }

        public ICommand DeleteItemCommand
        {
            get { return (ICommand)GetValue(DeleteItemCommandProperty); }
            set { SetValue(DeleteItemCommandProperty, value); }
        }

        public ICommand ItemChosenCommand
        {
            get { return (ICommand)GetValue(ItemChosenCommandProperty); }
            set { SetValue(ItemChosenCommandProperty, value); }
        }

        public RadContextMenu RadContextMenu
        {
            get { return (RadContextMenu)GetValue(RadContextMenuProperty); }
            set { SetValue(RadContextMenuProperty, value); }
        }

        /// <summary>
        /// Example: an unnamed menu on a grid named "Orders" becomes "Orders_contextMenu". The grid
        /// is used without a null check, so this assumes the property is only set on this type.
        /// </summary>
        private static void OnContextMenuChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var grid = dependencyObject as XactGridView;
            var contextMenu = e.NewValue as RadContextMenu;
            if (contextMenu != null && string.IsNullOrEmpty(contextMenu.Name))
                contextMenu.Name = grid.Name + "_contextMenu";//This is because RadContextMenu.SetContextMenu requires the context menu to have a name that is not null or empty.
            RadContextMenu.SetContextMenu(grid, contextMenu);
        }

        /// <summary>
        /// Copies a user-driven selection change into the bound Selection. Batch notifications are
        /// suppressed so listeners see one update, and the flag keeps OnSelectionCollectionChanged
        /// from reselecting mid-update.
        /// </summary>
        protected override void OnSelectionChanging(SelectionChangingEventArgs args)
        {
            if (_midChanging == false && Selection != null)
            {
                if (Selection is BatchObservableCollection<ISmartListRow>)
                {
                    (Selection as BatchObservableCollection<ISmartListRow>).SuppressNotifications();
                }

                _midChanging = true;
                foreach (ISmartListRow item in args.RemovedItems)
                {
                    Selection.Remove(item);
                }
                // Drops any entry not in SelectedItems. Example: Selection [A,B,C] with [A,C]
                // selected removes B at i=1, and --i makes the loop re-check index 1, which now
                // holds C.
                for (int i=0; i<Selection.Count; i++)
                {
                    if (!this.SelectedItems.Contains(Selection.ElementAt(i)))
                    {
                        Selection.Remove(Selection.ElementAt(i));
                        --i;
                    }
                }
                // The Contains check keeps an item from appearing twice in Selection.
                foreach (ISmartListRow item in args.AddedItems)
                {
                    if (!Selection.Contains(item))
                    {
                        Selection.Add(item);
                    }
                }

                if (Selection is BatchObservableCollection<ISmartListRow>)
                {
                    (Selection as BatchObservableCollection<ISmartListRow>).StopSuppressingNotifications();
                }

                // Pushes the Selection value to its binding source, when one is bound, so the view
                // model sees the result.
                var selectionBinding = this.GetBindingExpression(SelectionProperty);
                if (selectionBinding != null)
                    selectionBinding.UpdateSource();
                _midChanging = false;
            }
        }

        /// <summary>
        /// Moves the CollectionChanged subscription from the old collection to the new one, then
        /// selects every item of the new collection in the grid under the flag.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var grid = dependencyObject as XactGridView;
            if (dependencyPropertyChangedEventArgs.OldValue is ObservableCollection<ISmartListRow>)
            {
                var oldList = dependencyPropertyChangedEventArgs.OldValue as ObservableCollection<ISmartListRow>;
                oldList.CollectionChanged -= grid.OnSelectionCollectionChanged;
            }
            if (dependencyPropertyChangedEventArgs.NewValue is ObservableCollection<ISmartListRow>)
            {
                var newList = dependencyPropertyChangedEventArgs.NewValue as ObservableCollection<ISmartListRow>;
                newList.CollectionChanged += grid.OnSelectionCollectionChanged;
            }
            var value = dependencyPropertyChangedEventArgs.NewValue as ICollection<ISmartListRow>;
            if (grid != null && value != null)
            {
                grid._midChanging = true;
                foreach (ISmartListRow item in value)
                {
                    grid.SelectedItems.Add(item);
                }
                grid._midChanging = false;
            }
        }
        /// <summary>
        /// Handles a change to the bound collection made from outside by reselecting the grid from
        /// it. While the flag is set, for example during OnSelectionChanging, the change is
        /// ignored.
        /// </summary>
        private void OnSelectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (_midChanging == false)
            {
                _midChanging = true;
                this.Select(this.Selection);
                _midChanging = false;
            }
        }

        public ICollection<ISmartListRow> Selection
        {
            get { return (ICollection<ISmartListRow>)GetValue(SelectionProperty); }
            set { SetValue(SelectionProperty, value); }
        }

        /// <summary>
        /// Records each column's state by position. Auto width is stored as 0 and star width as 1,
        /// both with IsAutoWidth true; pixel widths truncate, so 120.6 becomes 120. Hidden is
        /// filled from IsVisible, and LoadLayout reads it back into IsVisible.
        /// </summary>
        public ColumnsDoc GetLayout()
        {
            var cd = new ColumnsDoc();

            int i = 0;
            foreach (var ev in Columns)
            {
                ColumnDoc doc = new ColumnDoc()
                {
                    Width = (int) (ev.Width.IsAuto ? 0d : ev.Width.IsStar ? 1d : ev.Width.DesiredValue),
                    IsAutoWidth = ev.Width.IsAuto || ev.Width.IsStar,
                    VisibleIndex = ev.DisplayIndex < 0 ? i : ev.DisplayIndex,
                    ColNum = i++,
                    Hidden = ev.IsVisible
                };
                cd.Add(doc);
            }
            return cd;
        }

        /// <summary>
        /// Applies a saved document by indexing Columns with ColNum, so it must come from a grid
        /// with the same columns in the same order.
        /// </summary>
        public void LoadLayout(ColumnsDoc columns)
        {
            foreach (ColumnDoc parameter in columns)
            {
                // Decodes widths: IsAutoWidth with Width 0 gives Auto, IsAutoWidth with any other
                // value gives Star (1 gives 1*), and anything else gives Pixel.
                Columns[parameter.ColNum].Width = new GridViewLength(parameter.Width, parameter.IsAutoWidth
                    ? parameter.Width == 0 ? GridViewLengthUnitType.Auto : GridViewLengthUnitType.Star
                    : GridViewLengthUnitType.Pixel);
                Columns[parameter.ColNum].DisplayIndex = parameter.VisibleIndex;
                Columns[parameter.ColNum].IsVisible = parameter.Hidden;
            }
        }

        public object DragAndDropPayload
        {
            get { return GetValue(PayloadProperty); }
            set { SetValue(PayloadProperty, value); }
        }

        //Used to store .NET drop data (system-level object).
        public object DragAndDropDataFiles
        {
            get { return GetValue(DataFilesProperty); }
            set { SetValue(DataFilesProperty, value); }
        }

        /// <summary>
        /// Tooltip text shown on the drag cue while a drop is possible; cleared over the no-drop
        /// border.
        /// </summary>
        public string DragActionContent
        {
            get { return (string)GetValue(DragActionContentProperty); }
            set { SetValue(DragActionContentProperty, value); }
        }

        public bool IsDroppingPossible
        {
            get { return (bool)GetValue(IsDroppingPossibleProperty); }
            set { SetValue(IsDroppingPossibleProperty, value); }
        }

        /// <summary>
        /// Enables dragging out of the grid and hooks the stages of a drag: initialize, preview
        /// over, over, leave, drop and completed.
        /// </summary>
        private void InitDragAndDrop()
        {
            DragDropManager.SetAllowDrag(this, true);
            DragDropManager.AddDragInitializeHandler(this, OnDragInitialize);
            DragDropManager.AddPreviewDragOverHandler(this, OnPreviewDragOverHandler);
            DragDropManager.AddDragOverHandler(this, OnDragOver);
            DragDropManager.AddDragLeaveHandler(this, OnDragLeaveHandler);
            DragDropManager.AddDropHandler(this, OnDropHandler);
            DragDropManager.AddDragDropCompletedHandler(this, OnDragDropCompleteHandler);
        }

        /// <summary>
        /// Executed with a SetPayloadEventArgs whose callback receives true when a payload was set.
        /// Only then does the drag get data and a visual.
        /// </summary>
        public ICommand SetPayload
        {
            get { return (ICommand)GetValue(SetPayloadProperty); }
            set { SetValue(SetPayloadProperty, value); }
        }

        public ICommand DoDropFiles
        {
            get { return (ICommand)GetValue(DoDropFilesProperty); }
            set { SetValue(DoDropFilesProperty, value); }
        }

        /// <summary>
        /// Executed with a callback that receives whether a drop is allowed, together with whether
        /// the drag began in this grid.
        /// </summary>
        public ICommand IfDropIsPossible
        {
            get { return (ICommand)GetValue(IfDropIsPossibleProperty); }
            set { SetValue(IfDropIsPossibleProperty, value); }
        }

        public ICommand DraggingOverBlankArea
        {
            get { return (ICommand)GetValue(DraggingOverBlankAreaProperty); }
            set { SetValue(DraggingOverBlankAreaProperty, value); }
        }

        public ICommand DraggingOverRow
        {
            get { return (ICommand)GetValue(DraggingOverRowProperty); }
            set { SetValue(DraggingOverRowProperty, value); }
        }

        /// <summary>
        /// Static, so the cue built by the grid that started a drag is the one that other grids
        /// update during drag over. It is cleared when a drag completes.
        /// </summary>
        public static TreeViewDragCue DragCue;
        /// <summary>
        /// Set by a successful drag initialize and cleared on completion. It separates a drag
        /// started here from data dragged in from outside.
        /// </summary>
        public bool IsDragInitialized { get; set; }
        public bool IsDragStartedByMyself { get; set; }


        /// <summary>
        /// While true, every drag handler returns early. The completion handler clears it and skips
        /// the normal reset.
        /// </summary>
        public static bool IsDraggingHeaderCell = false;

        /// <summary>
        /// Clears the per-drag flags and the shared cue, so the next drag starts fresh.
        /// </summary>
        private void OnDragDropCompleteHandler(object sender, DragDropCompletedEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                IsDraggingHeaderCell = false;
                return;
            }
            IsDragStartedByMyself = false;
            DragCue = null;
            IsDragInitialized = false;
        }

        /// <summary>
        /// Asks IfDropIsPossible again at drop time and calls DropComplete only if the callback
        /// says yes. With no command bound, a drop does nothing.
        /// </summary>
        private void OnDropHandler(object sender, DragEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                return;
            }

            ICommand ifPossible = IfDropIsPossible;

            if (ifPossible != null)
            {
                ifPossible.Execute(new IfDropIsPossibleEventArgs((bool isPossible) => { if (isPossible) { DropComplete(); } }
                                                                , IsDragStartedByMyself));
            }
        }

        /// <summary>
        /// Hides the cue tooltip. For a drag from outside, it forgets the captured data so
        /// OnDragOver captures it afresh on re-entry.
        /// </summary>
        private void OnDragLeaveHandler(object sender, DragEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                return;
            }

            if (DragCue != null)
            {
                DragCue.DragTooltipVisibility = Visibility.Collapsed;
            }
            if (!IsDragInitialized)
            {
                DragAndDropDataFiles = null;
            }
        }

        /// <summary>
        /// Over an element whose data context is a row, DraggingOverRow runs with the sender.
        /// Otherwise the pointer must lie inside an inner margin: for a 400x300 grid, Y in [10,250)
        /// and X in (10,385). Outside that margin it is a no-drop region.
        /// </summary>
        private void OnPreviewDragOverHandler(object sender, DragEventArgs e)
        {

            if (IsDraggingHeaderCell)
            {
                return;
            }
            var fe = e.OriginalSource as FrameworkElement;

            if (fe != null && fe.DataContext is ISmartListRow)
            {
                if (DraggingOverRow != null)
                    DraggingOverRow.Execute(sender);
                return;
            }

            Point position = e.GetPosition(this);

            if ((position.Y >= 10 && position.Y < (this.ActualHeight - 50)) && (position.X > 10 && position.X < (this.ActualWidth - 15)))
            {
                if (DraggingOverBlankArea != null)
                    DraggingOverBlankArea.Execute(null);
            }
            else
            {
                DraggingOverNoDropRegion();
                e.Effects = DragDropEffects.None;
                return;
            }
            return;
        }

        /// <summary>
        /// The drag must come from outside the application, with no payload, no initialized drag
        /// here and nothing yet captured. Then its DataObject is stored so DropComplete can pass it
        /// on.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                return;
            }

            if (DragAndDropPayload == null && e.Data != null && !IsDragInitialized && DragAndDropDataFiles == null)
            {
                DataObject dataFiles = e.Data as DataObject;
                if (dataFiles != null)
                {
                    DragAndDropDataFiles = dataFiles;
                }
            }

            if (IfDropIsPossible != null)
            {
                // Copy or Move is allowed when the callback says yes, and None when it says no. On
                // yes, the cue shows DragActionContent as a tooltip, or hides the tooltip when
                // that is empty.
                IfDropIsPossible.Execute(new IfDropIsPossibleEventArgs((bool isPossible) =>
                    {
                        e.Effects = isPossible ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
                        if (isPossible && DragCue != null)
                        {
                            DragCue.IsDropPossible = true;
                            if (!string.IsNullOrEmpty(DragActionContent))
                            {
                                DragCue.DragTooltipVisibility = Visibility.Visible;
                                DragCue.DragTooltipContent = DragActionContent;
                            }
                            else
                                DragCue.DragTooltipVisibility = Visibility.Collapsed;
                        }
                    },
                    IsDragStartedByMyself));
            }
            e.Handled = true;
            return;
        }

        /// <summary>
        /// Builds the drag data and visual only inside the SetPayload callback. The event is marked
        /// handled whether or not a payload was set.
        /// </summary>
        private void OnDragInitialize(object sender, [NotNull] DragInitializeEventArgs args)
        {
            if (SetPayload != null)
            {
                SetPayload.Execute(new SetPayloadEventArgs((bool success) =>
                {
                    if (success)
                    {
                        Cursor cursor = Cursor;
                        IsDragInitialized = true;
                        IsDragStartedByMyself = true;
                        args.AllowedEffects = DragDropEffects.All;
                        // A List<string> in DragAndDropDataFiles is sent as a FileDrop of those
                        // paths. Otherwise the payload object is wrapped directly.
                        var data = DragAndDropDataFiles as List<string>;
                        if (data != null)
                        {
                            Cursor = cursor;
                            args.Data = new DataObject(DataFormats.FileDrop, data.ToArray(), true);
                        }
                        else
                        {
                            Cursor = cursor;
                            args.Data = new DataObject(DragAndDropPayload);
                        }
                        // With a cue template, the visual is a cue listing the payload items.
                        // Without one, it is text from RS: the singular form for exactly one row,
                        // the plural otherwise.
                        var dataTemplate = FindDragCueTemplate();
                        if (dataTemplate != null)
                        {
                            DragCue = new TreeViewDragCue
                            {
                                ItemsSource = DragAndDropPayload as IEnumerable,
                                ItemTemplate = FindDragCueTemplate(),
                                DropImpossibleIconTemplate = new DataTemplate()
                            };
                            args.DragVisual = DragCue;
                        }
                        else
                        {
                            int rowCount = GetRowCount(args.Data as IEnumerable);
                            args.DragVisual = rowCount == 1 ? RS._0_SELECTED_ROW(rowCount) : RS._0_SELECTED_ROWS(rowCount);
                        }

                        if (DragCue != null)
                            DragCue.SetValue(StyleManager.ThemeProperty, DefaultStyle.APP_THEME);
                        // Places the drag visual 10 px right of and 3 px below the point where the
                        // drag started.
                        args.DragVisualOffset = new Point(args.RelativeStartPoint.X + 10, args.RelativeStartPoint.Y + 3);
                    }
                }));
            }

            args.Handled = true;
        }

        /// <summary>
        /// Searches top-level application resources first, then the merged dictionaries in order,
        /// stopping at the first match. Returns null when the key is absent or its value is not a
        /// DataTemplate.
        /// </summary>
        private DataTemplate FindDragCueTemplate()
        {
            DataTemplate dataTemplate = null;
            if (Application.Current.Resources.Contains(DRAG_CUE_TEMPLATE_NAME))
            {
                dataTemplate = Application.Current.Resources[DRAG_CUE_TEMPLATE_NAME] as DataTemplate;
            }
            else
            {
                foreach (var dictionary in Application.Current.Resources.MergedDictionaries)
                {
                    if (dictionary.Contains(DRAG_CUE_TEMPLATE_NAME))
                    {
                        dataTemplate = dictionary[DRAG_CUE_TEMPLATE_NAME] as DataTemplate;
                        break;
                    }
                }
            }
            return dataTemplate;
        }

        /// <summary>
        /// Counts by full enumeration, so three items give 3. A null argument counts as 1.
        /// </summary>
        private int GetRowCount(System.Collections.IEnumerable data)
        {
            int count = 0;
            if (data != null)
            {
                IEnumerator enumerator = data.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ++count;
                }
            }
            else
                count = 1;
            return count;
        }

        /// <summary>
        /// Marks the pointer as outside the drop area and clears the tooltip text.
        /// </summary>
        internal void DraggingOverNoDropRegion()
        {
            this.IsDroppingPossible = false;
            this.DragActionContent = string.Empty;
        }

        /// <summary>
        /// Hands a DataObject captured from an outside drag to DoDropFiles, then raises DoDrop. For
        /// drags that did not start here, it clears both stored values.
        /// </summary>
        public void DropComplete()
        {
            DataObject dataObject = DragAndDropDataFiles as DataObject;
            if (dataObject != null)
            {
                if (DoDropFiles != null)
                {
                    DoDropFiles.Execute(new DoDropFilesEventArgs(dataObject));
                }
            }
            // Copied to a local first, so a handler removed after the null check cannot cause a
            // null call.
            var handler = DoDrop;
            if(handler != null)
                handler(this, new EventArgs());
            if (!IsDragInitialized)
            {
                DragAndDropDataFiles = null;
                DragAndDropPayload = null;
            }
        }
    }
}
