namespace Core.UI.WinForms
{
    /// <summary>
    /// A user is currently drag dropping over the smartlist, 
    /// this occurs just before DragDropItem.
    /// 
    /// PreDragMove occurs just before this event, so the mouse cordinate 
    /// is the same for both.
    /// </summary>
    public delegate void DragOverItemEventHandler( object sender, System.Windows.Forms.DragEventArgs e );
}
