using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using Core.MP.ExtensionMethods;
using Core.UI.Converters;
using Ixrerio.Db.Windows.Records.Types;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.UI.ControlCenter.Columns;
using Ixrerio.UI.ControlCenter.VisualTree;
using Ixrerio.UI.Converters;

namespace Ixrerio.UI.ControlCenter.Grids
{
    public class ProjectsGrid : BaseDataGrid
    {
        private static readonly Type _pgType = typeof(ProjectsGrid);

        private static readonly DependencyProperty ProjectsProperty =
            DependencyProperty.Register("Projects", typeof(ObservableCollection<ProjectGridRow>), _pgType,
                new UIPropertyMetadata(null, OnProjectsChanged));

        private static readonly DependencyProperty SelectedProjectProperty =
            DependencyProperty.Register("SelectedProject", typeof(ProjectGridRow), _pgType,
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                    OnSelectedProjectChanged));

        private static readonly DependencyProperty SelectedProjectsProperty =
            DependencyProperty.Register("SelectedProjects", typeof(ObservableCollection<ProjectGridRow>), _pgType);
        
        /// <summary>
        /// The position values give the default column order, and the Resize values are separate
        /// rankings. For example, Modified is last by position (9) but ranks 10 for resize, while
        /// ProjectType ranks 9.
        /// </summary>
        public const int HybridPosition = 1;
        public const int ProjectPosition = 2;
        public const int InsuredNamePosition = 3;
        public const int ClaimNumberPosition = 4;
        public const int ProfilePosition = 5;
        public const int ProjectStatusPosition = 6;
        public const int OwnerPosition = 7;
        public const int TotalPosition = 8;
        public const int ModifiedPosition = 9;
        public const int ProjectTypePosition = 10;

        public const int HybridResize = 1;
        public const int ProjectResize = 3;
        public const int InsuredNameResize = 2;
        public const int ClaimNumberResize = 4;
        public const int ProfileResize = 7;
        public const int ProjectStatusResize = 5;
        public const int OwnerResize = 8;
        public const int TotalResize = 6;
        public const int ModifiedResize = 10;
        public const int ProjectTypeResize = 9;

        private readonly List<ProjectGridRow> _selected = new List<ProjectGridRow>();

        private Dictionary<DataGridColumn, EstimateOrderByEnum> _columnToEnum;
        private bool _isDragging;
        private Point? _mouseDragStartingPosition;
        public EstimateOrderByEnum OrderColumn { get; private set; }

        public ObservableCollection<ProjectGridRow> Projects
        {
            get => (ObservableCollection<ProjectGridRow>) GetValue(ProjectsProperty);
            set => SetValue(ProjectsProperty, value);
        }

        public ProjectGridRow SelectedProject
        {
            get => (ProjectGridRow) GetValue(SelectedProjectProperty);
            set => SetValue(SelectedProjectProperty, value);
        }

        public ObservableCollection<ProjectGridRow> SelectedProjects
        {
            get => (ObservableCollection<ProjectGridRow>) GetValue(SelectedProjectsProperty);
            set => SetValue(SelectedProjectsProperty, value);
        }

        public Action<string> ShowSnackbar { get; set; }

        public bool SortAscending { get; private set; }

        public ProjectsGrid()
        {
            // Each instance gets its own collections. A shared default in the property metadata
            // would make every grid share one list.
            Projects = new ObservableCollection<ProjectGridRow>();
            SelectedProjects = new ObservableCollection<ProjectGridRow>();
            // These match the Name column's initial Ascending arrow, so the first load and the
            // header agree.
            SortAscending = true;
            OrderColumn = EstimateOrderByEnum.Name;
        }

        public override void InitializeColumns(UserLayoutType type, List<BaseDataGridColumn> columns)
        {
            base.InitializeColumns(type, columns);
            // The map is rebuilt on every call, so sorting only knows the columns from the latest
            // layout. Adding the same DataGridColumn twice throws.
            _columnToEnum = new Dictionary<DataGridColumn, EstimateOrderByEnum>();
            foreach (var column in columns)
            {
                _columnToEnum.Add(column.Column, column.SortBy);
            }
        }

        public ProjectGridColumn CreateClaimNumberColumn(int gridPos = ClaimNumberPosition, double? width = null,
            EstimateOrderByEnum sortBy = EstimateOrderByEnum.ClaimNumber, bool? sort = null)
        {
            DataGridTextColumn column = CreateTextColumn(Ixrerio.Data.Res.RS.CLAIM_NUMBER, "ClaimNumber", sort);
            return new ProjectGridColumn(GridColumnType.ClaimNumber, column, gridPos, width, sortBy);
        }

        public BaseDataGridColumn CreateHybridColumn(int gridPos = HybridPosition, double? width = null,
            EstimateOrderByEnum sortBy = EstimateOrderByEnum.Name, bool? sort = null,
            Func<bool> shouldSee = null)
        {
            var bindingStyle = CreateStyle(CellStyle, typeof(DataGridCell),
                new List<SetterBase>
                {
                    new Setter(FontFamilyProperty, RobotoRegular)
                });
            DataGridTextColumn column = CreateTextColumn(Ixrerio.Data.Res.RS.NAME, "Name", sort,
                bindingStyle);
            column.SortDirection = ListSortDirection.Ascending;

            return new BaseDataGridColumn(GridColumnType.Hybrid, column, gridPos, width, sortBy, shouldSee);
        }

        public BaseDataGridColumn CreateInsuredNameColumn(int gridPos = InsuredNamePosition, double? width = null,
            EstimateOrderByEnum sortBy = EstimateOrderByEnum.InsuredName, bool? sort = null, Func<bool> shouldSee = null)
        {
            var bindingStyle = CreateStyle(CellStyle, typeof(DataGridCell),
                new List<SetterBase>
                {
                    new Setter(FontFamilyProperty, RobotoRegular)
                });
            DataGridTextColumn column = CreateTextColumn(Ixrerio.Data.Res.RS.INSURED_NAME, "InsuredName", sort,
                bindingStyle);
            return new BaseDataGridColumn(GridColumnType.InsuredName, column, gridPos, width, sortBy, shouldSee);
        }

        public ProjectGridColumn CreateModifiedColumn(int gridPos = ModifiedPosition, double? width = null,
            EstimateOrderByEnum sortBy = EstimateOrderByEnum.Modified)
        {
            DataGridTextColumn column = CreateTextColumn(Ixrerio.Data.Res.RS.MODIFIED, "LastModifiedDisplay",
                minWidth: 93);
            return new ProjectGridColumn(GridColumnType.Modified, column, gridPos, width, sortBy);
        }

        public ProjectGridColumn CreateOwnerColumn(int gridPos = OwnerPosition, double? width = null,
            EstimateOrderByEnum sortBy = EstimateOrderByEnum.User)
        {
            // Rows whose Owner equals ProjectGridRow.Unassigned are shown in the medium font,
            // which sets them apart from assigned rows.
            DataTrigger noOwnerTrigger = CreateDataTrigger("Owner", ProjectGridRow.Unassigned,
                new Setter(FontFamilyProperty, RobotoMedium));
            var bindingStyle = CreateStyle(CellStyle, typeof(DataGridCell), null, new List<TriggerBase> {noOwnerTrigger});
            DataGridTextColumn column = CreateTextColumn(Ixrerio.Data.Res.RS.OWNER, "Owner", false, bindingStyle);

            return new ProjectGridColumn(GridColumnType.Owner, column, gridPos, width, sortBy);
        }

        public ProjectGridColumn CreateProfileColumn(int gridPos = ProfilePosition, double? width = null,
            EstimateOrderByEnum sortBy = EstimateOrderByEnum.Profile)
        {
            DataGridTextColumn column = CreateTextColumn(Ixrerio.Data.Res.RS.PROFILE, "ProfileDisplay", false);
            return new ProjectGridColumn(GridColumnType.Profile, column, gridPos, width, sortBy);
        }

        public BaseDataGridColumn CreateProjectColumn(int gridPos = ProjectPosition, double? width = null,
            EstimateOrderByEnum sortBy = EstimateOrderByEnum.Name, bool? sort = null,
            Func<bool> shouldSee = null)
        {
            var bindingStyle = CreateStyle(CellStyle, typeof(DataGridCell),
                new List<SetterBase>
                {
                    new Setter(FontFamilyProperty, RobotoRegular)
                });
            DataGridTextColumn column = CreateTextColumn(Ixrerio.Data.Res.RS.PROJECT_NAME, "ProjectCode", sort,
                bindingStyle);
            column.SortDirection = ListSortDirection.Ascending;

            return new BaseDataGridColumn(GridColumnType.Project, column, gridPos, width, sortBy, shouldSee);
        }

        public ProjectGridColumn CreateProjectTypeColumn(int gridPos = ProjectTypePosition, double? width = null,
            EstimateOrderByEnum sortBy = EstimateOrderByEnum.ProjectType)
        {
            DataGridTextColumn column = CreateTextColumn(Ixrerio.Data.Res.RS.TYPE, "DisplayType", false);
            return new ProjectGridColumn(GridColumnType.ProjectType, column, gridPos, width, sortBy);
        }

        public ProjectGridColumn CreateStatusColumn(int gridPos = ProjectStatusPosition, double? width = null,
            EstimateOrderByEnum sortBy = EstimateOrderByEnum.Status)
        {
            DataTemplate template = new DataTemplate();
            FrameworkElementFactory stackPanelFactory = new FrameworkElementFactory(typeof(StackPanel));
            // The text colour depends on both IsSyncing and Status, so it updates when either one
            // changes.
#if false // 116 leaves ProjectStatusToColorConverter out (written against ProjectStatus members no version holds); the status text keeps the default colour.
            MultiBinding multiBind = new MultiBinding { Converter = new ProjectStatusToColorConverter() };
            multiBind.Bindings.Add(new Binding("IsSyncing"));
            multiBind.Bindings.Add(new Binding("Status"));
#endif

            var textBlockFactory = new FrameworkElementFactory(typeof(TextBlock));
            // The status text is hidden while ShowProgress is true, and the progress bar is shown
            // in its place. The two Visibility bindings use opposite converters, so only one of
            // them is visible at a time.
            textBlockFactory.SetBinding(TextBlock.TextProperty,
                new Binding("StatusData.DisplayStatus")
                { Converter = new TextToIconText() });
            textBlockFactory.SetBinding(VisibilityProperty,
                new Binding("ShowProgress")
                { Converter = new InvertedBoolToVisibilityConverter() });
            textBlockFactory.SetValue(StyleProperty, CreateStyle(typeof(TextBlock),
                    new List<SetterBase>
                    {
                        new Setter(FontFamilyProperty, RobotoRegular),
#if false // ProjectStatusToColorConverter (above).
                        new Setter(TextBlock.ForegroundProperty, multiBind)
#endif
                    }));
            stackPanelFactory.AppendChild(textBlockFactory);
            FrameworkElementFactory progressBarFactory = new FrameworkElementFactory(typeof(ProgressBar));
            progressBarFactory.SetBinding(ProgressBar.IsIndeterminateProperty,
                new Binding("IsIndeterminate"));
            progressBarFactory.SetValue(StyleProperty,
                GetResource<Style>("LinearProgressBarStyle"));
            progressBarFactory.SetBinding(ProgressBar.ValueProperty, new Binding("Progress"));
            progressBarFactory.SetBinding(VisibilityProperty,
                new Binding("ShowProgress")
                    { Converter = new BooleanToVisibilityConverter() });
            // Each progress bar gets an automation id such as "progress_" followed by the row's
            // Guid. UI automation can then find the bar for a specific project.
            progressBarFactory.SetBinding(AutomationProperties.AutomationIdProperty,
                new Binding("Guid") {StringFormat = "progress_{0}" });
            stackPanelFactory.AppendChild(progressBarFactory);

            template.VisualTree = stackPanelFactory;

            DataGridTemplateColumn column = CreateTemplateColumn(Ixrerio.Data.Res.RS.STATUS, template, null);
            return new ProjectGridColumn(GridColumnType.Status, column, gridPos, width, sortBy);
        }

        public ProjectGridColumn CreateTotalColumn(int gridPos = TotalPosition, double? width = null,
            EstimateOrderByEnum sortBy = EstimateOrderByEnum.GrandTotal)
        {
            DataTemplate template = new DataTemplate(typeof(DataGridCell));
            FrameworkElementFactory gridFactory = new FrameworkElementFactory(typeof(TextBlock));
            // "c" formats Total as currency in the binding's culture. The text, and the header set
            // below, are right-aligned so the amounts line up.
            gridFactory.SetBinding(TextBlock.TextProperty,
                new Binding("Total") { StringFormat = "c" });
            gridFactory.SetValue(TextBlock.FontFamilyProperty, RobotoRegular);
            gridFactory.SetValue(TextBlock.FontSizeProperty, 14.0);
            gridFactory.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
            template.VisualTree = gridFactory;

            Style headerStyle = CreateStyle(GetResource<Style>("DataGridColumnHeaderStyle"),
                    typeof(System.Windows.Controls.Primitives.DataGridColumnHeader),
                    new List<SetterBase>
                    {
                        new Setter(HorizontalContentAlignmentProperty, HorizontalAlignment.Right)
                    });

            DataGridTemplateColumn column = CreateTemplateColumn(Ixrerio.Data.Res.RS.TOTAL, template, "Total", headerStyle);

            return new ProjectGridColumn(GridColumnType.Total, column, gridPos, width, sortBy);
        }

        private static void OnProjectsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            BaseDataGrid thisGrid = d as BaseDataGrid;
            if (thisGrid == null)
            {
                return;
            }

            // The grid's ItemsSource follows the Projects property. Swapping in a new collection
            // rebinds the grid, and a null value, or a value that is not an
            // ObservableCollection<ProjectGridRow>, empties it.
            thisGrid._dataGrid.ItemsSource = e.NewValue as ObservableCollection<ProjectGridRow>;
        }

        private static void OnSelectedProjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            OnSelectionChanged(d as BaseDataGrid, e.NewValue as ProjectGridRow);
        }

        /// <summary>
        /// Rows are never fetched or sorted here. The request goes to the UpdateRows delegate,
        /// together with the current order column and direction. When no delegate is set, nothing
        /// happens.
        /// </summary>
        protected override void GetRows(int numRows)
        {
            UpdateRows?.Invoke(numRows, OrderColumn, SortAscending);
        }

        private void GetRows(int numRows, EstimateOrderByEnum orderBy, bool ascend)
        {
            OrderColumn = orderBy;
            SortAscending = ascend;
            GetRows(numRows);
        }

        private static void SetDirection(DataGridColumn column, bool ascend, DataGridSortingEventArgs e)
        {
            e.Handled = true;
            column.SortDirection = ascend
                ? ListSortDirection.Ascending
                : ListSortDirection.Descending;
        }

        protected override void DataGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedProjects is rebuilt from the grid's selection on every change, never updated
            // bit by bit. Because it is cleared first, rows that are no longer selected are
            // dropped.
            SelectedProjects.Clear();

            SetSelections<ProjectGridRow>(sender as DataGrid,
                row => { SelectedProject = row; },
                row => { SelectedProjects.AddRange(row); });
        }

        protected override void DataGrid_OnDropEstimates(object sender, DragEventArgs e)
        {
            (DataContext as LocalProjectsPresenter)?.ProjectDragDrop.DataTransferFileDrop(e.Data);
        }

        private bool StartDragging(object sender, MouseEventArgs e)
        {
            if (!_isDragging)
            {
                Point position = e.GetPosition(sender as IInputElement);
                // The first move seen while the button is down becomes the anchor. It stays in
                // place until a button-up or mouse-leave clears it.
                if (!_mouseDragStartingPosition.HasValue)
                {
                    _mouseDragStartingPosition = position;
                }

                // The drag only starts after the pointer has moved at least 10 units on either
                // axis from where it was first seen. For example, starting at (100,100), a move to
                // (105,109) does not start a drag, but a move to (110,100) does.
                if (Math.Abs(_mouseDragStartingPosition.Value.X - position.X) >= 10.0 ||
                    Math.Abs(_mouseDragStartingPosition.Value.Y - position.Y) >= 10.0)
                {
                    _isDragging = true;
                }
            }

            return _isDragging;
        }

        protected override void DataGrid_OnMouseMoveProjects(object sender, MouseEventArgs e)
        {
            // Drag handling runs once per gesture. After _isDragging is set, later moves skip this
            // block until the mouse is released or leaves the grid.
            if (e.LeftButton == MouseButtonState.Pressed && !_isDragging && StartDragging(sender, e))
            {
                DataGrid grid = sender as DataGrid;
                if (grid == null)
                {
                    return;
                }

                // Pressing down on a row can reduce the grid's selection to that one row. Adding
                // back the rows saved in _selected keeps a multi-row selection whole for the drag.
                // Rows are only ever added here, never removed.
                foreach (object item in _selected)
                {
                    if (!grid.SelectedItems.Contains(item))
                    {
                        grid.SelectedItems.Add(item);
                    }
                }

                // Moves that start on the scrollbar or its thumb are scroll gestures, not drags.
                // They are consumed so that no projects get dragged out.
                if (e.OriginalSource.GetType() == typeof(ScrollViewer) ||
                    e.OriginalSource.GetType() == typeof(Thumb))
                {
                    e.Handled = true;
                    return;
                }

                (DataContext as LocalProjectsPresenter)?.ProjectDragDrop.DragOutSelectedProjects(this, e,
                    SelectedProjects,
                    s => ShowSnackbar.Invoke(s));
            }
        }

        /// <summary>
        /// Releasing the button ends the gesture, so the next press can start a new drag with a new
        /// anchor.
        /// </summary>
        protected override void DataGrid_OnLeftMouseButtonUp(object sender, MouseButtonEventArgs mouseButtonEventArgs)
        {
            _isDragging = false;
            _mouseDragStartingPosition = null;
        }

        /// <summary>
        /// Leaving the grid also resets the gesture. Otherwise a stale anchor could start a drag
        /// straight away when the pointer comes back with the button held.
        /// </summary>
        protected override void DataGrid_OnMouseLeave(object sender, MouseEventArgs e)
        {
            _isDragging = false;
            _mouseDragStartingPosition = null;
        }

        protected override void DataGrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridColumn column = e.Column;
            // The first click on a column sorts ascending, and later clicks toggle direction. A
            // column with no direction yet, or one currently Descending, becomes Ascending.
            // Clicking a column that shows Ascending gives false, so it flips to Descending.
            bool ascend = !column.SortDirection.HasValue ||
                          column.SortDirection.Value == ListSortDirection.Descending;

            // Only columns registered through InitializeColumns can be sorted. For any other
            // column the event is left unhandled, so the built-in DataGrid sort still runs on the
            // loaded rows.
            if (_columnToEnum.ContainsKey(column))
            {
                // Marking the event handled stops the DataGrid from sorting its current items in
                // memory. The new order comes from reloading rows rather than from reordering what
                // is already shown.
                SetDirection(column, ascend, e);
                // Zero is passed as the row count. OrderColumn and SortAscending are stored before
                // the request, so that GetRows(int), and any paging it triggers later, keeps using
                // the new order.
                GetRows(0, _columnToEnum[column], ascend);
            }
        }

        protected override void DataGrid_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is DataGrid grid)
            {
                // A click on the row's checkbox toggles only that row. The event is then handled,
                // so the DataGrid does not replace the whole selection with a single row.
                if (TryGetClickedRowFromOriginalSource(e.OriginalSource, out object clickedRow)
                    && TrySelectClickedRow(grid, clickedRow))
                {
                    e.Handled = true;
                    return;
                }
            }

            // For any other click, the current selection is saved before the DataGrid changes it.
            // Mouse-move can then put it back if this press turns into a drag.
            if (sender is DataGrid dataGrid)
            {
                _selected.Clear();
                _selected.AddRange(dataGrid.SelectedItems.Cast<ProjectGridRow>());
                e.Handled = false;
            }
        }

        protected override void DataGridRow_LeftButtonDown(object sender,
            MouseButtonEventArgs mouseButtonEventArgs)
        {
            if (sender is DataGridRow gridRow)
            {
                base.DataGridRow_LeftButtonDown(sender, mouseButtonEventArgs);

                object item = gridRow?.DataContext;
                if (item != null)
                {
                    // Clicking a row outside the selection drops the saved set, so a drag carries
                    // only the new selection. Clicking inside the selection adds SelectedProjects
                    // to _selected. Rows already in _selected can then appear twice, but
                    // mouse-move adds each one to the grid only if it is not already selected.
                    if (!SelectedProjects.Contains(item as ProjectGridRow))
                    {
                        _selected.Clear();
                    }
                    else
                    {
                        _selected.AddRange(SelectedProjects);
                    }
                }
            }
        }

        private bool TryGetClickedRowFromOriginalSource(object originalSource, out object clickedRow)
        {
            // Only clicks whose original source is a Grid or a Path are treated as possible
            // checkbox clicks. Their DataContext is taken as the row item.
            if (originalSource is Grid grid)
            {
                clickedRow = grid.DataContext;
            }
            else if (originalSource is Path path)
            {
                clickedRow = path.DataContext;
            }
            else
            {
                clickedRow = null;
                return false;
            }

            return true;
        }

        private bool TrySelectClickedRow(DataGrid grid, object clickedRow)
        {
            bool clickedRowWasFound = false;
            // Only rows with a generated container can match. A row that is virtualized away
            // returns null and is skipped.
            for (int i = 0; i < grid.Items.Count; i++)
            {
                var dataGridRow = (DataGridRow) grid.ItemContainerGenerator.ContainerFromIndex(i);
                if (dataGridRow == null || dataGridRow.DataContext != clickedRow)
                {
                    continue;
                }

                CheckBox checkBox = VisualTreeHelpers.FindChild<CheckBox>(dataGridRow);
                // The row counts only when the pointer is over its checkbox. Clicks elsewhere in
                // the row fall through to normal selection.
                if (checkBox == null || !checkBox.IsMouseOver)
                {
                    continue;
                }

                dataGridRow.IsSelected = !dataGridRow.IsSelected;
                clickedRowWasFound = true;
                break;
            }

            return clickedRowWasFound;
        }

        private void ShowSnackbarMessage(string s) => ShowSnackbar(s);
    }
}
