/*
 * Event data for drawing grid content: it carries the row, the grid column, fore and back colors,
 * a font and a selection flag, and handlers may replace the colors and font. Disposing it also
 * disposes the column and font it holds, so those objects become unusable to any other code that
 * shares them.
 */
#region Using Directives

using System;
using System.Data;
using DevExpress.XtraGrid.Columns;
using System.Drawing;

#endregion

namespace Core.UI.WinForms
{
    public class DrawColorEventArgs : EventArgs, IDisposable
    {
        #region properties

        public DataRow DataRow { get; private set; }
        public GridColumn GridColumn { get; private set; }
        public Color RowColor { get; set; }
        public Color RowBackColor { get; set; }
        public Font Font { get; set; }
        public bool IsSelected { get; private set; }

        #endregion
        #region constructors

        public DrawColorEventArgs(DataRow dataRow, GridColumn column, Color color, Color backColor, Font font,
                                  bool isSelected)
        {
            DataRow = dataRow;
            GridColumn = column;
            RowColor = color;
            RowBackColor = backColor;
            Font = font;
            IsSelected = isSelected;
        }

        #endregion

        #region public methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Objects are released only when disposing is true, and each one is set to null after
        /// disposal, so a second Dispose call skips it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (GridColumn != null)
                {
                    GridColumn.Dispose();
                    GridColumn = null;
                }

                if (Font != null)
                {
                    Font.Dispose();
                    Font = null;
                }
            }
        }

        #endregion
    }
}
