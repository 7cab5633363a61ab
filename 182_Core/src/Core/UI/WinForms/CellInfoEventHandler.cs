using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;

namespace Core.UI.WinForms
{
    /// <summary>
    /// When GridCellInfo is looking up the ColumnStyle for each cell, 
    /// this event is fired to give the column which contains the cell 
    /// an opportunity to change the style of the cell presumably based on the value.
    /// 
    /// What you can do in these event handlers:  
    /// they are to change the color, font[, and related visual data] 
    /// of the cell or its row [icon, status icon, annotation...]
    /// </summary>
    public delegate void CellInfoEventHandler( object sender, CellInfoEventArgs e );
}
