namespace XV.UI
{
    /// <summary>
    /// Description of what buttons should show for each set of pages when they are being treated as dialog boxes
    /// </summary>
    public enum NAVIGATE_BUTTONS
    {
        /// <summary>
        /// Show the Back and Next buttons (these are nonmodal pages)
        /// </summary>
        NAVIGATE_BTNS_BACK_NEXT = 0,
        /// <summary>
        /// Show the OK button (these are modal pages)
        /// </summary>
        NAVIGATE_BTNS_OK,
        /// <summary>
        /// Show ok and cancel for modal pages
        /// </summary>
        NAVIGATE_BTNS_OK_CANCEL,
        /// <summary>
        /// Show no main Navigation buttons
        /// </summary>
        NAVIGATE_BTNS_NONE,
    };
}
