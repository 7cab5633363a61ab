/*
 * Adapts a Telerik GridViewBoundColumnBase to IDataGridColumnPrintInfoProvider. Each member reads
 * the wrapped column when called, so values reflect the column's current state rather than a
 * snapshot.
 */
using System.Windows;                               //For TextAlignment
using Telerik.Windows.Controls;                     //For GridViewBoundColumnBase

namespace Core.UI
{
    public class GridViewColumnPrintInfoProvider : IDataGridColumnPrintInfoProvider
    {
        /// <summary>
        /// Not null-checked. A null column fails on the first member access.
        /// </summary>
        private readonly GridViewBoundColumnBase _column;

        public GridViewColumnPrintInfoProvider(GridViewBoundColumnBase column)
        {
            _column = column;
        }

        public string UniqueName
        {
            get { return _column.UniqueName; }
        }

        public bool IsResizable
        {
            get { return _column.IsResizable; }
        }

        public bool IsVisible
        {
            get { return _column.IsVisible; }
        }

        public double ActualWidth
        {
            get { return _column.ActualWidth; }
        }

        public double MinWidth
        {
            get { return _column.MinWidth; }
        }

        public TextAlignment TextAlignment
        {
            get { return _column.TextAlignment; }
        }

        public object Header
        {
            get { return _column.Header; }
        }

        public int DisplayIndex
        {
            get { return _column.DisplayIndex; }
        }

        /// <summary>
        /// Uses the column's own value lookup for the given row item.
        /// </summary>
        public object GetValueForItem(object item)
        {
            return _column.GetValueForItem(item);
        }
    }
}
