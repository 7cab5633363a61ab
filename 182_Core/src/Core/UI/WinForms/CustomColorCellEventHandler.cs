using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Core.UI.WinForms
{
    /// <summary>
    /// SL UI should follow a convention that if the cell 
    /// is being rendered as two row heights that 
    /// the 2nd row will be the subtext.  Then when that 
    /// Custom Draw tries to draw a cell color, it 
    /// should automatically fill x percent of the 
    /// height of the cell.
    /// </summary>
    public delegate void CustomColorCellEventHandler( object sender, DrawColorEventArgs e );
}
