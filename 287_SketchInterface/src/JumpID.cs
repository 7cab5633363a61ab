namespace Sketch.Interface
{
    /// <summary>
    /// Values start at 1, so a default JumpID of 0 matches no member. The set is read by the
    /// desktop apps to decide which jumps are enabled.
    /// </summary>
    public enum JumpID
    {
        /// <summary>
        /// Jump to a specified location in dimensioning view
        /// </summary>
        Dimensioning = 1,

        /// <summary>
        /// Jump to a specified grouping header
        /// </summary>
        Grouping = 2,

        /// <summary>
        /// Jump to specified items in the line item pane
        /// </summary>
        LineItems = 3,

        /// <summary>
        /// Jump to specified items in the summary pane
        /// </summary>
        Summary = 4,

        // NOTE: since this is used by WinForms/WPF apps to determine what's enabled/disabled
        // DO NOT add any others without updating those places, also.
    }
}
