/*
 * Wraps a RadGridView, a data pager and a search box into a list that fetches one page of rows at
 * a time from an IPagedSmartListDataHandler. GetData turns the search text, sort column and
 * current page into query parameters. The handler answers through GetPagedDataCompleted, which
 * fills the grid, updates the pager and restores or picks a selection. The first fetch waits until
 * both the template has loaded and a data handler is set, tracked by two bit flags. Column layout
 * is saved through an application-wide setting manager, and drag and drop and keyboard shortcuts
 * are routed through events and an inner command provider.
 */
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Interface;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.DragDrop;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;

namespace Core.UI.WPF
{
    public class PagedSmartList : Control, IPagedSmartList
    {
        //Private Fields

        public event EventHandler<GridViewDeletingEventArgs> DeleteKeyPressedEvent;

        /// <summary>
        /// Sort member path sent to the data handler as SortColumn. SetSort keeps it empty whenever
        /// the sort state is None, so an empty value means unsorted.
        /// </summary>
        private string _sortOn = String.Empty;
        private string _lastSearch;

        /// <summary>
        /// Bits of _initialLoadReadyFlags. GRID_READY is set once SetData has run on Loaded, and
        /// DATAHANDLER_READY while a DataHandler is attached. GetData sends nothing until both are
        /// set, so ALL_READY (3) means the first fetch may go out.
        /// </summary>
        public const int INITIAL_LOAD_GRID_READY = 1;
        public const int INITIAL_LOAD_DATAHANDLER_READY = 2;
        public const int INITIAL_LOAD_ALL_READY = INITIAL_LOAD_GRID_READY | INITIAL_LOAD_DATAHANDLER_READY;
        /// <summary>
        /// SetData and OnDataHandlerChanged each set their bit and then call GetData(0). Whichever
        /// runs second sends the first page query, whatever the order of the two. Setting
        /// DataHandler back to null clears its bit again.
        /// </summary>
        private int _initialLoadReadyFlags = 0;

        /// <summary>
        /// Quiet time in milliseconds that HandleSearchTiming waits after the last keystroke before
        /// searching. It is 300 when the text has three or more characters and 1000 for shorter
        /// text, each times 3 when SlowSearch is set (900 and 3000).
        /// </summary>
        private const int SEARCH_WAIT = 300;
        private const int SHORT_TEXT_SEARCH_WAIT = 1000;
        private const int SLOW_SEARCH_MULTIPLIER = 3;

        /// <summary>
        /// BuildHeaderContextMenu places the restore, hide and show-all entries first. OnShowAll
        /// skips this many entries, so it hides only the per-column show entries.
        /// </summary>
        private const int StandardHeaderContextMenuItemsCount = 3;

        /// <summary>
        /// Resource key looked up first in the application resources and then in their merged
        /// dictionaries.
        /// </summary>
        private readonly string DRAG_CUE_TEMPLATE_NAME = "DragCueTemplate";

        private ICommand _refreshCommand;
        /// <summary>
        /// Row index to scroll to once the grid becomes enabled. Int32.MinValue means no scroll is
        /// pending.
        /// </summary>
        private int _whenEnabledScrollToIndex = Int32.MinValue;

        private event EventHandler<RowEventArgs> RowActivatedEvent;

        //UI ELEMENTS
        private RadContextMenu _contextMenu;
        private RadGridView _gridView;
        private RadDataPager _dataPager;
        private Xm8ItemsControl _searchbarButtonList;
        private Xm8ItemsControl _buttonList;
        private Grid _searchGrid;
        private TextBox _searchText;
        private Xm8RadBusyIndicator _busyIndicator;
        private RadButton _clearSearchButton;
        private LinkLabelView _noneSelectionLink;

        //Properties

        public Core.MP.Model.SmartListModel.SmartListIDEnum SmartListID { get; set; }

        private RadContextMenu GridContextMenu
        {
            // Created on first use, so OnApplyTemplate, SetData and the opening handler all work
            // on one menu instance.
            get { return _contextMenu ?? (_contextMenu = new RadContextMenu()); }
        }

        /// <summary>
        /// Entries rebuilt by BuildHeaderContextMenu each time the menu opens on a column header.
        /// </summary>
        private ObservableCollection<ContextMenuController> _headerContextMenu = new ObservableCollection<ContextMenuController>();
        /// <summary>
        /// Columns declared on the list itself. OnApplyTemplate copies them into the grid and makes
        /// each one sortable only when it has a SortMemberPath.
        /// </summary>
        private ObservableCollection<GridViewColumn> _columns = new ObservableCollection<GridViewColumn>();
        public ObservableCollection<GridViewColumn> Columns { get { return _columns; } }
        /// <summary>
        /// Plain element lists used as the ItemsSource of the two button rows. A non-null
        /// SearchbarButtonItemsSource or ButtonItemsSource replaces them.
        /// </summary>
        public List<FrameworkElement> _searchbarButtons = new List<FrameworkElement>();
        public List<FrameworkElement> _buttons = new List<FrameworkElement>();

        /// <summary>
        /// Cleared while saved or default column settings are loaded into the grid. The column
        /// events raised by that load then do not count as user changes and are not saved back.
        /// </summary>
        private bool _allowSaveGridChanges = true;
        /// <summary>
        /// Layout captured from the grid in SetData with every column set to auto width.
        /// OnRestoreDefaults loads it back.
        /// </summary>
        private ViewDoc _viewDefaults;
        /// <summary>
        /// Last layout loaded from or saved to the setting manager. SaveSmartListSettings writes
        /// only when the grid's layout differs from it.
        /// </summary>
        private ViewDoc _currentViewSettings;
        /// <summary>
        /// Set by GridUIChanged and cleared after each load or save attempt. SaveSmartListSettings
        /// does nothing while it is false.
        /// </summary>
        private bool _gridUIHasChanged;

        /// <summary>
        /// When true and the list had no selection before a fetch, the first row is selected, or
        /// the last row after Ctrl+End.
        /// </summary>
        public bool AllowAutoSelect { get; set; }

       // Dependency Properties

        public static readonly DependencyProperty SearchbarButtonItemsSourceProperty =
        DependencyProperty.Register(
        "SearchbarButtonItemsSource",
        typeof(ObservableCollection<BaseController>),
        typeof(PagedSmartList),
        new PropertyMetadata(null, OnSearchbarButtonItemsSourceChanged));

        /// <summary>
        /// Binds the search-bar button row to the controllers through a ButtonTemplateSelector.
        /// Before the template is applied the part is null and nothing happens; OnApplyTemplate
        /// calls this again with the current value. A null new value leaves the row as it was.
        /// </summary>
        private static void OnSearchbarButtonItemsSourceChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            PagedSmartList pagedSmartList = d as PagedSmartList;
            if (pagedSmartList != null)
            {
                //set button item template
                Xm8ItemsControl buttonList = pagedSmartList._searchbarButtonList;
                if ((e.NewValue != null) && (buttonList != null))
                {
                    buttonList.ItemTemplateSelector = new ButtonTemplateSelector();
                    buttonList.SetValue(Xm8ItemsControl.ItemsSourceProperty, e.NewValue);
                }
            }
        }

        public static readonly DependencyProperty ButtonItemsSourceProperty =
        DependencyProperty.Register(
        "ButtonItemsSource",
        typeof(ObservableCollection<BaseController>),
        typeof(PagedSmartList),
        new PropertyMetadata(null, OnButtonItemsSourceChanged));

        /// <summary>
        /// Does the same as the search-bar callback, for the main button row.
        /// </summary>
        private static void OnButtonItemsSourceChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            PagedSmartList pagedSmartList = d as PagedSmartList;
            if (pagedSmartList != null)
            {
                //set button item template
                Xm8ItemsControl menuButtonList = pagedSmartList._buttonList;
                if ((e.NewValue != null) && (menuButtonList != null))
                {
                    menuButtonList.ItemTemplateSelector = new ButtonTemplateSelector();
                    menuButtonList.SetValue(Xm8ItemsControl.ItemsSourceProperty, e.NewValue);
                }
            }
        }

        public ObservableCollection<BaseController> ButtonItemsSource
        {
            get { return (ObservableCollection<BaseController>)GetValue(ButtonItemsSourceProperty); }
            set { SetValue(ButtonItemsSourceProperty, value); }
        }

        public ObservableCollection<BaseController> SearchbarButtonItemsSource
        {
            get { return (ObservableCollection<BaseController>)GetValue(SearchbarButtonItemsSourceProperty); }
            set { SetValue(SearchbarButtonItemsSourceProperty, value); }
        }

        public List<FrameworkElement> SearchBarButtons { get { return _searchbarButtons; } }

        public List<FrameworkElement> Buttons { get { return _buttons; } }

       

        /// <summary>
        /// Setting this property does NOT cause the button to fire, it just tells the grid's keyboard
        /// command provider which key to "listen for" to invoke the button.
        /// </summary>
        public static readonly DependencyProperty ButtonFiredOnKeyPressProperty =
        DependencyProperty.RegisterAttached(
        "ButtonFiredOnKeyPress",
        typeof(Key),
        typeof(PagedSmartList),
        new PropertyMetadata(Key.None, OnButtonFiredOnKeyPressChanged));

        /// <summary>
        /// Keeps the grid's keyboard provider in step when a button's key changes. The old key's
        /// entry is dropped only if it still points at this button, and then the new key is mapped
        /// to it. Nothing happens for a non-Button, for a button outside a PagedSmartList, or
        /// before the grid and its provider exist. Keys on buttons already in the button row at
        /// that point are read by the provider's constructor instead.
        /// </summary>
        private static void OnButtonFiredOnKeyPressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = d as Button;
            if (button == null)
            {
                return;
            }
            var pagedList = button.ParentOfType<PagedSmartList>();
            if (pagedList == null || pagedList._gridView == null)
            {
                return;
            }
            var provider = pagedList._gridView.KeyboardCommandProvider as InternalKeyboardCommandProvider;
            if (provider == null)
            {
                return;
            }
            if ((Key)e.OldValue != Key.None)
            {
                provider.RemoveButtonFromDictionary((Key)e.OldValue, button);
            }
            provider.SetButtonInDictionary((Key)e.NewValue, button);
        }

        public static Key GetButtonFiredOnKeyPress([NotNull] DependencyObject obj)
        {
            return (Key)obj.GetValue(ButtonFiredOnKeyPressProperty);
        }

        public static void SetButtonFiredOnKeyPress([NotNull] DependencyObject obj, Key value)
        {
            obj.SetValue(ButtonFiredOnKeyPressProperty, value);
        }

        public static readonly DependencyProperty SelectNoneCommandProperty =
        DependencyProperty.Register(
        "SelectNoneCommand",
        typeof(ICommand),
        typeof(PagedSmartList),
        new PropertyMetadata(null, OnNoneCommandChanged));

        public ICommand SelectNoneCommand
        {
            get { return (ICommand)GetValue(SelectNoneCommandProperty); }
            set { SetValue(SelectNoneCommandProperty, value); }
        }

        /// <summary>
        /// Shows the select-none link only while a command is set.
        /// </summary>
        private static void OnNoneCommandChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            var smartlist = d as PagedSmartList;
            if ((smartlist != null) && (smartlist._noneSelectionLink != null))
            {
                smartlist._noneSelectionLink.Visibility = e.NewValue != null ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Content shown in the list's header beside its search bar (written from its caller: Ixrerio.UI.DataTransfer's
        /// project selection places an instance drop-down there); the control's template presents it.
        /// </summary>
        public static readonly DependencyProperty HeaderContentProperty =
        DependencyProperty.Register(
        "HeaderContent",
        typeof(object),
        typeof(PagedSmartList),
        new PropertyMetadata(null));

        public object HeaderContent
        {
            get { return GetValue(HeaderContentProperty); }
            set { SetValue(HeaderContentProperty, value); }
        }

        public static readonly DependencyProperty SelectNoneTextProperty =
        DependencyProperty.Register(
        "SelectNoneText",
        typeof(string),
        typeof(PagedSmartList),
        new PropertyMetadata("", OnNoneTextChanged));

        public string SelectNoneText
        {
            get { return (string)GetValue(SelectNoneTextProperty); }
            set { SetValue(SelectNoneTextProperty, value); }
        }

        /// <summary>
        /// Copies the new text into the link once the template part exists. OnApplyTemplate copies
        /// whatever value is present at that time.
        /// </summary>
        private static void OnNoneTextChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            if (d is PagedSmartList)
            {
                var smartlist = d as PagedSmartList;
                if ((smartlist != null) && (smartlist._noneSelectionLink != null))
                {
                    smartlist._noneSelectionLink.Text = e.NewValue.ToString();
                }
            }
        }

        public ICommand RefreshCommand
        {
            // Created once. Executing it reloads the current page through HandleRefreshData, the
            // same way a manual refresh does.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(() => HandleRefreshData(this, new RefreshPagedDataEventArgs(RefreshPagedDataEventArgs.RefreshReason.TriggerManual, null)))); }
        }

         //context menu content: is a collection of Telerik.Windows.Controls.RadMenuItem
        public static readonly DependencyProperty ContextMenuItemsProperty =
        DependencyProperty.Register(
        "ContextMenuItems",
        typeof(IList),
        typeof(PagedSmartList),
        new PropertyMetadata(null));

        public IList ContextMenuItems
        {
            get { return (IList)GetValue(ContextMenuItemsProperty); }
            set { SetValue(ContextMenuItemsProperty, value); }
        }

        public static readonly DependencyProperty PagedItemsSourceProperty =
        DependencyProperty.Register(
        "PagedItemsSource",
        typeof(ObservableCollection<IPagedSmartListRow>),
        typeof(PagedSmartList),
        new PropertyMetadata(null, OnPagedItemsSourceChanged));

        private static void OnPagedItemsSourceChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            if (!(d is PagedSmartList))
            {
                return;
            }
        }

        public ObservableCollection<IPagedSmartListRow> PagedItemsSource
        {
            get { return (ObservableCollection<IPagedSmartListRow>)GetValue(PagedItemsSourceProperty); }
            set { SetValue(PagedItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty SelectedItemsProperty =
        DependencyProperty.Register(
        "SelectedItems",
        typeof(ObservableCollection<IPagedSmartListRow>),
        typeof(PagedSmartList),
        new PropertyMetadata(null, OnSelectedItemsChanged));

        private bool _changingSelection = false;

        /// <summary>
        /// Pushes a new SelectedItems collection into the grid's selection. _changingSelection
        /// blocks re-entry: selecting in the grid raises SelectionChanged, whose handler would
        /// otherwise set this property again. A null collection just clears the selection.
        /// </summary>
        private static void OnSelectedItemsChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            var smartlist = d as PagedSmartList;
            if ((smartlist != null) && (smartlist._gridView != null) && !smartlist._changingSelection)
            {
                smartlist._changingSelection = true;
                var grid = smartlist._gridView;
                grid.SelectedItems.Clear();

                IEnumerable list = (IEnumerable)e.NewValue;
                if (list != null)
                {
                    grid.Select(e.NewValue as IEnumerable);
                }
                smartlist._changingSelection = false;
            }
        }

        public ObservableCollection<IPagedSmartListRow> SelectedItems
        {
            get { return (ObservableCollection<IPagedSmartListRow>)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        public static readonly DependencyProperty SelectionModeProperty =
        DependencyProperty.Register(
        "SelectionMode",
        typeof(SelectionMode),
        typeof(PagedSmartList),
        new PropertyMetadata(SelectionMode.Single, OnSelectionModeChanged));

        /// <summary>
        /// Forwarded to the grid only once it exists; OnApplyTemplate copies the value at that
        /// point.
        /// </summary>
        private static void OnSelectionModeChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            var smartlist = d as PagedSmartList;
            if ((smartlist != null) && (smartlist._gridView != null))
            {
                smartlist._gridView.SelectionMode = (SelectionMode)e.NewValue;
            }
        }

        public SelectionMode SelectionMode
        {
            get { return (SelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        public static readonly DependencyProperty IsGridReadOnlyProperty =
        DependencyProperty.Register(
        "IsGridReadOnly",
        typeof(bool),
        typeof(PagedSmartList),
        new PropertyMetadata(true, OnIsGridReadOnlyChanged));

        /// <summary>
        /// Read-only removes all edit triggers. Otherwise a cell enters edit on a click on the
        /// current cell, on F2 or on typing. OnApplyTemplate applies the same rule when the grid is
        /// created.
        /// </summary>
        private static void OnIsGridReadOnlyChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            var smartlist = d as PagedSmartList;
            if ((smartlist != null) && (smartlist._gridView != null))
            {
                smartlist._gridView.EditTriggers = smartlist.IsGridReadOnly
                        ? GridViewEditTriggers.None
                        : GridViewEditTriggers.CurrentCellClick | GridViewEditTriggers.F2 |
                          GridViewEditTriggers.TextInput;
            }
        }

        public bool IsGridReadOnly
        {
            get { return (bool)GetValue(IsGridReadOnlyProperty); }
            set { SetValue(IsGridReadOnlyProperty, value); }
        }

        public static readonly DependencyProperty RowStyleSelectorProperty =
        DependencyProperty.Register(
        "RowStyleSelector",
        typeof(PagedRowStyleSelector),
        typeof(PagedSmartList),
        new PropertyMetadata(null, OnRowStyleSelectorChanged));

        /// <summary>
        /// Forwarded to the grid only once it exists; OnApplyTemplate copies the value at that
        /// point.
        /// </summary>
        private static void OnRowStyleSelectorChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            var smartlist = d as PagedSmartList;
            if ((smartlist != null) && (smartlist._gridView != null))
            {
                smartlist._gridView.RowStyleSelector = smartlist.RowStyleSelector;
            }
        }

        [CanBeNull]
        public PagedRowStyleSelector RowStyleSelector
        {
            get { return (PagedRowStyleSelector)GetValue(RowStyleSelectorProperty); }
            set { SetValue(RowStyleSelectorProperty, value); }
        }

        /// <summary>
        /// Base for the selectors passed to RowStyleSelector; subclasses pick a row style for each
        /// item.
        /// </summary>
        public abstract class PagedRowStyleSelector : StyleSelector
        {
            public abstract override Style SelectStyle(object item, DependencyObject container);
        }

        /// <summary>
        /// Upper bound on how many rows OnSelectionChanging lets be selected at once; the default
        /// is 1000.
        /// </summary>
        public static readonly DependencyProperty MaximumSelectableRowsProperty =
        DependencyProperty.Register(
        "MaximumSelectableRows",
        typeof(int),
        typeof(PagedSmartList),
        new PropertyMetadata(1000));

        public event EventHandler<RowEventArgs> RowActivated
        {
            add { RowActivatedEvent += value; }
            remove { RowActivatedEvent -= value; }
        }

        public int MaximumSelectableRows
        {
            get { return (int)GetValue(MaximumSelectableRowsProperty); }
            set { SetValue(MaximumSelectableRowsProperty, value); }
        }

        public static readonly DependencyProperty DataHandlerProperty =
        DependencyProperty.Register(
        "DataHandler",
        typeof(IPagedSmartListDataHandler),
        typeof(PagedSmartList),
        new PropertyMetadata(null, OnDataHandlerChanged));
        private bool _handlingRetrieval = false;
        private SortingState _sortDescending;
        private bool _isTiming = false;
        private DateTime _lastTimeStamp;

        /// <summary>
        /// Swaps data handlers. Events are taken off the old handler. A new handler is subscribed,
        /// sets its ready bit and asks for the first page, which is sent only if the grid is ready
        /// too. Setting null clears the bit, so GetData stops sending queries.
        /// </summary>
        private static void OnDataHandlerChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            var smartlist = d as PagedSmartList;
            if (smartlist == null)
            {
                return;
            }
            var oldDataHandler = (IPagedSmartListDataHandler)e.OldValue;
            if (oldDataHandler != null)
            {
                smartlist.UnsubscribeDataHandler(oldDataHandler);
            }
            
            if (smartlist.DataHandler == null)
            {
                smartlist._initialLoadReadyFlags &= ~INITIAL_LOAD_DATAHANDLER_READY;
            }
            else
            {
                smartlist.InitNewDataHandler();
                smartlist._initialLoadReadyFlags |= INITIAL_LOAD_DATAHANDLER_READY;
                smartlist.GetData(0);
            }
        }

        private void UnsubscribeDataHandler(IPagedSmartListDataHandler handler)
        {
            if (handler != null)
            {
                handler.GetPagedDataCompleted -= HandleGetPagedDataCompleted;
                handler.BusyStatusChanged -= HandleBusyStatusChanged;
                handler.RefreshPagedData -= HandleRefreshData;
            }
        }

        /// <summary>
        /// Unsubscribes before subscribing, so calling this twice for one handler does not attach
        /// each handler method twice.
        /// </summary>
        private void InitNewDataHandler()
        {
            if (DataHandler != null)
            {
                UnsubscribeDataHandler(DataHandler);

                DataHandler.GetPagedDataCompleted += HandleGetPagedDataCompleted;
                DataHandler.BusyStatusChanged += HandleBusyStatusChanged;
                DataHandler.RefreshPagedData += HandleRefreshData;
            }
        }

        public IPagedSmartListDataHandler DataHandler
        {
            get { return (IPagedSmartListDataHandler)GetValue(DataHandlerProperty); }
            set { SetValue(DataHandlerProperty, value); }
        }

        /// <summary>
        /// Page size, default 200. It is also the MaxRows sent with every query and the pager's
        /// PageSize.
        /// </summary>
        public static readonly DependencyProperty MaxItemsPerPageProperty =
        DependencyProperty.Register(
        "MaxItemsPerPage",
        typeof(int),
        typeof(PagedSmartList),
        new PropertyMetadata(200));

        public int MaxItemsPerPage
        {
            get { return (int)GetValue(MaxItemsPerPageProperty); }
            set { SetValue(MaxItemsPerPageProperty, value); }
        }

        public static readonly DependencyProperty CurrentPageProperty =
        DependencyProperty.Register(
        "CurrentPage",
        typeof(int),
        typeof(PagedSmartList),
        new PropertyMetadata(0, OnCurrentPageChanged));

        public static readonly DependencyProperty IsSearchBarVisibleProperty =
        DependencyProperty.Register(
        "IsSearchBarVisible",
        typeof(bool),
        typeof(PagedSmartList),
        new PropertyMetadata(true));

        public bool IsSearchBarVisible
        {
            get { return (bool)GetValue(IsSearchBarVisibleProperty); }
            set { SetValue(IsSearchBarVisibleProperty, value); }
        }

        public static readonly DependencyProperty DoesSearchBarSpanColumnsProperty =
        DependencyProperty.Register(
        "DoesSearchBarSpanColumns",
        typeof(bool),
        typeof(PagedSmartList),
        new PropertyMetadata(false, OnDoesSearchBarSpanColumnsChanged));

        public bool DoesSearchBarSpanColumns
        {
            get { return (bool)GetValue(DoesSearchBarSpanColumnsProperty); }
            set { SetValue(DoesSearchBarSpanColumnsProperty, value); }
        }

        /// <summary>
        /// True makes the search grid span two template columns, false makes it span one.
        /// OnApplyTemplate applies true when the part is created.
        /// </summary>
        private static void OnDoesSearchBarSpanColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pagedList = d as PagedSmartList;
            if (pagedList != null && pagedList._searchGrid != null)
            {
                var targetSpan = (bool) e.NewValue ? 2 : 1;
                Grid.SetColumnSpan(pagedList._searchGrid, targetSpan);
            }
        }

        /// <summary>
        /// Moves the pager to the new page. If the pager then raises PageIndexChanged, its handler
        /// asks for that page. While HandleGetPagedDataCompleted is running, that request is
        /// dropped because _handlingRetrieval is still set.
        /// </summary>
        private static void OnCurrentPageChanged(DependencyObject d,
                DependencyPropertyChangedEventArgs e)
        {
            var smartlist = d as PagedSmartList;
            if ((smartlist != null) && (smartlist._dataPager != null))
            {
                smartlist._dataPager.PageIndex = (int)e.NewValue;
            }
        }

        public int CurrentPage
        {
            get { return (int)GetValue(CurrentPageProperty); }
            set { SetValue(CurrentPageProperty, value); }
        }

        /// <summary>
        /// Row to select after the next page arrives. Ctrl+Home and Ctrl+End set it, and it goes
        /// back to None once a fetch result is handled.
        /// </summary>
        private enum SelectionEnum { None, First, Last };

        private SelectionEnum PostGetDataSelection { get; set; }

        /// <summary>
        /// Keyboard provider installed on the grid in OnApplyTemplate. Ctrl (or Command) with Home
        /// or End moves between pages. Keys attached to buttons through ButtonFiredOnKeyPress press
        /// those buttons. Other keys fall back to the grid's default commands.
        /// </summary>
        private class InternalKeyboardCommandProvider : DefaultKeyboardCommandProvider
        {
            private Dictionary<Key, Button> _keyToButtonHash = new Dictionary<Key, Button>();
            private Dictionary<Key, RelayCommand> _keyToCommandHash = new Dictionary<Key, RelayCommand>(); 
            private PagedSmartList _pagedSmartList ;

            /// <summary>
            /// Collects the key of each button already in the main button row; a RadSplitButton
            /// contributes its first inner RadButton. Dictionary.Add throws if two of these buttons
            /// carry the same key.
            /// </summary>
            public InternalKeyboardCommandProvider([NotNull] PagedSmartList pagedSmartList)
                : base(pagedSmartList._gridView)
            {
                _pagedSmartList = pagedSmartList;

                //set hash
                var buttons = pagedSmartList._buttonList;
                foreach (object o in buttons.Items)
                {
                    var button = GetButton(o);
                    if (button == null)
                    {
                        continue;
                    }
                    Key key = GetButtonFiredOnKeyPress(button);
                    if (key != Key.None)
                    {
                        _keyToButtonHash.Add(key, button);
                    }
                }
            }

            /// <summary>
            /// Ctrl/Command combinations are checked before button keys. A button mapped to Home or
            /// End therefore does not fire while Ctrl is held with that key.
            /// </summary>
            public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
            {
                List<ICommand> commands;
                if (ControlKeyPressed(key, out commands) || ButtonKeyAssociationExists(key, out commands))
                {
                    return commands;
                }

                if (_keyToCommandHash.ContainsKey(key))
                {
                    commands.Add(_keyToCommandHash[key]);
                }

                return base.ProvideCommandsForKey(key);
            }

            /// <summary>
            /// Only an enabled button yields a command. For a disabled one the key falls through to
            /// the grid's defaults.
            /// </summary>
            private bool ButtonKeyAssociationExists(Key key, out List<ICommand> commands)
            {
                commands = new List<ICommand>();
                if (_keyToButtonHash.ContainsKey(key))
                {
                    var button = _keyToButtonHash[key];
                    if ((button != null) && button.IsEnabled)
                    {
                        commands.Add(new RelayCommand(() => InvokeButton(button)));
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Ctrl+Home and Ctrl+End jump to the first or last page when the rows span more than
            /// one page and the list is not already there. The row to select once the page arrives
            /// is remembered. Otherwise the default provider handles the key as PageUp or PageDown.
            /// Any other key with Ctrl returns false. Example: 450 rows, 200 per page, on page 0:
            /// Ctrl+End fetches from row 401.
            /// </summary>
            private bool ControlKeyPressed(Key key, out List<ICommand> commands)
            {
                commands = new List<ICommand>();
                if (PlatformHelpers.IsControlOrCommandPressed())
                {
                    var totalCount = _pagedSmartList._dataPager.ItemCount;
                    var max = _pagedSmartList.MaxItemsPerPage;
                    switch (key)
                    {
                        case Key.Home:
                            // Example: 150 rows at 200 per page fit on one page, so Ctrl+Home
                            // falls through to PageUp within the grid.
                            if ((max < totalCount) && (_pagedSmartList.CurrentPage != 0))
                            {
                                _pagedSmartList.PostGetDataSelection = SelectionEnum.First;
                                commands.Add(new RelayCommand(() => _pagedSmartList.GetData(0)));
                                return true;
                            }
                            // let normal grid behavior take care of this
                            commands = base.ProvideCommandsForKey(Key.PageUp).ToList();
                            return true;
                        case Key.End:
                            // Last page index from the last row's 0-based index. For example, 450
                            // rows at 200 per page gives page 2. When the total is an exact
                            // multiple, for example 400, this gives 1, the last full page.
                            var lastPage = (_pagedSmartList._dataPager.ItemCount - 1)/_pagedSmartList.MaxItemsPerPage;
                            if ((max < totalCount) && (_pagedSmartList.CurrentPage != lastPage))
                            {
                                // 1-based number of the first row on the last page. For example,
                                // page 2 at 200 per page gives 401, as GetData expects.
                                int firstRowLast = (_pagedSmartList.MaxItemsPerPage * lastPage) + 1;
                                _pagedSmartList.PostGetDataSelection = SelectionEnum.Last;
                                commands.Add(new RelayCommand(() => _pagedSmartList.GetData(firstRowLast)));
                                return true;
                            }
                            // let normal grid behavior take care of this
                            commands = base.ProvideCommandsForKey(Key.PageDown).ToList();
                            return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// A plain Button is used as is. For a RadSplitButton, the first RadButton among its
            /// descendants stands for it. Anything else gives null and is skipped.
            /// </summary>
            [CanBeNull]
            private static Button GetButton([CanBeNull] object item)
            {
                if (item is Button)
                {
                    return item as Button;
                }
                if (item is RadSplitButton)
                {
                    var splitButton = item as RadSplitButton;
                    var children = splitButton.ChildrenOfType<RadButton>();
                    if (children != null)
                    {
                        return children.FirstOrDefault();
                    }
                }
                return null;
            }

            /// <summary>
            /// Goes through the button's automation peer, which raises its Click as a user click
            /// would.
            /// </summary>
            private static void InvokeButton(Button button)
            {
                var peer = new System.Windows.Automation.Peers.ButtonAutomationPeer(button);
                var invokeProv = (System.Windows.Automation.Provider.IInvokeProvider)peer;
                invokeProv.Invoke();
            }

            /// <summary>
            /// Removes the entry only when the key still maps to this button. A key that has since
            /// been given to another button keeps that mapping.
            /// </summary>
            public void RemoveButtonFromDictionary(Key key, Button button)
            {
                if (_keyToButtonHash.ContainsKey(key) && _keyToButtonHash[key] == button)
                {
                    _keyToButtonHash.Remove(key);
                }
            }

            /// <summary>
            /// Replaces whatever button held the key before, so a key maps to at most one button.
            /// </summary>
            public void SetButtonInDictionary(Key key, Button button)
            {
                if (_keyToButtonHash.ContainsKey(key))
                {
                    _keyToButtonHash.Remove(key);
                }
                _keyToButtonHash.Add(key, button);
            }

            /// <summary>
            /// Add throws if the key already has a command.
            /// </summary>
            public void SetKeyToCommand(Key key, RelayCommand command)
            {
                _keyToCommandHash.Add(key, command);
            }
        }

        public static readonly DependencyProperty SuppressDragAndDropProperty =
        DependencyProperty.Register(
        "SuppressDragAndDrop",
        typeof(bool),
        typeof(PagedSmartList),
        new PropertyMetadata(false, DoSuppressDragAndDrop));

        public bool SuppressDragAndDrop
        {
            get { return (bool)GetValue(SuppressDragAndDropProperty); }
            set { SetValue(SuppressDragAndDropProperty, value); }
        }

        /// <summary>
        /// Setting true disables dragging from the grid and detaches every drag and drop handler
        /// that InitDragAndDrop attached. Setting it back to false does not attach them again.
        /// Before the grid exists nothing happens here, and SetData then skips InitDragAndDrop when
        /// the flag is true.
        /// </summary>
        private static void DoSuppressDragAndDrop(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var pagedList = sender as PagedSmartList;
            if (pagedList != null && pagedList.SuppressDragAndDrop && pagedList._gridView != null)
            {
                DragDropManager.SetAllowDrag(pagedList._gridView, false);
                DragDropManager.RemoveDragInitializeHandler(pagedList._gridView, pagedList.OnDragInitialize);
                DragDropManager.RemovePreviewDragOverHandler(pagedList._gridView, pagedList.OnPreviewDragOverHandler);
                DragDropManager.RemoveDragOverHandler(pagedList._gridView, pagedList.OnDragOver);
                DragDropManager.RemoveDragLeaveHandler(pagedList._gridView, pagedList.OnDragLeaveHandler);
                DragDropManager.RemoveDropHandler(pagedList._gridView, pagedList.OnDropHandler);
                DragDropManager.RemoveDragDropCompletedHandler(pagedList._gridView, pagedList.OnDragDropCompleteHandler);
            }
        }

        #region CUSTOM EVENTS
        public event EventHandler<SetPayloadEventArgs> SetPayload;
        public event EventHandler<DoDropFilesEventArgs> DoDropFiles;
        public event EventHandler<IfDropIsPossibleEventArgs> IfDropIsPossible;
        public event EventHandler DoDrop;
        public event EventHandler DraggingOverBlankArea;
        public event EventHandler DraggingOverRow;
        #endregion

        public bool IsDragInitialized { get; set; }
        public bool IsDragStartedByMyself { get; set; }
        /// <summary>
        /// Static, so one drag cue is shared by every list in the application. OnDragInitialize
        /// sets it and OnDragDropCompleteHandler clears it.
        /// </summary>
        public static TreeViewDragCue DragCue;
        /// <summary>
        /// Static. While true, every drag handler here returns early, and OnDragDropCompleteHandler
        /// resets it.
        /// </summary>
        public static bool IsDraggingHeaderCell = false;

        #region PROPERTIES
        public static readonly DependencyProperty PayloadProperty =
            DependencyProperty.Register("DragAndDropPayload", typeof(Object), typeof(PagedSmartList), new PropertyMetadata(null));

        public object DragAndDropPayload
        {
            get { return GetValue(PayloadProperty); }
            set { SetValue(PayloadProperty, value); }
        }

        public static readonly DependencyProperty DataFilesProperty =
          DependencyProperty.Register("DragAndDropDataFiles", typeof(Object), typeof(PagedSmartList), new PropertyMetadata(null));

        public object DragAndDropDataFiles
        {
            get { return GetValue(DataFilesProperty); }
            set { SetValue(DataFilesProperty, value); }
        }

        public static readonly DependencyProperty DragActionContentProperty =
            DependencyProperty.Register("DragActionContent", typeof(String), typeof(PagedSmartList), new PropertyMetadata(null));

        public string DragActionContent
        {
            get { return (string)GetValue(DragActionContentProperty); }
            set { SetValue(DragActionContentProperty, value); }
        }

        public static readonly DependencyProperty IsDroppingPossibleProperty =
            DependencyProperty.Register("IsDroppingPossible", typeof(Boolean), typeof(PagedSmartList), new PropertyMetadata(false));

        public bool IsDroppingPossible
        {
            get { return (bool)GetValue(IsDroppingPossibleProperty); }
            set { SetValue(IsDroppingPossibleProperty, value); }
        }
        #endregion

        #region DRAG AND DROP METHODS
        /// <summary>
        /// Ends a drag by resetting the per-drag state and the shared cue. When a header cell was
        /// being dragged, only that flag is reset.
        /// </summary>
        private void OnDragDropCompleteHandler(object sender, DragDropCompletedEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                IsDraggingHeaderCell = false;
                return;
            }

            IsDragStartedByMyself = false;
            DragAndDropDataFiles = null;
            DragAndDropPayload = null;
            DragCue = null;
            IsDragInitialized = false;
        }

        /// <summary>
        /// Asks IfDropIsPossible subscribers through a callback, and DropComplete runs only when
        /// they answer true. With no subscriber the drop does nothing.
        /// </summary>
        private void OnDropHandler(object sender, DragEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                return;
            }
            if (IfDropIsPossible != null)
            {
                IfDropIsPossible(null, new IfDropIsPossibleEventArgs((isPossible) =>
                {
                    if (isPossible)
                    {
                        DropComplete();
                    }
                }, IsDragStartedByMyself));
            }
        }

        /// <summary>
        /// Hides the cue's tooltip. Captured external data is forgotten unless the drag started in
        /// this list.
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
        /// Over a row, DraggingOverRow gets that row. Elsewhere the point must lie inside an inset:
        /// at least 10 px from the top and left, and less than 50 px from the bottom and 15 px from
        /// the right. Example: on a grid 400 px high, a Y from 10 up to just under 350 counts as
        /// blank area. Y 360 marks the spot as no-drop with no effects.
        /// </summary>
        private void OnPreviewDragOverHandler(object sender, DragEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                return;
            }
            var originalSource = e.OriginalSource as FrameworkElement;
            if (originalSource != null && originalSource.DataContext is IPagedSmartListRow)
            {
                SysEventHandler.RunEvent(DraggingOverRow, sender, new DragOverRowEventArgs((IPagedSmartListRow)originalSource.DataContext));
            }
            else
            {
                bool isInValidGridArea = false;
                var point = e.GetPosition(_gridView);
                if (point.Y >= 10 && point.Y < (_gridView.ActualHeight - 50) && point.X > 10 && point.X < (_gridView.ActualWidth - 15))
                {
                    isInValidGridArea = true;
                }
                if (isInValidGridArea)
                {
                    SysEventHandler.RunEvent(DraggingOverBlankArea, null, new EventArgs());
                }
                else
                {
                    DraggingOverNoDropRegion();
                    e.Effects = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Records the data of a drag that comes from outside, once per drag. IfDropIsPossible then
        /// decides the allowed effects (copy and move, or none) and the cue's tooltip. The event is
        /// marked handled so the grid's own drag handling does not act on it.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
        {
            if (IsDraggingHeaderCell)
            {
                return;
            }
            //For Outlook drag and capture the file streams
            if (DragAndDropPayload == null && (e.Data != null && !IsDragInitialized && DragAndDropDataFiles == null))
            {
                DataObject dataObject = e.Data as DataObject;

                if (dataObject != null)
                {
                    DragAndDropDataFiles = dataObject;
                }
            }

            if (IfDropIsPossible != null)
            {
                IfDropIsPossible(null, new IfDropIsPossibleEventArgs((isPossible) =>
                {
                    e.Effects = isPossible ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
                    if (isPossible)
                    {
                        if (DragCue != null)
                        {
                            DragCue.IsDropPossible = true;
                            if (!String.IsNullOrEmpty(DragActionContent))
                            {
                                DragCue.DragTooltipVisibility = Visibility.Visible;
                                DragCue.DragTooltipContent = DragActionContent;
                            }
                            else
                            {
                                DragCue.DragTooltipVisibility = Visibility.Collapsed;
                            }
                        }
                    }
                }, IsDragStartedByMyself));
            }
            e.Handled = true;
        }

        /// <summary>
        /// Starts a drag from the grid only after a SetPayload subscriber confirms through its
        /// callback. File paths in DragAndDropDataFiles become a file-drop data object; otherwise
        /// the payload is wrapped. The drag visual is a cue built from the DragCueTemplate resource
        /// when present, else a localized count of rows. The event is marked handled even with no
        /// subscriber or a failed callback.
        /// </summary>
        private void OnDragInitialize(object sender, [NotNull] DragInitializeEventArgs args)
        {
            if (SetPayload != null)
            {
                var originalSource = args.OriginalSource as FrameworkElement;
                SetPayload(originalSource, new SetPayloadEventArgs((success) =>
                {
                    if (success)
                    {
                        Cursor cursor = Cursor;
                        IsDragInitialized = true;
                        IsDragStartedByMyself = true;
                        args.AllowedEffects = DragDropEffects.All;

                        List<string> stringPaths = DragAndDropDataFiles as List<string>;
                        if (stringPaths != null)
                        {
                            Cursor = cursor;
                            args.Data = new DataObject(DataFormats.FileDrop, stringPaths.ToArray(), true);
                        }
                        else
                        {
                            Cursor = cursor;
                            args.Data = new DataObject(DragAndDropPayload);
                        }

                        DataTemplate dragCueTemplate = FindDragCueTemplate();
                        if (dragCueTemplate != null)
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
                        {
                            DragCue.SetValue(StyleManager.ThemeProperty, DefaultStyle.APP_THEME);
                        }
                        args.DragVisualOffset = new Point(args.RelativeStartPoint.X + 10, args.RelativeStartPoint.Y + 3);
                    }
                }));
            }
            args.Handled = true;
        }

        /// <summary>
        /// Returns null when neither level defines the key or the resource is not a DataTemplate.
        /// Only the first merged dictionary holding the key is used.
        /// </summary>
        private DataTemplate FindDragCueTemplate()
        {
            DataTemplate dragCueTemplate = null;
            if (Application.Current.Resources.Contains(DRAG_CUE_TEMPLATE_NAME))
            {
                dragCueTemplate = Application.Current.Resources[DRAG_CUE_TEMPLATE_NAME] as DataTemplate;
            }
            else
            {
                foreach (ResourceDictionary dictionary in Application.Current.Resources.MergedDictionaries)
                {
                    if (dictionary.Contains(DRAG_CUE_TEMPLATE_NAME))
                    {
                        dragCueTemplate = dictionary[DRAG_CUE_TEMPLATE_NAME] as DataTemplate;
                        break;
                    }
                }
            }
            return dragCueTemplate;
        }

        /// <summary>
        /// Counts the items by enumerating them. A null sequence counts as one row.
        /// </summary>
        private int GetRowCount(IEnumerable data)
        {
            int count = 0;
            if (data != null)
            {
                var enumerator = data.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    count++;
                }
            }
            else
            {
                count = 1;
            }
            return count;

        }
        #endregion

        //Public methods

        public PagedSmartList()
        {
            // DefaultStyleKey makes WPF look up the template for this type. SetCurrentValue gives
            // ContextMenuItems an empty RadMenuItem collection without overriding a binding or
            // local value set later. SetData runs on the first Loaded and then unhooks itself.
            DefaultStyleKey = typeof(PagedSmartList);
            AllowAutoSelect = true;
            SlowSearch = false;
            LanguageReplacer.Replace(this);
            
            this.SetCurrentValue(PagedSmartList.ContextMenuItemsProperty, new ObservableCollection<RadMenuItem>());
            ResourceDictionaryBase.SetDictionaryForControl(this);

            Loaded += SetData;
        }

        private void MouseLeftButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            var border = e.OriginalSource as Border;
            if (e.ClickCount == 2 && border != null && border.Parent is Border)
            {
                dispatchActivationEvent();
            }
        }

        private void dispatchActivationEvent()
        {
            var row = _gridView.ItemContainerGenerator.ContainerFromItem(_gridView.SelectedItem) as GridViewRow;
            HandleRowActivated(_gridView, new RowEventArgs(null, _gridView, row));
        }

        public void CleanUp()
        {
            // Detaches the handlers wired in OnApplyTemplate and those on the current data
            // handler.
            if (_gridView != null)
            {
                _gridView.Sorting -= GridViewSort;
                _gridView.RowActivated -= HandleRowActivated;
                _gridView.SelectionChanging -= OnSelectionChanging;
                _gridView.SelectionChanged -= SelectedItemsChanged;
                _gridView.Deleting -= OnDeleting;
                _gridView.ColumnReordered -= OnColumnsReordered;
                _gridView.PreviewTextInput -= OnGridTextInput;
                _gridView.ColumnWidthChanged -= GridUIChanged;
                _gridView.ColumnReordered -= GridUIChanged;
                _gridView.ColumnDisplayIndexChanged -= GridUIChanged;
            }

            if (_searchText != null)
            {
                _searchText.KeyUp -= SearchKeyUp;
                _searchText.TextChanged -= HandleTextChanged;
            }

            if (_clearSearchButton != null)
            {
                _clearSearchButton.Click -= ClearSearch;
            }

            CleanUpDataHandler();
            GridContextMenu.Opening -= RadContextMenuOpening;
        }

        private void CleanUpDataHandler()
        {
            if (DataHandler != null)
            {
                UnsubscribeDataHandler(DataHandler);
            }
        }

        public RadGridView GridView { get { return _gridView; } }

        /// <summary>
        /// Written from its caller (089's selection grids, whose first column is the select-all check-box column): a
        /// click on the first column's header does not sort.
        /// </summary>
        public bool SkipFirstColumnWhenOrdering { get; set; }

        /// <summary>Selects every row of the grid (089's select-all check box).</summary>
        public void SelectAll()
        {
            _gridView.SelectAll();
        }

        /// <summary>Clears the grid's selection (089's select-all check box).</summary>
        public void UnSelectAll()
        {
            _gridView.UnselectAll();
        }

        //Private methods

        public override void OnApplyTemplate()
        {
            // Finds the named template parts and hooks the grid, pager, search box and button
            // events. It also applies dependency property values set before the parts existed,
            // because their change callbacks skipped null parts. Every part except _searchGrid is
            // used right after lookup, so the template must supply them.
            base.OnApplyTemplate();

            //The template may be applied more than once; only wire it up the first time.
            if ((_initialLoadReadyFlags & INITIAL_LOAD_GRID_READY) == INITIAL_LOAD_GRID_READY)
            {
                return;
            }

            GridContextMenu.Opening += RadContextMenuOpening;

            _gridView = (RadGridView)GetTemplateChild("_gridView");
            _gridView.Sorting += GridViewSort;
            _gridView.SelectionChanging += OnSelectionChanging;
            _gridView.SelectionChanged += SelectedItemsChanged;
            _gridView.RowActivated += HandleRowActivated;
            _gridView.SelectionMode = SelectionMode;
            _gridView.ColumnWidthChanged += GridUIChanged;
            // OnColumnsReordered is added before GridUIChanged, so Columns is already rearranged
            // when the layout is saved.
            _gridView.ColumnReordered += OnColumnsReordered;
            _gridView.ColumnReordered += GridUIChanged;
            _gridView.ColumnDisplayIndexChanged += GridUIChanged;
            _gridView.Deleting += OnDeleting;
            _gridView.PreviewTextInput += OnGridTextInput;

            _gridView.SetValue(RadContextMenu.ContextMenuProperty, GridContextMenu);

            _gridView.EditTriggers = IsGridReadOnly
                    ? GridViewEditTriggers.None
                    : GridViewEditTriggers.CurrentCellClick | GridViewEditTriggers.F2 |
                      GridViewEditTriggers.TextInput;
            _gridView.RowStyleSelector = RowStyleSelector;

            foreach (var col in _columns)
            {
                // Only columns with a sort path can be sorted, because the data handler does the
                // sorting on that path.
                col.IsSortable = !String.IsNullOrEmpty(col.SortMemberPath);
                _gridView.Columns.Add(col);
            }

            _dataPager = (RadDataPager)GetTemplateChild("_dataPager");
            _dataPager.PageIndexChanged += PageIndexChanged;

            _searchbarButtonList = (Xm8ItemsControl)GetTemplateChild("_searchbarButtonList");
            // ItemsSource starts as the element list. A bound controller collection then takes
            // over through the change callback.
            _searchbarButtonList.SetValue(Xm8ItemsControl.ItemsSourceProperty, _searchbarButtons);
            if (SearchbarButtonItemsSource != null)
            {
                OnSearchbarButtonItemsSourceChanged(this, new DependencyPropertyChangedEventArgs(SearchbarButtonItemsSourceProperty, null, SearchbarButtonItemsSource));
            }

            _buttonList = (Xm8ItemsControl)GetTemplateChild("_buttonList");
            _buttonList.SetValue(Xm8ItemsControl.ItemsSourceProperty, _buttons);
            if (ButtonItemsSource != null)
            {
                OnButtonItemsSourceChanged(this, new DependencyPropertyChangedEventArgs(ButtonItemsSourceProperty, null, ButtonItemsSource));
            }

            // Created after the button row has its items, so the provider's constructor can read
            // each button's key.
            _gridView.KeyboardCommandProvider = new InternalKeyboardCommandProvider(this);

            _searchText = (TextBox)GetTemplateChild("_searchText");
            _searchText.KeyUp += SearchKeyUp;
            _searchText.TextChanged += HandleTextChanged;

            _busyIndicator = (Xm8RadBusyIndicator)GetTemplateChild("_busyIndicator");

            _searchGrid = (Grid) GetTemplateChild("_searchGrid");
            if (_searchGrid != null && DoesSearchBarSpanColumns)
            {
                Grid.SetColumnSpan(_searchGrid, 2);
            }

            _clearSearchButton = (RadButton)GetTemplateChild("_clearSearchButton");
            _clearSearchButton.Click += ClearSearch;

           _noneSelectionLink = (LinkLabelView)GetTemplateChild("_noneSelectionLink");
           _noneSelectionLink.Text = SelectNoneText;
           if (SelectNoneCommand != null)
           {
               _noneSelectionLink.Visibility = Visibility.Visible;
           }

            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Forwards typing in the grid to the search box, which starts the delayed search. A
        /// backspace character removes the last character, and text containing any control
        /// character is dropped. Example: typing "ab" and then backspace leaves "a".
        /// </summary>
        private void OnGridTextInput(object sender, [NotNull] TextCompositionEventArgs e)
        {
            string text = e.Text;
            if (text == "\b")
            {
                string currentText = _searchText.Text;
                if (string.IsNullOrEmpty(currentText))
                {
                    _searchText.Text = string.Empty;
                }
                else
                {
                    _searchText.Text = currentText.Substring(0, currentText.Length - 1);
                }
            }
            else
            {
                bool isValidInput = !text.ToCharArray().Any(char.IsControl);
                if (isValidInput)
                {
                    _searchText.Text += text;
                }
            }
            base.OnTextInput(e);
        }


        /// <summary>
        /// Runs once, on the first Loaded. The template is applied explicitly so the grid exists
        /// before drag and drop, the default layout and the saved settings are set up. Only then is
        /// the grid bit set and the first page requested.
        /// </summary>
        private void SetData(object sender, EventArgs eventArgs)
        {
            //Control this within the styling.
            if (_gridView != null && _gridView.RowStyleSelector != null)
            {
                _gridView.RowStyle = null;
            }

            ApplyTemplate();

            Loaded -= SetData;
            SetContextMenuStyle();

            if (!SuppressDragAndDrop)
            {
                InitDragAndDrop();
            }

            _viewDefaults = _gridView.SaveColumnSettings();
            ColumnsDoc columnDocs = _viewDefaults.Columns;
            // Every default column gets auto width, so restored defaults carry no fixed widths.
            for (int i = columnDocs.Count - 1; i >= 0; i--)
            {
                var cd = columnDocs[i];
                cd.IsAutoWidth = true;
            }
            _viewDefaults.Columns = columnDocs;

            LoadSmartListSettings();
            _initialLoadReadyFlags |= INITIAL_LOAD_GRID_READY;
            GetData(0);
        }

        /// <summary>
        /// Applies a finished query. _handlingRetrieval stays set while the pager and page are
        /// updated, so any fetch they trigger is dropped. If the current page starts past the new
        /// total, for example page 3 (start 601) of 450 rows, only the item count is updated.
        /// Otherwise CurrentPage is derived from the first row: 401 / 200 = 2. Rows and selection
        /// are filled later on the dispatcher.
        /// </summary>
        private void HandleGetPagedDataCompleted(object sender, [NotNull] GetPagedDataCompletedEventArgs e)
        {
            _handlingRetrieval = true;
            SetBusy(false);
             
            var total = e.QueryParams.TotalRows;
            var start = StartIndexForCurrentPage;
            
            if ((total < start) && (start > 1))
            {
                _handlingRetrieval = false;
                _dataPager.ItemCount = total;
                return;
            }

            _dataPager.ItemCount = total;
            _dataPager.PageSize = MaxItemsPerPage;
            // A page size of zero falls back to page 0 instead of dividing by zero.
            CurrentPage = MaxItemsPerPage > 0 ? (e.QueryParams.FirstRow / MaxItemsPerPage) : 0;

            Dispatcher.BeginInvoke(new Action(() =>
            {
                SetCurrentItems(e.ReturnRows ?? new ObservableCollection<IPagedSmartListRow>());
                // Marks the sort column's header again, because the handler does the sorting and
                // the grid only holds the returned rows.
                if (!String.IsNullOrEmpty(_sortOn))
                {
                    foreach (var col in _gridView.Columns)
                    {
                        if (col.SortMemberPath == _sortOn)
                        {
                            col.SortingState = _sortDescending;
                            break;
                        }
                    }
                }

                // With no rows, any selection is dropped. Otherwise rows selected before are found
                // again on the new page through CompareTo, so a selection survives a refresh when
                // the same rows come back. If there was no selection, AllowAutoSelect picks the
                // first row, or the row asked for by Ctrl+Home or Ctrl+End.
                if (total < 1)
                {
                    if ((SelectedItems != null) && (SelectedItems.Count > 0))
                    {
                        _gridView.UnselectAll();
                        SelectedItems.Clear();
                        SelectedItems = SelectedItems;
                    }
                }
                else
                {
                    if ((SelectedItems != null) && (SelectedItems.Count > 0))
                    {
                        //set selectedItems not selection

                        var grid = _gridView;
                        // Select raises SelectionChanged, so SelectedItemsChanged then replaces
                        // SelectedItems with only the rows matched here.
                        grid.Select(from c in grid.Items.Cast<Object>().Select(t => new {t, row = t as IPagedSmartListRow}) where c.row != null from selectedItem in SelectedItems where c.row.CompareTo(selectedItem) == 0 select c.t);
                    }
                    else if (AllowAutoSelect)
                    {
                        SetSelection((PostGetDataSelection != SelectionEnum.None) ? PostGetDataSelection : SelectionEnum.First);
                    }
                }
                PostGetDataSelection = SelectionEnum.None;

            }));
            _handlingRetrieval = false;
        }

        /// <summary>
        /// Forwards the handler's busy state and indicator type to the busy indicator.
        /// </summary>
        private void HandleBusyStatusChanged(object sender, [NotNull] BusyStatusEventArgs e)
        {
            SetBusy(e.IsBusy, e.IndicatorType);
        }

        /// <summary>
        /// Runs on the dispatcher so the reload happens on the UI thread. Adds, updates and manual
        /// refreshes reload the current page. Rebind-only redraws the present rows without a query.
        /// Any other reason goes back to the first page.
        /// </summary>
        private void HandleRefreshData(object sender, [NotNull] RefreshPagedDataEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                switch (e.Reason)
                {
                    case RefreshPagedDataEventArgs.RefreshReason.TriggerAdd:
                    case RefreshPagedDataEventArgs.RefreshReason.TriggerUpdate:
                    case RefreshPagedDataEventArgs.RefreshReason.TriggerManual:
                        GetData(StartIndexForCurrentPage);
                        break;
                    case RefreshPagedDataEventArgs.RefreshReason.TriggerRebindOnly:
                        _gridView.Rebind();
                        break;
                    default:
                        GetData(0);
                        break;
                }
            }));
        }

        /// <summary>
        /// Page numbers are 0-based and the query's first row is 1-based, so page 1 at 200 per page
        /// asks from row 201.
        /// </summary>
        private void PageIndexChanged(object sender, [NotNull] PageIndexChangedEventArgs e)
        {
            CurrentPage = e.NewPageIndex;
            GetData(StartIndexForCurrentPage);
        }

        /// <summary>
        /// Clearing the box also drops the sort and goes back to the first page. The TextChanged
        /// this raises also starts the delayed search.
        /// </summary>
        private void ClearSearch(object sender, [NotNull] RoutedEventArgs e)
        {
            _searchText.Text = String.Empty;
            SetSort(SortingState.None, "");
            GetData(0);
        }

        /// <summary>
        /// Enter searches at once, without waiting for the typing delay.
        /// </summary>
        private void SearchKeyUp(object sender, [NotNull] KeyEventArgs e)
        {
            if (e.Key != Key.Return)
            {
                return;
            }
            DoNewSearch(_searchText.Text);
        }

        /// <summary>
        /// The first change starts polling on every rendered frame. Later changes only move the
        /// time stamp forward, so the search waits for a pause in typing.
        /// </summary>
        private void HandleTextChanged(object sender, TextChangedEventArgs e)
        {
            if (_isTiming || (_searchText.Text == null))
            {
                _lastTimeStamp = DateTime.Now;
                return;
            }

            if (!_isTiming)
            {
                _isTiming = true;
                _lastTimeStamp = DateTime.Now;
                CompositionTarget.Rendering += HandleSearchTiming;
            }
        }

        public bool SlowSearch { get; set; }

        /// <summary>
        /// Called on each frame while timing. Example: "ab" waits 1000 ms after the last key and
        /// "abc" waits 300 ms; with SlowSearch they wait 3000 and 900. Once the pause is long
        /// enough the search runs and polling stops.
        /// </summary>
        private void HandleSearchTiming(object sender, EventArgs e)
        {
            DateTime thisTimeStamp = DateTime.Now;
            double timeDiffMsec = (thisTimeStamp - _lastTimeStamp).TotalMilliseconds;
            int delay = (_searchText.Text.Length >= 3) ? SEARCH_WAIT : SHORT_TEXT_SEARCH_WAIT;
            if (SlowSearch)
            {
                delay *= SLOW_SEARCH_MULTIPLIER;
            }
            if (timeDiffMsec > delay)
            {
                DoNewSearch(_searchText.Text);
                _isTiming = false;
                CompositionTarget.Rendering -= HandleSearchTiming;
            }
        }

        /// <summary>
        /// A new search drops any sort and starts at the first page.
        /// </summary>
        private void DoNewSearch(string search)
        {
            _lastSearch = search;
            SetSort(SortingState.None, "");
            GetData(0);
        }

        /// <summary>
        /// Copies the grid selection into a new SelectedItems collection. The guard stops
        /// OnSelectedItemsChanged from selecting these same rows back in the grid. Every selected
        /// item must be an IPagedSmartListRow or the cast throws.
        /// </summary>
        private void SelectedItemsChanged(object sender, SelectionChangeEventArgs e)
        {
            if (!_changingSelection)
            {
                _changingSelection = true;
                var selectedItems = new ObservableCollection<IPagedSmartListRow>();
                foreach (var checkItem in _gridView.SelectedItems)
                {
                    selectedItems.Add(((IPagedSmartListRow)checkItem));
                }
                SelectedItems = selectedItems;
                _changingSelection = false;
            }
        }

        /// <summary>
        /// With Ctrl, each change must add or remove exactly one row. Without Ctrl or Shift, at
        /// most one row may end up selected. In all cases the total may not exceed
        /// MaximumSelectableRows, counted as current plus added minus removed. Example: with 5
        /// selected, a Shift-click adding 998 gives 1003, above 1000, so the change is cancelled.
        /// </summary>
        private void OnSelectionChanging(object sender, [NotNull] SelectionChangingEventArgs e)
        {
            var ctrlDown = KeyboardModifiers.IsControlDown;
            var shiftDown = KeyboardModifiers.IsShiftDown;
            var totalCount = e.AddedItems.Count + _gridView.SelectedItems.Count - e.RemovedItems.Count;

            if (((ctrlDown && ((e.AddedItems.Count + e.RemovedItems.Count) != 1))) ||
                (!shiftDown && !ctrlDown && (totalCount > 1)) ||
                 (totalCount > MaximumSelectableRows))

            {
                e.Handled = true;
                e.Cancel = true;
            }
        }

        private void OnDeleting(object sender, GridViewDeletingEventArgs args)
        {
            // The grid never deletes rows itself. Subscribers get the already cancelled arguments
            // and decide what to do.
            args.Cancel = true;
            if (DeleteKeyPressedEvent != null)
            {
                DeleteKeyPressedEvent(this, args);
            }
        }

        private void HandleRowActivated(object sender, RowEventArgs e)
        {
            if (RowActivatedEvent != null)
            {
                RowActivatedEvent(sender, e);
            }
        }

        private void GridViewSort(object sender, [NotNull] GridViewSortingEventArgs e)
        {
            // Replaces the grid's own sort, which could only order the rows on hand, with a query
            // sorted by the handler. Only one column shows a sort state at a time. The current
            // page is fetched again in the new order and the layout change is saved.
            e.Cancel = true;
            GridViewColumn targetColumn = e.Column;
            if (SkipFirstColumnWhenOrdering && e.DataControl.Columns.IndexOf(targetColumn) == 0)
            {
                return;
            }
            foreach (var gridViewColumn in e.DataControl.Columns)
            {
                gridViewColumn.SortingState = SortingState.None;
            }
            targetColumn.SortingState = e.NewSortingState;
            SetSort(e.NewSortingState, targetColumn.SortMemberPath);
            GetData(StartIndexForCurrentPage);
            GridUIChanged(sender, e);
        }

        /// <summary>
        /// With None the column is dropped, so an unsorted list sends an empty SortColumn.
        /// </summary>
        private void SetSort(SortingState sortDescending = SortingState.None, string sortOn = "")
        {
            _sortDescending = sortDescending;
            _sortOn = sortDescending == SortingState.None ? String.Empty : sortOn;
        }

        private void RadContextMenuOpening(object sender, RoutedEventArgs e)
        {
            // Right-clicking a row that is not selected first makes it the only selection. A
            // header cell gets the column menu; elsewhere the ContextMenuItems are shown if there
            // are any; with neither, the menu is collapsed. Styles are cleared first so one kind
            // of menu does not keep the other's template.
            this.Focus();
            var contextMenu = (RadContextMenu)sender;
            if (contextMenu != null)
            {
                ClearContextMenuStyle();

                var headerCell = contextMenu.GetClickedElement<GridViewHeaderCell>();
                var row = contextMenu.GetClickedElement<GridViewRow>();

                if (row != null && !row.IsSelected)
                {
                    _gridView.SelectedItems.Clear();

                    row.IsSelected = true;
                    row.IsCurrent = true;
                    _gridView.SetSelectionAnchor(row.Item);
                }

                bool enableMenu = false;

                if (headerCell != null)
                {
                    _headerContextMenu.Clear();
                    BuildHeaderContextMenu();
                    SetContextMenuSource(_headerContextMenu);
                    SetContextMenuStyle();
                    enableMenu = true;
                }
                else if (ContextMenuItems != null && ContextMenuItems.Cast<Object>().Count() > 0)
                {
                    SetContextMenuSource(ContextMenuItems);
                    // MenuItems already have their style defined in XAML, so don't apply our style to them.
                    if (!IsMenuItem())
                    {
                        SetContextMenuStyle();
                    }
                    enableMenu = true;
                }

                GridContextMenu.Visibility = enableMenu ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// True when ContextMenuItems is null, or when it implements IList&lt;RadMenuItem&gt;.
        /// Those items carry their own XAML style.
        /// </summary>
        private bool IsMenuItem() 
        {
            if (ContextMenuItems == null) 
            {
                return true;
            }
            var type = ContextMenuItems.GetType();
            var val = type.GetInterfaces().Any(interfaceType => interfaceType != null && (interfaceType.IsGenericType && interfaceType.GetGenericTypeDefinition() == typeof(IList<>)) &&
                interfaceType.GetGenericArguments()[0] == typeof(RadMenuItem));
            return val;
        }

        private void SetContextMenuStyle()
        {
            // A key missing from this control's Resources leaves the template or style null.
            GridContextMenu.ItemTemplate = (DataTemplate)this.Resources["MenuItemTemplate"];
            GridContextMenu.ItemContainerStyle = (Style)this.Resources["ContextMenuStyle"];
        }

        private void ClearContextMenuStyle()
        {
            GridContextMenu.ItemTemplate = null;
            GridContextMenu.ItemContainerStyle = null;
        }

        private void SetContextMenuSource(IList source)
        {
            GridContextMenu.SetCurrentValue(RadContextMenu.ItemsSourceProperty, source);
        }

        private void InitDragAndDrop()
        {
            // Called from SetData unless SuppressDragAndDrop is set.
            DragDropManager.SetAllowDrag(_gridView, true);
            DragDropManager.AddDragInitializeHandler(_gridView, OnDragInitialize);
            DragDropManager.AddPreviewDragOverHandler(_gridView, OnPreviewDragOverHandler);
            DragDropManager.AddDragOverHandler(_gridView, OnDragOver);
            DragDropManager.AddDragLeaveHandler(_gridView, OnDragLeaveHandler);
            DragDropManager.AddDropHandler(_gridView, OnDropHandler);
            DragDropManager.AddDragDropCompletedHandler(_gridView, OnDragDropCompleteHandler);
        }

        private DependencyObject GetScrollPresenter(DependencyObject dependency)
        {
            DependencyObject scroller = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(dependency) && (scroller == null); i++)
            {
                var child = VisualTreeHelper.GetChild(dependency, i);
                if ((child) is ScrollContentPresenter)
                {
                    return child;
                }
                scroller = GetScrollPresenter(child);
            }
            return scroller;
        }

        public void DropComplete()
        {
            // Raises DoDropFiles when data from outside was captured, then DoDrop with the grid as
            // sender. Payload and files are cleared here only for drags that started elsewhere;
            // for a drag started in this list, OnDragDropCompleteHandler clears them.
            DataObject data = DragAndDropDataFiles as DataObject;
            if (data != null)
            {
                if (DoDropFiles != null)
                {
                    DoDropFiles(null, new DoDropFilesEventArgs(data));
                }
            }
            if (DoDrop != null)
            {
                DoDrop(this._gridView, new EventArgs());
            }
            if (!IsDragInitialized)
            {
                DragAndDropDataFiles = null;
                DragAndDropPayload = null;
            }
        }

        internal void DraggingOverNoDropRegion()
        {
            // Used for points outside the grid's blank-area inset.
            IsDroppingPossible = false;
            DragActionContent = String.Empty;
        }

        private void SetBusy(bool isBusy, BusyIndicatorType type = BusyIndicatorType.Standard)
        {
            // Does nothing before the template supplies the indicator.
            if (_busyIndicator == null)
            {
                return;
            }
            _busyIndicator.BusyContentType = type;
            _busyIndicator.IsBusy = isBusy;
        }

        private void SetSelection(SelectionEnum selection)
        {
            // Selects the first or last row of the page and makes its first column current. If the
            // grid is disabled, the index is kept in _whenEnabledScrollToIndex and
            // ScrollWhenEnabled scrolls there later. If the grid is enabled, the pending index is
            // cleared at once. An empty page, or None, selects nothing.
            if (_gridView.Items.Count > 0)
            {
                switch (selection)
                {
                    default:
                        return;
                    case SelectionEnum.First:
                        _whenEnabledScrollToIndex = 0;
                        _gridView.SelectedItem = _gridView.Items[0];
                        _gridView.CurrentCellInfo = new GridViewCellInfo(_gridView.SelectedItem, _gridView.Columns[0]);
                        _gridView.ScrollIndexIntoView(0);
                        if (!_gridView.IsEnabled)
                        {
                            _gridView.IsEnabledChanged += ScrollWhenEnabled;
                        }
                        else
                        {
                            _whenEnabledScrollToIndex = Int32.MinValue;
                        }
                        break;
                    case SelectionEnum.Last:
                        _whenEnabledScrollToIndex = _gridView.Items.Count - 1;
                        _gridView.SelectedItem = _gridView.Items[_whenEnabledScrollToIndex];
                        _gridView.CurrentCellInfo = new GridViewCellInfo(_gridView.SelectedItem, _gridView.Columns[0]);
                        if (!_gridView.IsEnabled)
                        {
                            _gridView.IsEnabledChanged += ScrollWhenEnabled;
                        }
                        else
                        {
                            _whenEnabledScrollToIndex = Int32.MinValue;
                        }
                        _gridView.ScrollIndexIntoView(_gridView.Items.Count - 1);
                        break;
                }
            }
        }

        private void ScrollWhenEnabled(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs once: it unhooks itself and scrolls only if the grid is now enabled and an
            // index is pending.
            _gridView.IsEnabledChanged -= ScrollWhenEnabled;
            if ((_gridView != null) && _gridView.IsEnabled && (_whenEnabledScrollToIndex >= 0))
            {
                _gridView.ScrollIndexIntoView(_whenEnabledScrollToIndex);
                _whenEnabledScrollToIndex = Int32.MinValue;
            }
        }

        private int StartIndexForCurrentPage
        {
            // 1-based number of the first row on the current page: page 0 gives 1, and page 2 at
            // 200 per page gives 401.
            get { return (CurrentPage * MaxItemsPerPage) + 1; }
        }

        private void GetData(int start)
        {
            // A start of 0 means the first row. _handlingRetrieval is set here and cleared only
            // when the answer is handled, so at most one query is outstanding. Calls in between
            // are dropped, not queued. Nothing is sent without a handler or before the grid and
            // handler are both ready. A search string already set in the handler's parameters
            // takes precedence over the search box.
            if (start == 0)
            {
                ++start;
            }
            var dataInitialized = (INITIAL_LOAD_ALL_READY == (_initialLoadReadyFlags & INITIAL_LOAD_ALL_READY));
            if (_handlingRetrieval || (DataHandler == null) || !dataInitialized)
            {
                return;
            }
            _handlingRetrieval = true;
            SetBusy(true);
            DataHandler.SortColumn = _sortOn;
            var parms = DataHandler.GetPagedQueryParams();
            parms.Descending = (_sortDescending == SortingState.Descending);
            if (String.IsNullOrEmpty(parms.SearchString))
            {
                parms.SearchString = _searchText == null ? "" : _searchText.Text;
            }
            parms.FirstRow = start;
            parms.MaxRows = MaxItemsPerPage;
            DataHandler.GetPagedData(parms);
        }

        private void SetCurrentItems([NotNull] ObservableCollection<IPagedSmartListRow> returnRows)
        {
            // An empty page sets the grid's source to null, while PagedItemsSource still gets the
            // empty collection.
            _gridView.ItemsSource = returnRows.Count > 0 ? returnRows : null;
            PagedItemsSource = returnRows;
        }

        private void BuildHeaderContextMenu()
        {
            // The first three entries are fixed. Each column with a header then gets a show entry,
            // visible only while that column is hidden. Hide is enabled only when more than one
            // column is visible, and Show all only when some column is hidden. Example: 4 columns
            // with 1 visible gives hide disabled, show all enabled and three show entries shown.
            var restoreColumns = new ContextMenuController("restore", RS.CUI_RESTORE_COL_DEF, OnRestoreDefaults);
            var hideColumn = new ContextMenuController("hide", RS.CUI_HIDE_COL, OnHideSelectedColumn);
            var showAll = new ContextMenuController("showAll", RS.CUI_SHOW_ALL_COL, OnShowAll);
            _headerContextMenu.Add(restoreColumns);
            _headerContextMenu.Add(hideColumn);
            _headerContextMenu.Add(showAll);
            var visibleCount = 0;
            foreach (var column in _gridView.Columns)
            {
                var header = column.Header;
                if (header != null)
                {
                    var name = header.ToString();
                    if (name != null)
                    {
                        if (column.IsVisible)
                        {
                            ++visibleCount;
                        }
                        var c = new ContextMenuController(name, RS.CUI_SHOW_COL(name), OnShowColumn, column);
                        c.IsVisible = !column.IsVisible;
                        _headerContextMenu.Add(c);
                    }
                }
            }
            hideColumn.IsEnabled = (visibleCount > 1);
            showAll.IsEnabled = !(visibleCount == _gridView.Columns.Count);
        }

        private void OnShowColumn(object parameter)
        {
            // Finds the matching show entry by header text and hides it, then saves the layout.
            GridViewColumn column = (GridViewColumn)parameter;
            if (column == null)
            {
                return;
            }
            column.IsVisible = true;
            var show = _headerContextMenu.First(c => c != null && c.Name == column.Header.ToString());
            show.IsVisible = false;
            GridUIChanged(this, null);
        }

        private void OnShowAll()
        {
            // Hides every per-column show entry, makes all columns visible, then saves the layout.
            for (int i = StandardHeaderContextMenuItemsCount; i < _headerContextMenu.Count; i++)
            {
                _headerContextMenu[i].IsVisible = false;
            }

            foreach (var column in _gridView.Columns)
            {
                column.IsVisible = true;
            }
            GridUIChanged(this, null);
        }

        public void OnRestoreDefaults()
        {
            // Loads the default layout with saving suspended, so the column events raised by the
            // load are not each saved, then saves once.
            _allowSaveGridChanges = false;
            _gridView.LoadColumnSettings(_viewDefaults);
            _allowSaveGridChanges = true;
            GridUIChanged(this, null);
        }

        private void OnHideSelectedColumn()
        {
            // Hides the column under the clicked header, shows its entry in the menu, and saves
            // the layout.
            var headerCell = GridContextMenu.GetClickedElement<GridViewHeaderCell>();
            headerCell.DataColumn.IsVisible = false;
            _headerContextMenu.First(c => c != null && c.Name == headerCell.DataColumn.Header.ToString()).IsVisible = true;
            GridUIChanged(this, null);
        }

        private Core.Busi.ISmartListSettingManager GetSmartListSettingManager()
        {
            // Lists with ID SL_NONE or SL_ARB get no manager, so their layout is never loaded or
            // saved. Other lists need the application object to implement
            // IProvideSmartListSettingManager.
            if (SmartListID == SmartListModel.SmartListIDEnum.SL_NONE || SmartListID == SmartListModel.SmartListIDEnum.SL_ARB)
            {
                return null;
            }
            var app = (Application.Current) as IProvideSmartListSettingManager;
            var settingManager = app == null ? null : app.SmartListSettingManager;
            return settingManager;
        }

        private void LoadSmartListSettings()
        {
            // Clears the change flag after loading, so applying the saved settings does not itself
            // count as a change.
            var settingManager = GetSmartListSettingManager();
            if (settingManager != null)
            {
                OnRetrievedSmartListSettings(settingManager.LoadSLSettings((int)SmartListID));
            }
            _gridUIHasChanged = false;
        }

        private void SaveSmartListSettings()
        {
            // Writes only after a user layout change, and only when the grid's layout differs from
            // the last one read or written. Repeated events with no real change therefore cause no
            // save.
            if (!_gridUIHasChanged)
            {
                return;
            }
            var settingManager = GetSmartListSettingManager();
            var grid = _gridView;
            if ((settingManager != null) && (grid != null))
            {
                var sView = grid.SaveColumnSettings(GetPagedSortState);
                if (!ViewDocsAreEquivilant(sView, _currentViewSettings))
                {
                    _currentViewSettings = sView;
                    var doc = new SmartListDoc {View = _currentViewSettings, ID = (int)SmartListID};
                    settingManager.SaveSLSettings(doc);
                }
            }
            _gridUIHasChanged = false;
        }

        private void GetPagedSortState(RadGridView grid, Dictionary<string, int> columnNameToSortIndexMap)
        {
            // Reports the single sort column, found by matching _sortOn and keyed by its Name,
            // with sort index 1, since the list sorts on one column at a time.
            foreach (var column in grid.Columns)
            {
                if (column.SortMemberPath == _sortOn)
                {
                    //if your column's don't have names that others can reference 
                    //you should not be using this class ...
                    var name = (string)column.GetValue(FrameworkElement.NameProperty);
                    columnNameToSortIndexMap.Add(name, 1);
                    break;
                }   
            }
        }

        private void OnRetrievedSmartListSettings(SmartListDoc smartListSettings)
        {
            // A null document leaves the grid as the template built it.
            if (smartListSettings != null)
            {
                _currentViewSettings = smartListSettings.View;
                _allowSaveGridChanges = false;
                _gridView.LoadColumnSettings(_currentViewSettings, SortOnSLSettingsRetrieved);
                _allowSaveGridChanges = true;
            }
        }

        private void SortOnSLSettingsRetrieved(RadGridView grid, Dictionary<int, GridViewColumn> sortMap)
        {
            // Takes the column with the lowest sort index from the loaded settings and asks for
            // the current page sorted by it. It is ignored for an empty map, for another grid, or
            // when that column has no sort path.
            if (sortMap == null || sortMap.Count == 0 || !ReferenceEquals(grid, _gridView))
            {
                return;
            }

            var item = sortMap.OrderBy(kvp => kvp.Key).FirstOrDefault();
            GridViewColumn col = item.Value;
            string sortOn = col.SortMemberPath;
            if (!String.IsNullOrEmpty(sortOn))
            {
                SetSort(col.SortingState, sortOn);
                GetData(StartIndexForCurrentPage);
            }
        }

        private void OnColumnsReordered(object sender, GridViewColumnEventArgs args)
        {
            // Moves the column in Columns to its new display index, so the collection order
            // matches what the user sees. Columns[0] and IndexOf then refer to the leftmost
            // column, as SetSelection and SkipFirstColumnWhenOrdering use them. A negative index
            // leaves the collection alone.
            int newDisplayIndex = args.Column.DisplayIndex;
            if (newDisplayIndex >= 0)
            {
                _gridView.Columns.Remove(args.Column);
                _gridView.Columns.Insert(newDisplayIndex, args.Column);
            }
        }

        private static bool ViewDocsAreEquivilant(ViewDoc doc1, ViewDoc doc2)
        {
            // Two null documents count as equal, and a single null as different. Otherwise both
            // must have the same column keys, and each pair must agree on width, auto width, sort
            // index and order, hidden state and visible index.
            bool? result = null;
            if (doc1 == null)
            {
                result = doc2 == null;
            }
            else if (doc2 == null)
            {
                result = false;
            }
            if (result.HasValue)
            {
                return result.Value;
            }
            var columns1 = ExtractColumns(doc1.Columns);
            var columns2 = ExtractColumns(doc2.Columns);

            if (columns1.Count != columns2.Count)
            {
                return false;
            }

            var colKeys1 = new HashSet<string>(columns1.Keys);
            var colKeys2 = new HashSet<string>(columns2.Keys);

            if (!colKeys1.SetEquals(colKeys2))
            {
                return false;
            }
            foreach (var colKey in colKeys1)
            {
                var col1 = columns1[colKey];
                var col2 = columns2[colKey];
                if (!ColumnsAreEquivilant(col1, col2))
                {
                    return false;
                }
            }
            return true;
        }

        private static bool ColumnsAreEquivilant([NotNull] ColumnDoc col1, [NotNull] ColumnDoc col2)
        {
            return ((GetColumnKey(col1) == GetColumnKey(col2)) &&
                   (col1.Width == col2.Width) &&
                   (col1.IsAutoWidth == col2.IsAutoWidth) &&
                   (col1.SortIndex == col2.SortIndex) &&
                   (col1.SortOrder == col2.SortOrder) &&
                   (col1.Hidden == col2.Hidden) &&
                   (col1.VisibleIndex == col2.VisibleIndex));
        }

        private static Dictionary<string, ColumnDoc> ExtractColumns(ColumnsDoc columnsDoc)
        {
            // Walks the document with GetFirst and GetNext into a map keyed by column key.
            // Dictionary.Add throws if two columns share a key.
            var cMap = new Dictionary<string, ColumnDoc>();
            ColumnDoc column;
            if ((columnsDoc != null) && columnsDoc.GetFirst(out column))
            {
                do
                {
                    string key = GetColumnKey(column);
                    cMap.Add(key, column);
                }
                while (columnsDoc.GetNext(ref column));
            }
            return cMap;
        }

        private static string GetColumnKey(ColumnDoc column)
        {
            // The key is the field name, else the column name, else the column number in invariant
            // culture. A column with neither name still gets a key, for example column 3 gives
            // "3".
            string colKey = column.FieldName;
            if (String.IsNullOrEmpty(colKey))
            {
                colKey = column.ColName;
            }
            if (!String.IsNullOrEmpty(colKey))
            {
                return colKey;
            }
            return column.ColNum.ToString(CultureInfo.InvariantCulture);
        }

        private void GridUIChanged(object s, object e)
        {
            // Hooked to column width, order and display-index changes, and called after sorting
            // and header-menu actions. While settings are being loaded _allowSaveGridChanges is
            // false, so nothing is recorded.
            if (_allowSaveGridChanges)
            {
                _gridUIHasChanged = true;
                SaveSmartListSettings();
            }
        }
    }
}
