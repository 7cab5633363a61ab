/*
 * Adapts a WPF DataGridColumn to IDataGridColumnPrintInfoProvider, so print or export code can
 * read the column's width, visibility, order, header and resize setting. Each cell value is
 * fetched by asking the row item, when it is IExcelExportable, for its value under the column's
 * unique name.
 */
using Core.UI;
using Jalterel.Core.Project;
using Ixrerio.UI.DataGrid;

namespace Ixrerio.UI.EWD.Search
{
    public class DataGridColumnPrintInfoProvider : IDataGridColumnPrintInfoProvider
    {
        public DataGridColumnPrintInfoProvider(System.Windows.Controls.DataGridColumn column)
        {
            _column = column;
        }

        public object GetValueForItem(object item)
        {
            // An item that is not IExcelExportable yields null instead of throwing.
            return (item as IExcelExportable)?.GetColumnValue(UniqueName);
        }

        public string UniqueName
        {
            // The unique name is looked up from the column on each read, not stored.
            get { return XactDataGridColumn.GetUniqueName(_column); }
        }

        public bool IsResizable
        {
            get { return _column.CanUserResize; }
        }

        public bool IsVisible
        {
            get { return _column.Visibility == System.Windows.Visibility.Visible; }
        }

        public double ActualWidth
        {
            get { return _column.ActualWidth; }
        }

        public double MinWidth
        {
            get { return _column.MinWidth; }
        }

        public System.Windows.TextAlignment TextAlignment
        {
            // Alignment is fixed at Left for every column, whatever the column itself shows.
            get { return System.Windows.TextAlignment.Left; }
        }

        public object Header
        {
            get { return _column.Header; }
        }

        public int DisplayIndex
        {
            get { return _column.DisplayIndex; }
        }

        private readonly System.Windows.Controls.DataGridColumn _column;
    }
}
