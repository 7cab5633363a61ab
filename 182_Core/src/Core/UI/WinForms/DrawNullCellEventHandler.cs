using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace Core.UI.WinForms
{
    /// <summary>
    /// Cells can render null, which can either be null or empty or white space.  
    /// This event is called when the null (grey) cell needs to be rendered.  
    /// You can use it to draw a little triangle for our NI fields. 
    /// 
    /// Really you can do anything in the event handler that you can do 
    /// with the GridCellInfo  object.  
    /// 
    /// These functions make a copy of whatever SkinElement was passed in 
    /// because the function that called it will dispose the skin 
    /// element after we are done with it, so we have to make a copy 
    /// if we want to do anything that is save for after the skin element 
    /// is disposed of.
    /// </summary>
    public delegate void DrawNullCellEventHandler( object sender, DrawNullCellEventArgs e );
}
