namespace Ixrerio.UI.Setup
{
    /// <summary>
    /// Modes in which the regional settings editor can be opened.
    /// </summary>
    public enum RegionalSettingsOpenMode
    {
        /// <summary>
        /// Explicit values keep the numbers stable if these modes are stored or compared as
        /// integers.
        /// </summary>
        Open = 0,
        Add = 1,
        Duplicate = 2,
    }
}
