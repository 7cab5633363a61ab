namespace Core.UI.WinForms
{
    /// <summary>
    /// Identifies which button list buttons we are refering
    /// </summary>
    public enum ButtonEnum
    {
        OK,

        Cancel,

        Add,

        Edit,

        Delete,

        /// <summary>
        /// Options means the Option Menu not an particular option.
        /// </summary>
        Options,

        Help,

        Up,

        Down,

        SelectAll,

        /// <summary>
        /// number of enum definitions just always put this last
        /// </summary>
        count,
        // Named by 102 (Ixrerio.UI.PLCompareMerge), which no version of the enum held; added at the end, no number moved.
        View,
        Assignment,
        DuplicateButton,
        OpenButton,
        NewButton,
        SaveButton,
        // Named by 132 (Ixrerio.UI.ThirdParty), which no version of the enum held; added at the end, no number moved.
        GotoButton,
        Select
    }
}
