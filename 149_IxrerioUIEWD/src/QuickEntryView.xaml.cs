/*
 * Hosts an editable Telerik RadGridView of estimate rows and passes what the user does in it
 * (keys, context menus, drag and drop, cell double-clicks and selection) to a QuickEntryPresenter,
 * which owns the rows and the commands. The view switches between a summary mode and a line-item
 * mode through the IsSummary dependency property; each mode has its own column-to-menu map and
 * header menu, and summary grouping is parked in _summaryGroups while line items are shown.
 * Initialize must run before anything else: it stores the presenter, subscribes to its events,
 * hides unavailable columns, builds the header menus and loads the saved column layout, and
 * CleanUpControl removes those subscriptions again. Selection is copied both ways between grid and
 * presenter, with the _updatingSelection flag stopping each side from echoing the other. Modal
 * dialogs cover notes, salvage, item properties and feature comparison, and salvage edits are
 * saved on the row held in _rowUnderEdit once that dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.UI;
using Core.UI.Converters;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.DragDrop;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.UI.EWD.QuickEntry;
using Ixrerio.UI.EWD.XactContents.ItemComparison;
using Ixrerio.UI.GlobalChanges;
using Ixrerio.UI.Global;
using Ixrerio.UI.Proj;
using Ixrerio.UI.ProjPLShared;
using BooleanToVisibilityConverter = Telerik.Windows.Controls.BooleanToVisibilityConverter;
using CoreRS = Core.Data.Res.RS;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;
using GiveFeedbackEventArgs = Telerik.Windows.DragDrop.GiveFeedbackEventArgs;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;
using GroupDescriptorCollection = Telerik.Windows.Data.GroupDescriptorCollection;
using GroupingTreeModel = Ixrerio.MP.Global.Model.GroupingTreeModel;
using ViewModelBaseEventArgs = Core.Sys.MVVM.ViewModelBaseEventArgs;

namespace Ixrerio.UI.EWD
{
    /// <summary>
    /// Interaction logic for QuickEntryView.xaml
    /// </summary>
    public partial class QuickEntryView : ControlBase, IViewControl<QuickEntryPresenter,QuickEntryModel>
    {
        /// <summary>
        /// Parameterless handler type for CleanupEvent, whose subscribers are the lambdas that
        /// detach menu item Click handlers.
        /// </summary>
        public delegate void CleanupDelegate();      
    
        /// <summary>
        /// Raised after a DisplayID cell is double-clicked, once IsShowLineItemPadChecked has been
        /// set to true.
        /// </summary>
        public event EventHandler UseLineItemPad;
        /// <summary>
        /// Collects one unsubscribe lambda per menu item built by GetNewShowContextMenuItem and
        /// AddDefaultHeaderContextMenuItems; CleanUpControl invokes it once and then sets it to
        /// null.
        /// </summary>
        public event CleanupDelegate CleanupEvent;

        /// <summary>
        /// Property name string shared by the dependency property registration below; the row
        /// menu's "always show" item binds to it two-way.
        /// </summary>
        public const string PROPERTY_IS_SHOW_PAD = "IsShowLineItemPadChecked";
        /// <summary>
        /// Defaults to true; the row context menu's checkable item writes to it, and a DisplayID
        /// double-click forces it to true.
        /// </summary>
        public static DependencyProperty IsShowLineItemPadCheckedProperty = DependencyProperty.Register(PROPERTY_IS_SHOW_PAD, typeof(bool), typeof(QuickEntryView),
            new PropertyMetadata(true));
        /// <summary>
        /// CLR wrapper over the dependency property; the setter goes through SetValue so two-way
        /// bindings see the change.
        /// </summary>
        public bool IsShowLineItemPadChecked
        {
            get { return (bool)GetValue(IsShowLineItemPadCheckedProperty); }
            set { SetValue(IsShowLineItemPadCheckedProperty, value); }
        }

        /// <summary>
        /// Defaults to true and is read once, when the row context menu is first built, to decide
        /// whether the summary mode toggle is added to it.
        /// </summary>
        public static DependencyProperty IsSummaryOptionVisibleProperty = DependencyProperty.Register(PROPERTY_SUMMARY_OPTION_VISIBLE, typeof(bool), typeof(QuickEntryView),
            new PropertyMetadata(true));
        public bool IsSummaryOptionVisible
        {
            get { return (bool)GetValue(IsSummaryOptionVisibleProperty); }
            set { SetValue(IsSummaryOptionVisibleProperty, value); }
        }

        /// <summary>
        /// Registration name for IsSummaryProperty; also the binding path used by the tick sheet
        /// and summary edit menu item visibility.
        /// </summary>
        public const string PROPERTY_IS_SUMMARY = "IsSummary";
        public const string PROPERTY_SUMMARY_OPTION_VISIBLE = "IsSummaryOptionVisible";
        /// <summary>
        /// Property-changed callback for IsSummary, so it runs only when the value actually
        /// changes. It reloads columns and menus for the new mode and then moves group descriptors.
        /// Example: in summary mode grouped by one column, switching to line items copies that
        /// descriptor into a new _summaryGroups and clears the grid's grouping; switching back adds
        /// it to the grid again and sets _summaryGroups to null.
        /// </summary>
        private static void OnIsSummaryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Refresh column data using the new value of IsSummary
            var quickEntry = d as QuickEntryView;

            if (quickEntry != null)
            {
                // IsSummary already holds the new value here, so RefreshLineItemMode loads the
                // column layout and menu map for the mode being entered.
                quickEntry.RefreshLineItemMode();

                // Changing 'IsSummary' also means that we now have a different set of GroupDescriptors
                // A group descriptor is a type of information that explains how the grid is to group its rows
                //
                // We save the summary descriptors when toggling to Line Items, so when we move back to summary, we can initialize
                // grouping to what it was before
                var toCopyFrom = quickEntry._summaryGroups;
                // The grid's live descriptor collection, so changes to it regroup the rows at
                // once.
                var dest = quickEntry._quickEntryGrid.GroupDescriptors;

                // If we are moving from non-group by summary, to a group by summary, turn the group descriptors back on
                if (quickEntry.IsSummary)
                {
                    // Null when summary mode is entered without a prior switch out of it, in which
                    // case no grouping is restored.
                    if(toCopyFrom != null)
                        dest.AddRange(toCopyFrom);
                    // Cleared so _summaryGroups is non-null only while line-item mode is showing.
                    quickEntry._summaryGroups = null;
                    return;
                }
                // Toggling from group by summary, to non-group by summary. Move the grouping to QuickEntryView's summary container
                // and remove the GroupDescriptors - It's important that we do this AFTER we changed _isSummary, otherwise wrong codepaths will be triggered
                // Because the view has changed, we need to re-apply saved grouping to the grid 
                else
                {
                    // A fresh collection each time, so the saved grouping holds only what the grid
                    // had at this switch.
                    toCopyFrom = quickEntry._summaryGroups = new GroupDescriptorCollection();
                    toCopyFrom.AddRange(dest);
                    // Clearing after the copy leaves the line-item view ungrouped while the saved
                    // grouping survives in _summaryGroups.
                    dest.Clear();
                }
            }
        }

        /// <summary>
        /// Set by the summary mode menu item through a two-way binding and by the presenter through
        /// ForceIsSummaryUpdate; every change runs OnIsSummaryChanged.
        /// </summary>
        public bool IsSummary
        {
            get { return (bool)GetValue(IsSummaryProperty); }
            set { SetValue(IsSummaryProperty, value); }
        }
        /// <summary>
        /// Defaults to false, so the view starts in line-item mode; because the callback never
        /// fires for the default, Initialize calls RefreshLineItemMode itself.
        /// </summary>
        public static DependencyProperty IsSummaryProperty = DependencyProperty.Register(PROPERTY_IS_SUMMARY, typeof(bool), typeof(QuickEntryView),
            new PropertyMetadata(false, OnIsSummaryChanged));

        /// <summary>
        /// Handler for the presenter's TagsModified event, also usable at start-up; it adds hidden
        /// tag columns only when the estimate uses custom columns. A null list asks the presenter
        /// for every tag name, while a non-null list is translated here, one entry per distinct tag
        /// name.
        /// </summary>
        public void UpdateTags(List<Tag> tags)
        {
            if (_presenter.EstData.IsCustomColumns)
            {
                if (tags == null) // from initialize. Wait until launched event is complete do this when there are no estimate changing events active.
                {
                    // AddCustomTags is both passed as a callback and called on the returned map;
                    // AddCustomTags skips display names that already have a column, so a second
                    // delivery of the same names adds nothing.
                    var translatedTag = _presenter.GetTagNames(AddCustomTags);
                    this.AddCustomTags(translatedTag);
                }
                else
                {
                    var translatedtags = new Dictionary<String, String>();
                    foreach (var tag in tags)
                    {
                        // The first tag with a given name wins; without this check Dictionary.Add
                        // would throw on a repeated name.
                        if (!translatedtags.ContainsKey(tag.Name))
                        {
                            translatedtags.Add(tag.Name, this._presenter.TranslateTagColumnName(tag.Name));
                        }

                    }
                    this.AddCustomTags(translatedtags);
                }
            }
        }

        /// <summary>
        /// Per-mode maps from a column's Name to the object that keeps that column and its "show"
        /// menu item in step; GetColumnSync picks the map for the current mode.
        /// </summary>
        private readonly Dictionary<string, ColumnMenuSyncronize> _summaryColumns = new Dictionary<string, ColumnMenuSyncronize>();
        private readonly Dictionary<string, ColumnMenuSyncronize> _lineItemColumns = new Dictionary<string, ColumnMenuSyncronize>();
        /// <summary>
        /// Header context menus for each mode, used as the context menu's ItemsSource when a header
        /// cell is right-clicked.
        /// </summary>
        private readonly ObservableCollection<RadMenuItem> _summaryHeaderContextMenu = new ObservableCollection<RadMenuItem>();
        private readonly ObservableCollection<RadMenuItem> _lineItemHeaderContextMenu = new ObservableCollection<RadMenuItem>();
        /// <summary>
        /// Presenter hook for UpdateIsSummary; assigning the dependency property triggers
        /// OnIsSummaryChanged only when the value differs.
        /// </summary>
        private void ForceIsSummaryUpdate(bool isSummary)
        {
            IsSummary = isSummary;
        }

        /// <summary>
        /// Indexes into the grid's Columns collection (not display positions) used by SetNextCell
        /// to move the edit focus: category, selector and the column at index 4.
        /// </summary>
        private const int COL_CAT = 2;
        private const int COL_SEL = 3;
        private const int COL_ACT = 4;
        /// <summary>
        /// Column names matched against a cell's UniqueName in QuickEntryCellDoubleClicked and used
        /// as keys when hiding unavailable columns.
        /// </summary>
        public const string COL_NAME_ASSOCIATIONS = "Associations";
        public const string COL_NAME_DISPLAY_ID = "DisplayID";
        public const string COL_NAME_ITEM_PROPERTIES = "Item Properties";
        public const string COL_NAME_NOTES = "Notes";
        public const string COL_NAME_SALVAGE = "Salvage";
        public const string COL_NAME_COVERAGE = "Coverage";
        public const string COL_NAME_DEPR = "Depreciation";
        public const string COL_NAME_ACV = "ACV";
        public const string COL_NAME_LIFE = "Life";
        public const string COL_NAME_USE = "Use";


        /// <summary>
        /// Set in Initialize; nearly every handler reads it, so the view must be initialized before
        /// the grid raises events.
        /// </summary>
        private QuickEntryPresenter _presenter;
        /// <summary>
        /// Non-null only while a salvage dialog is open; SalvageRetentionFinished detaches from it
        /// and clears it.
        /// </summary>
        private SalvageRetentionPresenter _salvageRetentionPresenter;
        /// <summary>
        /// Non-null only while a notes dialog is open; NotesEditFinished detaches from it and
        /// clears it.
        /// </summary>
        private NotesEditorPresenter _notesEditPresenter;

        /// <summary>
        /// The modify row whose dialog is open; ForceSave saves and refreshes it and then clears
        /// it.
        /// </summary>
        private QuickEntryModifyRow _rowUnderEdit;

        /// <summary>
        /// Summary-mode grouping held while line items are showing; null while summary mode is
        /// active.
        /// </summary>
        private GroupDescriptorCollection _summaryGroups;

        /// <summary>
        /// This list holds the columns that are unavailable in this setting  (for example, Coverage column is unavailable when no structured policy size is available)
        /// </summary>
        private Dictionary<string, bool> _unAvailableColumns;

        /// <summary>
        /// Border values restored on a row once the drag highlight leaves it; InitializeDragAndDrop
        /// sets them to zero thickness and a brush with the default color.
        /// </summary>
        private Thickness _originalBorderThickness;
        private SolidColorBrush _originalBrush;
        /// <summary>
        /// Row most recently under the pointer during a drag, used to clear or move the highlight.
        /// </summary>
        private GridViewRow _lastRowOver;
        /// <summary>
        /// True from DragInitialize until the drop or drag completion, which tells QuickEntryDrop
        /// to reorder rows instead of importing dropped data.
        /// </summary>
        private bool _dragStartedInQuickEntry;
        /// <summary>
        /// Built on the first row context menu opening and reused after that.
        /// </summary>
        private ObservableCollection<RadMenuItem> _rowContextMenu;

        /// <summary>
        /// Hides the coverage column when the presenter has no coverage, the four depreciation
        /// columns when depreciation is unavailable, and any profile-specific hidden columns. It
        /// runs from Initialize and again after each saved layout load, so a loaded layout cannot
        /// show these columns again.
        /// </summary>
        private void SetUnavailableColumns()
        {
            // Created on the first call and kept, so the visibilities recorded for earlier calls
            // survive.
            if (_unAvailableColumns == null)
                _unAvailableColumns = new Dictionary<string, bool>();

            if (!_presenter.CoverageColumnAvailable)
                SetUnavailableColumn(COL_NAME_COVERAGE);
            if (!_presenter.DepreciationAvailable)
            {
                SetUnavailableColumn(COL_NAME_ACV);
                SetUnavailableColumn(COL_NAME_DEPR);
                SetUnavailableColumn(COL_NAME_LIFE);
                SetUnavailableColumn(COL_NAME_USE);
            }
            var profileSpecificHiddenColumnNames = _presenter.GetProfileSpecificHiddenColumnNames();

            foreach (var col in profileSpecificHiddenColumnNames)  // if the column has already been added (not probablye), set its visibility know and set it to be invisible
            {
                SetUnavailableColumn(col);
            }
                
        }
        /// <summary>
        /// Records the column's visibility from just before hiding and flags it unavailable, so
        /// ColumnMenuSyncronize ignores show and hide requests for it. Names without a
        /// QuickEntryDataColumn are ignored. On a repeat call the column is already hidden, so the
        /// stored value becomes false.
        /// </summary>
        private void SetUnavailableColumn(string columnName)
        {
            var column = _quickEntryGrid.Columns[columnName] as QuickEntryDataColumn;

            if (column != null)
            {
                // An indexer write replaces an existing entry; Add alone would throw on the second
                // call for the same name.
                if (_unAvailableColumns.ContainsKey(columnName))
                    _unAvailableColumns[columnName] = column.IsVisible;
                else
                    _unAvailableColumns.Add(columnName, column.IsVisible);


                column.IsUnavailableColumn = true;
                column.IsVisible = false;
            }
        }

        /// <summary>
        /// Drag and drop and the grid KeyUp hook are wired here, while the window KeyDown hook
        /// waits for Loaded because Window.GetWindow needs the view to sit in a window.
        /// </summary>
        public QuickEntryView()
        {
            InitializeComponent();
            InitializeDragAndDrop();
            
            _quickEntryGrid.KeyUp += HandleGridKeyUp;

            Loaded += OnQuickEntryLoaded;
            Unloaded += OnQuickEntryUnloaded;
        }

        // This does exactly as its name suggests. This is called to ensure that the estimate has saved its layout (column orderings etc.)
        public void SaveLayout()
        {
                // Writes the standard and custom column layouts for the current mode to the
                // presenter.
                SaveCurrentColumnSettings();
        }

        /// <summary>
        /// Runs on every Loaded. The direct casts assume the grid has a "Description" column of
        /// type QuickEntryDescriptionColumn and a "Sel" column of type QuickEntryDataColumn;
        /// otherwise they throw.
        /// </summary>
        private void OnQuickEntryLoaded(object s, object e)
        {
            var root = GetRoot();
            // Without a hosting window there is nothing to hook, so key handling stays grid-only.
            if (root == null) { return; }

            // Paired with the removal in OnQuickEntryUnloaded, so each load and unload adds and
            // removes exactly one subscription.
            root.KeyDown += HandleWindowKeyPress;

            // Get all necessary columns and hook up the events
            var descColumn = (QuickEntryDescriptionColumn)_quickEntryGrid.Columns["Description"];
            // Focus changes in the description and selector editors are passed to the presenter
            // through these callbacks.
            descColumn.FocusChanged = this.DescriptionFocusChanged;

            var selColumn = (QuickEntryDataColumn)_quickEntryGrid.Columns["Sel"];
            selColumn.FocusChanged = this.SelectorFocusChanged;
        }

        /// <summary>
        /// Detaches the window KeyDown hook so an unloaded view no longer reacts to the window's
        /// keys.
        /// </summary>
        private void OnQuickEntryUnloaded(object s, object e)
        {
            var root = GetRoot();

            if (root == null) { return; }

            root.KeyDown -= HandleWindowKeyPress;
        }

        private void DescriptionFocusChanged(bool hasFocus)
        {
            _presenter.DescGotFocus(hasFocus);
        }

        private void SelectorFocusChanged(bool hasFocus)
        {
            _presenter.SelectorGotFocus(hasFocus);
        }

        /// <summary>
        /// Returns null when the view is not hosted in a window; both callers check for that.
        /// </summary>
        private UIElement GetRoot()
        {
            return Window.GetWindow(this);
        }

        /// <summary>
        /// KeyUp handler mapping keys to presenter commands. Each command runs only when CanExecute
        /// allows, and e.Handled is set only when it ran. Keys not listed fall through to
        /// HandleWindowKeyPress for the macro shortcuts.
        /// </summary>
        private void HandleGridKeyUp(object sender, KeyEventArgs e)
        {
            bool controlPressed = PlatformHelpers.IsControlOrCommandPressed();

            if (e.Key == Key.Insert && _presenter.InsertCommand.CanExecute(null))
            {
                _presenter.InsertCommand.Execute(null);
                e.Handled = true;
            }
            else if (e.Key == Key.Return)
            {
                // Add a new row & handle the enter key down to move to the next cell
                var row = _quickEntryGrid.SelectedItem as QuickEntryAddRow;
                if (row != null)
                {
                    SetNextCell(row, COL_CAT);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.F8 && Keyboard.Modifiers == ModifierKeys.None)
            {
                if (_presenter.ItemInformationCommand.CanExecute(null))
                {
                    _presenter.ItemInformationCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.F8 && controlPressed && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                if (_presenter.ItemInfoNoteCommand.CanExecute(null))
                {
                    _presenter.ItemInfoNoteCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.F9 && Keyboard.Modifiers == ModifierKeys.None)
            {
                if (_presenter.LineItemAttachmentsCommand.CanExecute(null))
                {
                    _presenter.LineItemAttachmentsCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.B && controlPressed)
            {
                if (_presenter.BoldCommand.CanExecute(null))
                {
                    _presenter.BoldCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.U && controlPressed)
            {
                if (_presenter.UnderlineCommand.CanExecute(null))
                {
                    _presenter.UnderlineCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.C && controlPressed)
            {
                if (_presenter.CopyCommand.CanExecute(null))
                {
                    _presenter.CopyCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.X && controlPressed)
            {
                if (_presenter.CutCommand.CanExecute(null))
                {
                    _presenter.CutCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.V && controlPressed)
            {
                if (_presenter.PasteCommand.CanExecute(null))
                {
                    _presenter.PasteCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.LeftCtrl && e.KeyboardDevice.IsKeyDown(Key.C))
            {
                if (_presenter.CopyCommand.CanExecute(null))
                {
                    _presenter.CopyCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.LeftCtrl && e.KeyboardDevice.IsKeyDown(Key.V))
            {
                if (_presenter.PasteCommand.CanExecute(null))
                {
                    _presenter.PasteCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.LeftCtrl && e.KeyboardDevice.IsKeyDown(Key.X))
            {
                if (_presenter.CutCommand.CanExecute(null))
                {
                    _presenter.CutCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else
            {
                // HandleWindowKeyPress returns at once for handled events, so only keys that
                // matched no branch above reach the macro check.
                HandleWindowKeyPress(sender, e);
            }
        }

        /// <summary>
        /// Handles the macro shortcuts on window KeyDown and as the grid KeyUp fallback; it does
        /// nothing for events already handled or while the view is not visible.
        /// </summary>
        public void HandleWindowKeyPress(object sender, KeyEventArgs e)
        {
            if (e.Handled || !IsVisible)
            {
                return;
            }

            var controlPressed = PlatformHelpers.IsControlOrCommandPressed();

            // Ctrl+M runs Retrieve Macro, and Ctrl+Shift+M runs Save Macro.
            if (e.Key == Key.M && controlPressed && !Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                if (_presenter.RetrieveMacroCommand.CanExecute(null))
                {
                    _presenter.RetrieveMacroCommand.Execute(null);
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.M && Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
            {
                if (controlPressed && _presenter.SaveMacroCommand.CanExecute(null))
                {
                    _presenter.SaveMacroCommand.Execute(null);
                    e.Handled = true;
                }
            }                        
        }

        /// <summary>
        /// Yields custom QuickEntryDataColumn columns when isForCustomColumns is true and every
        /// other column when false, lazily. The foreach casts each column to
        /// GridViewBoundColumnBase, so a column of another type throws.
        /// </summary>
        private IEnumerable<GridViewBoundColumnBase> GetColumns(bool isForCustomColumns)
        {
            foreach (GridViewBoundColumnBase column in _quickEntryGrid.Columns)
            {
                var gridViewDataColumn = column as QuickEntryDataColumn;
                if (gridViewDataColumn != null && gridViewDataColumn.IsCustomColumn)
                {
                    if (isForCustomColumns && gridViewDataColumn.IsCustomColumn)
                        yield return gridViewDataColumn;
                }
                else if (!isForCustomColumns)
                {
                    yield return column;
                }
            }
            
        }

        /// <summary>
        /// Registers Telerik DragDropManager handlers on the grid and sets the border values
        /// restored after a highlight.
        /// </summary>
        private void InitializeDragAndDrop()
        {
            DragDropManager.AddDragInitializeHandler(_quickEntryGrid, QuickEntryDragInitialize);
            DragDropManager.AddGiveFeedbackHandler(_quickEntryGrid, OnGiveFeedback);
            DragDropManager.AddDragDropCompletedHandler(_quickEntryGrid, QuickEntryDragDropCompleted);
            DragDropManager.AddDragEnterHandler(_quickEntryGrid, QuickEntryDragEnter);
            DragDropManager.AddDragOverHandler(_quickEntryGrid, QuickEntryDragOver);
            DragDropManager.AddDropHandler(_quickEntryGrid, QuickEntryDrop);

            _originalBorderThickness = new Thickness(0);
            _originalBrush = new SolidColorBrush();
        }

        /// <summary>
        /// Drag-over handler that allows the drop and moves a border highlight between rows.
        /// Example for a drag started here: over row A with nothing tracked, A is only recorded;
        /// over row B, A is reset and B gets a blue top border; over bare grid background, B gets a
        /// blue bottom border instead; over any other non-row element, B is reset.
        /// </summary>
        private void QuickEntryDragOver(object sender, DragEventArgs e)
        {
            // Blank rows and body summary rows do not allow a drag while they are in edit mode
            if (_quickEntryGrid.SelectedItem is QuickEntrySummaryRow || (_quickEntryGrid.CurrentCell != null && _quickEntryGrid.CurrentCell.IsInEditMode))
            {
                // Handling the event without setting Effects refuses the drag while a summary row
                // is selected or a cell is being edited.
                e.Handled = true;
                return;
            }
            // The nearest GridViewRow above the element under the pointer; null over headers,
            // empty space or outside rows.
            var row = ((FrameworkElement)e.OriginalSource).ParentOfType<GridViewRow>();

            e.Effects = DragDropEffects.All; // add this line to enable dropping of external items
            
            // The rules for handling this previously described drag's visual are the following:
            // 1. LastRow over is set, target is not null, and we started the drag in quickentry, reset the original transparent row and highlight the new row 
            //      - initialize out last row,  set its visual to highlight
            // 2. In the event we dragged back to the transparent row from a blue highlight, change "_lastRowOver" back to transparent but don't set any visuals  
            // This pattern is true in all cases where it changes to rows - the lastrow visual objects are nulled out when a drag is not started in quickentry, and 
            //    none of the dragoverhandler visual effects will not run

            if (_lastRowOver != null && row != null) // rule 1
            {
                if (_dragStartedInQuickEntry)
                {
                    SetRowDragVisuals(_lastRowOver, _originalBrush, _originalBorderThickness);
                    // A one-pixel top border marks the insertion point above the hovered row.
                    SetRowDragVisuals(row, new SolidColorBrush(Colors.Blue), new Thickness(0, 1, 0, 0));
                }
                // Tracking happens for external drags too, but their visuals are never changed
                // because the flag is false.
                _lastRowOver = row;
            }
            else if (row == null) // rule 2
            {         
                // Dragging out of the grid, set a highlight the off the last row being dragged into
                if (_lastRowOver != null)
                {
                    var isGridBackground = e.OriginalSource as Grid;

                    if (isGridBackground != null)
                    {                        
                        // A Grid as the source means the pointer is over empty grid area rather
                        // than a row, so the last row gets a bottom border to mark a drop at the
                        // end.
                        SetRowDragVisuals(_lastRowOver, new SolidColorBrush(Colors.Blue), new Thickness(0, 0, 0, 1));
                    }
                    else
                    {
                        SetRowDragVisuals(_lastRowOver, _originalBrush, _originalBorderThickness);
                    }
                }
            }
            else
            {
                _lastRowOver = row;
            }
            
            e.Handled = true;
        }

        /// <summary>
        /// Null-safe so callers can pass _lastRowOver before any row has been tracked.
        /// </summary>
        private void SetRowDragVisuals([CanBeNull] GridViewRow row, [NotNull] SolidColorBrush brush, Thickness thickness)
        {
            if (row != null)
            {
                row.BorderBrush = brush;
                row.BorderThickness = thickness;
            }
        }

        private void QuickEntryDragEnter(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Keeps an arrow cursor for every effect in place of the drag-and-drop defaults.
        /// </summary>
        private void OnGiveFeedback(object sender, GiveFeedbackEventArgs args)
        {
            args.SetCursor(Cursors.Arrow);
            args.Handled = true;
        }

        /// <summary>
        /// Starts an internal drag unless a summary row is selected or a cell is in edit mode. The
        /// drag visual shows the first selected modify row as category code, selector and
        /// description; for example code "XX", selector "12" and description "Item" give "XX12 -
        /// Item". With no modify row selected the text stays "Dragging Rows".
        /// </summary>
        private void QuickEntryDragInitialize(object sender, DragInitializeEventArgs e)
        {
            var selectedRow = _quickEntryGrid.SelectedItem;


            // We don't want to enable drag if the user is in an edit mode (click and drag to select text)
            if (selectedRow is QuickEntrySummaryRow || (_quickEntryGrid.CurrentCell != null && _quickEntryGrid.CurrentCell.IsInEditMode))
            {
                e.Cancel = true;
                return;
            }

            // Set before the visual is built, so even a drag with no selected item is treated as
            // internal on drop.
            _dragStartedInQuickEntry = true;

            e.AllowedEffects = DragDropEffects.All;

            if (selectedRow != null)
            {
                var firstRow = _presenter.SelectedTransferItemRows.FirstOrDefault(r => r is QuickEntryModifyRow);
                var title = "Dragging Rows";
                if (firstRow != null)
                    title = string.Format("{0}{1} - {2}", firstRow.Category.DisplayCode, firstRow.Selector.DisplaySelector, firstRow.Description);

                var dragVisual = new Border
                {
                    Padding = new Thickness(3),
                    MinHeight = 20,
                    Width = 225,
                    BorderBrush = new SolidColorBrush(Colors.DarkGray),
                    BorderThickness = new Thickness(1),
                    CornerRadius = new CornerRadius(2),
                    Background = new SolidColorBrush(Colors.LightGray),
                    Child = new TextBlock
                    {
                        Text = title,
                        TextWrapping = TextWrapping.Wrap,
                    }
                };

                e.DragVisual = dragVisual;
                // Using the start point as offset keeps the pointer at the same place within the
                // visual as where the press began.
                e.DragVisualOffset = e.RelativeStartPoint;
            }


        }

        /// <summary>
        /// Drop handler with two paths: a drag that began here reorders rows through the presenter,
        /// and anything else is converted to search results and handed to the presenter. Null data
        /// ends the drop at once; the completed handler still resets the drag flag.
        /// </summary>
        private void QuickEntryDrop(object sender, DragEventArgs e)
        {
            if (e.Data == null)
            {
                return;
            }

            var rowUnderMouse = ((FrameworkElement)e.OriginalSource).ParentOfType<GridViewRow>();

            // Two main codepaths - row is dragged in quickentry or something external 
            // First path, quickentry
            if (_dragStartedInQuickEntry)
            {
                // Cleared first so a later external drop is not mistaken for a reorder.
                _dragStartedInQuickEntry = false;

                // Grab the item under the mouse at drop time (the target row)
                IQuickEntryRow targetRow = null;

                if (rowUnderMouse != null)
                {
                    // The cast assumes every grid row item is an IQuickEntryRow; targetRow stays
                    // null when dropped outside any row.
                    targetRow = (IQuickEntryRow)rowUnderMouse.Item;
                }


                // Keyed by row ID so membership checks below are constant time; Add throws if two
                // selected rows share an ID.
                var selectedRows = new Dictionary<int, IQuickEntryRow>();

                // Make a temporary row-container of the selected rows - in the event we drag upwards and downwards, we need a list of non-row selected items 
                // which may have been added to the observable collection later on. Not all those items will be in this collection, so make our order observable collection manually
                foreach (var row in _presenter.SelectedTransferItemRows)
                {
                    selectedRows.Add(row.ID, row);
                }

                var rowsCollectionInOrder = new ObservableCollection<IQuickEntryRow>();

                // Set the row order enum in quick entry to be the row ui order  
                foreach (var row in _quickEntryGrid.Items)
                {
                    var r = row as IQuickEntryRow;
                    if (r != null && selectedRows.ContainsKey(r.ID))
                    {
                        rowsCollectionInOrder.Add(r);
                    }
                }

                _presenter.MoveRows(targetRow, rowsCollectionInOrder);

                e.Handled = true;
                return;
            }
            
            // Second path, outside quickentry
            var dataObject = e.Data as DataObject;

            if (dataObject != null)
            {
                var formats = dataObject.GetFormats();
                // Only single-format data objects are read; data in several formats is ignored.
                if (formats != null && formats.Length == 1)
                {
                    var data = dataObject.GetData(formats[0]);
                    if (data != null)
                    {

                        var r1 = data as IEnumerable<PriceListSearchResultRow>;
                        if (r1 != null)
                        {
                            _presenter.HandleDroppedResults(r1);
                        }

                        var r2 = data as IEnumerable<ContentsSearchResultRow>;
                        if (r2 != null)
                        {
                            _presenter.HandleDroppedResults(GetSearchResultItems(r2));
                        }

                        var r3 = data as IEnumerable<ReferenceSearchMILResultRow>;
                        if (r3 != null)
                        {
                            _presenter.HandleDroppedResults(GetSearchResultItems(r3));
                        }

                        // Plain search result items end the drop here; the earlier type checks
                        // fall through to later ones.
                        var r4 = data as IEnumerable<Core.Data.SearchResultItem>;
                        if (r4 != null)
                        {
                            _presenter.HandleDroppedResults(r4);
                            return;
                        }

                    }
                }
            }
            else
            {
                // Non-DataObject payloads are checked first as smart list rows and then as plain
                // search result items.
                var result = e.Data;

                var r5 = result as IEnumerable<SmartListRow>;
                if (r5 != null)
                {
                    AddDroppedSmartListRows(r5);
                    return;
                }

                var r6 = result as IEnumerable<Core.Data.SearchResultItem>;
                if (r6 != null)
                {
                    _presenter.HandleDroppedResults(r6);
                }
            }
        }

        /// <summary>
        /// Runs after every drag from this grid, dropped or not, clearing the last highlight and
        /// the internal-drag flag.
        /// </summary>
        private void QuickEntryDragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            SetRowDragVisuals(_lastRowOver, _originalBrush, _originalBorderThickness);            
            _dragStartedInQuickEntry = false;
        }

        /// <summary>
        /// Lazy projection; the rows are read only when the presenter enumerates the result.
        /// </summary>
        private IEnumerable<SearchResultItem> GetSearchResultItems(IEnumerable<ContentsSearchResultRow> selectedRows)
        {
            foreach (var row in selectedRows)
            {
                yield return row.SearchResultItem;
            }
        }

        private IEnumerable<SearchResultItem> GetSearchResultItems(IEnumerable<ReferenceSearchMILResultRow> selectedRows)
        {
            foreach (var row in selectedRows)
            {
                yield return row.SearchResultItem;
            }
        }

        // Casts and sends smart list rows to the right places
        private void AddDroppedSmartListRows(IEnumerable<SmartListRow> rowsToAdd)
        {
            if (rowsToAdd != null)
            {
                using (var e = rowsToAdd.GetEnumerator())
                {
                    if (e.MoveNext())
                    {
                        var first = e.Current;

                        if (first is PriceListSearchResultRow)
                        {
                            var newRowsToAdd = rowsToAdd.Cast<PriceListSearchResultRow>();
                            if (newRowsToAdd != null)
                            {
                                _presenter.HandleDroppedResults(newRowsToAdd);
                            }
                        }
                        else if (first is ContentsSearchResultRow)
                        {
                            var newRowsToAdd = rowsToAdd.Cast<ContentsSearchResultRow>();
                            if (newRowsToAdd != null)
                            {
                                _presenter.HandleDroppedResults(GetSearchResultItems(newRowsToAdd));
                            }
                        }
                        else if (first is ReferenceSearchMILResultRow)
                        {
                            var newRowsToAdd = rowsToAdd.Cast<ReferenceSearchMILResultRow>();
                            if (newRowsToAdd != null)
                            {
                                _presenter.HandleDroppedResults(GetSearchResultItems(newRowsToAdd));
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Binds the view to its presenter. Dialog and warning handlers are added only while the
        /// presenter reports it is not yet initialized; selection, tag, blank-row and summary
        /// handlers are added on every call. The later steps run in order: unavailable columns
        /// before menus, menus before RefreshLineItemMode, then custom tag columns, then the
        /// presenter's Initialized call.
        /// </summary>
        public void Initialize([NotNull] QuickEntryPresenter presenter)
        {
            _presenter = presenter;

            if (!_presenter.IsInitialized)
            {
                InitializeSingleInstanceEvents();
            }

            _presenter.SelectedRowsChanged += OnRowsSelected;
            _presenter.DeselectBlankRow += DeselectBlankRow;
            _presenter.TagsModified += UpdateTags;
            _presenter.UpdateIsSummary += ForceIsSummaryUpdate;
            // The row menu items bind to presenter members such as "SelectAllCommand" with no
            // Source, so they rely on the presenter being the data context.
            DataContext = presenter;

            // Runs before the menus are built so unavailable columns are flagged and skipped by
            // InitializeContextMenusAndDefaults.
            SetUnavailableColumns();
            InitializeContextMenusAndDefaults();
            // Needed because IsSummary starts at its default and its callback never runs for that
            // first value.
            RefreshLineItemMode();
            if (presenter.EstData.IsCustomColumns)
            {
                var tags = presenter.GetTagNames(AddCustomTags);
                this.AddCustomTags(tags);
            }
            _presenter.Initialized();
        }

        /// <summary>
        /// Adds one hidden tag column per entry, keyed by tag name and labeled by display name,
        /// skipping display names that already have a tag column.
        /// </summary>
        private void AddCustomTags(Dictionary<String, String> tagDisplayNames)
        {
            var existingTagColumnHeaders = new HashSet<String>();
            _quickEntryGrid.Columns.OfType<QuickEntryTagColumn>().ForEach(tagColumn => existingTagColumnHeaders.Add(tagColumn.TagDisplayName));
            foreach (var tagVal in tagDisplayNames)
            {
                if (!existingTagColumnHeaders.Contains(tagVal.Value))
                    this.AddCustomColumn(tagVal.Key, tagVal.Value, false);
            }
        }

        /// <summary>
        /// Creates a tag column inserted just before the last column and registers it in the
        /// line-item menu and map only. Example: with 20 columns it lands at index 19 and the
        /// former last column moves to 20. A "Date" tag name, or an empty tag name whose display
        /// name matches CoreRS.DATE ignoring case, returns null; tagDisplayName must be non-null in
        /// that empty-name case.
        /// </summary>
        private QuickEntryTagColumn AddCustomColumn(string tagName, string tagDisplayName, bool isvisible)
        {
            //1st check for correct tagName (!=null or !empty). else check if the displayName is correct (!=Date)
            if ((tagName == "Date") || ((string.IsNullOrEmpty(tagName)) && tagDisplayName.ToUpperInvariant() == CoreRS.DATE.ToUpperInvariant())) return null;
            var displayIndex = _quickEntryGrid.Columns.Count - 1;
            var tagColumn = new QuickEntryTagColumn { TagName = tagName, TagDisplayName = tagDisplayName, IsVisible = isvisible, };
            // The column's Name is the key into _lineItemColumns and the menu item's Tag; when
            // that key already exists, nothing is inserted and the new column is returned
            // unattached.
            var name = tagColumn.GetValue(FrameworkElement.NameProperty) as string;

            if (!_lineItemColumns.ContainsKey(name))
            {
                _quickEntryGrid.Columns.Insert(displayIndex, tagColumn);
                var newShow = GetNewShowContextMenuItem(name, tagColumn.TagDisplayName, tagColumn);
                _lineItemHeaderContextMenu.Add(newShow);
                _lineItemColumns.Add(name, new ColumnMenuSyncronize(tagColumn, newShow));
            }
            return tagColumn;
        }


        /// <summary>
        /// Subscribes the dialog, warning and selection-clearing handlers; Initialize calls it only
        /// for a presenter not yet initialized.
        /// </summary>
        private void InitializeSingleInstanceEvents()
        {
            _presenter.Warning += SendWarning;
            _presenter.ShowGlobalChangesView += LaunchGlobalChanges;
            _presenter.ClearSelection += ClearQuickEntrySelection;
            _presenter.ShowFindView += OpenDialog<LinPadFindModel, LinPadFind, LinPadFindPresenter>;
            _presenter.ShowItemDefGraphic += OpenDialog<ItemDefGraphicFormModel, ItemDefGraphicFormView, ItemDefGraphicFormPresenter>;
            _presenter.ShowLinDupView += OpenDialog<LinDupModel, LinDupView, LinDupPresenter>;
            _presenter.ShowItemScenario += OpenDialog<ItemTypeModel, ItemTypeView, ItemTypePresenter>;
            _presenter.ShowSummaryEdit += OpenDialog<SummaryInfoModel, SummaryEditView, SummaryEditPresenter>;
            _presenter.ShowGroupingTree += OpenDialog<GroupingTreeModel, GroupingTreeView, GroupingTreePresenter>;
            _presenter.ShowViewFiltersView += OpenDialogVM<ViewFiltersView, ViewModelBaseEventArgs, ViewFiltersViewModel>;
            _presenter.ShowNotesWindow += OnShowNotes;
            _presenter.ShowFeatureComparisonForm += ShowFeatureComparisonForm;
            _presenter.OpenChooseItemFromRoomSLView += OpenChooseItemFromRoomSLView;
            _presenter.ShowShowWarningMessageWithShowAgainText += ShowWarningMessageWithShowAgainText;
            _presenter.ShowTickSheet += OpenDialog<TicksheetModel, TicksheetDlgView, TicksheetDlgPresenter>;
        }

        /// <summary>
        /// Opens the global changes view through a manager built from the presenter, launched
        /// against this view.
        /// </summary>
        private void LaunchGlobalChanges(GlobalChangesPresenter presenter)
        {
            var viewManager = new GlobalChangesViewManager(presenter, null);
            viewManager.Launch(this);
        }

        /// <summary>
        /// Reverses the presenter subscriptions made in Initialize; it does nothing when Initialize
        /// never ran. It then invokes CleanupEvent once to detach menu item clicks and unhooks
        /// Loaded and Unloaded before the base cleanup.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_presenter == null) { return; }

            _presenter.YesNoQuestion -= this.AskYesNoQuestion;
            _presenter.Warning -= this.SendWarning;
            _presenter.ClearSelection -= this.ClearQuickEntrySelection;
            _presenter.DeselectBlankRow -= DeselectBlankRow;
            _presenter.UpdateIsSummary -= ForceIsSummaryUpdate;

            _presenter.ShowFindView -= OpenDialog<LinPadFindModel, LinPadFind, LinPadFindPresenter>;
            _presenter.ShowItemDefGraphic -=
                OpenDialog<ItemDefGraphicFormModel, ItemDefGraphicFormView, ItemDefGraphicFormPresenter>;
            _presenter.ShowLinDupView -= OpenDialog<LinDupModel, LinDupView, LinDupPresenter>;
            _presenter.ShowItemScenario -= OpenDialog<ItemTypeModel, ItemTypeView, ItemTypePresenter>;
            _presenter.ShowSummaryEdit -= OpenDialog<SummaryInfoModel, SummaryEditView, SummaryEditPresenter>;
            _presenter.ShowGroupingTree -= OpenDialog<GroupingTreeModel, GroupingTreeView, GroupingTreePresenter>;
            _presenter.ShowNotesWindow -= OnShowNotes;
            _presenter.ShowFeatureComparisonForm -= ShowFeatureComparisonForm;
            _presenter.SelectedRowsChanged -= OnRowsSelected;
            _presenter.ShowViewFiltersView -= OpenDialogVM<ViewFiltersView, ViewModelBaseEventArgs, ViewFiltersViewModel>;
            _presenter.ShowGlobalChangesView -= LaunchGlobalChanges;
            _presenter.ShowTickSheet -= OpenDialog<TicksheetModel, TicksheetDlgView, TicksheetDlgPresenter>;
            _presenter.OpenChooseItemFromRoomSLView -= OpenChooseItemFromRoomSLView;
            _presenter.ShowShowWarningMessageWithShowAgainText -= ShowWarningMessageWithShowAgainText;
            _presenter.TagsModified -= UpdateTags;

            // Copied to a local so the null check and call see the same delegate.
            var dele = CleanupEvent;
            if (dele != null)
            {
                dele();
                CleanupEvent = null;
            }

            Loaded -= OnQuickEntryLoaded;
            Unloaded -= OnQuickEntryUnloaded;

            base.CleanUpControl();
        }

        /// <summary>
        /// Loads the saved layout for the current mode. When the standard layout has columns and
        /// the estimate uses custom columns, tag columns named in the second layout are created
        /// first with their saved visibility; the standard layout is then applied and unavailable
        /// columns are hidden again.
        /// </summary>
        private void LoadColumnSettings()
        {
            ViewDoc docStandard;
            ViewDoc summaryDoc;
            _presenter.GetCurrentState(out docStandard, out summaryDoc, IsSummary);

            HashSet<String> existingTagColumnHeaders = new HashSet<String>();
            _quickEntryGrid.Columns.OfType<QuickEntryTagColumn>().ForEach(tagColumn => existingTagColumnHeaders.Add(tagColumn.TagDisplayName));
            // Upper bound for a saved tag column position, raised by one for each tag column
            // added. Example: with 20 columns, a saved index of 12 is applied and the bound
            // becomes 21, while an index of 25 is ignored and the column keeps its inserted place.
            var colVisibleIndexError = _quickEntryGrid.Columns.Count;

            if (docStandard != null && docStandard.Columns.Count != 0)
            {
                if (summaryDoc != null && _presenter.EstData.IsCustomColumns)
                {
                    foreach (ColumnDoc col in summaryDoc.Columns)
                    {
                        var colname = col.ColName;
                        // Skips empty names and names that already match a tag column header.
                        if (!string.IsNullOrEmpty(colname) && !existingTagColumnHeaders.Contains(colname))
                        {
                            var isvisible = !col.Hidden;
                            var tagName = this._presenter.TranslateTagColumnName(colname);
                            var tagCol = this.AddCustomColumn(colname, tagName, isvisible);
                            if (tagCol != null)
                            {
                                var visibleIdx = col.VisibleIndex;
                                if (visibleIdx >= 0 && visibleIdx <= colVisibleIndexError)
                                    tagCol.DisplayIndex = col.VisibleIndex;
                                colVisibleIndexError += 1;
                            }
                        }
                    }
                }
                // Applied after any tag columns exist, with the whole standard layout for this
                // mode.
                _quickEntryGrid.LoadColumnSettings(docStandard); // Load the saved order & properties of each column
            }

            SetUnavailableColumns(); // makes sure the hidden columns stay hidden
        }

        /// <summary>
        /// Builds the standard layout from non-custom columns and the custom layout from custom
        /// columns, then stores both for the current mode. Unavailable columns are saved with the
        /// visibility they had before being hidden. Example: a Coverage column shown, then hidden
        /// as unavailable, is saved with Hidden false.
        /// </summary>
        private void SaveCurrentColumnSettings()
        {
            var standardDoc = RadGridViewExtensions.GetViewWithColumns(GetColumns(false));

            if (_unAvailableColumns != null)
            {
                ColumnDoc colDoc;
                foreach (var col in _unAvailableColumns)
                {
                    if (standardDoc.Columns.Get(col.Key, out colDoc))
                    {
                        colDoc.Hidden = !col.Value;
                    }
                }
            }

            var summaryDoc = RadGridViewExtensions.GetViewWithColumns(GetColumns(true));

            _presenter.SetCurrentState(standardDoc, summaryDoc, IsSummary);
        }

        /// <summary>
        /// Applies the current IsSummary to everything: loads that mode's layout, resyncs its
        /// header menu, tells the presenter, shows the group panel and footers only in summary
        /// mode, and sets each QuickEntryDataColumn's mode.
        /// </summary>
        private void RefreshLineItemMode()
        {
            LoadColumnSettings();
            RefreshHeaderContextMenu();

            // The presenter and the local are both set from the dependency property in one
            // statement.
            var isSummaryMode = _presenter.IsSummaryShowing = IsSummary;

            _quickEntryGrid.ShowGroupPanel = isSummaryMode;
            _quickEntryGrid.ShowColumnFooters = isSummaryMode; // Footers only for summary view
            _quickEntryGrid.ShowGroupFooters = isSummaryMode;
            _quickEntryGrid.ShowGroupPanel = isSummaryMode;

            foreach (var column in _quickEntryGrid.Columns)
            {
                var quickEntryDataColumn = column as QuickEntryDataColumn;
                if (quickEntryDataColumn != null)
                {
                    quickEntryDataColumn.IsSummary = isSummaryMode;
                }
            }
        }

        /// <summary>
        /// Builds both header menus from scratch: the three default items, then one "show" item per
        /// column in each menu. Profile-hidden columns, matched by display name, are flagged
        /// unavailable and get no menu entry. Line-item-only and summary-only columns go to one
        /// mode; all others go to both. The maps are not cleared here, so this runs once per view.
        /// </summary>
        private void InitializeContextMenusAndDefaults()
        {
            AddDefaultHeaderContextMenuItems(_summaryHeaderContextMenu);
            AddDefaultHeaderContextMenuItems(_lineItemHeaderContextMenu);

            var hiddenColumnNames = _presenter.GetProfileSpecificHiddenColumnNames();

            foreach (var column in _quickEntryGrid.Columns)
            {
                var name = (string)column.GetValue(FrameworkElement.NameProperty);
                var displayName = GetColumnDisplayName(column);
                var dataColumn = column as QuickEntryDataColumn;
                var isAdded = false;

                if (hiddenColumnNames.Contains(displayName))
                {
                    dataColumn.IsUnavailableColumn = true;
                    column.IsVisible = false;
                }

                var summaryShow = GetNewShowContextMenuItem(name, displayName, column);
                var lineItemShow = GetNewShowContextMenuItem(name, displayName, column);
                // A show item is visible only while its column is hidden.
                lineItemShow.Visibility = summaryShow.Visibility = column.IsVisible ? Visibility.Collapsed : Visibility.Visible;

                if (dataColumn != null)
                {
                    if (dataColumn.IsUnavailableColumn)
                        continue;

                    if (dataColumn.IsLineItemonlyColumn)
                    {
                        _lineItemHeaderContextMenu.Add(lineItemShow);
                        _lineItemColumns.Add(name, new ColumnMenuSyncronize(column, lineItemShow));
                        isAdded = true;
                    }
                    else if (dataColumn.IsSummaryOnlyColumn)
                    {
                        _summaryHeaderContextMenu.Add(summaryShow);
                        _summaryColumns.Add(name, new ColumnMenuSyncronize(column, summaryShow));
                        isAdded = true;
                    }
                }

                if (!isAdded)
                {
                    _lineItemHeaderContextMenu.Add(lineItemShow);
                    _summaryHeaderContextMenu.Add(summaryShow);
                    _lineItemColumns.Add(name, new ColumnMenuSyncronize(column, lineItemShow));
                    _summaryColumns.Add(name, new ColumnMenuSyncronize(column, summaryShow));
                }
            }
        }

        /// <summary>
        /// Resyncs every show item of the current mode with its column's visibility, after a layout
        /// load may have changed them.
        /// </summary>
        private void RefreshHeaderContextMenu()
        {
            var columnSync = IsSummary ? _summaryColumns : _lineItemColumns;

            foreach (var sync in columnSync.Values)
            {
                sync.SyncWithColumn();
            }
        }

        /// <summary>
        /// Builds a show item whose Tag is the column Name, which ShowItemClick uses to find the
        /// sync entry; the Click handler is removed later through CleanupEvent.
        /// </summary>
        private RadMenuItem GetNewShowContextMenuItem(string name, string headerContent, GridViewColumn column)
        {
            var newShow = new RadMenuItem
            {
                Header = CoreRS.CUI_SHOW_COL(headerContent),
                Tag = name,
                Visibility = column.IsVisible ? Visibility.Collapsed : Visibility.Visible
            };
            newShow.Click += ShowItemClick;
            CleanupEvent += () => newShow.Click -= ShowItemClick;
            return newShow;
        }

        /// <summary>
        /// Clears the menu and adds restore defaults, hide this column and show all; each call adds
        /// another cleanup lambda for these three items.
        /// </summary>
        private void AddDefaultHeaderContextMenuItems(ObservableCollection<RadMenuItem> contextMenu)
        {
            contextMenu.Clear();

            var restoreDefaults = new RadMenuItem { Header = CoreRS.RESTORE };
            restoreDefaults.Click += restoreDefaults_Click;
            var hideThisColumn = new RadMenuItem { Header = CoreRS.CUI_HIDE_COL };
            hideThisColumn.Click += HideThisClick;
            var showAll = new RadMenuItem { Header = CoreRS.CUI_SHOW_ALL_COL };
            showAll.Click += showAll_Click;

            CleanupEvent += () =>
            {
                restoreDefaults.Click -= restoreDefaults_Click;
                hideThisColumn.Click -= HideThisClick;
                showAll.Click -= showAll_Click;
            };

            contextMenu.Add(restoreDefaults);
            contextMenu.Add(hideThisColumn);
            contextMenu.Add(showAll);
        }

        /// <summary>
        /// Manages synchronization between a grid column menu item.  We should use this instead of storing the two separately.
        /// </summary>
        private class ColumnMenuSyncronize
        {
            /// <summary>
            /// The show item for this column in one mode's menu.
            /// </summary>
            private readonly RadMenuItem _menuItem;
            /// <summary>
            /// Store the columns initial visibility as quickentryview appears in different contexts (line items, summary, flat) where a column may be visible in some spots
            /// </summary>
            private Boolean _isVisibleByDefault;
            /// <summary>
            /// The grid column this entry controls; its Name is the map key.
            /// </summary>
            public GridViewColumn DataColumn { get; private set; }
            /// <summary>
            /// Width captured at construction and restored by RestoreDefault.
            /// </summary>
            public GridViewLength _defaultWidth;

            /// <summary>
            /// Defaults are captured when the entry is made, which for built-in columns is before
            /// Initialize loads the saved layout.
            /// </summary>
            public ColumnMenuSyncronize([NotNull] GridViewColumn column, [NotNull] RadMenuItem menuItem)
            {
                DataColumn = column;
                _menuItem = menuItem;
                _isVisibleByDefault = DataColumn.IsVisible;
                _defaultWidth = DataColumn.Width;
            }

            /// <summary>
            /// Leaves unavailable columns untouched; otherwise sets the column's visibility and
            /// shows the menu item only while the column is hidden.
            /// </summary>
            public void SetColumnVisibility(bool isVisible)
            {
                var qeColumn = DataColumn as QuickEntryDataColumn;

                if (qeColumn != null && qeColumn.IsUnavailableColumn)
                    return;

                DataColumn.IsVisible = isVisible;
                _menuItem.Visibility = isVisible ? Visibility.Collapsed : Visibility.Visible;
            }

            /// <summary>
            /// Resets visibility and width to the values captured at construction.
            /// </summary>
            public void RestoreDefault()
            {
                SetColumnVisibility(_isVisibleByDefault);
                DataColumn.Width = _defaultWidth;
            }

            /// <summary>
            /// This method updates our visibilities and context menu headers from the column visbilities
            /// </summary>
            internal void SyncWithColumn()
            {
                // Reapplies the column's own visibility, which only updates the menu item.
                SetColumnVisibility(DataColumn.IsVisible);
            }
        }

        /// <summary>
        /// The map for the current mode, used by every header menu action.
        /// </summary>
        private Dictionary<string, ColumnMenuSyncronize>
            GetColumnSync()
        {
            return IsSummary ? _summaryColumns : _lineItemColumns;
        }


        /// <summary>
        /// Chooses the context menu's items from what was right-clicked: a header gets the current
        /// mode's header menu, anything else gets the row menu. Example: right-clicking an
        /// unselected row while two others are selected makes that row the only selection;
        /// right-clicking a selected row keeps the selection. An empty menu is collapsed.
        /// </summary>
        private void RadContextMenuOpening(object sender, RadRoutedEventArgs e)
        {
            if (_rowContextMenu == null)
            {
                // The row menu is built on first use and reused on every later opening.
                BuildRowContextMenus();
            }

            _contextMenu.SetValue(ItemsControl.ItemsSourceProperty, null);

            var menu = (RadContextMenu)sender;

            if (menu != null)
            {
                var header = menu.GetClickedElement<GridViewHeaderCell>();
                if (header != null)
                {
                    var source = IsSummary ? _summaryHeaderContextMenu : _lineItemHeaderContextMenu;
                    _contextMenu.SetValue(ItemsControl.ItemsSourceProperty, source);
                }
                else
                {
                    var row = menu.GetClickedElement<GridViewRow>();

                    // Cancel edits before we select the row... this avoids bugs like TT 52494
                    if (_quickEntryGrid.CurrentCell != null)
                        _quickEntryGrid.CurrentCell.IsInEditMode = false;

                    // The cast assumes the clicked row's item is an IQuickEntryRow.
                    if (row != null && !_presenter.SelectedTransferItemRows.Contains((IQuickEntryRow)row.Item))
                    {
                        _presenter.SelectedTransferItemRows = new ObservableCollection<IQuickEntryRow>
                        {
                            (IQuickEntryRow) row.Item
                        };
                    }

                    _contextMenu.SetValue(ItemsControl.ItemsSourceProperty, _rowContextMenu);
                }

                if (!_contextMenu.HasItems)
                {
                    _contextMenu.Visibility = Visibility.Collapsed;
                }
                else
                {
                    _contextMenu.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// returns a binding to a row header on QuickEntryPresenter
        /// </summary>
        private Binding GetHeaderBinding(string propertyPath)
        {
            // Explicit presenter source makes these header bindings independent of the menu item's
            // data context.
            return new Binding(propertyPath) { Source = _presenter, Path = new PropertyPath(propertyPath), Mode = BindingMode.OneWay };
        }

        private string AppendEllipsis(string str)
        {
            // Example: "Find" becomes "Find...".
            var rstring = str + "...";
            return rstring;
        }

            /// <summary>
            /// Context Menu for when a user has selected a row. This menu is generated dynamically.
            /// Expect to be null on first call, and to contain menu on any subsequent calls. This will clear the ObservableCollection reference in CM View Model
            /// </summary>
            private void BuildRowContextMenus()
            {
                // Shows items when the bound value is true; the inverted converter below does the
                // opposite.
                var converter = new BooleanToVisibilityConverter();
                var invertedBoolToVisibility = new InvertedBoolToVisibilityConverter();
                _rowContextMenu = new ObservableCollection<RadMenuItem>();

                var selectAll = new RadMenuItem {Header = RS.EWD2_VIEWFILTER_SELECT_ALL};
                selectAll.SetBinding(RadMenuItem.CommandProperty, new Binding("SelectAllCommand"));
                _rowContextMenu.Add(selectAll);

                // Find
                _rowContextMenu.Add(GetRowMenuItem(AppendEllipsis(RS.PLWRITER_FIND), "MenuFindEnabled", "FindCommand"));
                // Read once when the menu is built, so a later tab change does not add or remove
                // this item.
                if (!_presenter.InSketchTab)
                    _rowContextMenu.Add(GetRowMenuItem(RS.MARK_ROOMS_WITH_ITEMS, "MenuFindEnabled",
                        "MarkGroupingContainingItemCommand"));
                // SORT BY
                var sortBy = new RadMenuItem {Header = RS.SORT_BY};
                sortBy.SetBinding(UIElement.IsEnabledProperty, new Binding("MenuSortByEnabled"));  
                var sortByItems = sortBy.Items;
                // The second argument is a binding path, so the command parameter is the value of
                // that property on the data context, not the literal word.
                sortByItems.Add(GetSortByMenuItem(RS.EWD2_VIEWFILTER_CATEGORY, "Category"));
                sortByItems.Add(GetSortByMenuItem(RS.XM_UI_QBA_DETAIL_LEVEL_DIVISION, "Division"));
                sortByItems.Add(GetSortByMenuItem(RS.LINE_NUMBER, "LineNumber"));
                sortByItems.Add(GetSortByMenuItem(RS.PTD_TOT, "Total"));
                sortByItems.Add(GetSortByMenuItem(RS.TRADE, "Trade"));
                var sortByTag = new RadMenuItem { Header = RS.EWD2_VIEWFILTER_TAG };
                sortByTag.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("SortByTagItems"));
                sortByItems.Add(sortByTag);

                _rowContextMenu.Add(sortBy);
                _rowContextMenu.Add(GetSeperator());

                // Edit Options
                var editOptions = new RadMenuItem {Header = RS.EW_LINE_EDIT_OPTIONS};
                editOptions.Items.Add(GetRowMenuItem(RS.LIN_LIST_DUP_MODIFY, "MenuDuplicateAndModifyEnabled", "DuplicateAndModifyCommand"));
                editOptions.Items.Add(GetRowMenuItem(RS.GRP_PAD_INSERT, "MenuInsertEnabled", "InsertCommand"));
                editOptions.Items.Add(GetRowMenuItem(RS.GRP_PAD_APPEND, "MenuAppendEnabled", "AppendCommand"));
                var delete = new RadMenuItem{Header = RS.DIM_UI_DELETE};
                delete.SetBinding(UIElement.IsEnabledProperty, new Binding("MenuDeleteEnabled"));
                // Runs DeleteSelectedRows rather than the presenter's delete command directly, so
                // the menu delete keeps the scroll and focus handling used for the Delete key.
                delete.Command = new RelayCommand(DeleteSelectedRows);
                editOptions.Items.Add(delete);
                editOptions.Items.Add(GetSeperator());
                var linListMenuBold = GetRowMenuItem(RS.LIN_LIST_MENU_BOLD, "MenuBoldEnabled", "BoldCommand");
                // The bound header replaces the initial text once the binding resolves.
                linListMenuBold.SetBinding(HeaderedItemsControl.HeaderProperty, GetHeaderBinding("BoldHeader"));
                editOptions.Items.Add(linListMenuBold);
                var linListMenuUnderline = GetRowMenuItem(RS.LIN_LIST_MENU_UNDERLINE, "MenuUnderlineEnabled", "UnderlineCommand");
                linListMenuUnderline.SetBinding(HeaderedItemsControl.HeaderProperty, GetHeaderBinding("UnderlineHeader"));

                var undo = GetRowMenuItem(_presenter.UndoMenuItemDisplayString, "UndoEnabled", "UndoCommand");
                undo.SetBinding(HeaderedItemsControl.HeaderProperty, GetHeaderBinding("UndoMenuItemDisplayString"));
                // Undo is shown only while it is enabled.
                undo.SetBinding(VisibilityProperty, new Binding("UndoEnabled") { Mode = BindingMode.OneWay, Converter = converter });
                _rowContextMenu.Add(undo);
                _rowContextMenu.Add(GetRowMenuItem(CoreRS.CUT_MENU, "MenuCutEnabled", "CutCommand"));
                _rowContextMenu.Add(GetRowMenuItem(CoreRS.COPY_MENU, "MenuCopyEnabled", "CopyCommand"));
                _rowContextMenu.Add(GetRowMenuItem(CoreRS.PASTE_MENU, "MenuPasteEnabled", "PasteCommand"));
                _rowContextMenu.Add(GetSeperator());
                // Added here, so the edit options submenu ends with bold and underline after the
                // row menu's cut, copy and paste.
                editOptions.Items.Add(linListMenuUnderline);

                _rowContextMenu.Add(editOptions);
                // Item Edit Options
                var itemEditOptions = new RadMenuItem {Header = RS.EW_ITEM_EDIT_OPTIONS};
                itemEditOptions.Items.Add(GetRowMenuItem(RS.IXRERIO_SEARCH, "MenuSearchEnabled", "SearchCommand"));
                itemEditOptions.Items.Add(GetRowMenuItem(RS.EWD2_VIEW_ITEM_INFORMATION, "MenuItemInformationEnabled", "ItemInformationCommand"));
                itemEditOptions.Items.Add(GetRowMenuItem(RS.QUICK_ENTRY_MENU_ITEM_SCENE, "MenuItemScenarioEnabled", "ItemScenarioCommand"));
                var linListMenuSkipPricing = GetRowMenuItem(RS.LIN_LIST_MENU_SKIP_PRICING, "MenuSkipPricingEnabled", "SkipPricingCommand");
                linListMenuSkipPricing.SetBinding(VisibilityProperty, new Binding("ContentsMenusVisible") { Mode = BindingMode.OneWay, Converter = converter });
                linListMenuSkipPricing.SetBinding(HeaderedItemsControl.HeaderProperty, GetHeaderBinding("SkipPricingHeader"));
                itemEditOptions.Items.Add(linListMenuSkipPricing);
                itemEditOptions.Items.Add(GetSeperator());
                itemEditOptions.Items.Add(GetRowMenuItem(RS.QUICK_ENTRY_MENU_ADD_ITEM_INFO_NOTE, "MenuAddItemInfoNoteEnabled", "ItemInfoNoteCommand"));
                itemEditOptions.Items.Add(GetRowMenuItem(RS.QUICK_ENTRY_MENU_LINE_ITEM_ATTACH, "MenuLineItemAttachmentsEnabled", "LineItemAttachmentsCommand"));

                _rowContextMenu.Add(itemEditOptions);
                _rowContextMenu.Add(GetSeperator());

                // Global Changes...
                _rowContextMenu.Add(GetRowMenuItem(AppendEllipsis(RS.GLOBAL_CHANGES_FACTORING), "MenuGlobalChangesEnabled", "GlobalChangesCommand"));

                // Tick Sheet - only visible if presenter feature enabled
                if (_presenter.IsTickSheetAvailable)
                {
                    var tickSheetMenuItem = GetRowMenuItem(RS.QUICK_ENTRY_MENU_TICK_SHEET, "IsTickSheetEnabled", "TickSheetCommand"); ;
                    var tickSheetVisibility = invertedBoolToVisibility.CreateOneWayBinding(PROPERTY_IS_SUMMARY);
                    tickSheetVisibility.Source = _presenter;
                    tickSheetMenuItem.SetBinding(UIElement.VisibilityProperty, tickSheetVisibility);
                    _rowContextMenu.Add(tickSheetMenuItem);
                    _rowContextMenu.Add(GetSeperator());
                }

                // Summary Options
                var summaryMenuItem = GetRowMenuItem(RS.QUICK_ENTRY_MENU_SUMMARY_EDIT, "SummaryEditEnabled", "SummaryEditCommand");
                // Sourced from this view rather than the presenter, so summary edit is shown only
                // while the view is in summary mode.
                var summaryVisibility = converter.CreateOneWayBinding(PROPERTY_IS_SUMMARY);
                summaryVisibility.Source = this;
                summaryMenuItem.SetBinding(UIElement.VisibilityProperty, summaryVisibility);
                _rowContextMenu.Add(summaryMenuItem);

                var viewFilters = new RadMenuItem { Header = AppendEllipsis(RS.EWD2_VIEWFILTER_VIEW_FILTERS) };
                viewFilters.SetBinding(RadMenuItem.CommandProperty, new Binding("ViewFiltersCommand"));
                _rowContextMenu.Add(viewFilters);

                var removeViewFilters = new RadMenuItem {Header = RS.EWD2_VIEWFILTER_REMOVE_VIEW_FILTERS};
                removeViewFilters.SetBinding(RadMenuItem.CommandProperty, new Binding("RemoveViewFiltersCommand"));
                removeViewFilters.SetBinding(VisibilityProperty, new Binding("IsRemoveViewFiltersVisible") { Mode = BindingMode.OneWay, Converter = converter });
                _rowContextMenu.Add(removeViewFilters);
                _rowContextMenu.Add(GetSeperator());

                // OTHER OPTIONS
                var otherOptions = new RadMenuItem { Header = RS.OTHER_OPTIONS };
                otherOptions.SetBinding(UIElement.IsEnabledProperty, new Binding("MenuOtherOptionsEnabled"));

                var retrieveScope = new RadMenuItem {Header = RS.LIN_LIST_UNDO_RETRIEVE_SCOPE};
                retrieveScope.SetBinding(RadMenuItem.CommandProperty, new Binding("RetrieveScopeCommand"));
                otherOptions.Items.Add(retrieveScope);
                otherOptions.Items.Add(GetSeperator());
                otherOptions.Items.Add(GetRowMenuItem(RS.EWD2_SAVE_MACRO, "MenuSaveMacroEnabled", "SaveMacroCommand"));
                otherOptions.Items.Add(GetRowMenuItem(RS.EWD2_USE_MACRO, "MenuRetrieveMacroEnabled", "RetrieveMacroCommand"));

                _rowContextMenu.Add(otherOptions);

                // Line Mode (show pad)
                var showPadBinding = new Binding(IsShowLineItemPadCheckedProperty.Name) {Source = this, Mode = BindingMode.TwoWay};
                var linPadMenuItem = new RadMenuItem {Header = RS.QUICK_ENTRY_MENU_LINPAD_ALWAYS_SHOW, IsCheckable = true};
                linPadMenuItem.SetBinding(RadMenuItem.IsCheckedProperty, showPadBinding);
                // Summary Mode
                var summaryModeBinding = new Binding(IsSummaryProperty.Name) { Source = this, Mode = BindingMode.TwoWay };
                var summaryModeMenuItem = new RadMenuItem { Header = RS.PROJ_UI_NAVIGATOR_SUM, IsCheckable = true };
                summaryModeMenuItem.SetBinding(RadMenuItem.IsCheckedProperty, summaryModeBinding);

                var canChangeSummaryModeBinding = new Binding("IsSummaryOptionEnabled") { Source = _presenter };
                summaryModeMenuItem.SetBinding(UIElement.IsEnabledProperty, canChangeSummaryModeBinding);


                _rowContextMenu.Add(linPadMenuItem);

                if (IsSummaryOptionVisible)
                    _rowContextMenu.Add(summaryModeMenuItem);
            }

        /// <summary>
        /// Both bindings have no Source, so they resolve against the menu item's data context.
        /// </summary>
        private static RadMenuItem GetRowMenuItem(string header, string isEnabledProperty, string commandProperty)
        {
            var menuItem = new RadMenuItem { Header = header };
            menuItem.SetBinding(UIElement.IsEnabledProperty, new Binding(isEnabledProperty));
            menuItem.SetBinding(RadMenuItem.CommandProperty, new Binding(commandProperty));
            return menuItem;
        }

        private RadMenuItem GetSortByMenuItem(string header, string sortby)
        {
            var menuItem = new RadMenuItem { Header = header };
            menuItem.SetBinding(RadMenuItem.CommandProperty, new Binding("SortByCommand"));
            menuItem.SetBinding(RadMenuItem.CommandParameterProperty, new Binding(sortby));
            return menuItem;
        }

        private RadMenuItem GetSeperator()
        {
            return new RadMenuItem { IsSeparator = true };
        }

        /// <summary>
        /// Uses a string header when there is one; any other header, or an empty one, falls back to
        /// the column's UniqueName.
        /// </summary>
        private string GetColumnDisplayName(GridViewColumn column)
        {
            var headerText = column.Header as string;
            if (!string.IsNullOrEmpty(headerText))
                return headerText;
            return column.UniqueName;
        }

        /// <summary>
        /// Shows the column whose Name is in the menu item's Tag, looked up in the current mode's
        /// map; an unknown name does nothing.
        /// </summary>
        private void ShowItemClick(object sender, RadRoutedEventArgs e)
        {
            var item = sender as RadMenuItem;
            var columnSync = GetColumnSync();

            var key = item.Tag.ToString();
            ColumnMenuSyncronize sync;
            if (columnSync.TryGetValue(key, out sync))
            {
                sync.SetColumnVisibility(true);
            }
        }

        /// <summary>
        /// Shows every column of the current mode except unavailable ones, which
        /// SetColumnVisibility skips.
        /// </summary>
        private void showAll_Click(object sender, RadRoutedEventArgs e)
        {
            var columnSync = GetColumnSync();

            foreach (var value in columnSync.Values)
            {
                value.SetColumnVisibility(true);
            }
        }

        /// <summary>
        /// Hides the column under the right-clicked header, found by its Name in the current mode's
        /// map.
        /// </summary>
        private void HideThisClick(object sender, RadRoutedEventArgs e)
        {
            var element = _contextMenu.GetClickedElement<GridViewHeaderCell>();
            var key = element.DataColumn.GetValue(FrameworkElement.NameProperty).ToString();

            var columnSync = GetColumnSync();
            ColumnMenuSyncronize sync;

            if (columnSync.TryGetValue(key, out sync))
            {
                sync.SetColumnVisibility(false);
            }
        }

        private void restoreDefaults_Click(object sender, RadRoutedEventArgs e)
        {
            RestoreDefaultColumns();
        }

        /// <summary>
        /// Restores visibility and width for the current mode, then moves the built-in columns into
        /// a fixed order by Name. The position advances only for columns found in the map. Example:
        /// if "_idColumn" is absent, "_categoryColumn" moves to position 1. Coverage, depreciation
        /// and ACV are placed only when the presenter makes them available.
        /// </summary>
        private void RestoreDefaultColumns()
        {
            var columnSync = GetColumnSync();

            foreach (var value in columnSync.Values)
            {
                value.RestoreDefault();
            }

            // Move columns back into place in displayed order
            var index = 0;
            TryReorderColumn(_quickEntryGrid, "_rowSelectColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_idColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_categoryColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_selectorColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_actColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_noteColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_descriptionColumn", ref index);
            if (_presenter.CoverageColumnAvailable) TryReorderColumn(_quickEntryGrid, "_coverageColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_calcColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_quantityColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_unitColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_unitPriceColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_salesTaxColumn", ref index);
            TryReorderColumn(_quickEntryGrid, "_rcvColumn", ref index);
            if (_presenter.DepreciationAvailable)
            {
                TryReorderColumn(_quickEntryGrid, "_depreciationColumn", ref index);
                TryReorderColumn(_quickEntryGrid, "_acvColumn", ref index);
            }
            TryReorderColumn(_quickEntryGrid, "_itemPropertiesColumn", ref index);
        }
        /// <summary>
        /// Returns the display index of the column with that Name in the current mode's map, or -1
        /// when there is none.
        /// </summary>
        private int GetColumnIndex(String columnName)
        {
            var columnSync = GetColumnSync();
            foreach (var value in columnSync.Values.Cast<ColumnMenuSyncronize>())
            {
                var refColumn = value.DataColumn;
                var name = (string)refColumn.GetValue(FrameworkElement.NameProperty);
                if (name == columnName)
                {
                    return value.DataColumn.DisplayIndex;
                }
            }
            return -1;
        }
        /// <summary>
        /// Moves the column to the given position and advances it; a missing column leaves both the
        /// grid and the position unchanged.
        /// </summary>
        private bool TryReorderColumn(RadGridView grid, string columnName, ref int position)
        {
            var fromIndex = GetColumnIndex(columnName);
            if (fromIndex >= 0)
            {
                grid.ReorderColumns(fromIndex, position++);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Copies the presenter's selection into the grid and scrolls its first row into view. The
        /// flag stops QuickEntrySelectionChanged from writing the same selection back.
        /// </summary>
        private void OnRowsSelected(object sender, QuickEntrySelectedRowsChangedEventArgs e)
        {
            var presenter = sender as QuickEntryPresenter;

            if (presenter != null)
            {
                if (_updatingSelection)
                {
                    return;
                }

                _updatingSelection = true;

                _quickEntryGrid.SelectedItems.Clear();
                var newSelectedItems = presenter.SelectedTransferItemRows;
                _quickEntryGrid.Select(newSelectedItems);

                if (newSelectedItems.Count > 0)
                    _quickEntryGrid.ScrollIntoView(newSelectedItems[0]);

                _updatingSelection = false;
            }
        }

        /// <summary>
        /// Copies the grid's selection to the presenter as a new collection; the cast assumes every
        /// selected item is an IQuickEntryRow.
        /// </summary>
        private void QuickEntrySelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (_updatingSelection)
            {
                return;
            }

            _updatingSelection = true;

            var selectedTransferItemRows = new ObservableCollection<IQuickEntryRow>(_quickEntryGrid.SelectedItems.Cast<IQuickEntryRow>());
            _presenter.SelectedTransferItemRows = selectedTransferItemRows;

            _updatingSelection = false;
        }

        /// <summary>
        /// Cancels the row edit before turning off cell edit mode; PreparingCellForEdit posts this
        /// to the dispatcher.
        /// </summary>
        private void GetOutOfEditMode()
        {
            var oldRow = _quickEntryGrid.RowInEditMode;
            if (oldRow != null)
            {
                oldRow.CancelEdit();
            }

            var oldCell = _quickEntryGrid.CurrentCell;
            if (oldCell != null)
            {
                oldCell.IsInEditMode = false;
            }
        }

        /// <summary>
        /// Clears both the selected item and the current column.
        /// </summary>
        private void ClearQuickEntrySelection()
        {
            _quickEntryGrid.SelectedItem = null;
            _quickEntryGrid.CurrentColumn = null;
        }

        /// <summary>
        /// Removing before adding keeps a single handler on a cell that is loaded more than once.
        /// </summary>
        private void QuickEntryGridCellLoaded(object sender, CellEventArgs e)
        {
            e.Cell.CellDoubleClick -= QuickEntryCellDoubleClicked;
            e.Cell.CellDoubleClick += QuickEntryCellDoubleClicked;
        }

        private void QuickEntryGridCellUnloaded(object sender, CellEventArgs e)
        {
            e.Cell.CellDoubleClick -= QuickEntryCellDoubleClicked;
        }

        /// <summary>
        /// Dispatches a double-click by the cell's column UniqueName. Salvage opens only on a
        /// modify row that can be salvaged and is not a credit item; DisplayID turns on the line
        /// item pad and raises UseLineItemPad; other columns do nothing.
        /// </summary>
        private void QuickEntryCellDoubleClicked(object sender, RadRoutedEventArgs e)
        {
            var cell = (GridViewCellBase)sender;
            var columnname = cell.Column.UniqueName;

            switch (columnname)
            {
                case COL_NAME_SALVAGE:
                    var rowitem = cell.DataContext as IQuickEntryRow;
                    var modifyRow = rowitem as QuickEntryModifyRow;
                    if (modifyRow == null || !modifyRow.CanSalvage || modifyRow.IsCreditItem)
                        break;
                    SalvageRestoreCellDoubleClick();
                    break;
                case COL_NAME_NOTES:
                    NotesDoubleClick();
                    break;
                case COL_NAME_ITEM_PROPERTIES:
                    ItemPropertiesDoubleClick();
                    break;
                case COL_NAME_ASSOCIATIONS:
                    AssociationsDoubleClick(cell);
                    break;
                case COL_NAME_DISPLAY_ID:
                    IsShowLineItemPadChecked = true;
                    var dele = UseLineItemPad;
                    if (dele != null)
                        dele(this, EventArgs.Empty);
                    break;
                default:
                    break;
            }
        }

        private void ShowFeatureComparisonForm(ItemFeatureComparisonViewModel viewModel)
        {
            // Deferred through the dispatcher so the modal form opens after the current event
            // finishes.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var form = new ItemFeatureComparison();
                form.Initialize(viewModel);
                form.SetOwnerControl(this);
                form.ShowDialog();
            }));
        }

        /// <summary>
        /// Opens the salvage dialog for the selected row; the cast assumes it is a
        /// QuickEntryModifyRow. The row is kept in _rowUnderEdit until the dialog's closed event
        /// saves it.
        /// </summary>
        private void SalvageRestoreCellDoubleClick()
        {
            _rowUnderEdit = (QuickEntryModifyRow)_quickEntryGrid.SelectedItem;
            

            _salvageRetentionPresenter =
               (SalvageRetentionPresenter)
               _rowUnderEdit.GetPresenter(LinPresenters.SalvageRetention);

            _salvageRetentionPresenter.WindowClosedEvent += SalvageRetentionFinished;


            var salvageView = new SalvageRetentionView();
            salvageView.Initialize(_salvageRetentionPresenter);
            salvageView.SetOwnerControl(this);
            salvageView.ShowDialog();
        }

        /// <summary>
        /// Detaches from the salvage presenter before clearing it, then saves the row being edited.
        /// </summary>
        private void SalvageRetentionFinished(SalvageRetentionModel model)
        {
            // Call items saved from salvage / retention

            _salvageRetentionPresenter.WindowClosedEvent -= SalvageRetentionFinished;
            _salvageRetentionPresenter = null;
            ForceSave();
        }

        /// <summary>
        /// Saves the row, refreshes it from its data, then clears _rowUnderEdit.
        /// </summary>
        private void ForceSave()
        {
            _rowUnderEdit.SaveItem();
            _rowUnderEdit.RefreshData();
            _rowUnderEdit = null;
        }

        /// <summary>
        /// Finds a notes presenter from the selected modify, note or add row, the later checks
        /// winning when more than one type matches; with none found nothing opens. _rowUnderEdit is
        /// set to the selected modify row or null.
        /// </summary>
        private void OnShowNotes()
        {
            _notesEditPresenter = null;



            var item = _quickEntryGrid.SelectedItem as QuickEntryModifyRow;
            _rowUnderEdit = item;
            if (item != null)
            {
                _notesEditPresenter = (NotesEditorPresenter)item.GetPresenter(LinPresenters.NotesEditor);
            }

            var row = _quickEntryGrid.SelectedItem as QuickEntryNoteRow;
            if (row != null)
            {
                _notesEditPresenter = (NotesEditorPresenter)row.GetNotesEditorPresenter();
            }

            var addrow = _quickEntryGrid.SelectedItem as QuickEntryAddRow;
            if (addrow != null)
            {
                _notesEditPresenter = (NotesEditorPresenter)addrow.GetNotesEditorPresenter();
            }

            if (_notesEditPresenter == null) { return; }

            _notesEditPresenter.WindowClosedEvent += NotesEditFinished;

            var notesView = new NotesEditorView();
            notesView.Initialize(_notesEditPresenter);
            notesView.SetOwnerControl(this);
            notesView.ShowDialog();
        }

        /// <summary>
        /// Closes the notes presenter, detaches, and selects the row whose ID it reports as next,
        /// if any.
        /// </summary>
        private void NotesEditFinished(NotesEditorModel model)
        {
            _notesEditPresenter.CloseCommand.Execute(null);
            _notesEditPresenter.WindowClosedEvent -= NotesEditFinished;
            int id;

            if (_notesEditPresenter.NextSelectID(out id))
            {
                _presenter.SelectRowFromID(id);
            }

            _notesEditPresenter = null;
        }

        private void NotesDoubleClick()
        {
            OnShowNotes();
        }

        private void ItemPropertiesDoubleClick()
        {
            // Reads the presenter through DataContext, which Initialize set to the same object as
            // _presenter.
            var itemProperties = ((QuickEntryPresenter)DataContext).GetItemPropertiesPresenter();

            if (itemProperties == null) { return; }

            var itemPropertiesView = new ItemPropertiesView();
            itemPropertiesView.Initialize(itemProperties);
            itemPropertiesView.SetOwnerControl(this);
            itemPropertiesView.ShowDialog();
        }

        /// <summary>
        /// In summary mode only summary rows open associations; in line-item mode any quick entry
        /// row does.
        /// </summary>
        private void AssociationsDoubleClick(GridViewCellBase cell)
        {
            var row = cell.ParentRow.Item;

            if (row is IQuickEntryRow)
            {
                if (IsSummary)
                {
                    var summaryRow = row as QuickEntrySummaryRow;
                    if (summaryRow != null)
                    {
                        _presenter.SummaryAssociations(summaryRow);
                    }
                }
                else
                {
                    var itemRow = row as IQuickEntryRow;
                    _presenter.LineItemAssociations(itemRow);
                }
            }
        }
       
        private void OpenChooseItemFromRoomSLView(ChooseItemFromRoomSLPresenter presenter)
        {
            var view = new ChooseItemFromRoomSLView();
            view.Initialize(presenter);
            view.ShowDialog();
        }

        private void ShowWarningMessageWithShowAgainText(string message, string showAgainText, MessageBoxModel.MessageBoxDialogClosed onClosed)
        {
            // Shows the warning with an empty title and the "show again" text, passing onClosed
            // through.
            MessageBoxNew.Warning(this, message, "", showAgainText, onClosed);
        }

        /// <summary>
        /// After a category is picked from the list on the add row, moves editing to the selector
        /// cell; clearing the combo to no selection leaves the focus where it is.
        /// </summary>
        private void CategorySelectionChanged(object sender, UpdateSourceEventArgs e)
        {
            var currentRow = _quickEntryGrid.SelectedItem as QuickEntryAddRow;

            if (currentRow != null && e.UpdatedFrom == UpdateSourceFrom.Picker)
            {
                var comboBox = (RadComboBox)sender;

                // Don't continue with setting the correct cell if the comboBox is closing to the null value
                if (comboBox.SelectedItem != null)
                    SetNextCell(_quickEntryGrid.CurrentCellInfo.Item, COL_SEL);
            }
        }

        private void PWICheckedChanged(object sender, UpdateSourceEventArgs e)
        {
            _presenter.UpdateAssociatedRows();
        }

        /// <summary>
        /// Moves edit focus after the add row's selector changes, by source. Maximize selects the
        /// row just above the add row and edits the column at index 4, or waits for LineItemSaved
        /// when the row is still saving. Editor selects the row above and edits its category cell.
        /// Initialize edits the add row's own category cell. Example: an add row at index 4 makes
        /// index 3 the selection. Associated rows are updated in every case.
        /// </summary>
        private void SelectorSelectionChanged(object sender, UpdateSourceEventArgs e)
        {
            var row = _quickEntryGrid.SelectedItem as QuickEntryAddRow;

            if (row != null)
            {
                if (e.UpdatedFrom == UpdateSourceFrom.Maximize &&_presenter.TransferItemCollection.Count > 1)
                {
                    if (!row.SavingItem)
                    {
                        // Assumes the add row is in the collection after at least one row; Count
                        // above 1 alone does not check its position.
                        var index = (_presenter.TransferItemCollection.IndexOf(row)) - 1;
                        var newRow = _presenter.TransferItemCollection[index];

                        _presenter.SelectedTransferItemRows = new ObservableCollection<IQuickEntryRow>() { newRow };
                        SetNextCell(newRow, COL_ACT);

                    }
                    else
                    {
                        // When we switch from an item with ex xm ex  to an empty item, select none as the 
                        // category/selector combo, we won't have called itemSaved, so when we go to select the selected transfer row
                        // for the next switch, we are instead pointing at the current row still. Use itemSaved event to avoid this
                        row.LineItemSaved += SetTabbedCellAfterItemSaved;
                    }

                }
                else if (e.UpdatedFrom == UpdateSourceFrom.Editor)
                {
                    
                    if (!row.SavingItem && (row.Category == null || row.Selector != null) && _presenter.TransferItemCollection.IndexOf(row) > 0)
                    {
                        // Editor has been used to save the item, so use the previous row, and set our selected cell to the category cell
                        var index = (_presenter.TransferItemCollection.IndexOf(row)) - 1;
                        var newRow = _presenter.TransferItemCollection[index];
                        _presenter.SelectedTransferItemRows = new ObservableCollection<IQuickEntryRow>() { newRow };
                        SetNextCell(newRow, COL_CAT);
                        
                    }
                }
                else if (e.UpdatedFrom == UpdateSourceFrom.Initialize)
                {
                    // Base Edit natively uses the updated from property to bind to the update from property in EXX. We should be able to return here with knowledge
                    // that the first and second cases are executed with the editors, intellisense, and maximize settings.
                    // This prevents infinite recursion
                    SetNextCell(row, COL_CAT);
                    _presenter.SelectedTransferItemRows = new ObservableCollection<IQuickEntryRow>() { row };
                }
            }
            _presenter.UpdateAssociatedRows();
        }

        /// <summary>
        /// Sets the current cell by Columns collection index and begins editing it.
        /// </summary>
        private void SetNextCell(object item, int columnIndex)
        {
            _quickEntryGrid.CurrentCellInfo = new GridViewCellInfo(item, _quickEntryGrid.Columns[columnIndex]);
            _quickEntryGrid.BeginEdit();
        }

        /// <summary>
        /// Runs once after the add row is saved, then selects the row above it and edits the column
        /// at index 4, but only when that index is in range.
        /// </summary>
        private void SetTabbedCellAfterItemSaved(object sender, LineItemSavedEventArgs e)
        {
            var addedRow = sender as QuickEntryAddRow;
            if (addedRow != null)
            {
                addedRow.LineItemSaved -= SetTabbedCellAfterItemSaved;
                var index = (_presenter.TransferItemCollection.IndexOf(addedRow)) - 1;

                if (index >= 0 && index < _presenter.TransferItemCollection.Count)
                {
                    var newRow = _presenter.TransferItemCollection[index];
                    _presenter.SelectedTransferItemRows = new ObservableCollection<IQuickEntryRow>() { newRow };
                    SetNextCell(newRow, COL_ACT);
                }
            }
        }

        private void _refreshImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var element = sender as FrameworkElement;

            if (element != null)
            {
                // Passes null when the clicked element's data context is not a modify row.
                _presenter.DoSearch(element.DataContext as QuickEntryModifyRow);
            }
        }

        /// <summary>
        /// On commit only, applies the row's pending category change and reselects it by ID.
        /// </summary>
        private void _quickEntryGrid_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            var modifyRow = ((RadRowItem)e.Row).Item as QuickEntryModifyRow;

            if (modifyRow != null && e.EditAction == GridViewEditAction.Commit)
            {
                modifyRow.ApplyCatChange();
                _presenter.SelectRowFromID(modifyRow.ID);
            }
        }

        private void _quickEntryGrid_CellEditEnded(object sender, GridViewCellEditEndedEventArgs e)
        {
        }

        /// <summary>
        /// Blocks editing while more than one row is selected, leaving edit mode after the current
        /// event. Moving into any column other than selector or category first applies a pending
        /// category change on a modify row.
        /// </summary>
        private void _quickEntryGrid_PreparingCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            if (_quickEntryGrid.SelectedItems != null && _quickEntryGrid.SelectedItems.Count > 1)
            {
                e.Cancel = true;
                Dispatcher.BeginInvoke(new Action(GetOutOfEditMode));
                return;
            }
            var stateRow = e.Row == null
                ? null
                : ((RadRowItem)e.Row).Item as QuickEntryModifyRow;

            if (stateRow != null && e.Column != _selectorColumn && e.Column != _categoryColumn && stateRow.HasCategoryChanged)
            {
                stateRow.ApplyCatChange();
                if(_presenter != null)
                    _presenter.SelectRowFromID(stateRow.ID);
            }
        }


        /// <summary>
        /// Cancels the grid's own delete and runs DeleteSelectedRows instead.
        /// </summary>
        private void QuickEntryGridOnDeleting(object sender, GridViewDeletingEventArgs e)
        {
            // We want to block out the native deleting events. Instead we can hook into our presenters that
            // react to the deleting event (blank presenter and clearing data.)
            DeleteSelectedRows();
            e.Cancel = true;
        }

        /// <summary>
        /// Reentrancy flag shared by both selection handlers and DeleteSelectedRows, so selection
        /// changes made by one side are not pushed back.
        /// </summary>
        private bool _updatingSelection;

        /// <summary>
        /// Deletes through the presenter while suppressing selection echoes, then reselects the
        /// presenter's rows and restores both scroll offsets. Without a scroll viewer it scrolls to
        /// the first selected row instead, which needs at least one. With no current cell
        /// afterwards, a posted action sets column index 1 of the selected item as current and
        /// focuses the grid; it runs after the flag is cleared.
        /// </summary>
        private void DeleteSelectedRows()
        {
            _updatingSelection = true;
            var scrollViewer = _quickEntryGrid.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();

            var lastHorizontalOffset = 0d;
            var lastVerticalOffset = 0d;
            if (scrollViewer != null)
            {
                lastHorizontalOffset = scrollViewer.HorizontalOffset;
                lastVerticalOffset = scrollViewer.VerticalOffset;
            }

            _presenter.DeleteCommand.Execute(null);
            _quickEntryGrid.Select(_presenter.SelectedTransferItemRows);

            // Since deleting can cause the horizontal scroll offset to reset, 
            // let's manually set the scrollViewer's horizontal offset
            // to whatever it last was after we finish deleting
            if (scrollViewer != null)
            {
                scrollViewer.ScrollToHorizontalOffset(lastHorizontalOffset);
                scrollViewer.ScrollToVerticalOffset(lastVerticalOffset);
            }
            else
            {
                _quickEntryGrid.ScrollIntoView(_presenter.SelectedTransferItemRows[0]);
            }

            // This code makes sure the tab focus persists AFTER the item has been deleted
            if (_quickEntryGrid.CurrentCell == null)
            {
                Action delegateAction = () => {
                    _quickEntryGrid.CurrentCellInfo = new GridViewCellInfo(_quickEntryGrid.SelectedItem, _quickEntryGrid.Columns[1]);
                    _quickEntryGrid.Focus();
                };
                

                Dispatcher.BeginInvoke(delegateAction);
            }

            _updatingSelection = false;
        }

        /// <summary>
        /// Unselects the add row if it is selected; when several match, only the last one found is
        /// unselected.
        /// </summary>
        private void DeselectBlankRow()
        {
            // Find blank row
            object blankRow = null;   // Only one blank row will be in a selected rows collection at any one time. We know there are selected rows, so
                                      // unselect the item and check the selectedRows collection again. Restore the select transfer if that row was selected before
            foreach (var row in _quickEntryGrid.SelectedItems)
            {
                if (row is QuickEntryAddRow)
                {
                    blankRow = row;
                }
            }
            if (blankRow != null)
                _quickEntryGrid.Unselect(new List<object>() { blankRow });
        }

        /// <summary>
        /// When the grid grows tall enough that no vertical scroll bar is needed, scrolls the first
        /// row into view so no rows stay scrolled off the top.
        /// </summary>
        private void QuickEntryGridOnSizeChanged(object sender, global::System.Windows.SizeChangedEventArgs e)
        {
            var previousSize = e.PreviousSize;

            if (previousSize.Height < e.NewSize.Height)
            {
                var scrollViewer = _quickEntryGrid.ChildrenOfType<GridViewScrollViewer>().FirstOrDefault();

                if (scrollViewer != null)
                {
                    if (scrollViewer.ComputedVerticalScrollBarVisibility != Visibility.Visible)
                    {
                        _quickEntryGrid.ScrollIndexIntoView(0);
                    }
                }
            }
        }
    }
}
