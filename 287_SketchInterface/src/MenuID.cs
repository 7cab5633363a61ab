namespace Sketch.Interface
{
    /// <summary>
    /// Menu IDs - difference so we can support having lists and status menu pane
    /// </summary>
    public enum MenuID
    {
        /// <summary>
        /// Starts at 1, so a zero or default value matches no menu.
        /// </summary>
        EditMenuID = 1,
        ViewMenuID,
        ToolsMenuID,
        HelpMenuID,
        DebugMenuID,
        AerialToolsMenuID,
    };
}
