namespace Core.UI.WinForms
{
    /// <summary>
    /// Indicates on which side of the button you want to display a button list.
    /// </summary>
    public enum ButtonListDockSide
    {
        /// <summary>
        /// The ButtonList will be positioned above the buttons.
        /// </summary>
        Top = 0,

        /// <summary>
        /// The ButtonList will be positioned to the left of the buttons.
        /// </summary>
        Left,

        /// <summary>
        /// The ButtonList will be positioned below buttons.
        /// </summary>
        Bottom,

        /// <summary>
        /// The ButtonList will be positioned to the right of the buttons.
        /// </summary>
        Right
    }
}
