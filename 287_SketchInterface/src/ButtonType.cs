namespace Sketch.Interface
{
    /// <summary>
    /// Decides how a ribbon button is drawn and whether a popup menu opens alongside the button
    /// press.
    /// </summary>
    public enum ButtonType
    {
        BTN_NORMAL,
        BTN_SPLIT,   // Split button - both button (can be opend via menu) and popup menu work simultaneously
        BTN_DROPDOWN,// Button down arrow - button (partially) and popup menu work simultaneously
        BTN_COLOR_PICKER,// Button down arrow - initiate free Color Pick utility
        /// <summary>
        /// Ignores the size parameter; the drawn width comes from the style's line width or point
        /// size.
        /// </summary>
        BTN_LINE_WIDTH, // width is fixed (size parameter ignored), width depends on value assigned to the paramter Line width or Point size in the Style.
        BTN_RADIO,   // Button menu and radio type buttons content
    }
}
