namespace Core.UI.WinForms
{
    /// <summary>
    /// Event for notification when the user has sorted or changed the position 
    /// of one or more columns.  The purpose of this event is 
    /// to allow smartlists to save the positions of all columns 
    /// whenever any column changes.
    /// 
    /// This is called without any params because the thinking is that 
    /// we will always want to just save all columns.  If that is the 
    /// case just about when this happens we will save when we 
    /// call SaveSmartListColumnsInfo().
    /// </summary>
    public delegate void ColumnHeaderEventHandler();
}
