namespace Core.UI.WinForms
{
    /// <summary>
    /// A user has completed a drag and drop operation onto the smartlist.
    /// </summary>
    public delegate void DragDropItemEventHandler( object sender, DragDropItemEventArgs e );
}
