namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Constants used for grid editors.
    /// </summary>
    public enum CellEditorType
    {
        /// <summary>
        ///  Used for text that the user needs to enter directly in the grid cell.
        /// </summary>
        TextEdit, 
        /// <summary>
        /// Used for cells in which the user needs to select an option from a dropdown list.
        /// </summary>
        ComboBox, 
        /// <summary>
        /// Used for cells whose value is edited through a button.
        /// </summary>
        ButtonEdit, 
        /// <summary>
        /// Used for cells in which the user needs to select a color from a dropdown list with 
        /// customized colors.
        /// </summary>
        ColorEdit, 
        /// <summary>
        /// Used for cells in which the user needs to select from two buttons.
        /// </summary>
        DoubleButtonEdit, 
        /// <summary>
        /// Used for editing the row label cell.
        /// </summary>
        ButtonEditAppend, 
        /// <summary>
        /// Used for text that the user needs to enter directly in the grid cell.
        /// </summary>
        DecimalEdit, 
        /// <summary>
        /// Used for row cells that the user is not allowed to modify. 
        /// </summary>
        None
    }
}
