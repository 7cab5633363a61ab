// Written for the build: no part holds it. BaseDataGrid sorts its columns with it after loading the stored layout,
// so that list order is display order (GridPosition, which the layout overwrites).
using System.Collections.Generic;

namespace Ixrerio.UI.ControlCenter.Columns
{
    public class DataGridColumnOrderSorter : IComparer<BaseDataGridColumn>
    {
        public int Compare(BaseDataGridColumn x, BaseDataGridColumn y)
        {
            return x.GridPosition.CompareTo(y.GridPosition);
        }
    }
}
