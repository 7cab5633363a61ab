namespace Core.UI.WinForms
{
    /// <summary>
    /// The header of a column can be overriden to put all the choices 
    /// that are otherwise put on the context menu on the header itself.
    /// 
    /// That is to do Sort Ascending, Sort Descending, Group By This Column, 
    /// Group By Box, Show Column, and Column Chooser
    /// </summary>
    public enum ColumnHeaderSelection
    {
        /// <summary>
        /// Do not override the headers.
        /// </summary>
        UseDefault,

        /// <summary>
        /// Replace header functions with ToolStrip menus.
        /// </summary>
        UseNewMenuStrips,

        /// <summary>
        /// Provide check boxes in column headers in order to show or hide the columns.
        /// </summary>
        UseColumnChecks,
        // Named by 102 (Ixrerio.UI.PLCompareMerge), which no version of the enum held; added at the end, no number moved.
        Allow,
        // Named by 029 (Ixrerio.UI.Reporting's estimate list), which no version of the enum held; added at the end, no number moved.
        NoSelection
    }
}
