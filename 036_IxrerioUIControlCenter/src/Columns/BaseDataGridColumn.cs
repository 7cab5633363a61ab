/*
 * Wraps a WPF DataGridColumn with layout data persisted through opt-in JSON, where only the column
 * type, stored width and stored position are written. The getters read the live column when one is
 * attached and fall back to the stored values otherwise.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.Interface.ITables;
using Newtonsoft.Json;

namespace Ixrerio.UI.ControlCenter.Columns
{
    [JsonObject(MemberSerialization.OptIn)]
    public class BaseDataGridColumn
    {
        private int _position;

        [JsonProperty]
        public GridColumnType ColumnType { get;  set; }

        [JsonProperty]
        public double StoredColumnWidth { get; set; } = DefaultMinWidth;

        [JsonProperty]
        public int StoredGridPosition { get { return Column?.DisplayIndex ?? _position; } set { _position = value; } }

        const double DefaultMaxWidth = 1000;
        public const double DefaultMinWidth = 100;
        public double? ColumnWidth { get { return Column?.ActualWidth ?? StoredColumnWidth; } set { Column.Width = value ?? 0; } }
        public DataGridColumn Column { get; }
        public int GridPosition { get;  set; }
        public Func<bool> ShouldSee { get; }
        public EstimateOrderByEnum SortBy { get; }
        bool IsVisible => Column.Visibility == Visibility.Visible;

        public BaseDataGridColumn(GridColumnType columnType, DataGridColumn col, int gridPos, double? width = null, EstimateOrderByEnum sortBy = EstimateOrderByEnum.Default, Func<bool> shouldSee = null)
        {
            Column = col;
            GridPosition = gridPos;
            ColumnType = columnType;
            ShouldSee = shouldSee;
            SortBy = sortBy;

            if (Column != null)
            {
                // Width is clamped to 100–1000 pixels. A passed width is applied in pixels;
                // otherwise the column keeps its own width.
                Column.MinWidth = DefaultMinWidth;
                Column.MaxWidth = DefaultMaxWidth;
                if (width != null)
                {
                    Column.Width = new DataGridLength((double)width, DataGridLengthUnitType.Pixel);
                }

                
                RefreshVisibility();
            }
        }

        public void RefreshVisibility()
        {
            // A null predicate means the column is always visible, and a hidden column also loses
            // user resizing.
            Column.Visibility = ShouldSee == null || ShouldSee() ? Visibility.Visible : Visibility.Collapsed;
            Column.CanUserResize = Column.Visibility == Visibility.Visible;
        }
        public override string ToString()
        {
            return $"'{Column.Header}' [{GridPosition}] {nameof(StoredColumnWidth)}: {StoredColumnWidth} {ColumnType}";
        }
        public void UpdateStoredColumnWidthFromDataGridColumn()
        {
            // StoredColumnWidth does not follow resizes on its own, so call this before saving to
            // persist the live ActualWidth.
            StoredColumnWidth = Column?.ActualWidth ?? StoredColumnWidth;
        }
    }

}
