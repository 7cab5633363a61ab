/*
 * A grid column variant that passes no visibility predicate, so RefreshVisibility keeps it
 * visible. Its debug text shows header, position and sort order instead of width and type.
 */
using System.Windows.Controls;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.ControlCenter.Columns
{
    public class ProjectGridColumn : BaseDataGridColumn

    {
        public ProjectGridColumn(GridColumnType columnType, DataGridColumn col, int gridPos, double? width = null, EstimateOrderByEnum sortBy = EstimateOrderByEnum.Default) 
            : base(columnType, col, gridPos, width, sortBy)
        {
        }

        public override string ToString()
        {
            return $"'{Column.Header}' [{GridPosition}]  {SortBy}";
        }
    }
}
