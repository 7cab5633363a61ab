namespace Core.UI.WinForms
{
    /// <summary>
    /// Determines the type of the option menu that will be displayed 
    /// when user right clicks the grid (area with data).  
    /// SameAsHeaderType will just use the same menu type 
    /// that the header is using (SmartListIDEnum Params flag).
    /// </summary>
    public enum ContextMenuType
    {
        /// <summary>
        /// Context menu type will be same as header menu type.  Default.
        /// </summary>
        SameAsHeaderType = 0,

        /// <summary>
        /// Use a New style ToolStrip menu in the context menu.
        /// </summary>
        ToolStripMenu,

        /// <summary>
        /// Use standard DevX ContextMenu in the context menu.
        /// </summary>
        ContextMenu
    }
}
