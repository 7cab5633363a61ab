namespace Core.UI.WinForms
{
    /// <summary>
    /// The user is currently performing a drag and drop operation and 
    /// is still dragging over the control.
    /// </summary>
    public delegate void DragMoveItemEventHandler( object sender, DragMoveItemEventArgs e );
}
