// Stand-in for Xceed.Grid's cell viewers (written for this project): a CellViewerManager gives the text a cell shows
// (GetTextCore) and may paint the cell itself (PaintCellForeground, setting handled).
namespace Xceed.Grid.Viewers
{
    /// <summary>How a cell's text is formatted (the stand-in formats none).</summary>
    public class CellTextFormatInfo
    {
    }

    public class CellViewerManager
    {
        public string GetText(object value, CellTextFormatInfo formatInfo, GridElement gridElement)
        {
            return GetTextCore(value, formatInfo, gridElement);
        }

        protected virtual string GetTextCore(object value, CellTextFormatInfo formatInfo, GridElement gridElement)
        {
            return value == null ? string.Empty : value.ToString();
        }

        internal void PaintCellForegroundCore(Cell cell, GridPaintEventArgs e, ref bool handled)
        {
            PaintCellForeground(cell, e, ref handled);
        }

        /// <summary>Leaves handled clear, so the cell paints its text.</summary>
        protected virtual void PaintCellForeground(Cell cell, GridPaintEventArgs e, ref bool handled)
        {
        }
    }
}
