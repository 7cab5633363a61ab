namespace XV.UI
{
    /// <summary>
    /// Defines the Navigation Actions that can be taken by a Wizard
    /// </summary>
    public enum NavigateCommand
    {
        /// <summary>
        /// User is proceeding to the Next Step in the Wizard
        /// </summary>
        NAVIGATE_NEXT = 0,
        /// <summary>
        /// User is going to the Previous Step in the Wizard
        /// </summary>
        NAVIGATE_PREV,
        /// <summary>
        /// User is Jumping to a new step in the Wizard
        /// </summary>
        NAVIGATE_TO,
        /// <summary>
        /// User has completed the Wizard (so Commit Your data)
        /// </summary>
        NAVIGATE_DO,
    };
}
