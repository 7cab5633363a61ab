/*
 * Hosts a Telerik RadGridView of inventory line items and turns grid events into calls on an
 * InventoryGridViewModel, which holds the rows, selection, sorting and edit rules. Initialize has
 * to run before most handlers because they read _viewModel. It wires commands, keyboard, clipboard
 * and the estimate messenger, then loads the saved column layout. Selection flows both ways: user
 * changes reach the view model through SelectionChanged, and view-model changes come back through
 * OnRowsSelected, with a flag stopping the echo. Column order, width and visibility are saved to
 * and restored from the estimate's UI document, keyed by column unique names, and the view also
 * answers the view model's requests to open dialogs and ask questions.
 */
namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
    using Core.Data;
    using Core.MP.Model;
    using Core.Sys;
    using Core.UI;
    using Telerik.Windows.DragDrop;
    using Core.UI.Converters;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;
    using GalaSoft.MvvmLight.Messaging;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Busi.Search;
    using Ixrerio.Busi.Search.Interfaces;
    using Ixrerio.Data;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.MP.EWD.Model;
    using Ixrerio.MP.EWD.Presenter;
    using Ixrerio.MP.EWD.ViewModel.XactContents;
    using Ixrerio.MP.EWD.Model.XactContents;
    using Ixrerio.MP.EWD.Model.XactContents.Messages;
    using Ixrerio.MP.EWD.Model.XactContents.Search;
    using Ixrerio.MP.Global.Model;
    using Ixrerio.MP.Global.Presenter;
    using Ixrerio.MP.Proj.Model;
    using Ixrerio.MP.Proj.Presenter;
    using static Ixrerio.UI.EWD.LineItemPad;
    using Ixrerio.UI.Proj;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Globalization;
    using global::System.Linq;
    using global::System.Windows;
    using global::System.Windows.Controls;
    using global::System.Windows.Input;
    using global::System.Windows.Interactivity;
    using global::System.Windows.Media;
    using global::System.Windows.Shapes;
    using StatusColorEnum = Core.Data.StatusColorEnum;
    using Core.UI.WPF;
    using Ixrerio.Busi;
    using Ixrerio.UI.EWD.XactContents.Search;
    using Ixrerio.UI.EWD.XactContents.ItemComparison;
    
    
    public partial class InventoryGridView : ControlBase, IContentsSubTab
    {
        /// <summary>
        /// Each constant is the UniqueName of a grid column. Lookups in _grid.Columns, the edit
        /// rules below and the saved layout entries (ColumnDoc.ColName) all key on these strings,
        /// so changing one changes which saved entry a column matches.
        /// </summary>
        internal const string CheckColumnUniqueName = "_checkColumn";
        internal const string NotesColumnUniqueName = "_notesColumn";
        internal const string DescriptionColumnUniqueName = "_descriptionColumn";
        internal const string SearchColumnUniqueName = "_searchColumn";
        internal const string AgeColumnUniqueName = "_ageColumn";
        internal const string UseColumnUniqueName = "_useColumn";
        internal const string QuantityColumnUniqueName = "_qtyColumn";
        internal const string UnitOfMeasurementColumnUniqueName = "_unitColumn";
        internal const string ReportedCostColumnUniqueName = "_repCostColumn";
        internal const string UnitCostColumnUniqueName = "_unitCostColumn";
        internal const string SalesTaxColumnUniqueName = "_salesTaxColumn";
        internal const string CoverageColumnUniqueName = "_coverageColumn";
        internal const string RCVColumnUniqueName = "_rcvColumn";
        internal const string LifeExpectancyColumnUniqueName = "_lifeColumn";
        internal const string DepreciationColumnUniqueName = "_deprColumn";
        internal const string ACVColumnUniqueName = "_acvColumn";
        internal const string TaxIncludedColumnUniqueName = "_taxIncludedColumn";
        internal const string ReplacementColumnUniqueName = "_replColumn";
        internal const string CategoryColumnUniqueName = "_catColumn";
        internal const string SelectorColumnUniqueName = "_selColumn";
        internal const string DateAddedColumnUniqueName = "_dateColumn";
        internal const string SalvageColumnUniqueName = "_salvageColumn";
        internal const string GreenColumnUniqueName = "_greenColumn";
        internal const string OwnerColumnUniqueName = "_ownerColumn";

        /// <summary>
        /// Set by Initialize and read by nearly every handler and both layout methods, which assume
        /// it is set. IsViewInitialized reports whether it is.
        /// </summary>
        [NotNull]
        private InventoryGridViewModel _viewModel;
        /// <summary>
        /// True while OnRowsSelected pushes a view-model selection into the grid. SelectionChanged
        /// checks it so that the same selection is not sent back to the view model.
        /// </summary>
        private bool _updatingSelectionProgramatically = false;
        /// <summary>
        /// Backing field for IsCurrentlyVisible. Changes to it scroll the grid when the tab is
        /// shown and commit an open edit when it is hidden.
        /// </summary>
        private bool _isCurrentlyVisible;
        /// <summary>
        /// Kept so that OnNotesClosedReturnFocusToNoteColumn can unhook its Closed handler from the
        /// same window instance it was attached to.
        /// </summary>
        private NotesEditorView _notesView;

        /// <summary>
        /// Attached bool registered on GridViewDataColumn with a default of false. CanBeginEdit
        /// reads it for the add row, so a column accepts input on the add row only when it is set
        /// to true.
        /// </summary>
        public static readonly DependencyProperty IsAddRowEditableProperty = DependencyProperty.RegisterAttached("IsAddRowEditable", typeof(bool), typeof(GridViewDataColumn), new PropertyMetadata(false));

        public static bool GetIsAddRowEditable([NotNull]DependencyObject dependencyObject)
        {
            return (bool)dependencyObject.GetValue(IsAddRowEditableProperty);
        }

        public static void SetIsAddRowEditable([NotNull]DependencyObject dependencyObject, bool isAddRowEditable)
        {
            dependencyObject.SetValue(IsAddRowEditableProperty, isAddRowEditable);
        }

        public InventoryGridView()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);

            // Each named column field that is still null after InitializeComponent is looked up in
            // _grid.Columns by its UniqueName. The as cast gives null if the column found there
            // has another type.
            if (_coverageColumn == null)
            {
                _coverageColumn = _grid.Columns[CoverageColumnUniqueName] as InventoryGridColumn;
            }

            if (_searchColumn == null)
            {
                _searchColumn = _grid.Columns[SearchColumnUniqueName] as SearchColumn;
            }

            if (_catColumn == null)
            {
               _catColumn = _grid.Columns[CategoryColumnUniqueName] as InventoryGridColumn;
            }

            if (_selColumn == null)
            {
                _selColumn = _grid.Columns[SelectorColumnUniqueName] as InventoryGridColumn;
            }

            if (_descriptionColumn == null)
            {
                _descriptionColumn = _grid.Columns[DescriptionColumnUniqueName] as GridViewDataColumn;
            }

            if (_lifeColumn == null)
            {
                _lifeColumn = _grid.Columns[LifeExpectancyColumnUniqueName] as InventoryGridColumn;
            }

            if (_useColumn == null)
            {
                _useColumn = _grid.Columns[UseColumnUniqueName] as InventoryGridColumn;
            }

            if (_acvColumn == null)
            {
                _acvColumn = _grid.Columns[ACVColumnUniqueName] as InventoryGridColumn;
            }

            if (_deprColumn == null)
            {
                _deprColumn = _grid.Columns[DepreciationColumnUniqueName] as InventoryGridColumn;
            }

            if (_grid != null)
            {
                // Registered in the constructor rather than in Initialize, so the drag check is in
                // place as soon as the grid exists.
                DragDropManager.AddDragInitializeHandler(_grid, DragInitializeHandler);
            }
        }

        /// <summary>
        /// One-time setup guarded by IsViewInitialized, which becomes true once _viewModel is set,
        /// so a later call with another view model is ignored. _viewModel is assigned first because
        /// LoadLayout below reads its availability flags and EdPl.ED.
        /// </summary>
        public void Initialize([NotNull] InventoryGridViewModel viewModel)
        {
            if (!IsViewInitialized)
            {
                _viewModel = viewModel;
                _viewModel.ShowFind = ShowFind;
                _viewModel.ShowLineItemPadDialogView = ShowLineItemPadDialogView;
                DataContext = _viewModel;
                _grid.Sorting += _grid_Sorting;
                // Passing true makes the mouse handler run even after a cell has marked the click
                // handled, so double-clicks on cells still reach _grid_MouseLeftButtonDown. The
                // KeyDown handler passes false and sees only keys nothing else handled.
                _grid.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(_grid_MouseLeftButtonDown), true);
                _grid.AddHandler(KeyDownEvent, new KeyEventHandler(_grid_KeyDown), false);
                _grid.KeyboardCommandProvider = new InventoryGridKeyboardCommandProvider(_grid, _viewModel);
                // Clearing FocusVisualStyle removes the standard WPF keyboard focus rectangle
                // drawn around the grid.
                _grid.FocusVisualStyle = null;
                // Hook up paste
                _grid.CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, GridPasteCommandExecuted, PasteCanExecute));
                // Copy is enabled only while the view model has selected rows. Paste is always
                // enabled at this level and is checked again against the view model's PasteCommand
                // when it runs.
                _grid.CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, GridCopyCommandExecuted, CopyCanExecute));
                _grid.ClipboardPasteMode = GridViewClipboardPasteMode.Enabled;
                _grid.ClipboardCopyMode = GridViewClipboardCopyMode.Cells;

                // Initialize layout
                LoadLayout(_viewModel.EdPl.ED.UI);
                // The messenger is looked up per estimate document, so only a
                // GoToEnterPressedMessage sent for this ED reaches the view. CleanUpControl looks
                // up the same messenger to unregister.
                var binder = EstimateMessenger.GetMessenger(_viewModel.EdPl.ED);
                binder.Register<GoToEnterPressedMessage>(this, HandleGoToEnterPressedMessage);
                AttachEvents();
            }
        }
        
        /// <summary>
        /// A resize that produces a star or auto width is reverted to the column's previous width,
        /// so columns keep absolute pixel widths.
        /// </summary>
        private void _grid_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            if (!e.NewWidth.IsAbsolute)
            {
                e.Column.Width = e.OriginalWidth;
            }
        }

        /// <summary>
        /// Every view registered on the estimate's messenger receives the message. The
        /// IsCurrentlyVisible check keeps a hidden sub-tab from taking focus.
        /// </summary>
        private void HandleGoToEnterPressedMessage(GoToEnterPressedMessage message)
        {
            // Transfer arrow key focus to the EWD grid when this view is visible.
            if (IsCurrentlyVisible)
            {
                _grid.Focus();
            }
        }

        /// <summary>
        /// Given to the view model as a callback in Initialize. The pad is flagged as a dialog view
        /// before ShowDialog, which opens it modally with this control as owner.
        /// </summary>
        public void ShowLineItemPadDialogView(LineItemPadDialogPresenter presenter)
        {
            var view = new LineItemPadDialogView();
            view.Initialize(presenter);
            view._lineItemPad._isDialogView = true;
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        /// <summary>
        /// The built-in sort is cancelled and replaced by a view-model sort. Each header click
        /// steps the column through None, Ascending, Descending and back to None. For example, a
        /// column at Descending moves to None, and the view model receives SortingState.None.
        /// </summary>
        private void _grid_Sorting(object sender, GridViewSortingEventArgs e)
        {
            // need to cancel so that this can be sorted with the shared db query
            e.Cancel = true;

            GridViewDataColumn column = e.Column as GridViewDataColumn;
            // SortMemberPath is used when it is set; otherwise the bound member name is used. An
            // empty result leaves the click doing nothing beyond the cancel.
            string sortMemberPath = e.Column.SortMemberPath ?? column.GetDataMemberName();
            if (!string.IsNullOrEmpty(sortMemberPath))
            {
                SmartListColumn.SortingState sortingState;
                switch (e.OldSortingState)
                {
                    case SortingState.Ascending:
                        e.NewSortingState = SortingState.Descending;
                        sortingState = SmartListColumn.SortingState.Descending;
                        break;

                    case SortingState.Descending:
                        e.NewSortingState = SortingState.None;
                        sortingState = SmartListColumn.SortingState.None;
                        break;

                    default: // SortingState.None:
                        e.NewSortingState = SortingState.Ascending;
                        sortingState = SmartListColumn.SortingState.Ascending;
                        break;
                }

                _viewModel.Sort(sortMemberPath, sortingState);

                // Other columns' sort markers are updated only when a real sort is applied.
                // Returning to None leaves them as they were.
                if (sortingState != SmartListColumn.SortingState.None)
                {
                    GridViewMenuBehavior.UpdateColumnSortStatesOnSort(e, _grid.Columns);
                }
            }
        }

        /// <summary>
        /// Handles a sort chosen from the column header menu. Unlike header clicks, there is no
        /// cycling: the requested state is mapped directly and passed to the view model.
        /// </summary>
        private void GridViewMenuBehavior_MenuSorting(object sender, GridViewMenuSortingEventArgs e)
        {
            // need to cancel so that this can be sorted with the shared db query
            // Cancel is taken care of in the GridViewMenuBehavior class
            e.CustomSort = true;

            var column = e.Column as GridViewDataColumn;
            // Only the bound member name is used here. SortMemberPath is not consulted, unlike in
            // _grid_Sorting.
            string sortMemberPath = column.GetDataMemberName();
            if (!string.IsNullOrEmpty(sortMemberPath))
            {
                SmartListColumn.SortingState sortingState;
                switch (e.NewSortingState)
                {
                    case SortingState.None:
                        sortingState = SmartListColumn.SortingState.None;
                        break;

                    case SortingState.Ascending:
                        sortingState = SmartListColumn.SortingState.Ascending;
                        break;

                    default: // SortingState.Descending:
                        sortingState = SmartListColumn.SortingState.Descending;
                        break;
                }

                _viewModel.Sort(sortMemberPath, sortingState);
            }
        }

        /// <summary>
        /// Cleans up in this order: view-model events, grid handlers, the menu behavior's
        /// MenuItemsCreated handler, the find control, then the messenger registration, and finally
        /// the base cleanup. The messenger lookup reads _viewModel.EdPl, so it assumes Initialize
        /// has run.
        /// </summary>
        public override void CleanUpControl()
        {
            DetachEvents();

            if (_grid != null)
            {
                _grid.SelectionChanged -= SelectionChanged;
                _grid.MouseLeftButtonDown -= _grid_MouseLeftButtonDown;
                _grid.BeginningEdit -= _grid_BeginningEdit;
                _grid.CellEditEnded -= _grid_CellEditEnded;
                _grid.RowEditEnded -= _grid_RowEditEnded;
                _grid.Sorting -= _grid_Sorting;

                // The GridViewMenuBehavior is found among the grid's attached behaviors by its
                // type, and the first match is the one unhooked.
                var behaviors = Interaction.GetBehaviors(_grid);
                if (behaviors != null)
                {
                    var behavior = behaviors.FirstOrDefault(behavior1 => behavior1 is GridViewMenuBehavior);
                    if (behavior != null)
                    {
                        ((GridViewMenuBehavior)behavior).MenuItemsCreated -= GridViewMenuBehavior_MenuItemsCreated;
                    }
                }
            }

            if (_findControl != null)
            {
                _findControl.CleanUpControl();
            }

            var messenger = EstimateMessenger.GetMessenger(_viewModel.EdPl.ED);
            messenger.Unregister<GoToEnterPressedMessage>(this, HandleGoToEnterPressedMessage);

            base.CleanUpControl();
        }

        /// <summary>
        /// Subscribes the dialog, question and selection handlers and assigns the plain delegate
        /// callbacks. DetachEvents removes the += subscriptions. The members assigned with =, such
        /// as ShowDuplicateLineItemDialog and AfterInsertAddRow, are not changed there.
        /// </summary>
        private void AttachEvents()
        {
            if (_viewModel != null)
            {
                _viewModel.OriginalDescriptionOpen += ShowOrigDescDialog;
                _viewModel.SelectedRowsChanged += OnRowsSelected;
                _viewModel.ShowItemDefinitionFeatureForm += OpenItemDefGraphicForm;
                // SafeOpenDialog is closed over the model, view and presenter types, so the view
                // model passes only a presenter and the dialog opens on the UI thread.
                _viewModel.ShowDuplicateLineItemDialog = SafeOpenDialog<LinDupModel, LinDupView, LinDupPresenter>;
                _viewModel.ShowLineItemAttachments += ShowNotesDialog;
                _viewModel.Warning += SendWarning;
                _viewModel.ShowFeatureComparisonForm += ShowFeatureComparisonForm;
                _viewModel.YesNoQuestion += OnYesNoQuestion;
                _viewModel.YesNoQuestionWithDefaultButton += OnYesNoWithDefaultButtonQuestion;
                _viewModel.YesNoShowAgainQuestion += OnYesNoShowAgainQuestion;
                _viewModel.ShowGroupingTree += SafeOpenDialog<GroupingTreeModel, GroupingTreeView, GroupingTreePresenter>;
                _viewModel.AfterInsertAddRow = AfterInsertAddRow;
                _viewModel.FullRefreshFinished += _viewModel_FullRefreshFinished;
                _viewModel.SelectAllMenuItemClicked += ViewModelOnSelectAllMenuItemClicked;
            }
        }

        /// <summary>
        /// Lets the view model's select-all command act on the grid. The selection change this
        /// causes then goes back to the view model through SelectionChanged.
        /// </summary>
        private void ViewModelOnSelectAllMenuItemClicked()
        {
            if (_grid != null)
            {
                _grid.SelectAll();
            }
        }

        /// <summary>
        /// After a full refresh, every column's sort arrow is cleared, so no header shows a sort
        /// state once the view model has reloaded its rows.
        /// </summary>
        private void _viewModel_FullRefreshFinished()
        {
            if (_grid != null)
            {
                foreach (var gridViewColumn in _grid.Columns)
                {
                    gridViewColumn.SortingState = SortingState.None;
                }
            }
        }

        /// <summary>
        /// Restores the default column layout. A fresh InventoryGridView has its columns as first
        /// built, so saving it with this view model writes those defaults into doc, and LoadLayout
        /// then applies them here. The temporary view borrows _viewModel only for SaveLayout, which
        /// reads its availability flags.
        /// </summary>
        public void ResetLayout(EstimateUIDoc doc)
        {
            if (_viewModel != null)
            {
                var view = new InventoryGridView();
                view._viewModel = _viewModel;
                view.SaveLayout(doc);
                view._viewModel = null;
                LoadLayout(doc);
            }
        }

        /// <summary>
        /// Availability is applied first: coverage and the four depreciation columns are hidden and
        /// removed from the column menu when unavailable. Then each column with an entry in doc
        /// gets its saved hidden flag, width and display index. An entry with Hidden false does not
        /// make a column visible, and a saved width of 0 or less keeps the current width.
        /// </summary>
        public void LoadLayout(EstimateUIDoc doc)
        {
            if (!_viewModel.IsCoverageAvailable)
            {
                GridViewMenuBehavior.SetIsDisplayedInColumnMenu(_coverageColumn, false);
                _coverageColumn.IsVisible = false;
            }

            if (!_viewModel.IsDepreciationAvailable)
            {
                GridViewMenuBehavior.SetIsDisplayedInColumnMenu(_useColumn, false);
                GridViewMenuBehavior.SetIsDisplayedInColumnMenu(_lifeColumn, false);
                GridViewMenuBehavior.SetIsDisplayedInColumnMenu(_deprColumn, false);
                GridViewMenuBehavior.SetIsDisplayedInColumnMenu(_acvColumn, false);
                _useColumn.IsVisible = false;
                _lifeColumn.IsVisible = false;
                _deprColumn.IsVisible = false;
                _acvColumn.IsVisible = false;
            }

            ColumnsDoc columnsDoc = doc.InventoryGridStateDoc.Columns;
            if (_grid.Columns != null && columnsDoc != null)
            {
                List<int> alreadyTakenDisplayIndices = new List<int>();

                foreach (var gridViewColumn in _grid.Columns)
                {
                    if (gridViewColumn != null && columnsDoc.Contains(gridViewColumn.UniqueName))
                    {
                        var columnDoc = columnsDoc.GetByColName(gridViewColumn.UniqueName);
                        if (columnDoc != null)
                        {
                            if (columnDoc.Hidden)
                            {
                                gridViewColumn.IsVisible = false;
                            }

                            if (columnDoc.Width > 0)
                            {
                                gridViewColumn.Width = new GridViewLength(columnDoc.Width);
                            }

                            int visibleIndex = columnDoc.VisibleIndex;
                            // The saved index is recorded before any adjustment, and the gap
                            // search below treats this list as the set of positions claimed so
                            // far.
                            alreadyTakenDisplayIndices.Add(visibleIndex);
                            // A saved index at or past the column count is pulled back. For each
                            // earlier claimed index i whose successor i+1 is free, every column
                            // with a DisplayIndex above i+1 moves down one, except the last column
                            // in the collection. The index then drops by one. Example: with 5
                            // columns and claimed {0,1,3,5}, the gaps after 1 and 3 shift the
                            // columns above 2 and above 4, and 5 becomes 4.
                            if (visibleIndex >= _grid.Columns.Count)
                            {
                                foreach (var i in alreadyTakenDisplayIndices)
                                {
                                    if (!alreadyTakenDisplayIndices.Contains(i + 1) && i < visibleIndex)
                                    {
                                        foreach (var col in _grid.Columns)
                                        {
                                            if (col.DisplayIndex > (i + 1)
                                                && _grid.Columns.IndexOf(col) < (_grid.Columns.Count - 1)) // Do not decrease the display index of the last column
                                            {
                                                col.DisplayIndex = col.DisplayIndex - 1;
                                            }
                                        }
                                    }
                                }
                                visibleIndex--;
                            }
                            // The adjusted index, or the saved one when it was in range, becomes
                            // the column's display position.
                            gridViewColumn.DisplayIndex = visibleIndex;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the grid's current column layout into doc. Columns unavailable for this estimate
        /// are forced hidden first, so their entries record Hidden true whatever the user last saw.
        /// Only coverage visibility is restored afterwards; the four depreciation columns stay
        /// hidden on the grid.
        /// </summary>
        public void SaveLayout(EstimateUIDoc doc)
        {
            bool isCoverageOriginallyVisible = _coverageColumn.IsVisible;

            //UI state needs to be exact since we gonna update settings for all projects
            if (!_viewModel.IsCoverageAvailable)
            {
                _coverageColumn.IsVisible = false;
            }

            if (!_viewModel.IsDepreciationAvailable)
            {
                _deprColumn.IsVisible = false;
                _useColumn.IsVisible = false;
                _lifeColumn.IsVisible = false;
                _acvColumn.IsVisible = false;
            }

            ColumnsDoc columnsDoc = doc.InventoryGridStateDoc.Columns;
            // Clearing the doc first makes the result a full snapshot. A column not written below
            // has no entry, and LoadLayout leaves such a column as it is.
            columnsDoc.RemoveAll();
            // The counter also increases for the skipped search column, so it always equals the
            // column's position in _grid.Columns. A column still at DisplayIndex -1 takes that
            // position; for example, the third column in the collection gets 2.
            var unsavedColumnCount = 0;
            foreach (Telerik.Windows.Controls.GridViewColumn gridViewColumn in _grid.Columns)
            {
                // The search column is never written, so LoadLayout never changes its visibility,
                // width or order from the saved doc.
                if (gridViewColumn == _searchColumn)
                {
                    unsavedColumnCount++;
                    continue;
                }

                // need to save the new ones in order that the user added them
                if (gridViewColumn.DisplayIndex == -1)
                {
                    gridViewColumn.DisplayIndex = unsavedColumnCount;
                }
                StoreColumnLayoutInDoc(gridViewColumn, columnsDoc);
                unsavedColumnCount++;
            }

            _coverageColumn.IsVisible = isCoverageOriginallyVisible;
        }

        /// <summary>
        /// Assigned to the view model as AfterInsertAddRow. When the first selected row is the add
        /// row, the current cell moves to its description and an edit starts, so typing goes
        /// straight into the new item.
        /// </summary>
        private void AfterInsertAddRow()
        {
            var row = _viewModel.SelectedRows.FirstOrDefault();
            if ((row != null) && (row.IsAddRow))
            {
                _grid.CurrentCellInfo = new GridViewCellInfo(row, _grid.Columns[DescriptionColumnUniqueName]);
                _grid.BeginEdit();
            }
        }

        /// <summary>
        /// Reverses the += subscriptions made in AttachEvents.
        /// </summary>
        private void DetachEvents()
        {
            if (_viewModel != null)
            {
                _viewModel.OriginalDescriptionOpen -= ShowOrigDescDialog;
                _viewModel.ShowLineItemAttachments -= ShowNotesDialog;
                _viewModel.SelectedRowsChanged -= OnRowsSelected;
                _viewModel.Warning -= SendWarning;
                _viewModel.ShowFeatureComparisonForm -= ShowFeatureComparisonForm;
                _viewModel.ShowItemDefinitionFeatureForm -= OpenItemDefGraphicForm;
                _viewModel.YesNoQuestion -= OnYesNoQuestion;
                _viewModel.YesNoQuestionWithDefaultButton -= OnYesNoWithDefaultButtonQuestion;
                _viewModel.YesNoShowAgainQuestion -= OnYesNoShowAgainQuestion;
                _viewModel.ShowGroupingTree -= SafeOpenDialog<GroupingTreeModel, GroupingTreeView, GroupingTreePresenter>;
                _viewModel.FullRefreshFinished -= _viewModel_FullRefreshFinished;
                _viewModel.SelectAllMenuItemClicked -= ViewModelOnSelectAllMenuItemClicked;
            }
        }

        #region ~Props~

        /// <summary>
        /// Set by the hosting tab, and only a real change of value does anything. Showing the tab
        /// scrolls the first selected row into view, or the last row when nothing is selected; with
        /// 10 rows, it scrolls to index 9. Hiding the tab commits any cell still in edit mode.
        /// </summary>
        public bool IsCurrentlyVisible
        {
            get
            {
                return _isCurrentlyVisible;
            }
            set
            {
                if (_isCurrentlyVisible != value)
                {
                    _isCurrentlyVisible = value;
                    if (value == true)
                    {
                        var selectedRow = _viewModel.SelectedRows.FirstOrDefault();
                        if (selectedRow == null)
                        {
                            if (_viewModel.Rows.Count > 0)
                            {
                                _grid.ScrollIndexIntoViewAsync(_viewModel.Rows.Count - 1);
                            }
                        }
                        else
                        {
                            _grid.ScrollIntoViewAsync(_viewModel.SelectedRows.FirstOrDefault());
                        }
                    }
                    else
                    {
                        // If we are hiding the subtab while the current cell is in edit mode, we need to call CommitEdit to let the
                        // viewmodel know that the item was changed. This fixes the bug where closing the tab with the quick entry
                        // grid in edit mode would unload the control and leave the check status dialogs unanswered.
                        // This line keeps the view from getting unloaded by the presenter before calling EndEdit.
                        var currentCell = _grid.CurrentCell;
                        if (currentCell != null && currentCell.IsInEditMode)
                        {
                            currentCell.CommitEdit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// True once Initialize has stored a view model. Initialize uses it to run its setup only
        /// once.
        /// </summary>
        public bool IsViewInitialized
        {
            get
            {
                return _viewModel != null;
            }
        }

        #endregion

        public void RefreshData()
        {
        }

        /// <summary>
        /// Given to the view model as ShowFind. It does nothing when _findControl is null.
        /// </summary>
        private void ShowFind()
        {
            if (_findControl != null)
            {
                _findControl.Show();
            }
        }

        /// <summary>
        /// The form is initialized first and shown modally only if the presenter then reports
        /// InitializedAndReadyToOpen; otherwise nothing is shown.
        /// </summary>
        private void OpenItemDefGraphicForm(ItemDefGraphicFormPresenter presenter)
        {
            var owner = this;
            var codePageView = new ItemDefGraphicFormView();
            codePageView.SetOwner(owner);
            codePageView.Initialize(presenter);
            if (presenter.InitializedAndReadyToOpen)
            {
                codePageView.ShowDialog();
            }
        }

        /// <summary>
        /// Opens a presenter's dialog on the UI thread. On that thread it opens at once. From any
        /// other thread it is queued with BeginInvoke, and the caller returns before the dialog
        /// appears.
        /// </summary>
        private void SafeOpenDialog<M, V, P>(P presenter) where M : IModel where V : IWindowBase<P, M>, new() where P : PresenterDialog<M>
        {
            Action invokedMethod = () => { OpenDialog<M, V, P>(presenter); };
            if (Dispatcher.CheckAccess())
            {
                invokedMethod.Invoke();
            }
            else
            {
                Dispatcher.BeginInvoke(invokedMethod);
            }
        }

        /// <summary>
        /// Copy is offered only when at least one row is selected.
        /// </summary>
        private void CopyCanExecute([NotNull]object sender, [NotNull]CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = _viewModel.SelectedRows.Count > 0;
        }

        /// <summary>
        /// Paste is always offered here; GridPasteCommandExecuted filters it through
        /// PasteCommand.CanExecute.
        /// </summary>
        private void PasteCanExecute([NotNull]object sender, [NotNull]CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// CanExecute is asked with null, while Execute receives the routed command's parameter.
        /// </summary>
        private void GridPasteCommandExecuted([NotNull]object sender, [NotNull]ExecutedRoutedEventArgs e)
        {
            if (_viewModel.PasteCommand.CanExecute(null))
            {
                _viewModel.PasteCommand.Execute(e.Parameter);
            }
        }

        /// <summary>
        /// Same pattern as paste: the view model's CopyCommand decides, and it receives the routed
        /// parameter.
        /// </summary>
        private void GridCopyCommandExecuted([NotNull]object sender, [NotNull]ExecutedRoutedEventArgs e)
        {
            if (_viewModel.CopyCommand.CanExecute(null))
            {
                _viewModel.CopyCommand.Execute(e.Parameter);
            }
        }

        /// <summary>
        /// The work is queued through the dispatcher even when already on the UI thread, so the
        /// modal comparison opens after the current handler returns. Before showing, the comparison
        /// view model gets this grid's view model as its SelectedItemProvider.
        /// </summary>
        private void ShowFeatureComparisonForm([NotNull]ItemFeatureComparisonViewModel viewModel)
        {
            Dispatcher.BeginInvoke((Action) (() =>
            {
                viewModel.SelectedItemProvider = _viewModel;
                var featureCompare = new ItemFeatureComparison();
                featureCompare.Initialize(viewModel);
                featureCompare.SetOwnerControl(this);
                featureCompare.ShowDialog();
            }));
        }

        /// <summary>
        /// Turns the message box result into a bool, true only for Yes, and passes along whether
        /// the show-again box was checked.
        /// </summary>
        private void OnYesNoShowAgainQuestion(string message, string showAgainText, Action<bool, bool> onQuestionAnswered)
        {
            MessageBoxNew.YesNoQuestionWithShowAgain(this, message, showAgainText, (result, model) => onQuestionAnswered.Invoke(result == Result.Yes, model.IsShowAgainChecked));
        }

        /// <summary>
        /// The callback may be null. It is passed to SysAction.RunAction along with true only for
        /// Yes.
        /// </summary>
        private void OnYesNoQuestion([NotNull] string message, [CanBeNull] Action<bool> onQuestionAnswered)
        {
            MessageBoxNew.YesNoQuestion(this, message, (result, model) => SysAction.RunAction(onQuestionAnswered, model.Result == Result.Yes));
        }

        /// <summary>
        /// When defaultButtonSelected is false, No is made the default button. When it is true, the
        /// overload without a default button is used.
        /// </summary>
        private void OnYesNoWithDefaultButtonQuestion([NotNull] string message, [CanBeNull] Action<bool> onQuestionAnswered, bool defaultButtonSelected)
        {
            if (defaultButtonSelected)
            {
                MessageBoxNew.YesNoQuestion(this, message, (result, model) => SysAction.RunAction(onQuestionAnswered, model.Result == Result.Yes));
            }
            else
            {
                MessageBoxNew.YesNoQuestion(this, message, DefaultButton.No, (result, model) => SysAction.RunAction(onQuestionAnswered, model.Result == Result.Yes));
            }
        }

        /// <summary>
        /// Any open grid edit is cancelled before the dialog. No dialog opens when row is null or
        /// the view model returns no view model for it.
        /// </summary>
        private void ShowOrigDescDialog([CanBeNull]InventoryGridRow row)
        {
            if (row != null)
            {
                _grid.CancelEdit();

                var viewModel = _viewModel.GetOrigDescViewModel(row);

                if (viewModel != null)
                {
                    var codePageView = new OrigDescriptionView();
                    codePageView.Initialize(viewModel);
                    codePageView.SetOwnerControl(this);
                    codePageView.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Opens the notes editor modally. _notesView keeps the instance so that the close handler
        /// can unsubscribe itself.
        /// </summary>
        private void ShowNotesDialog([NotNull] NotesEditorPresenter presenter)
        {
            _notesView = new NotesEditorView();
            _notesView.Closed += OnNotesClosedReturnFocusToNoteColumn;
            _notesView.Initialize(presenter);
            _notesView.SetOwnerControl(this);
            _notesView.ShowDialog();
        }

        /// <summary>
        /// Unhooks itself first, so each notes window triggers this handler once.
        /// </summary>
        private void OnNotesClosedReturnFocusToNoteColumn(object sender, EventArgs args)
        {
            _notesView.Closed -= OnNotesClosedReturnFocusToNoteColumn;
            
            // Restore focus to the notes column (since Notes is the only place the popup window can be shown).
            _grid.Focus();
        }

        /// <summary>
        /// Runs the Count item under Other Options in the context menu. The message shows two
        /// totals: the method's return value and its out value.
        /// </summary>
        private void ItemCount()
        {
            int totalActual;
            int totalFromXact = _viewModel.GetTotalItems(out totalActual);
            MessageBoxNew.Info(this, RS.EWD2_ITEM_COUNT(totalFromXact, totalActual));
        }

        /// <summary>
        /// A drag may start only from a cell. The rows' area is estimated as the current cell's
        /// height times the item count. For example, 20-pixel cells and 8 items give 160, so a drag
        /// starting at Y 200 is cancelled as beginning in the empty space below the rows.
        /// </summary>
        private void DragInitializeHandler(object sender, DragInitializeEventArgs e)
        {
            // Check to see if the drag started on some cell
            if (_grid.CurrentCell == null)
            {
                e.Cancel = true;
            }
            else
            {
                // Check to see if the user is dragging rows or the GridViewRows are not reordered (i.e. DragStartPoint.Y is bigger than the size of the rows on the screen)
                var rowHeight = _grid.CurrentCell.ActualHeight;
                var borderHeight = rowHeight * _grid.Items.Count;
                if (e.RelativeStartPoint.Y > borderHeight)
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The arrow-key flag is consumed once: an edit triggered by arrow navigation is cancelled
        /// and the flag is reset, so the next edit attempt proceeds. A multi-selection is collapsed
        /// to the edited row before the edit starts.
        /// </summary>
        private void _grid_BeginningEdit([NotNull]object sender, [NotNull]GridViewBeginningEditRoutedEventArgs e)
        {
            if (_viewModel.ArrowKeyUsedToNavigate)
            {
                _viewModel.ArrowKeyUsedToNavigate = false;
                e.Cancel = true;
                return;
            }

            var row = e.Row.DataContext as InventoryGridRow;
            var cell = e.Cell;
            if (row != null && _grid.SelectedItems.Count > 1)
            {
                _grid.SelectedItems.Clear();
                _grid.Select(new List<InventoryGridRow> { row });
            }

            // When the edit is allowed, the view model is told whether a new item is starting (add
            // row) or an existing one is being changed. Any refusal cancels the edit.
            if (row != null && cell != null && CanBeginEdit(cell, row))
            {
                if (row.IsAddRow)
                {
                    _viewModel.BeginAdd(row);
                }
                else
                {
                    _viewModel.BeginEdit(row);
                }
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// The view model can veto all edits. The add row accepts only columns marked
        /// IsAddRowEditable. Existing rows refuse detached notes and search-button cells, refuse
        /// unit cost on structural or price-note rows, and refuse depreciation on price-note rows.
        /// For example, a structural row without a price note can edit depreciation but not unit
        /// cost.
        /// </summary>
        private bool CanBeginEdit([NotNull]GridViewCell cell, [NotNull]InventoryGridRow row)
        {
            if (!_viewModel.CanBeginEdit())
            {
                return false;
            }
            
            if (cell.Column == null)
            {
                return false;
            }
            
            // Currently, all of the attached properties are false by default, which prevents editing on an IsAddRow.
            bool canEdit;
            if (row.IsAddRow)
            {
                canEdit = GetIsAddRowEditable(cell.Column);
            }
            else
            {
                var editIsDetached = row.IsStructural || row.HasPriceNote;
                // We cannot edit the unit cost if the item is structural or has a Unit Cost Applied By (Price Note)
                var isTypingIllegalCharactersIntoUnitCost = editIsDetached && cell.Column.UniqueName == UnitCostColumnUniqueName;
                // We cannot edit the depreciation if the item has a Unit Cost Applied By (Price Note)
                var unitCostApplicationTypeIsPriceNote = row.HasPriceNote && cell.Column.UniqueName == DepreciationColumnUniqueName;
                canEdit = !row.IsDetachedNote && !(cell.Content is SearchImageButton) && !isTypingIllegalCharactersIntoUnitCost && !unitCostApplicationTypeIsPriceNote;
            }

            return canEdit;
        }

        /// <summary>
        /// For the add row, committing the selector cell when its category and selector match an
        /// existing price list item adds that item at once and skips the rest. Other add-row edits
        /// go to EndAdd, and existing rows go to EndEdit, which commits only on a Commit action.
        /// </summary>
        private void _grid_CellEditEnded([NotNull]object sender, [NotNull]GridViewCellEditEndedEventArgs e)
        {
            var cell = e.Cell;
            var row = cell.DataContext as InventoryGridRow;
            if (row != null)
            {
                var editAction = e.EditAction;
                if (row.IsAddRow)
                {
                    Ixrerio.Data.PLDoc.ItemDoc itemDoc;
                    if (cell.Column == _selColumn && _viewModel.EdPl.PL.GetItem(row.DisplayCategory, row.DisplaySelector, out itemDoc) && editAction == GridViewEditAction.Commit)
                    {
                        // If the user typed in a UniqueCode and pressed enter, this scenario adds the item for you.
                        _viewModel.EndAddWithPLItem(row);
                        return;
                    }

                    // Check to see if the user typed in any values. If yes, we should add the row.
                    var descriptionIsEmpty = false;
                    if (cell.Column == _catColumn)
                    {
                        descriptionIsEmpty = true;
                    }

                    if (cell.Column == _descriptionColumn || cell.Column == _selColumn)
                    {
                        descriptionIsEmpty = string.IsNullOrWhiteSpace(row.Description);
                    }

                    _viewModel.EndAdd((cell.DataContext as InventoryGridRow), editAction != GridViewEditAction.Cancel && descriptionIsEmpty == false);
                }
                else
                {
                    // IsCommitted is set off of Pressing Enter or Losing focus and means the user intended the row to be committed
                    _viewModel.EndEdit((cell.DataContext as InventoryGridRow), editAction == GridViewEditAction.Commit);
                }
            }
        }

        /// <summary>
        /// Runs when the add row's row edit ends. On cancel, the position of the first selected row
        /// is read before ResetAddRow, and then the row now at that position is reselected, or the
        /// last row if the position no longer exists. For example, position 4 with only 4 rows left
        /// selects rows[3].
        /// </summary>
        private void _grid_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            var row = e.Row.DataContext as InventoryGridRow;
            if ((row != null) && (row.IsAddRow))
            {
                if (e.EditAction == GridViewEditAction.Cancel)
                {
                    var firstSelectedRow = _viewModel.SelectedRows.FirstOrDefault();
                    var indexOfSelectedRow = -1;
                    var rows = _viewModel.Rows;

                    if (firstSelectedRow != null)
                    {
                        indexOfSelectedRow = rows.IndexOf(firstSelectedRow);
                    }

                    _viewModel.ResetAddRow();

                    object[] objectsToSelect = null;
                    if (indexOfSelectedRow > -1 && rows.Count > indexOfSelectedRow)
                    {
                        objectsToSelect = new [] {rows[indexOfSelectedRow]};
                    }
                    else
                    {
                        var lastRow = rows.LastOrDefault();
                        if (lastRow != null)
                        {
                            objectsToSelect = new [] {lastRow};
                        }
                    }

                    // Focus has to be set back to the gridview, when the cell enters commit mode. When this row edit
                    // is canceled, the focus focus to that cell, causing the forcus to be missing when we swap the
                    // Add Row for the actual row.
                    _grid.Focus();

                    if (objectsToSelect != null)
                    {
                        _viewModel.SetSelectedRows(objectsToSelect, false);
                    }
                }
                else if (e.EditAction == GridViewEditAction.Commit)
                {
                    // If he pressed enter on the selector with an item typed in, this item is actually added already so we do not meet this condition.
                    if (string.IsNullOrWhiteSpace(row.Description))
                    {
                        // With no description yet, entry moves on through the add row's fields:
                        // from category to selector, and from selector to description, which also
                        // becomes the HomeColumn. A new edit starts on the target cell each time.
                        if (_grid.CurrentCellInfo.Column == _catColumn)
                        {
                            SelectSelectorColumn(_viewModel.Rows.IndexOf(row));
                            _grid.BeginEdit();
                        }
                        else if (_grid.CurrentCellInfo.Column == _selColumn)
                        {
                            SelectDescriptionColumn(_viewModel.Rows.IndexOf(row));
                            _grid.BeginEdit();
                            _viewModel.HomeColumn = _descriptionColumn;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// User selection changes are copied to the view model unless OnRowsSelected caused them.
        /// In a multi-selection, the first add row found is removed. A lone add row gets its
        /// description cell made current.
        /// </summary>
        private void SelectionChanged([NotNull] object sender, [NotNull]SelectionChangeEventArgs e)
        {
            if (!_updatingSelectionProgramatically)
            {
                // First update viewmodel selected items
                var selectedItems = _grid.SelectedItems;

                var totalNumberOfRowsSelected = selectedItems.Count;

                if (totalNumberOfRowsSelected > 1)
                {
                    for (var i = 0; i < totalNumberOfRowsSelected; ++i)
                    {
                        var row = selectedItems[i] as InventoryGridRow;
                        if (row.IsAddRow)
                        {
                            // Standard behavior does not allow selection of only the add row, so revert if add-row is multi-selected
                            selectedItems.Remove(row);
                            break;
                        }
                    }
                }
                else if (totalNumberOfRowsSelected == 1)
                {
                    var row = selectedItems[0] as InventoryGridRow;
                    if (row.IsAddRow)
                    {
                        // If the user selected the AddRow, default to the description column (the arrows do not navigate to the AddRow).
                        _grid.CurrentCellInfo = new GridViewCellInfo(row, _grid.Columns[DescriptionColumnUniqueName]);
                    }
                }

                // The whole grid selection, after any add-row removal, is sent to the view model
                // with true.
                _viewModel.SetSelectedRows(selectedItems, true);
            }
        }

        /// <summary>
        /// Pushes a view-model selection into the grid. The flag covers the whole update so that
        /// SelectionChanged ignores it. The last selected row is scrolled into view and made
        /// current, in the description column for the add row or in the current column otherwise.
        /// Focus moves to the grid only when the hosting window is active.
        /// </summary>
        private void OnRowsSelected([NotNull] IList<InventoryGridRow> newSelection)
        {
            _updatingSelectionProgramatically = true;
            _grid.SelectedItems.Clear();
            _grid.Select(newSelection);

            var lastSelectedRow = _grid.SelectedItems.LastOrDefault() as InventoryGridRow;
            if (lastSelectedRow != null)
            {
                _grid.ScrollIntoView(lastSelectedRow);
                if (lastSelectedRow.IsAddRow)
                {
                    _grid.CurrentCellInfo = new GridViewCellInfo(lastSelectedRow, _grid.Columns[DescriptionColumnUniqueName]);
                }
                else
                {
                    _grid.CurrentCellInfo = new GridViewCellInfo(lastSelectedRow, _grid.CurrentColumn);    
                }
            }
            else
            {
                // With nothing selected, the current cell is built from SelectedItem and the
                // current column.
                _grid.CurrentCellInfo = new GridViewCellInfo(_grid.SelectedItem, _grid.CurrentColumn);
            }
            var window = Window.GetWindow(this);
            if (window != null && window.IsActive)
            {
                _grid.Focus();
            }
            _updatingSelectionProgramatically = false;
        }

        /// <summary>
        /// Alt combinations arrive as Key.System with the real key in SystemKey, so Alt+Space is
        /// treated like Space. With exactly one selected row and a current column, Space on the
        /// notes column opens attachments. On the search column, it starts a search when search is
        /// enabled.
        /// </summary>
        private void _grid_KeyDown(object sender, KeyEventArgs e)
        {
            var key = e.Key;
            if (key == Key.System)
            {
                key = e.SystemKey;
            }

            if (key == Key.Space && _grid.SelectedItems.Count == 1 && _grid.CurrentColumn != null)
            {
                if (_grid.CurrentColumn.UniqueName == NotesColumnUniqueName)
                {
                    _viewModel.ShowLineItemAttachmentsCommand.Execute(null);
                }
                else if (_grid.CurrentColumn is SearchColumn && _viewModel.EnableSearch)
                {
                    _viewModel.SearchCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Every click clears HomeColumn, and clicks outside a cell stop there. For a cell, an edit
        /// running in another column is committed first. A double-click then opens attachments for
        /// the clicked row in the notes column, or the salvage retention dialog in the salvage
        /// column when the view model supplies a presenter.
        /// </summary>
        private void _grid_MouseLeftButtonDown([NotNull] object sender, [NotNull] MouseButtonEventArgs e)
        {
            _viewModel.HomeColumn = null;
            var gridViewCell = GetGridviewCellFromClick(e);
            if (gridViewCell == null)
            {
                return;
            }

            CommitEditIfNecessary(gridViewCell);

            if (e.ClickCount == 2 && gridViewCell.Column.UniqueName == NotesColumnUniqueName)
            {
                _viewModel.ShowLineItemAttachmentsCommand.Execute(gridViewCell.ParentRow.DataContext as InventoryGridRow);
            }
            else if (e.ClickCount == 2 && gridViewCell.Column.UniqueName == SalvageColumnUniqueName)
            {
                var presenter = _viewModel.GetSalvageRetentionPresenter();
                if (presenter != null)
                {
                    var codePageView = new Ixrerio.UI.ProjPLShared.SalvageRetentionView();
                    codePageView.Initialize(presenter);
                    codePageView.SetOwnerControl(this);
                    codePageView.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Commits when a row is in edit mode and the clicked cell's column differs from the
        /// current column. A click in the same column, even on another row, does not commit here.
        /// </summary>
        private void CommitEditIfNecessary([NotNull] GridViewCell clickedCell)
        {
            // If we're editing and our current cell is not the clicked cell, commit the edit.
            // This fixes the bug where you will edit a cell by double clicking, then you click onto another
            // cell and the previous edit is canceled. 
            var overridesGridViewIssue = _grid.CurrentColumn != clickedCell.Column && _grid.RowInEditMode != null;
            if (overridesGridViewIssue)
            {
                _grid.CommitEdit();
            }
        }

        /// <summary>
        /// Walks up from the element actually hit to its enclosing GridViewCell. Returns null when
        /// the source is not a FrameworkElement; otherwise it returns whatever ParentOfType finds.
        /// </summary>
        private static GridViewCell GetGridviewCellFromClick(MouseButtonEventArgs e)
        {
            var itemUnderMouse = e.OriginalSource as FrameworkElement;
            if (itemUnderMouse != null)
            {
                return itemUnderMouse.ParentOfType<GridViewCell>();
            }
            return null;
        }

        /// <summary>
        /// Handles a suggestion picked in the description editor. The row's index in _grid.Items is
        /// read before CancelEdit and reused once the view model has applied the suggestion, to
        /// make that row's age cell current. For the add row, this happens in the callback given to
        /// AddSuggestResult; for a modify row, it happens right away. Other rows get no change.
        /// </summary>
        private void DescriptionColumnAutoSuggestBox_SelectionMade(object sender, AutoSuggestSelectionEventArgs e)
        {
            var suggestResult = e.Result;
            if (suggestResult != null)
            {
                var row = _grid.SelectedItem as InventoryGridRow;

                var selectedIndex = _grid.Items.IndexOf(row);

                _grid.CancelEdit();
                if (row == null)
                {
                    return;
                }

                if (row.IsAddRow)
                {
                    _viewModel.AddSuggestResult(row.Description, suggestResult, () => SelectAgeColumn(selectedIndex));
                }
                else if (row.IsModifyRow)
                {
                    _viewModel.ReplaceWithSuggestResult(row.Description, suggestResult);
                    SelectAgeColumn(selectedIndex);
                }
            }
        }

        /// <summary>
        /// Each of the three selectors makes the row at selectedIndex in _grid.Items the selected
        /// item and sets the current cell to one column. The index must be within _grid.Items.
        /// </summary>
        private void SelectAgeColumn(int selectedIndex)
        {
            _grid.SelectedItem = _grid.Items[selectedIndex];
            var gridViewCellInfo = new GridViewCellInfo(_grid.Items[selectedIndex], _grid.Columns[AgeColumnUniqueName]);

            _grid.CurrentCellInfo = gridViewCellInfo;
        }

        private void SelectDescriptionColumn(int selectedIndex)
        {
            _grid.SelectedItem = _grid.Items[selectedIndex];
            var gridViewCellInfo = new GridViewCellInfo(_grid.Items[selectedIndex], _descriptionColumn);
            
            _grid.CurrentCellInfo = gridViewCellInfo;
        }

        private void SelectSelectorColumn(int selectedIndex)
        {
            _grid.SelectedItem = _grid.Items[selectedIndex];
            var gridViewCellInfo = new GridViewCellInfo(_grid.Items[selectedIndex], _selColumn);

            _grid.CurrentCellInfo = gridViewCellInfo;
        }

        /// <summary>
        /// Builds only the row context menu; header menus, shown on right-clicking a column header,
        /// are left as they come. BeforeOpenContextMenu runs before any item reads view-model
        /// state. Existing items are kept and the fixed list is appended after them.
        /// </summary>
        private void GridViewMenuBehavior_MenuItemsCreated([NotNull] object sender, [NotNull] GridViewMenuEventArgs e)
        {
            // Header Menu is the menu presented when right clicking on a gridview column
            if (!e.HeaderMenu)
            {
                _viewModel.BeforeOpenContextMenu();
                var menuItems = e.MenuItems == null ? new List<RadMenuItem>() : e.MenuItems;
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.SELECT_ALL, _viewModel.SelectAllCommand, "Ctrl+A"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.DESELECT_ALL, _viewModel.DeselectAllCommand, "Ctrl+D"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.FIND, _viewModel.FindCommand, "Ctrl+F"));
                menuItems.Add(new RadMenuItem() { IsSeparator = true });
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.LIN_LIST_DUP_MODIFY, _viewModel.DuplicateAndModifyCommand));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.DELETE, _viewModel.DeleteCommand));
                // Every '&' in the INSERT text is removed before it is used as the header.
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.INSERT.Replace("&",""), _viewModel.InsertCommand));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.CUT_MENU, _viewModel.CutCommand, "Ctrl+X"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.COPY_MENU, _viewModel.CopyCommand, "Ctrl+C"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.PASTE_MENU, _viewModel.PasteCommand, "Ctrl+V"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(_viewModel.BoldHeader, _viewModel.BoldCommand, "Ctrl+B"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(_viewModel.UnderlineHeader, _viewModel.UnderlineCommand, "Ctrl+U"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(_viewModel.SkipPricingHeader, _viewModel.SkipPricingCommand, "Ctrl+H"));
                menuItems.Add(new RadMenuItem() { IsSeparator = true });
                menuItems.Add(GetStatusIndicatorMenu());
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.EWD2_VIEW_ITEM_INFORMATION, _viewModel.ShowItemInformationCommand, "F8"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.QUICK_ENTRY_MENU_ADD_ITEM_INFO_NOTE, _viewModel.AttachItemInformationNoteCommand, "Ctrl+Shift+F8"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.QUICK_ENTRY_MENU_LINE_ITEM_ATTACH, _viewModel.ShowLineItemAttachmentsCommand, "F9"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.REMOVE_ORIGINAL_DESCRIPTION, _viewModel.RemoveOrigDescription));
                menuItems.Add(new RadMenuItem() { IsSeparator = true });
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.EWD2_SAVE_MACRO_ELLIPSES, _viewModel.SaveMacroCommand, "Ctrl+Shift+M"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.EWD2_RETRIEVE_MACRO, _viewModel.RetrieveMacroCommand, "Ctrl+M"));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.GLOBAL_CHANGES, _viewModel.GlobalChangesCommand));
                menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.TAGS_OPTION_DIALOG, _viewModel.TagsCommand));
                // Other Options is a parent item with no command that holds two sub-items. Count
                // runs ItemCount in this view through a RelayCommand.
                var otherOptions = GridViewMenuBehavior.CreateMenuItem(RS.OTHER_OPTIONS, null); 
                otherOptions.Items.Add(GridViewMenuBehavior.CreateMenuItem(RS.LIN_LIST_UNDO_RETRIEVE_SCOPE, _viewModel.RetrieveScopeCommand));
                otherOptions.Items.Add(GridViewMenuBehavior.CreateMenuItem(Core.Data.Res.RS.COUNT_MENU, new RelayCommand(ItemCount)));
                menuItems.Add(otherOptions);
                // The search entry and its separator appear only when search is enabled, the same
                // condition the Space key handling uses.
                if (_viewModel.EnableSearch)
                {
                    menuItems.Add(new RadMenuItem() { IsSeparator = true });
                    menuItems.Add(GridViewMenuBehavior.CreateMenuItem(RS.IXRERIO_SEARCH, _viewModel.SearchCommand));
                }

                e.MenuItems = menuItems;
            }
        }

        /// <summary>
        /// Every status item is disabled when the view model is read-only. The clear item's own
        /// enabled flag is tied to IsReadOnly as well.
        /// </summary>
        [NotNull]
        internal RadMenuItem GetStatusIndicatorMenu()
        {
            var statusIndicatorMenu = new RadMenuItem
            {
                Header = RS.STATUS_INDICATOR
            };

            bool isEnabled = !_viewModel.IsReadOnly;
            foreach (var statusIndicatorSubMenu in GetStatusIndicatorSubMenu())
            {
                statusIndicatorSubMenu.IsEnabled = isEnabled;
                statusIndicatorMenu.Items.Add(statusIndicatorSubMenu);
            }

            return statusIndicatorMenu;
        }

        [NotNull]
        internal List<RadMenuItem> GetStatusIndicatorSubMenu()
        {
            // Capacity 11 fits the longest list: 2 optional items, zero total, uncategorized, 2
            // separators, 4 custom colors and the clear item.
            const int expectedTotalSubMenus = 11;
            var subMenus = new List<RadMenuItem>(expectedTotalSubMenus);

            // Zero total and uncategorized get no command, so clicking them runs nothing; they
            // only show their color.
            var zeroTotal = CreateStatusIndicatorMenuItem(RS.EWD2_ZERO_TOTAL, StatusColorEnum.ZeroTotal);
            var uncategorized = CreateStatusIndicatorMenuItem(RS.EWD2_UNCATEGORIZED, StatusColorEnum.Uncategorized);
            var custom1 = CreateStatusIndicatorMenuItem(RS.EWD2_CUSTOM_1, StatusColorEnum.Custom1, _viewModel.ToggleStatusIndicatorCommand);
            var custom2 = CreateStatusIndicatorMenuItem(RS.EWD2_CUSTOM_2, StatusColorEnum.Custom2, _viewModel.ToggleStatusIndicatorCommand);
            var custom3 = CreateStatusIndicatorMenuItem(RS.EWD2_CUSTOM_3, StatusColorEnum.Custom3, _viewModel.ToggleStatusIndicatorCommand);
            var custom4 = CreateStatusIndicatorMenuItem(RS.EWD2_CUSTOM_4, StatusColorEnum.Custom4, _viewModel.ToggleStatusIndicatorCommand);
            
            custom1.IsCheckable = true;
            custom2.IsCheckable = true;
            custom3.IsCheckable = true;
            custom4.IsCheckable = true;

            // The custom items are checkable and show as checked for each custom flag in the
            // combined value. For example, Custom1|Custom3 checks the first and third.
            StatusColorEnum combinedStatusColors = _viewModel.GetSelectedItemsStatusColors();

            custom1.IsChecked = combinedStatusColors.HasFlag(StatusColorEnum.Custom1);
            custom2.IsChecked = combinedStatusColors.HasFlag(StatusColorEnum.Custom2);
            custom3.IsChecked = combinedStatusColors.HasFlag(StatusColorEnum.Custom3);
            custom4.IsChecked = combinedStatusColors.HasFlag(StatusColorEnum.Custom4);

            // The optional additional-information and distributed entries come first in the list,
            // and only when the view model asks for them.
            if (_viewModel.ShowAdditionalInformationStatusMenu())
            {
                var additionalInfo = CreateStatusIndicatorMenuItem(RS.EWD2_ADDL_INFO_REQ, StatusColorEnum.AdditionalInformationRequested);
                subMenus.Add(additionalInfo);
            }

            if (_viewModel.ShowDistributedStatusMenu())
            {
                var distributed = CreateStatusIndicatorMenuItem(RS.EWD2_DISTRIBUTRED, StatusColorEnum.Distributed);
                subMenus.Add(distributed);
            }

            subMenus.Add(zeroTotal);
            subMenus.Add(uncategorized);
            subMenus.Add(new RadMenuItem() { IsSeparator = true });
            subMenus.Add(custom1);
            subMenus.Add(custom2);
            subMenus.Add(custom3);
            subMenus.Add(custom4);
            subMenus.Add(new RadMenuItem() { IsSeparator = true });
            // Clear passes StatusColorEnum.None to the same toggle command the custom items use.
            subMenus.Add(GridViewMenuBehavior.CreateMenuItem(RS.EWD2_CLEAR_CUSTOM_COLORS, _viewModel.ToggleStatusIndicatorCommand, null, !_viewModel.IsReadOnly, StatusColorEnum.None));
            return subMenus;
        }

        /// <summary>
        /// The header is a two-column Grid: a 10×10 swatch with a 5-pixel right margin, then the
        /// title. The swatch fill comes from StatusColorEnumToColorConverter, and a result that is
        /// not a Brush leaves it unfilled. CommandParameter is the status, so one shared command
        /// learns which color was chosen.
        /// </summary>
        [NotNull]
        private RadMenuItem CreateStatusIndicatorMenuItem([NotNull]string title, StatusColorEnum status, [CanBeNull]ICommand command = null)
        {
            var statusColorGrid = new Grid();
            statusColorGrid.ColumnDefinitions.Add(new ColumnDefinition());
            statusColorGrid.ColumnDefinitions.Add(new ColumnDefinition());

            var row = new Rectangle
            {
                 Height = 10,
                 Width = 10,
                 Margin = new Thickness(0, 0, 5, 0)
            };

            var converter = new StatusColorEnumToColorConverter();
            row.Fill = converter.Convert(status, typeof(SolidColorBrush), null, CultureInfo.CurrentUICulture) as Brush;

            var textBlock = new TextBlock
            {
                Text = title
            };

            statusColorGrid.Children.Add(row);
            statusColorGrid.Children.Add(textBlock);
            Grid.SetColumn(row, 0);
            Grid.SetColumn(textBlock, 1);

            return new RadMenuItem { Header = statusColorGrid, Command = command, CommandParameter = status };
        }

        /// <summary>
        /// The width is cast to int, so 120.7 is saved as 120. Visibility is stored inverted, as
        /// Hidden.
        /// </summary>
        private void StoreColumnLayoutInDoc(Telerik.Windows.Controls.GridViewColumn column, ColumnsDoc doc)
        {
            doc.Add(new ColumnDoc()
            {
                ColName = column.UniqueName,
                Width = (int)column.Width.DesiredValue,
                VisibleIndex = column.DisplayIndex,
                Hidden = !column.IsVisible
            });
        }

        /// <summary>
        /// Prepares the editor that replaces a cell. When the edit began by typing, textInput
        /// carries that text so the first keystroke reaches the editor; otherwise the editor's
        /// contents are selected. A numeric editor starts from the parsed typed text, and a failed
        /// parse gives 0: "7" starts at 7, "-" at 0.
        /// </summary>
        private void _grid_PreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            var editor = e.EditingElement;
            var numericEditor = editor as NumberBoxWPF;
            var textInput = e.EditingEventArgs as TextCompositionEventArgs;

            if (numericEditor != null)
            {
                if (textInput != null)
                {
                    double value;
                    double.TryParse(textInput.Text, out value);
                    numericEditor.PrepForEditing(value);
                }
                else
                {
                    numericEditor.SelectionOnFocus = Telerik.Windows.Controls.MaskedInput.SelectionOnFocus.SelectAll;
                    numericEditor.SelectAll();
                }
            }
            else
            {
                // Category, selector and description editors receive the typed text, which may be
                // null, and handle it themselves.
                var comboCategory = editor as CategoryColumnComboBox;
                if (comboCategory != null)
                {
                    comboCategory.PrepCellForEdit(textInput);
                }
                else
                {
                    var comboSelector = editor as SelectorColumnComboBox;
                    if (comboSelector != null)
                    {
                        comboSelector.PrepForEdit(textInput);
                    }
                    else
                    {
                        var autoSuggestBox = editor as DescriptionColumnAutoSuggestBox;
                        if (autoSuggestBox != null)
                        {
                            autoSuggestBox.PrepForEdit(textInput);
                        }
                        else
                        {
                            // For other combo boxes opened by typing, the selected item's display
                            // text auto-completes when it starts with the typed text, ignoring
                            // case. The text is filled in and the untyped rest is selected; for
                            // example, typed "Ne" with "New" selected sets "New" and selects 1
                            // character from index 2. Only coverage rows, use items and units of
                            // measure supply a suggestion.
                            string itemToSuggest = null;
                            var combo = e.EditingElement as XCRadComboBox;
                            if (combo != null && textInput == null)
                            {
                                combo.SelectAll();
                            }
                            else if (combo != null)
                            {
                                var selected = combo.SelectedItem;
                                var coverageItem = selected as CoverageDataRow;
                                if (coverageItem != null)
                                {
                                    itemToSuggest = coverageItem.NameTrimmed;
                                }

                                var useItem = selected as UseItem;
                                if (useItem != null)
                                {
                                    itemToSuggest = useItem.DisplayValue;
                                }

                                var uomInfo = selected as UnitOfMeasureInfo;
                                if (uomInfo != null)
                                {
                                    itemToSuggest = uomInfo.DisplayCode;
                                }

                                if (itemToSuggest != null && itemToSuggest.StartsWith(combo.Text, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    var selectionStart = combo.Text.Length;
                                    var selectionLength = itemToSuggest.Length - selectionStart;
                                    combo.Text = itemToSuggest;
                                    combo.Select(selectionStart, selectionLength);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the add row's current cell on its three entry columns; existing rows are not
        /// affected. Moving to any other column of the add row jumps back: from description it goes
        /// to category, and from anywhere else it goes to description.
        /// </summary>
        private void _grid_CurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e)
        {
            var cell = e.NewCell;

            if (cell != null)
            {
                var row = (cell.ParentRow).DataContext as InventoryGridRow;
                if (row != null && row.IsAddRow && cell.Column.UniqueName != SelectorColumnUniqueName && cell.Column.UniqueName != CategoryColumnUniqueName && cell.Column.UniqueName != DescriptionColumnUniqueName)
                {
                    _grid.SelectedItem = row;
                    if (e.OldCell != null && e.OldCell.Column != null && e.OldCell.Column.UniqueName == DescriptionColumnUniqueName)
                    {
                        _grid.CurrentCellInfo = new GridViewCellInfo(row, _grid.Columns[CategoryColumnUniqueName]);
                    }
                    else
                    {
                        _grid.CurrentCellInfo = new GridViewCellInfo(row, _grid.Columns[DescriptionColumnUniqueName]);    
                    }
                }
            }
        }

        /// <summary>
        /// Copies a category picked inside the selector editor onto the row in edit mode, so that
        /// row's category follows the choice.
        /// </summary>
        private void SelectorColumnComboBox_CategoryChanged(object sender, CategorySelectedEventArgs e)
        {
            var row = (_grid.RowInEditMode.DataContext as InventoryGridRow);

            if (row != null)
            {
                row.DisplayCategory = e.Category;
            }
        }

        /// <summary>
        /// After a layout reset, the search column follows EnableSearch and the owner column is
        /// hidden.
        /// </summary>
        private void GridViewMenuBehavior_AfterResetLayout(object sender, EventArgs e)
        {
            _grid.Columns[SearchColumnUniqueName].IsVisible = _viewModel.EnableSearch;
            _grid.Columns[OwnerColumnUniqueName].IsVisible = false;
        }

        /// <summary>
        /// Every column reorder saves the layout into the estimate's UI document immediately.
        /// </summary>
        private void _grid_ColumnReordered(object sender, GridViewColumnEventArgs e)
        {
            SaveLayout(_viewModel.EdPl.ED.UI);
        }

        /// <summary>
        /// Reapplies the saved layout each time the grid is loaded. This reads _viewModel, so
        /// Initialize must already have run.
        /// </summary>
        private void _grid_Loaded(object sender, RoutedEventArgs e)
        {
            LoadLayout(_viewModel.EdPl.ED.UI);
        }
    }
}
