using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Core.UI.WinForms
{
    /// <summary>
    /// The drag and drop handlers only work if you set the row band info pos to -1.  
    /// This is a setting designer that lets the user move rows up and down.  
    /// It lets the user move serialized price list line items up and down.
    /// 
    /// You then get a pre-drag-over and drag over events so you can decide what is 
    /// valid as far as the mouse cursor go.  
    /// 
    /// You are told which type of relative location the mouse is pointing to 
    /// so you know if the drag and drop will put it above or below the row, 
    /// or in the middle.  And then the drag and drop drop handler, 
    /// which tells you where they let go of the mouse and which row is focused.
    /// 
    /// </summary>
    public delegate void PreDragMoveEventHander( object sender, PreDragMoveEventArgs e );
}
