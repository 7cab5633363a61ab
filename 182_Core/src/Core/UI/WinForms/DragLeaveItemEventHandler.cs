namespace Core.UI.WinForms
{
    /// <summary>
    /// A DragDrop operation has ended by leaving the drop target.
    /// </summary>
    public delegate void DragLeaveItemEventHandler( object sender, DragLeaveItemEventArgs e );
}
