using Core.MP.ExtensionMethods;
using Core.UI.Converters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.UI.ControlCenter.Columns;
using Ixrerio.UI.ControlCenter.Converters;

namespace Ixrerio.UI.ControlCenter.Grids
{
    public class MigrationGrid : BaseDataGrid
    {
        public ObservableCollection<MigrationRow> Rows
        {
            get => GetValue(RowsProperty) as ObservableCollection<MigrationRow>;
            set => SetValue(RowsProperty, value);
        }

        public MigrationRow SelectedRow
        {
            get => GetValue(SelectedRowProperty) as MigrationRow;
            set => SetValue(SelectedRowProperty, value);
        }

        public ObservableCollection<MigrationRow> SelectedRows
        {
            get => GetValue(SelectedRowsProperty) as ObservableCollection<MigrationRow>;
            set => SetValue(SelectedRowsProperty, value);
        }

        public MigrationGrid()
        {
            // Both collections start empty rather than null, so the selection handler can clear
            // and add to SelectedRows without a null check.
            Rows = new ObservableCollection<MigrationRow>();
            SelectedRows = new ObservableCollection<MigrationRow>();
        }

        #region Property event handlers

        private static void OnRowsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as BaseDataGrid;
            if (grid == null) return;
            // Only the inner grid's ItemsSource is swapped; a null or non-ObservableCollection
            // value leaves the grid with no items.
            grid._dataGrid.ItemsSource = e.NewValue as ObservableCollection<MigrationRow>;
        }

        private static void OnSelectedRowChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // A null NewValue passes through as a null row when the selection is cleared.
            OnSelectionChanged(d as BaseDataGrid, e.NewValue as MigrationRow);
        }

        #endregion Property event handlers

        #region Grid Events

        protected override void DataGrid_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Cleared before SetSelections refills it, so rows deselected in the grid drop out;
            // without this the collection would keep growing across selection changes.
            SelectedRows.Clear();

            SetSelections<MigrationRow>(sender as DataGrid, row => SelectedRow = row,rows => SelectedRows.AddRange(rows));
        }

        #endregion Grid Events

        #region Grid Columns

        /// <summary>
        /// Position constants give the default column order: Project 1, Claim number 2, Profile 3,
        /// Status 4, Destination 5.
        /// </summary>
        public const int ClaimNumberPosition = 0x02;
        public const int DestinationPosition = 0x05;
        public const int ProfilePosition = 0x03;
        public const int ProjectPosition = 0x01;
        public const int ProjectStatusPosition = 0x04;
        /// <summary>
        /// Resize constants are a separate ordering from the positions; Profile is 5 here while its
        /// position is 3.
        /// </summary>
        public const int ClaimNumberResize = 0x03;
        public const int DestinationResize = 0x02;
        public const int ProfileResize = 0x05;
        public const int ProjectResize = 0x01;
        public const int ProjectStatusResize = 0x04;

        public BaseDataGridColumn CreateClaimNumberColumn(int gridPos = ClaimNumberPosition, int resize = ClaimNumberResize, bool? sort = null)
        {
            var col = CreateTextColumn(RS.CLAIM_NUMBER, "ClaimNumber", sort);
            return new BaseDataGridColumn(GridColumnType.ClaimNumber, col, gridPos, resize);
        }

        /// <summary>
        /// Destination has no resize value and no sort option; callers supply the header text and
        /// the converter for the Destination value.
        /// </summary>
        public BaseDataGridColumn CreateDestinationColumn(string header, bool bold, IValueConverter converter, int gridPos = DestinationPosition)
        {
            var cellStyle = CreateStyle(CellStyle, typeof(DataGridCell), new List<SetterBase>
            {
                new Setter(FontFamilyProperty, bold ? RobotoRegular :  RobotoLight)
            });
            // Sorting is turned off for this column with false.
            var col = CreateTextColumn(header, "Destination",false, cellStyle, converter: converter);
            return new BaseDataGridColumn(GridColumnType.Destination, col, gridPos);
        }

        public BaseDataGridColumn CreateProfileColumn(int gridPos = ProfilePosition, int resize = ProfileResize)
        {
            var col = CreateTextColumn(RS.PROFILE, "ProfileDisplay",false);
            return new BaseDataGridColumn(GridColumnType.Profile, col, gridPos, resize);
        }
        public BaseDataGridColumn CreateProjectColumn(int gridPos = ProjectPosition, int resize = ProjectResize, bool? sort = null)
        {
            var cellStyle = CreateStyle(CellStyle, typeof(DataGridCell), new List<SetterBase>
            {
                new Setter(FontFamilyProperty, RobotoRegular)
            });
            var col = CreateTextColumn(RS.PROJECT, "Name", sort, cellStyle);
            // Marks the project column as sorted ascending, so the header shows that direction
            // from the start.
            col.SortDirection = ListSortDirection.Ascending;
            return new BaseDataGridColumn(GridColumnType.Project, col, gridPos, resize);
        }

        public BaseDataGridColumn CreateStatusColumn(int gridPos = ProjectStatusPosition, int resize = ProjectStatusResize)
        {
            var templateColumn = new DataTemplate();

            var stackPanel = new FrameworkElementFactory(typeof(StackPanel));

            // Text colour depends on both IsSyncing and Status, so it changes when either of them
            // changes.
#if false // 116 leaves ProjectStatusToColorConverter out (written against ProjectStatus members no version holds); the status text keeps the default colour.
            var statBinding = new MultiBinding {Converter = new ProjectStatusToColorConverter()};
            statBinding.Bindings.Add(new Binding("IsSyncing"));
            statBinding.Bindings.Add(new Binding("Status"));
#endif

            var textBlock = new FrameworkElementFactory(typeof(TextBlock));
            textBlock.SetBinding(TextBlock.TextProperty, new Binding("DisplayStatus") { Converter = new Ixrerio.UI.Converters.TextToIconText() });
            // Visibility is inverted against the progress bar below, so a row shows either the
            // status text or the progress bar, never both.
            textBlock.SetBinding(VisibilityProperty, new Binding("IsSyncing") { Converter = new InvertedBoolToVisibilityConverter() });
            textBlock.SetValue(StyleProperty, CreateStyle(typeof(TextBlock), new List<SetterBase>
            {
                new Setter(FontFamilyProperty, RobotoRegular),
#if false // ProjectStatusToColorConverter (above).
                new Setter(TextBlock.ForegroundProperty, statBinding)
#endif
            }));

            stackPanel.AppendChild(textBlock);

            var pBar = new FrameworkElementFactory(typeof(ProgressBar));
            pBar.SetBinding(ProgressBar.IsIndeterminateProperty, new Binding("IsIndeterminate"));
            pBar.SetValue(StyleProperty, GetResource<Style>("LinearProgressBarStyle"));

            pBar.SetBinding(ProgressBar.ValueProperty, new Binding("Progress"));
            pBar.SetBinding(VisibilityProperty, new Binding("IsSyncing") {Converter = new BooleanToVisibilityConverter()});

            // Gives each row's progress bar an automation id like "progress_" followed by the
            // row's Guid, so UI automation can find the bar for one project.
            pBar.SetBinding(AutomationProperties.AutomationIdProperty, new Binding("Guid") {StringFormat = "progress_{0}"});
            stackPanel.AppendChild(pBar);

            // The StackPanel holds both children; whichever one is collapsed takes no space, so
            // the cell lays out the same in both states.
            templateColumn.VisualTree = stackPanel;

            var col = CreateTemplateColumn(RS.STATUS, templateColumn, null);
            return new BaseDataGridColumn(GridColumnType.Status, col, gridPos, resize);
        }


        #endregion Grid Columns

        #region Attributes

        private static readonly Type MgType = typeof(MigrationGrid);
        /// <summary>
        /// Registered with OnRowsChanged so that assigning Rows, including the constructor's empty
        /// collection, is what feeds the inner grid.
        /// </summary>
        private static readonly DependencyProperty RowsProperty = DependencyProperty.Register("Rows", typeof(ObservableCollection<MigrationRow>), MgType, new UIPropertyMetadata(null, OnRowsChanged));
        /// <summary>
        /// Binds two-way by default so a SelectedRow binding sees the row picked in the grid
        /// without declaring Mode=TwoWay.
        /// </summary>
        private static readonly DependencyProperty SelectedRowProperty = DependencyProperty.Register("SelectedRow", typeof(MigrationRow), MgType, new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedRowChanged));
        /// <summary>
        /// No change callback: SelectedRows is filled from grid selection events, and assigning a
        /// new collection does not select anything in the grid.
        /// </summary>
        private static readonly DependencyProperty SelectedRowsProperty = DependencyProperty.Register("SelectedRows", typeof(ObservableCollection<MigrationRow>), MgType);
        #endregion Attributes
    }
}
